/*
 * Admin page that lists all blocked ("lawless") keywords in a paged grid. Page_Load checks the
 * free-domain admin permission, loads every keyword in order, binds the grid and closes the
 * connection. The paging handler then runs after Page_Load on a postback, reopens the connection
 * and rebinds at the new page index.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using draribex.FreeDomains;
using draribex.Public.ClientDB;
using _garvitia.CMSResource.SourceCode;
using _garvitia.CMSResource.SourceCode.Config;
using _garvitia.CMSMaster.FreeDomain.Permission;

namespace _garvitia.CMSMaster.FreeDomain
{
    public partial class LawlessKeywordList : System.Web.UI.Page
    {
        private DBAgent theDBAgent = new DBAgent();
        private LawlessKeyword theLawlessKeyword = new LawlessKeyword();

        protected void Page_Load(object sender, EventArgs e)
        {
            CMSMasterFreeDomainCheck.Check(this);
    
          theDBAgent =  WebConection.getDBAgent();
          theLawlessKeyword.DBAgent = theDBAgent;

          theLawlessKeyword.loadAllOrder();

          theGridView.DataSource = theLawlessKeyword.DataTable;
          theGridView.DataBind();

          theDBAgent.close();
        }


        protected void Page_PreInit(object sender, EventArgs e)
        {
           
           
            // The outermost of two master levels is set from configuration, because a master page
            // file can be changed only during PreInit.
            this.Page.Master.Master.MasterPageFile =new MasterConfig().getDefaultMaster();

        }
        protected void theGridView_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // Page_Load has already closed this agent, so it is reactivated before the grid
            // rebinds to the keyword table loaded earlier in the same request.
            theDBAgent.active();
            theGridView.PageIndex = e.NewPageIndex;
            theGridView.DataBind();
        }
}
}
