/*
 * Admin page of referrer statistics for one day, after the count permission check. On first load
 * it renders today; selecting a date in the date control renders that date. deal loads the counts
 * for the date and the value from getWid and gets them as XML. It reads that XML into a DataSet,
 * builds table rows, and renders a 3D pie chart from the same XML.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.IO;
using System.Xml;
using System.Data;


namespace _garvitia.CMSAdmin.counts
{
    public partial class UrlFrom : System.Web.UI.Page
    {
            
        /// <summary>
        /// 网站统计 来源
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {

            _garvitia.CMSAdmin.counts.Permission.AdminCheckCount.Check(this);

            // Subscribed on every request, since event handlers are not kept across postbacks.
            theSelectDate.StatDateEvent += new owncontrol.StatDatedelegate(controldeal);
            if (!IsPostBack)
            {
                // Only the first request renders by default; later renders come through
                // controldeal with the selected date.
                deal(DateTime.Now);
            }
        }
        private void controldeal(object sender, System.EventArgs e)
        {
            deal(theSelectDate.selectDatetime);
        }

        /// <summary>
        /// 处理
        /// </summary>
        /// <param name="nDealDate"></param>
        private void deal(DateTime nDealDate)
        {


           draribex.Public.ClientDB.DBAgent theDBAgent = new draribex.Public.ClientDB.DBAgent();
            
            // Replaces the agent created above with the shared one from WebConection.
            theDBAgent = CMSResource.SourceCode.WebConection.getDBAgent();


           draribex.Count.Module.CountUrlFrom theCount = new draribex.Count.Module.CountUrlFrom();
            theCount.DBAgent = theDBAgent;
            // Counts are filtered by the date and by the value getWid returns for this page.
            theCount.loadDate(nDealDate, _garvitia.CMSAdmin.counts.Permission.AdminCheckCount.getWid(this));
            string sQueryString = theCount.getDateXML();


            DataSet theDataSet = new DataSet();
            // The XML is parsed into a DataSet; rows of the first table carry field, PV, PVper,
            // UV, UVper, IP, IPper and averagePage.
            theDataSet.ReadXml(XmlReader.Create(new StringReader(sQueryString)));


            DataTable dt = theDataSet.Tables[0];




            string Lab = "";
            // With no rows, the table markup stays empty but the chart below is still rendered.
            if (dt.Rows.Count >= 1)
            {

                for (int nLoop = 0; nLoop <= dt.Rows.Count - 1; nLoop++)
                {

                    Lab += "<tr >";
                    Lab += "<td>";
                    if(dt.Rows[nLoop]["field"].ToString()=="直接输入" || dt.Rows[nLoop]["field"].ToString()=="合计")
                    {
                     Lab += dt.Rows[nLoop]["field"].ToString();
                }else if(dt.Rows[nLoop]["field"].ToString().StartsWith("http://", StringComparison.OrdinalIgnoreCase) || dt.Rows[nLoop]["field"].ToString().StartsWith("https://", StringComparison.OrdinalIgnoreCase))
                    {
            Lab += "<a  target='_blank' href='" + HttpUtility.HtmlAttributeEncode(dt.Rows[nLoop]["field"].ToString()) + "'>" + HttpUtility.HtmlEncode(dt.Rows[nLoop]["field"].ToString()) + "</a>";}
                    else
                    {
                     Lab += HttpUtility.HtmlEncode(dt.Rows[nLoop]["field"].ToString());
                    }
                    Lab += "</td>";
                    Lab += "<td>";
                    // The numeric and percentage columns are written exactly as they appear in the
                    // XML.
                    Lab += dt.Rows[nLoop]["PV"].ToString();
                    Lab += "</td>";
                   
                    Lab += "<td>";
                    Lab += dt.Rows[nLoop]["PVper"].ToString();
                    Lab += "</td>";
                    Lab += "<td>";
                    Lab += dt.Rows[nLoop]["UV"].ToString();
                    Lab += "</td>";
                    Lab += "  <td>";
                    Lab += dt.Rows[nLoop]["UVper"].ToString();
                    Lab += " </td>";
                    Lab += " <td>";
                    Lab += dt.Rows[nLoop]["IP"].ToString();
                    Lab += " </td>";
                    Lab += "<td>";
                    Lab += dt.Rows[nLoop]["IPper"].ToString();
                    Lab += "</td>";
                    Lab += "<td>";
                    Lab += dt.Rows[nLoop]["averagePage"].ToString();
                    Lab += "</td>";
                    Lab += "</tr>";


                }
            }




draribex.Count.Chart.UrlFromChart theChart = new draribex.Count.Chart.UrlFromChart();

            // The chart is built from the same XML string as the table, as a 700 by 400 Pie3D
            // chart.
            LabChart.Text = InfoSoftGlobal.FusionCharts.RenderChartHTML(
                 "/CMSResource/FusionCharts/Pie3D.swf", "",
                    theChart.CreatSEChart(sQueryString), "myFirst", "700", "400", false);
          




            LabHtml.Text = Lab;

            // Closes the count and then the shared agent; both are opened again on the next call
            // to deal.
            theCount.close();
            theDBAgent.close();

        }
        protected void Page_PreInit(object sender, EventArgs e)
        {
            // Runs in PreInit so the nested master's master page file is set before masters are
            // applied.
            this.Page.Master.Master.MasterPageFile = new CMSResource.SourceCode.Config.MasterConfig().getDefaultMaster();
        }
    }
}
