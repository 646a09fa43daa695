/*
 * Master page for the internet-monitor admin area. It gives content markup a logout link when the
 * visitor is logged in and the version string from CMSVersions.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;


namespace _garvitia.CMSAdmin.InternetMonitor
{
    public class InternetMonitor : System.Web.UI.MasterPage
    {
        protected Menu MenuCount;
        protected ContentPlaceHolder ContentPlaceHolderInternet;

        protected void Page_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Returns the logout anchor HTML only for a logged-in visitor and an empty string
        /// otherwise, so markup can embed the result directly.
        /// </summary>
        public string UserLoginStat()
        {
            string sReturn = "";
            draribex.UserActor.DBWebUserLogin theDBWebUserLogin = new draribex.UserActor.DBWebUserLogin(this.Page);
            if (theDBWebUserLogin.IsLogined())
            {
                sReturn = "<a href='/CMSAdmin/logout.aspx'>注销登录</a>";
            }
            return sReturn;
        }

        public string getVersionString()
        {
            return _garvitia.CMSResource.SourceCode.Config.CMSVersions.getCountVersionString();
        }
    }
}
