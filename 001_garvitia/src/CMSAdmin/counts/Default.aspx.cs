/*
 * Statistics admin home page: on load it only runs the admin check, and in PreInit it sets the
 * master page of this page's master to the default one.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using draribex.Count.Module;
using draribex.Public.ClientDB;
using _garvitia.CMSResource.SourceCode;
using _garvitia.CMSResource.SourceCode.Config;


namespace _garvitia.CMSAdmin.counts
{
    public class _default : System.Web.UI.Page
    {
        protected ShowSite ShowSite1;

        protected void Page_Load(object sender, EventArgs e)
        {
            _garvitia.CMSAdmin.Permission.AdminCheck.Check(this);
        }

        protected void Page_PreInit(Object sender, EventArgs e)
        {
            this.Page.Master.MasterPageFile = new MasterConfig().getDefaultMaster();
        }
    }
}
