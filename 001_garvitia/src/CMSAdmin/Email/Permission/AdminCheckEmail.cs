/*
 * Gives the Email area its own permission entry point. It passes the page unchanged to
 * AdminCheck.Check, so any change to that shared check applies here too.
 */
namespace _garvitia.CMSAdmin.Email.Permission
{
    #region using
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using draribex.Public.ClientDB;
    using draribex.Public.Function;
    using _garvitia.CMSResource.SourceCode.Config;
    using _garvitia.CMSAdmin.Permission;
    #endregion

    public class AdminCheckEmail
    {

        public static void Check(System.Web.UI.Page nPage)
        {
            AdminCheck.Check(nPage);
        }
    }
}
