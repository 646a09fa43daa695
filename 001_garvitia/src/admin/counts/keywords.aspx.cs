/*
 * Shows search-engine referral statistics for one date for the current site. It gives either a
 * summary across all engines or the keyword list for one engine. The engine list comes from
 * EngineConfig, and the selected entry picks one of two views in a MultiView. Each view gets its
 * data as XML from CountKeyword and turns it into table rows and a pie chart. The date survives
 * postbacks in HFDate, and both the date picker and the engine list run deal again. Links built
 * from stored URLs pass through linkHref.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.IO;
using System.Xml;
using InfoSoftGlobal;

using draribex.Count.Config;
using draribex.Count.Module;
using draribex.Count.Chart;
using _garvitia.CMSResource.SourceCode.Config;

using _garvitia.CMSResource.SourceCode;

namespace _garvitia.admin.counts
{
    public class keywords : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.DropDownList DropDownListKeywords;
        protected _garvitia.owncontrol.SelectDate theSelectDate;
        protected System.Web.UI.WebControls.MultiView theMultiView;
        protected System.Web.UI.WebControls.View Viewall;
        protected System.Web.UI.WebControls.Label LabAll;
        protected System.Web.UI.WebControls.Label LabHtml;
        protected System.Web.UI.WebControls.View Viewone;
        protected System.Web.UI.WebControls.Label LabOne;
        protected System.Web.UI.WebControls.Label LabkeywordHtml;
        protected System.Web.UI.WebControls.HiddenField HFDate;

        /// <summary>
        /// Page_Load overwrites this with the agent from WebConection.getDBAgent before any query;
        /// deal closes it in both views.
        /// </summary>
        private draribex.Public.ClientDB.DBAgent theDBAgent = new draribex.Public.ClientDB.DBAgent();
        private EngineConfig theEngineConfig = new EngineConfig();
        protected void Page_Load(object sender, EventArgs e)
        {
            _garvitia.CMSAdmin.counts.Permission.AdminCheckCount.Check(this);

            theDBAgent = WebConection.getDBAgent();

            // Attached on every request because event handlers are not kept across postbacks.
            theSelectDate.StatDateEvent += controldeal;
            if (!IsPostBack)
            {
                HFDate.Value = DateTime.Now.ToString();
                // Engines are loaded before deal, which reads the selected entry.
                loadm_engine();
                deal(DateTime.Now);
            }
        }

        //加载搜索引擎
        private void loadm_engine()
        {
            // Each host name is appended after any items already in the list, in the order
            // EngineConfig returns them; an empty list adds nothing.
            System.Collections.ArrayList theHostNameList = theEngineConfig.getHostNameList();
            if (theHostNameList.Count >= 1)
            {
                for (int i = 0; i <= theHostNameList.Count - 1; i++)
                {
                    DropDownListKeywords.Items.Add((theHostNameList[i].ToString()));
                }
            }
        }

        private void controldeal(object sender, EventArgs e)
        {
            // The picked date is kept so a later change of engine runs deal for that same day.
            HFDate.Value = theSelectDate.selectDatetime.ToString();
            deal(theSelectDate.selectDatetime);
        }

        private void deal(DateTime nDealDate)
        {
            // The value "所有" selects the summary view at index 0. Any other value is taken as one
            // engine's host name and selects the single-engine view at index 1.
            if (DropDownListKeywords.SelectedItem.Value == "所有")
            {
                this.theMultiView.ActiveViewIndex = 0;
                CountKeyword theCountKeyword = new CountKeyword();
                theCountKeyword.DBAgent = theDBAgent;

                // loadKeywords runs before getAllDateXML with the same date and wid; the first
                // table of the XML then supplies one row per entry.
                theCountKeyword.loadKeywords(nDealDate, _garvitia.CMSAdmin.counts.Permission.AdminCheckCount.getWid(this));
                String strALSL = theCountKeyword.getAllDateXML(nDealDate, _garvitia.CMSAdmin.counts.Permission.AdminCheckCount.getWid(this));
                DataSet dsALSL = new DataSet();
                dsALSL.ReadXml(XmlReader.Create(new StringReader(strALSL)));
                DataTable tableALSL = dsALSL.Tables[0];

                string sTBhtml = "";
                if (tableALSL.Rows.Count >= 1)
                {
                    for (int i = 0; i <= tableALSL.Rows.Count - 1; i++)
                    {
                        sTBhtml = sTBhtml + "<tr >";
                        sTBhtml = sTBhtml + "<td>";
                        // The field text has '<' and '>' removed rather than being encoded.
                        sTBhtml = sTBhtml + tableALSL.Rows[i]["field"].ToString().Replace("<", "").Replace(">", "");
                        sTBhtml = sTBhtml + "</td>";
                        sTBhtml = sTBhtml + "<td>";
                        sTBhtml = sTBhtml + tableALSL.Rows[i]["total"].ToString();
                        sTBhtml = sTBhtml + "</td>";
                        sTBhtml = sTBhtml + "<td>";
                        // For gg, baidu and yahoo, a count of "0" or the "合计" row is written as
                        // plain text; any other count becomes a link to the matching url column,
                        // opened in a new window. For example, gg "12" with ggurl
                        // "page.aspx?a=1&b=2" gives a link reading 12 whose href is
                        // page.aspx?a=1&amp;b=2.
                        if (tableALSL.Rows[i]["gg"].ToString() == "0" || tableALSL.Rows[i]["field"].ToString() == "合计")
                        {
                            sTBhtml = sTBhtml + tableALSL.Rows[i]["gg"].ToString();
                        }
                        else
                        {
                            sTBhtml = sTBhtml + "<a href='" + linkHref(tableALSL.Rows[i]["ggurl"].ToString()) + "' target='_blank'>" + HttpUtility.HtmlEncode(tableALSL.Rows[i]["gg"].ToString()) + "</a>";
                        }
                        sTBhtml = sTBhtml + "</td>";
                        sTBhtml = sTBhtml + "<td>";
                        if (tableALSL.Rows[i]["baidu"].ToString() == "0" || tableALSL.Rows[i]["field"].ToString() == "合计")
                        {
                            sTBhtml = sTBhtml + tableALSL.Rows[i]["baidu"].ToString();
                        }
                        else
                        {
                            sTBhtml = sTBhtml + "<a href='" + linkHref(tableALSL.Rows[i]["baiduurl"].ToString()) + "' target='_blank'>" + HttpUtility.HtmlEncode(tableALSL.Rows[i]["baidu"].ToString()) + "</a>";
                        }

                        sTBhtml = sTBhtml + "</td>";
                        sTBhtml = sTBhtml + "<td>";
                        if (tableALSL.Rows[i]["yahoo"].ToString() == "0" || tableALSL.Rows[i]["field"].ToString() == "合计")
                        {
                            sTBhtml = sTBhtml + tableALSL.Rows[i]["yahoo"].ToString();
                        }
                        else
                        {
                            sTBhtml = sTBhtml + "<a href='" + linkHref(tableALSL.Rows[i]["yahoourl"].ToString()) + "' target='_blank'>" + HttpUtility.HtmlEncode(tableALSL.Rows[i]["yahoo"].ToString()) + "</a>";
                        }

                        sTBhtml = sTBhtml + "</td>";
                        sTBhtml = sTBhtml + "<td>";
                        // The other and per columns are written as returned, without links.
                        sTBhtml = sTBhtml + tableALSL.Rows[i]["other"].ToString();
                        sTBhtml = sTBhtml + "</td>";
                        sTBhtml = sTBhtml + "<td>";
                        sTBhtml = sTBhtml + tableALSL.Rows[i]["per"].ToString();
                        sTBhtml = sTBhtml + "</td>";
                        sTBhtml = sTBhtml + "</tr>";
                    }
                }

                LabHtml.Text = sTBhtml;


                CountKeywordChart theCountKeywordChart = new CountKeywordChart();
                // Chart XML is built from the same string the table used, then embedded inline
                // through an empty data URL as a 700 by 400 pie with id "myFirst" and debug off.
                LabAll.Text = FusionCharts.RenderChartHTML("/CMSResource/FusionCharts/Pie3D.swf", "", theCountKeywordChart.CreatAllChart(strALSL), "myFirst", "700", "400", false);

                theCountKeyword.close();
                theDBAgent.close();
            }
            else
            {
                this.theMultiView.ActiveViewIndex = 1;
                string sTBhtml = "";
                CountKeyword theCountKeyword = new CountKeyword();
                theCountKeyword.DBAgent = theDBAgent;

                // The selected host name is passed to both calls, so the rows are limited to that
                // engine.
                theCountKeyword.loadOneKeywords(nDealDate, _garvitia.CMSAdmin.counts.Permission.AdminCheckCount.getWid(this), DropDownListKeywords.SelectedValue);
                String strALSL = theCountKeyword.getOneDateXML(nDealDate, _garvitia.CMSAdmin.counts.Permission.AdminCheckCount.getWid(this), DropDownListKeywords.SelectedValue);
                DataSet dsALSL = new DataSet();
                dsALSL.ReadXml(XmlReader.Create(new StringReader(strALSL)));
                DataTable tableALSL = dsALSL.Tables[0];
                if (tableALSL.Rows.Count >= 1)
                {
                    for (int i = 0; i <= tableALSL.Rows.Count - 1; i++)
                    {
                        sTBhtml = sTBhtml + "<tr class='tlist-item sum'>";
                        sTBhtml = sTBhtml + "<td>";
                        // Every row except "合计" links its field text to SEUrl. urlFrom is shown
                        // and linked on every row, and PV is HTML-encoded.
                        if (tableALSL.Rows[i]["field"].ToString() != "合计")
                        {
                            sTBhtml = sTBhtml + "<a href='" + linkHref(tableALSL.Rows[i]["SEUrl"].ToString()) + "' target='_blank'>" + HttpUtility.HtmlEncode(tableALSL.Rows[i]["field"].ToString()) + "</a>";
                        }
                        else
                        {
                            sTBhtml = sTBhtml + HttpUtility.HtmlEncode(tableALSL.Rows[i]["field"].ToString());
                        }

                        sTBhtml = sTBhtml + "</td>";
                        sTBhtml = sTBhtml + "<td>";
                        sTBhtml = sTBhtml + "<a href='" + linkHref(tableALSL.Rows[i]["urlFrom"].ToString()) + "' target='_blank'>"+ HttpUtility.HtmlEncode(tableALSL.Rows[i]["urlFrom"].ToString()) +"</a>";
                        sTBhtml = sTBhtml + "</td>";
                        sTBhtml = sTBhtml + "<td>";
                        sTBhtml = sTBhtml + HttpUtility.HtmlEncode(tableALSL.Rows[i]["PV"].ToString());
                        sTBhtml = sTBhtml + "</td>";
                        sTBhtml = sTBhtml + "<td>";
                        sTBhtml = sTBhtml + tableALSL.Rows[i]["per"].ToString();
                        sTBhtml = sTBhtml + "</td>";
                        sTBhtml = sTBhtml + "</tr>";
                    }
                }

                LabkeywordHtml.Text = sTBhtml;


                CountKeywordChart theCountKeywordChart = new CountKeywordChart();
                LabOne.Text = FusionCharts.RenderChartHTML("/CMSResource/FusionCharts/Pie3D.swf", "", theCountKeywordChart.CreatOneChart(strALSL), "myFirst", "700", "400", false);

                theCountKeyword.close();
                theDBAgent.close();
            }
        }

        private static string linkHref(string url)
        {
            Uri uri;
            if (!Uri.TryCreate(url, UriKind.RelativeOrAbsolute, out uri)
                || (uri.IsAbsoluteUri && uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps))
            {
                return "#";
            }
            return HttpUtility.HtmlAttributeEncode(url);
        }

        protected void DropDownListKeywords_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Uses the date kept in HFDate, so switching engines stays on the chosen day.
            deal(Convert.ToDateTime(HFDate.Value));
        }
        protected void Page_PreInit(object sender, EventArgs e)
        {
            MasterConfig theMasterConfig = new MasterConfig();
            // Replaces the outermost master, two levels up, with the configured default during
            // PreInit, while master pages can still change.
            this.Page.Master.Master.MasterPageFile = theMasterConfig.getDefaultMaster();
        }
    }
}
