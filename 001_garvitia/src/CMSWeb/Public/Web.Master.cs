/*
 * Master page of the public site. Page_Load does nothing; UserLoginStat builds an HTML fragment
 * from the visitor's login state through DBWebUserLogin, and SEOConfig supplies the site name used
 * in link titles.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using draribex.UserActor;
using draribex.Count.Control;

using _garvitia.CMSResource.SourceCode;
using _garvitia.CMSResource.SourceCode.Config;

namespace _garvitia.CMSWeb.Public
{
    public class Web : System.Web.UI.MasterPage
    {
        protected ContentPlaceHolder head;
        protected HtmlForm form1;
        protected ContentPlaceHolder ContentPlaceHolderMaster;
        protected SEOConfig theSEOConfig = new SEOConfig();

        protected void Page_Load(object sender, EventArgs e)
        {
          
        }

        /// <summary>
        /// For a logged-in user it returns the name, a switch-back link for a master admin, and
        /// links to the admin area and logout. Otherwise it returns login, forgotten-password and
        /// register links.
        /// </summary>
        public string UserLoginStat()
        {

            string nlogin = "";
            DBWebUserLogin nuserlogin = new DBWebUserLogin(this.Page);
            if (nuserlogin.IsLogined() == true)
            {
                // The user name is HTML-encoded before it goes into the markup.
                nlogin = "用户名：" + HttpUtility.HtmlEncode(nuserlogin.getLoginUserName());

                //如果masteradmin 用户登录 显然切换登录用户
                if (nuserlogin.isMasterAdminLogin() == true)
                {
                    // Only shown when the master admin is logged in as another user, letting them
                    // switch back.
                    nlogin += "&nbsp;<a href='/CMSMaster/Permission/MasterChange.aspx?type=tomaster'>切换回MasterAdmin</a>&nbsp;";
                }

                nlogin += "&nbsp;<a href='/CMSAdmin/'>进入管理后台</a>&nbsp;<a href='/CMSAdmin/logout.aspx'>注销登录</a>";
            }
            else
            {
                nlogin = "<a href='/CMSAdmin/User/Login.aspx' title='用户会员登录-" + theSEOConfig.getWebSite() + "'>登录用户</a>&nbsp;<a href='/CMSAdmin/User/UserGetPassword.aspx' title='用户会员登录-" + theSEOConfig.getWebSite() + "'>忘记密码</a>&nbsp;<a href='/CMSAdmin/User/Register.aspx' title='注册用户登录-" + theSEOConfig.getWebSite() + "'>注册用户</a>";
            }
            return nlogin;
        }
    }
}
