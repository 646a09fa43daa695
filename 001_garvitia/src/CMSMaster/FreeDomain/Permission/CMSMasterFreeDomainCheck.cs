/*
 * Gives the FreeDomain area of CMSMaster its own permission entry point. It passes the page
 * straight to CMSMasterCheck.Check and adds no rule of its own.
 */
namespace _garvitia.CMSMaster.FreeDomain.Permission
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
    using _garvitia.CMSMaster.Permission;
    #endregion

    public class CMSMasterFreeDomainCheck
    {

        public static void Check(System.Web.UI.Page nPage)
        {
            CMSMasterCheck.Check(nPage);
        }
    }
}
