/*
 * Admin page that refreshes the current day's counter data, after the count permission check. A
 * request with ajax=true renders a waiting message plus the ajaxSubmit() call; any other request
 * is redirected to the local page with ajax=false. Each timer tick recounts today's data for the
 * site from AdminCheckCount.getWid, logs any error and redirects with ajax=true.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace _garvitia.admin.counts
{
    public class dealday : System.Web.UI.Page
    {
        private draribex.Public.ClientDB.DBAgent theDBAgent=new draribex.Public.ClientDB.DBAgent();
        public  string pageUrl="";
        public string bodyrun = "";
        public string ajaxrun = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            _garvitia.CMSAdmin.counts.Permission.AdminCheckCount.Check(this);
            string nAjax=draribex.Public.Web.SQLFilter.Filter1Common(Request.QueryString["ajax"]);
            if (nAjax=="true")
            {
                this.pageUrl = draribex.Public.Web.SQLFilter.Filter1Common(Request.QueryString["page"]);
                this.bodyrun = "ajaxSubmit();";;
                this.ajaxrun = "<div id=\"main\" style=\"text-align:center;width:100%;\">刷新当天数据...<br/><br/><img src=\"/CMSAdmin/images/wait.gif\"/></div>";
            }
            else
            {
                Response.Redirect(getLocalPage() + "?ajax=false");
            }

        }

        /// <summary>
        /// 查询中的page，只转向本站的相对地址，否则转向main.aspx
        /// </summary>
        private string getLocalPage()
        {
            string nPage = draribex.Public.Web.SQLFilter.Filter1Common(Request.QueryString["page"]);
            string theUrl = nPage.Trim().Replace('\\', '/');
            if (nPage == "" || theUrl.StartsWith("//") || !Uri.IsWellFormedUriString(theUrl, UriKind.Relative))
            {
                return "main.aspx";
            }
            return nPage;
        }

        protected void TimerDay_Tick(object sender, EventArgs e)
        {
            try
            {
                theDBAgent = _garvitia.CMSResource.SourceCode.WebConection.getDBAgent();
                draribex.Count.Control.CountPage theCount = new draribex.Count.Control.CountPage();
                theCount.DBAgent = theDBAgent;
                theCount.Count(System.DateTime.Now, _garvitia.CMSAdmin.counts.Permission.AdminCheckCount.getWid(this));
                theDBAgent.close();
            }
            catch (Exception ex)
            {
                draribex.Public.Log.AlertLog.setError(ex, "更新当天出错");
            }
            finally
            {
                // Placed in finally, so the redirect happens whether counting succeeded or failed.
                Response.Redirect(getLocalPage() + "?ajax=true");
            }
        }

        protected void Page_PreInit(object sender, EventArgs e)
        {
            // Master page files can only be set during PreInit.
            this.Page.Master.Master.MasterPageFile = new _garvitia.CMSResource.SourceCode.Config.MasterConfig().getDefaultMaster();
        }
    }
}
