/*
 * Shows, for one day and the current site, where visitors came from: a table of referring URLs
 * with page views, unique visitors, IPs, their percentages and pages per visit, plus a 3D pie
 * chart. The first load uses today. After that, the date-picker control raises an event that
 * reruns the same deal method for the picked date. deal fetches the day's data as XML, reads it
 * into a DataSet to build the table HTML, and passes the same XML text to the chart builder.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using draribex.Public.ClientDB;
using draribex.Count.Module;
using System.Xml;
using draribex.Count.Chart;
using _garvitia.CMSAdmin.Permission;
using draribex.Public.Function;
using draribex.Public.Web;
using InfoSoftGlobal;
using _garvitia.CMSResource.SourceCode;
using _garvitia.CMSResource.SourceCode.Config;
using _garvitia.CMSAdmin.counts.Permission;

namespace _garvitia.CMSAdmin.counts
{
    public partial class UrlFromDetail : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Requires a logged-in user and a chosen site. Otherwise the request is redirected
            // before any data is read.
            AdminCheckCount.Check(this);
            

            // Subscribed on every request, postbacks included, because the date control raises its
            // event during postback processing.
            theSelectDate.StatDateEvent += new owncontrol.StatDatedelegate(controldeal);

            if (!IsPostBack)
            {
                deal (DateTime.Now);
            }

        }
    
        private   void  controldeal(object sender, EventArgs e)
        {
            deal(theSelectDate.selectDatetime);
        }

        private void deal(DateTime nDealDate)
        {

            DBAgent theDBAgent = new DBAgent();

            theDBAgent = WebConection.getDBAgent();

            CountUrlFromDetail theCountUrlFromDetail = new CountUrlFromDetail();
            theCountUrlFromDetail.DBAgent = theDBAgent;
            // The site ID comes from session through getWid, which redirects if none is set.
            theCountUrlFromDetail.loadDate(nDealDate, AdminCheckCount.getWid(this));

            string text = theCountUrlFromDetail.getDateXML();

            System.Data.DataSet result = new System.Data.DataSet();
            // The XML is parsed into a DataSet, and its first table holds one row per source, with
            // columns field, PV, PVper, UV, UVper, IP, IPper and averagePage.
            result.ReadXml(XmlReader.Create(new System.IO.StringReader(text)));
            System.Data.DataTable dbSourceDt = result.Tables[0];

            string theHtml = "";

            if (dbSourceDt.Rows.Count >= 1)
            {
                for (int int1 = 0; int1 <= dbSourceDt.Rows.Count - 1; int1++)
                {
                


                    theHtml += "<tr >";

                    theHtml += "<td>";
                    // The direct-entry row (直接输入) and the total row (合计) are fixed labels, not
                    // URLs, so they are written as they are.
                    if (dbSourceDt.Rows[int1]["field"].ToString() =="直接输入" ||dbSourceDt.Rows[int1]["field"].ToString() == "合计")
                    {
                        theHtml += dbSourceDt.Rows[int1]["field"].ToString();
                    }
                    else
                    {
                         string theurl = dbSourceDt.Rows[int1]["field"].ToString();

                        // The label is cut to 39 characters once a URL is longer than 40. For
                        // example, a 55-character URL shows its first 39 characters, while the
                        // link still points to the full URL.
                        if (theurl.Length > 40)
                        {
                            theurl = theurl.Substring(0, 39);
                        }


                        string thefullurl = dbSourceDt.Rows[int1]["field"].ToString();
                        Uri theuri;
                        // Only absolute http or https addresses become links. Any other text is
                        // shown as encoded plain text, never as a link.
                        if (Uri.TryCreate(thefullurl, UriKind.Absolute, out theuri) && (theuri.Scheme == Uri.UriSchemeHttp || theuri.Scheme == Uri.UriSchemeHttps))
                        {
                            theHtml += "<a  target='_blank' href='" + HttpUtility.HtmlAttributeEncode(thefullurl) + "'>" + HttpUtility.HtmlEncode(theurl) + "</a>";
                        }
                        else
                        {
                            theHtml += HttpUtility.HtmlEncode(theurl);
                        }
                    }
                    theHtml += "</td>";

                    theHtml += "<td>";
                    theHtml += dbSourceDt.Rows[int1]["PV"].ToString();
                    theHtml += "</td>";

                    theHtml += "<td>";
                    theHtml += dbSourceDt.Rows[int1]["PVper"].ToString();
                    theHtml += "</td>";

                    theHtml += "<td>";
                    theHtml += dbSourceDt.Rows[int1]["UV"].ToString();
                    theHtml += "</td>";

                    theHtml += "  <td>";
                    theHtml += dbSourceDt.Rows[int1]["UVper"].ToString();
                    theHtml += " </td>";

                    theHtml += " <td>";
                    theHtml += dbSourceDt.Rows[int1]["IP"].ToString();
                    theHtml += " </td>";

                    theHtml += "<td>";
                    theHtml += dbSourceDt.Rows[int1]["IPper"].ToString ();
                    theHtml += "</td>";

                    theHtml += "<td>";
                    theHtml += dbSourceDt.Rows[int1]["averagePage"].ToString();
                    theHtml += "</td>";

                    theHtml += "</tr>";

                }

            }

            UrlFromDetailChart theUrlFromDetailChart = new UrlFromDetailChart();
            // The chart is built from the same XML text as the table, so the chart and the table
            // show the same data.
            LabChart.Text = FusionCharts.RenderChartHTML("/CMSResource/FusionCharts/Pie3D.swf", "", theUrlFromDetailChart.CreatSEChart(text), "myFirst", "700", "400", false); ;

            LabHtml.Text = theHtml;

            //关闭数据库资源
            theCountUrlFromDetail.close();
            theDBAgent.close();



        }


        protected void Page_PreInit(object sender, EventArgs e)
        {


            // The page sits two master levels deep, and the outermost master's file is set here
            // because a master page file can be changed only during PreInit.
            this.Page.Master.Master.MasterPageFile = new MasterConfig().getDefaultMaster();

        }


    }
}
