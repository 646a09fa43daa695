/*
 * Master-area page that, after the free-domain permission check, loads one free domain into the
 * embedded FreeDomainCounts control. The domain is named by the DomainName request value. The page
 * gives the control a new domain object and the agent, loads the record by name and closes the
 * connection during Page_Load. PreInit picks the outer master page from MasterConfig.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace _garvitia.CMSMaster.FreeDomain
{
    public class Counts : System.Web.UI.Page
    {
        private draribex.Public.ClientDB.DBAgent theDBAgent=new draribex.Public.ClientDB.DBAgent();
        protected   _garvitia.CMSAdmin.FreeDomain.FreeDomainCounts theFreeDomainCounts;
        protected void Page_Load(object sender, EventArgs e)
        {
            _garvitia.CMSMaster.FreeDomain.Permission.CMSMasterFreeDomainCheck.Check(this);
            string nDomainName = Request["DomainName"];
            if ((nDomainName != "") && (nDomainName != null))
            {
                theFreeDomainCounts.theFreeDomain = new draribex.FreeDomains.FreeDomain();
                theDBAgent = _garvitia.CMSResource.SourceCode.WebConection.getDBAgent();
                theFreeDomainCounts.theDBAgent = theDBAgent;
                theFreeDomainCounts.theFreeDomain.DBAgent = theDBAgent;
                theFreeDomainCounts.theFreeDomain.loadDomainName(nDomainName);
                theDBAgent.close();

            }
        }
        protected void Page_PreInit(object sender, EventArgs e)
        {
            // Runs in PreInit because master pages can only be changed before initialization.
            this.Page.Master.Master.MasterPageFile = new _garvitia.CMSResource.SourceCode.Config.MasterConfig().getDefaultMaster();
        }
    }
}
