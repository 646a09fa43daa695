/*
 * Lists all free-domain audit URLs in a paged grid for admins who pass the free-domain permission
 * check. Every row is loaded through FreeAuditsUrl on each request, and the connection is closed
 * after binding.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

using _garvitia.CMSMaster.FreeDomain.Permission;

using draribex.Public.ClientDB;
using draribex.FreeDomains;

namespace _garvitia.CMSMaster.FreeDomain
{
    public class FreeAuditsUrlList : System.Web.UI.Page
    {
        protected GridView theGridView;

        DBAgent theDBAgent = new DBAgent();
        FreeAuditsUrl theFreeAuditsUrl = new FreeAuditsUrl();

        protected void Page_Load(object sender, EventArgs e)
        {
            _garvitia.CMSMaster.FreeDomain.Permission.CMSMasterFreeDomainCheck.Check(this);

            theDBAgent = _garvitia.CMSResource.SourceCode.WebConection.getDBAgent();
            theFreeAuditsUrl.DBAgent = theDBAgent;
            theFreeAuditsUrl.loadAll();

            theGridView.DataSource = theFreeAuditsUrl.DataTable;
            theGridView.DataBind();

            theDBAgent.close();
        }

        protected void Page_PreInit(object sender, EventArgs e)
        {
            // Sets the master file two levels up, the outermost layout above this page's nested
            // masters.
            this.Page.Master.Master.MasterPageFile = new _garvitia.CMSResource.SourceCode.Config.MasterConfig().getDefaultMaster();
        }

        /// <summary>
        /// Reactivates the agent, moves to the requested page and rebinds. Page_Load has already
        /// set the data source on this same request.
        /// </summary>
        protected void theGridView_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            theDBAgent.active();
            theGridView.PageIndex = e.NewPageIndex;
            theGridView.DataBind();
        }
    }
}
