/*
 * Admin master page that, on each load, builds a login helper from the hosting page and stores
 * whether a user is logged in. The page markup can then call helpers for a logout link and a
 * version string.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using _garvitia.CMSResource.SourceCode.Config;
using draribex.UserActor;
namespace _garvitia.CMSAdmin
{
    public partial class Default : System.Web.UI.MasterPage
    {
        private DBWebUserLogin theDBWebUserLogin;
        public bool isLogin = false;
        protected void Page_Load(object sender, EventArgs e)
        {
            theDBWebUserLogin = new DBWebUserLogin(this.Page);
            isLogin = theDBWebUserLogin.IsLogined();
        }

        /// <summary>
        /// Uses the helper created in Page_Load, so it is only valid after that has run. It returns
        /// an empty string when no user is logged in and the logout link otherwise.
        /// </summary>
        public string UserLoginStat()
        {
            string Ulin = "";
            if (theDBWebUserLogin.IsLogined())
            {
                Ulin = "<a href='/CMSAdmin/logout.aspx'>注销登录</a>";
            }
            return Ulin;

        }
        public string getVersionString()
        {
            return CMSVersions.getCountVersionString();
        }
    }
}
