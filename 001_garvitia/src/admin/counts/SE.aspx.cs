/*
 * Shows CountSE statistics for one count site on one day. Load checks count rights and attaches a
 * handler to SelectDate's StatDateEvent. The first request renders the current date, and later
 * requests render the date the control reports. deal loads the data as XML, reads it into a
 * DataSet, builds one table row per record, and renders a FusionCharts pie from the same XML.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace _garvitia.admin.counts
{
    public class SE : System.Web.UI.Page
    {
        protected _garvitia.owncontrol.SelectDate theSelectDate;
        protected Label LabChart;
        protected Label LabHtml;

        protected void Page_Load(object sender, EventArgs e)
        {
            _garvitia.CMSAdmin.counts.Permission.AdminCheckCount.Check(this);
            // The handler is attached on every request, postbacks included, because event
            // subscriptions do not survive between requests.
            this.theSelectDate.StatDateEvent += new _garvitia.owncontrol.StatDatedelegate(this.controldeal);
            if (!IsPostBack)
            {
                // Only the first request renders here; on postbacks new output comes only through
                // controldeal when the control raises its event.
                this.deal(DateTime.Now);
            }
        }
        private void controldeal(object sender,EventArgs e)
        {
            this.deal(this.theSelectDate.selectDatetime);
        }
        private void deal(DateTime nDealDate)
        {
            draribex.Public.ClientDB.DBAgent theDBAgent = new draribex.Public.ClientDB.DBAgent();
            theDBAgent = _garvitia.CMSResource.SourceCode.WebConection.getDBAgent();
            draribex.Count.Module.CountSE theCountSE = new draribex.Count.Module.CountSE();
            theCountSE.DBAgent = theDBAgent;
            theCountSE.loadDate(nDealDate, _garvitia.CMSAdmin.counts.Permission.AdminCheckCount.getWid(this));
            // This one XML string feeds both the table below and the chart.
            string mydate = theCountSE.getDateXML();
            DataSet theSE = new DataSet();
            theSE.ReadXml(System.Xml.XmlReader.Create(new System.IO.StringReader(mydate)));
            // Tables[0] needs the XML to yield at least one table, or the indexer throws.
            DataTable theTable = theSE.Tables[0];
            string html = "";
            if (theTable.Rows.Count >= 1)
            {
                for (int i = 0; i <= theTable.Rows.Count - 1; i++)
                {
                    html += "<tr class=tlist-item sum>";
                    html += "<td>";
                    // Every row must have the columns field, PV, PVper, UV, UVper, IP, IPper,
                    // averagePage and averageAccess, or the column lookup throws.
                    html += theTable.Rows[i]["field"].ToString();
                    html += "</td>";
                    html += "<td>";
                    html += theTable.Rows[i]["PV"].ToString();
                    html += "</td>";
                    html += "<td>";
                    html += theTable.Rows[i]["PVper"].ToString();
                    html += "</td>";
                    html += "<td>";
                    html += theTable.Rows[i]["UV"].ToString();
                    html += "</td>";
                    html += "  <td>";
                    html += theTable.Rows[i]["UVper"].ToString();
                    html += " </td>";
                    html += " <td>";
                    html += theTable.Rows[i]["IP"].ToString();
                    html += " </td>";
                    html += "<td>";
                    html += theTable.Rows[i]["IPper"].ToString();
                    html += "</td>";
                    html += "<td>";
                    html += theTable.Rows[i]["averagePage"].ToString();
                    html += "</td>";
                    html += "<td>";
                    html += theTable.Rows[i]["averageAccess"].ToString();
                    html += "</td>";
                    html += "</tr>";
                }
            }
            draribex.Count.Chart.CountSEChart theChart = new draribex.Count.Chart.CountSEChart();
            // The arguments are the chart file, an empty data URL, the chart XML built from
            // mydate, the chart id "myFirst", and a 700 by 400 size with debug off. The empty URL
            // means the chart draws from the inline XML.
            this.LabChart.Text = InfoSoftGlobal.FusionCharts.RenderChartHTML("/CMSResource/FusionCharts/Pie3D.swf", "", theChart.CreatSEChart(mydate), "myFirst", "700", "400", false);
            this.LabHtml.Text = html;
            theCountSE.close();
            // The loader is closed first, then the agent created at the start of deal.
            theDBAgent.close();
        }

        protected void Page_PreInit(object sender, EventArgs e)
        {
            _garvitia.CMSResource.SourceCode.Config.MasterConfig mymaster = new _garvitia.CMSResource.SourceCode.Config.MasterConfig();
            this.Page.Master.Master.MasterPageFile = mymaster.getDefaultMaster();
        }
}
}
