/*
 * Shows 30 days of visit statistics for the site that AdminCheckCount.getWid returns, after the
 * permission check. The count module produces one XML string. That string is parsed into a DataSet
 * to build the table rows in LabHtml, and the same string feeds the chart builder, whose output
 * FusionCharts renders into LabChart. The count object and the database agent are closed at the
 * end, in that order.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.IO;
using System.Xml;
using System.Xml.XPath;
using draribex.Public.ClientDB;
using draribex.Public.PFW;
using draribex.Count.Module;
using draribex.Count.Chart;
using _garvitia.CMSResource.SourceCode;
using System.Data;
using InfoSoftGlobal;

namespace _garvitia.admin.counts
{
    public partial class day : System.Web.UI.Page
    {
        protected void Page_Load(object sender, System.EventArgs e)
        {
            _garvitia.CMSAdmin.counts.Permission.AdminCheckCount.Check(this);
            DBAgent c_DBAgent = new DBAgent();
            // Replaces the agent created on the line above. This is the agent that is closed at
            // the end.
            c_DBAgent = WebConection.getDBAgent();

            CountDate c_CountDate = new CountDate();
            c_CountDate.DBAgent = c_DBAgent;

            c_CountDate.load30Date(_garvitia.CMSAdmin.counts.Permission.AdminCheckCount.getWid(this));

            string theXmlString = c_CountDate.get30DateXML();

            //手动加载
            DataSet ds = new DataSet();
            // ReadXml infers a schema from the XML, so column names such as PV and PVper come from
            // its element names. Tables[0] requires at least one table to be inferred.
            ds.ReadXml(XmlReader.Create(new StringReader(theXmlString)));
            DataTable dt_Count = ds.Tables[0];


            string List = "";
            if (dt_Count.Rows.Count >= 1)
            {
                // Each data row becomes one table row. Most metrics show the count with its share
                // underneath in parentheses. For example, PV "120" and PVper "12.5" render as 120,
                // a line break, then (12.5).
                for (int i = 0; i <= dt_Count.Rows.Count - 1; i++)
                {

                    List += "<tr class=tlist-item sum>";
                    List += "<td>";
                    List += dt_Count.Rows[i]["field"].ToString();
                    List += "</td>";
                    List += "<td>";
                    List += dt_Count.Rows[i]["PV"].ToString() + "<br>(" + dt_Count.Rows[i]["PVper"].ToString() + ")";
                    List += "</td>";
                    List += "<td>";
                    List += dt_Count.Rows[i]["UV"].ToString() + "<br>(" + dt_Count.Rows[i]["UVper"].ToString() + ")";
                    List += "</td>";
                    List += " <td>";
                    List += dt_Count.Rows[i]["IP"].ToString() + "<br>(" + dt_Count.Rows[i]["IPper"].ToString() + ")";
                    List += " </td>";
                    List += " <td>";
                    List += dt_Count.Rows[i]["oldclient"].ToString() + "<br>(" + dt_Count.Rows[i]["oldclientper"].ToString() + ")";
                    List += " </td>";
                    List += "<td>";
                    // averageAccess and averagePage have no share column, so they print the bare
                    // value.
                    List += dt_Count.Rows[i]["averageAccess"].ToString();
                    List += "</td>";
                    List += "<td>";
                    List += dt_Count.Rows[i]["averagePage"].ToString();
                    List += "</td>";
                    List += " <td>";
                    List += dt_Count.Rows[i]["SE"].ToString() + "<br>(" + dt_Count.Rows[i]["SEper"].ToString() + ")";
                    List += " </td>";
                    List += " <td>";
                    List += dt_Count.Rows[i]["directAccess"].ToString() + "<br>(" + dt_Count.Rows[i]["directAccessper"].ToString() + ")";
                    List += " </td>";
                    List += " <td>";
                    List += dt_Count.Rows[i]["otherAccess"].ToString() + "<br>(" + dt_Count.Rows[i]["otherAccessper"].ToString() + ")";
                    List += " </td>";
                    List += " <td>";
                    List += dt_Count.Rows[i]["SEIP"].ToString() + "<br>(" + dt_Count.Rows[i]["SEIPper"].ToString() + ")";
                    List += " </td>";
                    List += " <td>";
                    List += dt_Count.Rows[i]["directIP"].ToString() + "<br>(" + dt_Count.Rows[i]["directIPper"].ToString() + ")";
                    List += " </td>";
                    List += " <td>";
                    List += dt_Count.Rows[i]["otherIP"].ToString() + "<br>(" + dt_Count.Rows[i]["otherIPper"].ToString() + ")";
                    List += " </td>";
                    List += "</tr>";
                }
            }

            // The text is empty when the table has no rows, so only the surrounding page markup
            // remains.
            LabHtml.Text = List;

            CountDateChart theDayDateChart = new CountDateChart();  //实例化影响统计图的类
            // The XML is passed inline as the chart data with an empty data URL. The chart id is
            // myFirst, the size is 700 by 400, and debug mode is off.
            LabChart.Text = FusionCharts.RenderChartHTML("/CMSResource/FusionCharts/MSLine.swf", "", theDayDateChart.Creat30DateChart(theXmlString), "myFirst", "700", "400", false);
            c_CountDate.close();
            c_DBAgent.close();
        }

        protected void Page_PreInit(object sender, System.EventArgs e)
        {
            // This runs in PreInit because MasterPageFile can only be changed during that stage.
            this.Page.Master.Master.MasterPageFile = new _garvitia.CMSResource.SourceCode.Config.MasterConfig().getDefaultMaster();
        }
    }
}
