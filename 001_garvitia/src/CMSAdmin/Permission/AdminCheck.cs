/*
 * Shared login gate for the admin pages. Each check first redirects to the installer while the CMS
 * config reports "0" for installation, then asks DBWebUserLogin whether a user is logged in. If
 * not, it stores the current path under "logPage" and redirects to the login page. The two user
 * lookups run Check first, so they only return for logged-in users.
 */
using System;
using System.Web;
using System.Web.UI;

namespace _garvitia.CMSAdmin.Permission
{
    public static  class AdminCheck
    {
        /// <summary>
        /// Created once when the class is first used and shared by all requests and threads.
        /// </summary>
        static _garvitia.CMSResource.SourceCode.Config.CMSConfig theCMSConfig = new CMSResource.SourceCode.Config.CMSConfig();

        /// <summary>
        /// 检查是否已经安装
        /// </summary>
        /// <param name="nPage"></param>
        public static void CheckIsInstall(System.Web.UI.Page nPage)
        {
            if (theCMSConfig.getisInstall() == "0")
            {
                //跳转到安装页面
                nPage.Response.Redirect("/CMSAdmin/Install/");
            }
            
        }

        public static void Check(System.Web.UI.Page nPage)
        {
            //检查是否已经安装
            CheckIsInstall(nPage);
            //检查是否已经安装

            draribex.UserActor.DBWebUserLogin theDBWebUserLogin = new draribex.UserActor.DBWebUserLogin(nPage);
            // CheckAndReSetSign below differs only in calling IsLoginAndReSetSign at this point.
            if (!theDBWebUserLogin.IsLoginAndReSetSignInTime())
            {

                theDBWebUserLogin.setApplicationSession("logPage", nPage.Request.CurrentExecutionFilePath);
               
                draribex.UserActor.ActorConfig theActorConfig=new draribex.UserActor.ActorConfig();

                // Redirect without a second argument ends the response, so the calling page's code
                // after the check does not run.
                nPage.Response.Redirect("/CMSAdmin/User/Login.aspx");

            }
        }

        /// <summary>
        /// 权限检查，并且重置鉴权字符串
        /// </summary>
        /// <param name="nPage"></param>
        public static void CheckAndReSetSign(System.Web.UI.Page nPage)
        {
            //检查是否已经安装
            CheckIsInstall(nPage);
            //检查是否已经安装

            draribex.UserActor.DBWebUserLogin theDBWebUserLogin = new draribex.UserActor.DBWebUserLogin(nPage);
            if (!theDBWebUserLogin.IsLoginAndReSetSign())
            {

                theDBWebUserLogin.setApplicationSession("logPage", nPage.Request.CurrentExecutionFilePath);

                draribex.UserActor.ActorConfig theActorConfig = new draribex.UserActor.ActorConfig();

                nPage.Response.Redirect("/CMSAdmin/User/Login.aspx");

            }

        }

        public static string getLoginUserName(System.Web.UI.Page nPage)
        {
            Check(nPage);

            draribex.UserActor.DBWebUserLogin theDBWebUserLogin = new draribex.UserActor.DBWebUserLogin(nPage);
            return theDBWebUserLogin.getLoginUserName();
        }

        public static int getLoginUserID(System.Web.UI.Page nPage)
        {
            Check(nPage);

            draribex.UserActor.DBWebUserLogin theDBWebUserLogin = new draribex.UserActor.DBWebUserLogin(nPage);
            return System.Convert.ToInt32(theDBWebUserLogin.getLoginUserID());
        }
    }
}
