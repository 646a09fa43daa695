/*
 * Works as the entry step before the statistics main page. It records which site (wid) and site
 * name the admin is working on. Then it either sends them straight to main.aspx or lets them bring
 * today's figures up to date first. Configuration decides the route: automatic counting redirects
 * at once. Otherwise, a check of whether today is already processed, or an ajax flag from the
 * query string, chooses between showing the update button, starting a script-driven update, or
 * redirecting. ButDay_Click runs the daily processing and then redirects to main.aspx, keeping the
 * ajax flag.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using draribex.Count.Config;
using draribex.Count.Control;
using draribex.Count.Module;

using _garvitia.CMSResource.SourceCode;

using _garvitia.CMSResource.SourceCode.Config;

namespace _garvitia.CMSAdmin.counts
{
    public class defaultSubmit : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.Button ButDay;
        protected System.Web.UI.WebControls.HyperLink HyperLink;
        protected System.Web.UI.WebControls.HiddenField HDAjax;

        private CountConfig theCountConfig = new CountConfig();

        private draribex.Public.ClientDB.DBAgent theDBAgent = new draribex.Public.ClientDB.DBAgent();

        /// <summary>
        /// bodyrun holds a script call and ajaxrun the waiting-message HTML for the ajax route; on
        /// every other route both stay empty.
        /// </summary>
        public string bodyrun = "";
        public string ajaxrun = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            _garvitia.CMSAdmin.Permission.AdminCheck.Check(this);

            if (!IsPostBack)
            {
                string ajax = "false";
                // Both query values pass through the SQL filter before use. wid is checked against
                // the user before setWid and setSiteName store the values, and ButDay_Click reads
                // the wid back through getWid.
                string wid = draribex.Public.Web.SQLFilter.Filter1Common(Request.QueryString["wid"]);
                string sitename = draribex.Public.Web.SQLFilter.Filter1Common(Request.QueryString["sitename"]);

                _garvitia.CMSAdmin.counts.Permission.AdminCheckCount.CheckWidIsUser(this, wid);
                _garvitia.CMSAdmin.counts.Permission.AdminCheckCount.setWid(this, wid);
                _garvitia.CMSAdmin.counts.Permission.AdminCheckCount.setSiteName(this, sitename);

                // Opened only on first load; a postback to ButDay_Click opens its own agent.
                theDBAgent = WebConection.getDBAgent();

                // Response.Redirect ends the request, so the agent is closed before it rather than
                // after.
                if (theCountConfig.IsServerAutoCount() || theCountConfig.IsGlobalAutoCount())
                {
                    theDBAgent.close();
                    Response.Redirect("main.aspx");
                }
                else
                {
                    // When every page view is counted, the update button and link appear only
                    // while today is not yet processed; once it is, the admin is sent to
                    // main.aspx.
                    if (theCountConfig.IsAutoEveryPageInCount())
                    {
                        if (!CurrentDateIsDeal(wid))
                        {
                            ButDay.Visible = true;
                            HyperLink.Visible = true;

                            bodyrun = "";
                            ajaxrun = "";
                        }
                        else
                        {
                            theDBAgent.close();
                            Response.Redirect("main.aspx");
                        }
                    }
                    else
                    {
                        ajax = draribex.Public.Web.SQLFilter.Filter1Common(Request.QueryString["ajax"]);
                        // A missing or empty ajax value counts as "true", so the script-driven
                        // update is the default. The value is kept in HDAjax so ButDay_Click can
                        // pass it back to main.aspx.
                        if (ajax == "" || ajax == null)
                        {
                            ajax = "true";
                        }

                        HDAjax.Value = ajax;
                        if (ajax == "true")
                        {
                            // The ajax route hides the manual controls, leaves the start of the
                            // update to the script call in bodyrun, and shows the waiting message
                            // in the meantime.
                            this.ButDay.Visible = false;
                            this.HyperLink.Visible = false;

                            this.bodyrun = "ajaxSubmit();";
                            this.ajaxrun = "<div id=\"main\" style=\"text-align:center;width:100%;\">统计进行中，可能需要十几分钟，请耐心等候...<br /><br /><img src=\"/CMSAdmin/images/wait.gif\"  /><br /><br />如果超过30分钟或者更新出错，<a href=\"main.aspx?ajax=true\">请直接点击进入</a></div>";
                        }
                        else
                        {
                            // Any ajax value other than "true" behaves like the every-page route,
                            // but the redirect carries ajax=false.
                            if (!CurrentDateIsDeal(wid))
                            {
                                ButDay.Visible = true;
                                HyperLink.Visible = true;

                                bodyrun = "";
                                ajaxrun = "";
                            }
                            else
                            {
                                theDBAgent.close();
                                Response.Redirect("main.aspx?ajax=false");
                            }
                        }
                    }
                }
                // Paths that redirect close the agent before leaving; the rest close it here.
                theDBAgent.close();
            }
        }

        protected void ButDay_Click(object sender, EventArgs e)
        {
            try
            {
                // A postback reaches this handler without Page_Load having opened an agent, so it
                // opens one here.
                theDBAgent = WebConection.getDBAgent();

                // The per-day totals for the site are processed first, then the page counts for
                // the current time; both use the same agent.
                CountTotal theCountTotal = new CountTotal();
                theCountTotal.DBAgent = theDBAgent;
                theCountTotal.EveryDayDeal(_garvitia.CMSAdmin.counts.Permission.AdminCheckCount.getWid(this));

                CountPage theCountPage = new CountPage();
                theCountPage.DBAgent = theDBAgent;
                theCountPage.Count(DateTime.Now, _garvitia.CMSAdmin.counts.Permission.AdminCheckCount.getWid(this));

                theDBAgent.close();
            }
            catch (Exception ex)
            {
                // A failure is logged and not shown to the admin. The redirect in finally still
                // runs, so the admin always lands on main.aspx with the ajax mode kept.
                draribex.Public.Log.AlertLog.setError(ex, "更新当天出错");
            }
            finally
            {
                Response.Redirect("main.aspx?ajax=" + this.HDAjax.Value);
            }
        }
        private bool CurrentDateIsDeal(string nwid)
        {
            // Returns true when today's figures for the given site are already processed. It
            // borrows the page's agent, so that agent must be open; only the command object is
            // closed, and the agent stays open for the caller.
            bool result = false;

            CountSiteSQLCommand theCountSiteSQLCommand = new CountSiteSQLCommand();
            theCountSiteSQLCommand.DBAgent = theDBAgent;
            result = theCountSiteSQLCommand.isCurrentAleardyDeal(nwid);

            theCountSiteSQLCommand.close();
            theCountSiteSQLCommand = null;
            return result;
        }
        protected void Page_PreInit(object sender, EventArgs e)
        {
            MasterConfig theMasterConfig = new MasterConfig();

            this.Page.Master.MasterPageFile = theMasterConfig.getDefaultMaster();

        }
    }
}
