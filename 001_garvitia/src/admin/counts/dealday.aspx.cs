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
                string nPage = draribex.Public.Web.SQLFilter.Filter1Common(Request.QueryString["page"]);
                Response.Redirect((IsLocalUrl(nPage) ? nPage : "main.aspx") + "?ajax=false");
            }

        }

        /// <summary>
        /// 只转向本站的相对地址
        /// </summary>
        private static bool IsLocalUrl(string nUrl)
        {
            if (string.IsNullOrEmpty(nUrl)) return false;
            string theUrl = nUrl.Trim().Replace('\\', '/');
            if (theUrl.StartsWith("//")) return false;
            return Uri.IsWellFormedUriString(theUrl, UriKind.Relative);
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
                string nPage = draribex.Public.Web.SQLFilter.Filter1Common(Request.QueryString["page"]);
                Response.Redirect((IsLocalUrl(nPage) ? nPage : "main.aspx") + "?ajax=true");
            }
        }

        protected void Page_PreInit(object sender, EventArgs e)
        {
            this.Page.Master.Master.MasterPageFile = new _garvitia.CMSResource.SourceCode.Config.MasterConfig().getDefaultMaster();
        }
    }
}
