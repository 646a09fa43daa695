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
        /// A static field is shared by all requests, so ChangeToUser and ReturnToMasterAdmin act on
        /// whichever login object Check set up last.
        /// </summary>
        private static DBWebUserLogin theDBWebUserLogin;
        public static void Check(System.Web.UI.Page nPage)
        {
           
            //判断管理用户是否登录
            _garvitia.CMSAdmin.Permission.AdminCheck.Check(nPage);
            theDBWebUserLogin = new DBWebUserLogin(nPage);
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
            // Needs Check to have run first, or else the field is null.
            theDBWebUserLogin.SetMasterAdminChangeUser(nName,nID);

        }
        public static void ReturnToMasterAdmin()
        {
            theDBWebUserLogin.ReturnUserToMasterAdmin();
        }
    }
}
