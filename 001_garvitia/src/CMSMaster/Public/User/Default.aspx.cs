/*
 * Shows every user returned by LoadAllOrder in a paged grid for admins who pass CMSMasterCheck.
 * The data is loaded into theUser's DataTable on each request, and the connection is closed once
 * the grid is bound.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

using draribex.Public.ClientDB;
using draribex.UserActor;

namespace _garvitia.CMSMaster.Public.User
{
    public class Default : System.Web.UI.Page
    {
        protected GridView theGridView;

        DBAgent theDBAgent = new DBAgent();
        draribex.UserActor.User theUser = new draribex.UserActor.User();

        protected void Page_Load(object sender, EventArgs e)
        {
            _garvitia.CMSMaster.Permission.CMSMasterCheck.Check(this);

            theDBAgent = _garvitia.CMSResource.SourceCode.WebConection.getDBAgent();
            theUser.DBAgent = theDBAgent;
            theUser.LoadAllOrder();

            theGridView.DataSource = theUser.DataTable;
            theGridView.DataBind();

            theDBAgent.close();
        }

        protected void Page_PreInit(object sender, EventArgs e)
        {
            // Sets the outermost master, two levels above this page.
            this.Page.Master.Master.MasterPageFile = new _garvitia.CMSResource.SourceCode.Config.MasterConfig().getDefaultMaster();
        }

        /// <summary>
        /// Reactivates the agent and rebinds at the new page index, using the source set in
        /// Page_Load.
        /// </summary>
        protected void theGridView_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            theDBAgent.active();
            theGridView.PageIndex = e.NewPageIndex;
            theGridView.DataBind();
        }
    }
}
