/*
 * Shows client statistics for one day as a pie chart and a table. The category comes from
 * DropDownListClient: browser, brver, lang, os or screen. The date comes from the SelectDate
 * control, or is the current time on the first load. HFDate keeps that date across postbacks, so
 * changing the category later shows the same day. Each path ends in deal, which loads the matching
 * count module, reads its XML, and fills the table rows and the chart.
 */
namespace _garvitia.CMSAdmin.counts
{
    using System;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    using System.Data;
    using System.IO;
    using System.Xml;
    using System.Data.OleDb;

    using draribex.Count.Module;
    using draribex.Public.ClientDB;
    using draribex.Public.PFW;
    using System.Transactions;
    using _garvitia.CMSAdmin.counts.Permission;
    using draribex.Count.Chart;
    using InfoSoftGlobal;
    using _garvitia.owncontrol;

    public partial class Client : System.Web.UI.Page
    {
        /// <summary>
        /// The check runs on every request, before any data is loaded.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            AdminCheckCount.Check(this);
            // Event handlers are not kept across requests, so the subscription must happen on
            // every load, postbacks included, or the date control's event would not reach
            // controldeal.
            theSelectDate.StatDateEvent += new StatDatedelegate(controldeal);
            if (IsPostBack == false)
            {
                // Stores the date in the same DateTime.ToString form that Convert.ToDateTime
                // parses back in DropDownListClient_SelectedIndexChanged.
                HFDate.Value = DateTime.Now.ToString();
                deal(DateTime.Now);
            }
        }

        /// <summary>
        /// Raised by the date control. It records the chosen date in HFDate before rendering, so a
        /// later category change still uses that date.
        /// </summary>
        void controldeal(object sender, System.EventArgs e)
        {
            HFDate.Value = theSelectDate.selectDatetime.ToString();
            deal(theSelectDate.selectDatetime);
        }
        /// <summary>
        /// Builds the statistics for nDealDate and the category in DropDownListClient. One agent is
        /// shared by the chosen module and is closed at the end.
        /// </summary>
        void deal(DateTime nDealDate)
        {


            DBAgent theDBAgent = new DBAgent();
            theDBAgent = _garvitia.CMSResource.SourceCode.WebConection.getDBAgent();
            string result = "";




            // Every case follows the same steps: attach the agent, call loadDate with the date and
            // the site id from AdminCheckCount.getWid, read the XML, then close the module. The
            // module's close is separate from the shared agent, which stays open until the end of
            // deal.
            switch (DropDownListClient.SelectedValue)
            {
                case "browser":

                    CountBrowser theCountBrowser = new CountBrowser();
                    theCountBrowser.DBAgent = theDBAgent;
                    theCountBrowser.loadDate(nDealDate, AdminCheckCount.getWid(this));
                    result = theCountBrowser.getDateXML();
                    theCountBrowser.close();
                    break;
                case "brver":

                    CountBrVer theCountBrver = new CountBrVer();
                    theCountBrver.DBAgent = theDBAgent;
                    theCountBrver.loadDate(nDealDate, AdminCheckCount.getWid(this));
                    result = theCountBrver.getDateXML();
                    theCountBrver.close();
                    break;
                case "lang":

                    CountLang theCountLang = new CountLang();
                    theCountLang.DBAgent = theDBAgent;
                    theCountLang.loadDate(nDealDate, AdminCheckCount.getWid(this));
                    result = theCountLang.getDateXML();
                    theCountLang.close();
                    break;
                case "os":

                    CountOS theCountOS = new CountOS();
                    theCountOS.DBAgent = theDBAgent;
                    theCountOS.loadDate(nDealDate, AdminCheckCount.getWid(this));
                    result = theCountOS.getDateXML();
                    theCountOS.close();
                    break;
                case "screen":
                    CountScreen theCountScreen = new CountScreen();
                    theCountScreen.DBAgent = theDBAgent;
                    theCountScreen.loadDate(nDealDate, AdminCheckCount.getWid(this));
                    result = theCountScreen.getDateXML();
                    theCountScreen.close();
                    break;
                default: break;
            }
            LabType.Text = DropDownListClient.SelectedItem.Text;


            DataSet theDataSet = new DataSet();
            // The XML is read into a DataSet. Only the first table is used, and its rows are
            // expected to have the columns field, PV, PVper, UV, UVper, IP and IPper.
            theDataSet.ReadXml(XmlReader.Create(new StringReader(result)));
            DataTable theDataTable = theDataSet.Tables[0];
            string html = "";
            if (theDataTable.Rows.Count >= 1)
            {
            
                // Adds one row per data row. For two data rows the output has two <tr> blocks,
                // each with seven cells in the column order above.
                for (int i = 0; i <= theDataTable.Rows.Count - 1; i++)
                {
                    html += "<tr >";
                    html += "<td>";
                    // Only the category name is HTML-encoded. The counts and percentages are
                    // written as they are.
                    html += Server.HtmlEncode(theDataTable.Rows[i]["field"].ToString());
                    html += "</td>";
                    html += "<td>";
                    html += theDataTable.Rows[i]["PV"].ToString();
                    html += "</td>";
                    html += "<td>";
                    html += theDataTable.Rows[i]["PVper"].ToString();
                    html += "</td>";
                    html += "<td>";
                    html += theDataTable.Rows[i]["UV"].ToString();
                    html += "</td>";
                    html += "  <td>";
                    html += theDataTable.Rows[i]["UVper"].ToString();
                    html += " </td>";
                    html += " <td>";
                    html += theDataTable.Rows[i]["IP"].ToString();
                    html += " </td>";
                    html += "<td>";
                    html += theDataTable.Rows[i]["IPper"].ToString();
                    html += "</td>";
                    html += "</tr>";
                }
            }
            CountClientChart theCountClientChart = new CountClientChart();
            // The same XML and the selected category value feed the Pie3D chart, drawn at 700 by
            // 400.
            LabChart.Text = FusionCharts.RenderChartHTML(
                      "/CMSResource/FusionCharts/Pie3D.swf", "", theCountClientChart.CreatSEChart(result, DropDownListClient.SelectedValue),
                      "myFirst", "700", "400", false);

            LabHtml.Text = html;
            theDBAgent.close();
        }

        /// <summary>
        /// Renders again for the date kept in HFDate, so the chart and table stay on the chosen
        /// day.
        /// </summary>
        protected void DropDownListClient_SelectedIndexChanged(object sender, EventArgs e)
        {
            deal(Convert.ToDateTime(HFDate.Value));
        }
        /// <summary>
        /// 动态修改母版页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_PreInit(object sender,
 EventArgs e)
        {
            _garvitia.CMSResource.SourceCode.Config.MasterConfig theMasterConfig = new _garvitia.CMSResource.SourceCode.Config.MasterConfig();
            // Sets the master file of this page's master's master. The page therefore needs two
            // levels of master pages, or this throws a NullReferenceException.
            this.Page.Master.Master.MasterPageFile = theMasterConfig.getDefaultMaster();
        }
    }
}
