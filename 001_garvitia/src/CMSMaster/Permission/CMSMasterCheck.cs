namespace _garvitia.CMSMaster.Permission
{
    using draribex.UserActor;
    using draribex.Public.ClientDB;
    using draribex.Public.Function;
    using _garvitia.CMSResource.SourceCode;
    /// <summary>
    /// Static helpers for master-admin pages: login and power checks, plus switching to a user and
    /// back.
    /// </summary>
    public class CMSMasterCheck
    {
        /// <summary>
        /// Check keeps the login object of each request in HttpContext.Items, where ChangeToUser
        /// and ReturnToMasterAdmin find it.
        /// </summary>
        private static DBWebUserLogin CurrentLogin()
        {
            return (DBWebUserLogin)System.Web.HttpContext.Current.Items["CMSMasterCheck.DBWebUserLogin"];
        }
        public static void Check(System.Web.UI.Page nPage)
        {
           
            //判断管理用户是否登录
            _garvitia.CMSAdmin.Permission.AdminCheck.Check(nPage);
            DBWebUserLogin theDBWebUserLogin = new DBWebUserLogin(nPage);
            System.Web.HttpContext.Current.Items["CMSMasterCheck.DBWebUserLogin"] = theDBWebUserLogin;
            theDBWebUserLogin.DBAgent = _garvitia.CMSResource.SourceCode.WebConection.getDBAgent();
            // Users without the master power are sent to the site root, and the connection is
            // closed first.
            if (theDBWebUserLogin.UserHavePower("UserPowerMaster", "master") == false)
            {
                theDBWebUserLogin.DBAgent.close();
                nPage.Response.Redirect("/");
            }
            theDBWebUserLogin.DBAgent.close();
        }
        public static void ChangeToUser(string nName,int nID)
        {
            // Needs Check to have run first in this request, or else the login object is null.
            CurrentLogin().SetMasterAdminChangeUser(nName,nID);

        }
        public static void ReturnToMasterAdmin()
        {
            CurrentLogin().ReturnUserToMasterAdmin();
        }
    }
}
