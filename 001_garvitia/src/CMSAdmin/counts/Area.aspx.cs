/*
 * Builds an admin statistics page that shows visit figures for one date, broken down by region, as
 * an HTML table and a 3D pie chart. Page_Load opens a database agent on every request. On first
 * load it also fills the country and province lists and renders today's figures. After that, the
 * date picker or either list runs deal again. deal picks a query from the two list values and gets
 * the result as XML from CountArea. It feeds that one XML string to both the table builder and the
 * chart, then closes the agent. The chosen date survives postbacks in the hidden field HFDate.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using InfoSoftGlobal;

using draribex.Public.Areas;
using draribex.Count.Chart;
using draribex.Count.Module;
using draribex.Count.Config;
using _garvitia.CMSResource.SourceCode.Config;

using _garvitia.CMSResource.SourceCode;
using System.Xml;
using System.IO;

namespace _garvitia.CMSAdmin.counts
{
    public class Area : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.DropDownList DropDownListCountry;
        protected System.Web.UI.WebControls.DropDownList DropDownListProvince;
        protected _garvitia.owncontrol.SelectDate theSelectDate;
        protected System.Web.UI.WebControls.Label LabChart;
        protected System.Web.UI.WebControls.Label LabHtml;
        protected System.Web.UI.WebControls.HiddenField HFDate;

        /// <summary>
        /// Page_Load overwrites this with the agent from WebConection.getDBAgent before any query
        /// runs, so each request works on its own agent.
        /// </summary>
        private draribex.Public.ClientDB.DBAgent theDBAgent = new draribex.Public.ClientDB.DBAgent();
        private CountConfig theCountConfig = new CountConfig();
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs first on every request, before the agent is opened or any control is filled.
            _garvitia.CMSAdmin.counts.Permission.AdminCheckCount.Check(this);

            theDBAgent = WebConection.getDBAgent();
            // Event handlers are not kept between requests, so the date picker's handler is
            // attached on every load, postbacks included, before control events are raised.
            theSelectDate.StatDateEvent += controldeal;
            if (!IsPostBack)
            {
                // DateTime.ToString here and Convert.ToDateTime in the list handlers both use the
                // current culture, so the stored value parses back, to whole seconds, under the
                // same culture.
                HFDate.Value = DateTime.Now.ToString();
                loadCountCountry();
                loadCountProvince();
                // deal runs after both lists are filled because it reads their selected values; on
                // a fresh list the first item is the selected one.
                deal(DateTime.Now);
            }
        }

        private void loadCountCountry()
        {
            // Countries from the table are added only when the setting returns the string "1";
            // otherwise the list keeps only the items it already holds.
            if (theCountConfig.getIsAdd() == "1")
            {
                Country theCountry = new Country();
                theCountry.DBAgent = theDBAgent;
                theCountry.loadCountry();
                if (!theCountry.isEmpty())
                {
                    // The record set works as a cursor: Unit holds the current row and nextRecord
                    // moves on, so the loop reads count() rows in order. Rows named "中国" are not
                    // added; in deal that value selects the province and city view.
                    for (int i = 0; i <= theCountry.count() - 1; i++)
                    {
                        if (theCountry.Unit.Country != "中国")
                        {
                            DropDownListCountry.Items.Add(theCountry.Unit.Country);
                        }
                        theCountry.nextRecord();
                    }
                }

                theCountry.close();
            }
        }

        private void loadCountProvince()
        {
            Province theProvince = new Province();
            theProvince.DBAgent = theDBAgent;

            theProvince.loadProvince();
            // Clearing first lets deal call this again without duplicating entries. "所有" goes
            // first so a rebuilt list selects it by default, with "未知" second and then each
            // province in table order.
            DropDownListProvince.Items.Clear();
            DropDownListProvince.Items.Add("所有");
            DropDownListProvince.Items.Add("未知");
            if (!theProvince.isEmpty())
            {
                for (int i = 0; i <= theProvince.count() - 1; i++)
                {
                    DropDownListProvince.Items.Add(theProvince.Unit.Province);
                    theProvince.nextRecord();
                }
            }

            theProvince.close(); ;
        }

        private void controldeal(object sender, EventArgs e)
        {
            // Stores the picked date so the list handlers can run deal again for the same day on a
            // later postback.
            HFDate.Value = theSelectDate.selectDatetime.ToString();
            deal(theSelectDate.selectDatetime);
        }

        private void deal(DateTime nDealDate)
        {
            String theShowXML;
            CountArea theCountArea = new CountArea();
            theCountArea.DBAgent = theDBAgent;

            // There are three cases by country value. For "中国" with province "所有", the province
            // list is reloaded, which also resets its selection to "所有", and per-province figures
            // are loaded. Any other province loads per-city figures for that province.
            if (DropDownListCountry.SelectedValue == "中国")
            {
                if (DropDownListProvince.SelectedValue == "所有")
                {
                    loadCountProvince();
                    theCountArea.loadProvinceDate(nDealDate, _garvitia.CMSAdmin.counts.Permission.AdminCheckCount.getWid(this));
                    theShowXML = theCountArea.getDateXML(null);
                }
                else
                {
                    theCountArea.loadCityDate(nDealDate, _garvitia.CMSAdmin.counts.Permission.AdminCheckCount.getWid(this), DropDownListProvince.SelectedValue);
                    theShowXML = theCountArea.getDateXML(null);
                }
            }
            else if (DropDownListCountry.SelectedValue == "所有")
            {
                // For "所有", the province list is cut to a single "所有" item and two queries run:
                // nCountArea loads the all-China figures and theCountArea the all-country ones.
                // This is the only case where getDateXML receives a second source instead of null.
                DropDownListProvince.Items.Clear();
                DropDownListProvince.Items.Add("所有");

                CountArea nCountArea = new CountArea();
                nCountArea.DBAgent = theDBAgent;
                nCountArea.loadAllCNDate(nDealDate, _garvitia.CMSAdmin.counts.Permission.AdminCheckCount.getWid(this));

                theCountArea.loadAllCountryDate(nDealDate, _garvitia.CMSAdmin.counts.Permission.AdminCheckCount.getWid(this));
                theShowXML = theCountArea.getDateXML(nCountArea);
            }
            else
            {
                // For any other country, the province list is again cut to "所有" and the figures
                // for that one country are loaded.
                DropDownListProvince.Items.Clear();
                DropDownListProvince.Items.Add("所有");

                theCountArea.loadCountryDate(nDealDate, _garvitia.CMSAdmin.counts.Permission.AdminCheckCount.getWid(this), DropDownListCountry.SelectedValue);
                theShowXML = theCountArea.getDateXML(null);
            }


            // The XML is read into a DataSet and its first table drives the rows. Each row needs
            // the columns field, PV, PVper, UV, UVper, IP, IPper and averagePage.
            DataSet dsALSL = new DataSet();
            dsALSL.ReadXml(XmlReader.Create(new StringReader(theShowXML)));
            DataTable tableALSL = dsALSL.Tables[0];

            string sTBhtml = "";
            if (tableALSL.Rows.Count >= 1)
            {
                for (int i = 0; i <= tableALSL.Rows.Count - 1; i++)
                {
                    sTBhtml = sTBhtml + "<tr >";
                    sTBhtml = sTBhtml + "<td>";
                    // Only the field name is HTML-encoded; the count and percentage columns are
                    // written as returned. With no rows the table body is the empty string.
                    sTBhtml = sTBhtml + HttpUtility.HtmlEncode(tableALSL.Rows[i]["field"].ToString());
                    sTBhtml = sTBhtml + "</td>";
                    sTBhtml = sTBhtml + "<td>";
                    sTBhtml = sTBhtml + tableALSL.Rows[i]["PV"].ToString();
                    sTBhtml = sTBhtml + "</td>";
                    sTBhtml = sTBhtml + "<td>";
                    sTBhtml = sTBhtml + tableALSL.Rows[i]["PVper"].ToString();
                    sTBhtml = sTBhtml + "</td>";
                    sTBhtml = sTBhtml + "<td>";
                    sTBhtml = sTBhtml + tableALSL.Rows[i]["UV"].ToString();
                    sTBhtml = sTBhtml + "</td>";
                    sTBhtml = sTBhtml + "  <td>";
                    sTBhtml = sTBhtml + tableALSL.Rows[i]["UVper"].ToString();
                    sTBhtml = sTBhtml + " </td>";
                    sTBhtml = sTBhtml + " <td>";
                    sTBhtml = sTBhtml + tableALSL.Rows[i]["IP"].ToString();
                    sTBhtml = sTBhtml + " </td>";
                    sTBhtml = sTBhtml + "<td>";
                    sTBhtml = sTBhtml + tableALSL.Rows[i]["IPper"].ToString();
                    sTBhtml = sTBhtml + "</td>";
                    sTBhtml = sTBhtml + "<td>";
                    sTBhtml = sTBhtml + tableALSL.Rows[i]["averagePage"].ToString();
                    sTBhtml = sTBhtml + "</td>";
                    sTBhtml = sTBhtml + "</tr>";
                }
            }

            CountAreaChart CountAreaChart = new CountAreaChart();
            // The same XML string the table used is turned into chart XML by CountAreaChart and
            // embedded through FusionCharts. The empty data URL means the XML is passed inline,
            // with chart id "myFirst", a size of 700 by 400 pixels and debug mode off.
            LabChart.Text = FusionCharts.RenderChartHTML("/CMSResource/FusionCharts/Pie3D.swf", "", CountAreaChart.CreatSEChart(theShowXML), "myFirst", "700", "400", false);


            LabHtml.Text = sTBhtml;
            // Both the query object and the agent are closed here, so deal is the last database
            // work of the request; the next Page_Load opens a new agent.
            theCountArea.close();
            theDBAgent.close();
        }

        protected void DropDownListCountry_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Runs deal for the date kept in HFDate, so changing a list keeps the chosen day
            // instead of jumping to today.
            deal(Convert.ToDateTime(HFDate.Value));
        }

        protected void DropDownListProvince_SelectedIndexChanged(object sender, EventArgs e)
        {
            deal(Convert.ToDateTime(HFDate.Value));
        }
        protected void Page_PreInit(object sender, EventArgs e)
        {
            MasterConfig theMasterConfig = new MasterConfig();
            // Sets the outermost master, two levels above the page, to the configured default
            // during PreInit, the stage where master pages can still be switched.
            this.Page.Master.Master.MasterPageFile = theMasterConfig.getDefaultMaster();

        }
    }
}
