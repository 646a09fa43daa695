/*
 * Shows the visit totals for one day and the current site, split by time of day, as a table of
 * page views, unique visitors and IPs plus a multi-series line chart. The first load uses today. A
 * postback from the date-picker control raises an event that reruns deal for the picked date. deal
 * fetches the day's time XML, reads it into a DataSet to build the table rows, and passes the same
 * XML to the chart builder.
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

namespace _garvitia.admins.counts
{
    public partial class time : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Stops here with a redirect unless a user is logged in and a site is chosen.
            AdminCheckCount.Check(this);

            // Subscribed on every request so the date control's postback event reaches
            // controldeal.
            theSelectDate.StatDateEvent += new owncontrol.StatDatedelegate(controldeal);

            if (!IsPostBack)
            {
                deal(DateTime.Now);
            }
        }

        private void controldeal(object sender, EventArgs e)
        {
            deal(theSelectDate.selectDatetime);
        }
        private void deal(DateTime nDealDate)
        {


            DBAgent theDBAgent = new DBAgent();

            theDBAgent = WebConection.getDBAgent();

            CountDate theCountDate = new CountDate();
            theCountDate.DBAgent = theDBAgent;
            // The site ID comes from session and redirects when unset.
            theCountDate.loadCountDateAll(nDealDate, AdminCheckCount.getWid(this));

            string theHtml = "";
            string textxml = theCountDate.getTimeXML();

            System.Data.DataSet result = new System.Data.DataSet();
            result.ReadXml(System.Xml.XmlReader.Create(new System.IO.StringReader(textxml)));
            // The first table of the parsed XML holds one row per time period, with columns field,
            // PV, UV and IP.
            System.Data.DataTable dbSourceDt = result.Tables[0];

            // With no rows, the table HTML stays empty, but the chart is still rendered from the
            // same XML.
            if (dbSourceDt.Rows.Count >= 1)
            {
                for (int int1 = 0; int1 <= dbSourceDt.Rows.Count - 1; int1++)
                {
                    theHtml += "<tr class='tlist-item'>";

                    theHtml += "<td>";
                    theHtml += dbSourceDt.Rows[int1]["field"].ToString();
                    theHtml += "</td>";

                    theHtml += "<td>";
                    theHtml += dbSourceDt.Rows[int1]["PV"].ToString();
                    theHtml += "</td>";

                    theHtml += "<td>";
                    theHtml += dbSourceDt.Rows[int1]["UV"].ToString();
                    theHtml += "</td>";

                    theHtml += "<td>";
                    theHtml += dbSourceDt.Rows[int1]["IP"].ToString();
                    theHtml += "</td>";

                    theHtml += "</tr>";
                    
                
                }
            }

            LabHtml.Text = theHtml;

            CountDateChart theCountDateChart = new CountDateChart();
            // The table and the chart come from the same XML string, so they always agree.
            LabChar.Text = FusionCharts.RenderChartHTML("/CMSResource/FusionCharts/MSLine.swf", "", theCountDateChart.CreatTimeChart(textxml), "myFirst", "700", "400", false); ;

            //关闭数据库资源
            theCountDate.close();
            theDBAgent.close();

        }


        protected void Page_PreInit(object sender, EventArgs e)
        {


            // The page is two master levels deep, and the outermost master file must be set in
            // PreInit.
            this.Page.Master.Master.MasterPageFile = new MasterConfig().getDefaultMaster();

        }

}
}
