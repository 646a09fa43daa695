/*
 * Hosts a free-domain counts view. When the request carries a non-empty "DomainName" value,
 * Page_Load runs the admin check and opens a connection. It hands that connection, and the domain
 * object that AdminCheckFreeDomain.CheckFreeDomain resolves, to the embedded FreeDomainCounts
 * control, then closes the connection. PreInit picks the outer master page from configuration.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using _garvitia.CMSAdmin.FreeDomain.Permission;

namespace _garvitia.CMSAdmin.FreeDomain{
    public class Counts : System.Web.UI.Page
    {
        protected FreeDomainCounts theFreeDomainCounts;

        private draribex.Public.ClientDB.DBAgent theDBAgent = new draribex.Public.ClientDB.DBAgent();
        protected void Page_Load(object sender, EventArgs e)
        {
            string DomainID = Request["DomainName"];
            // A missing or empty DomainName skips the check and leaves the counts control without
            // an agent or a domain.
            if (!(DomainID == null ||DomainID==""))
            {
                AdminCheckFreeDomain.Check(this);

                //--------------------------------------
                //打开数据库连接
                //--------------------------------------
                this.theDBAgent = CMSResource.SourceCode.WebConection.getDBAgent();
                this.theFreeDomainCounts.theDBAgent = this.theDBAgent;
                this.theFreeDomainCounts.theFreeDomain = AdminCheckFreeDomain.CheckFreeDomain(this, this.theDBAgent, DomainID);
                //---------------------------------------
                //关闭数据库连接
                //---------------------------------------
                this.theDBAgent.close();
            }
        }

        protected void Page_PreInit(object sender, EventArgs e)
        {
            // Sets the master file of the master two levels above this page; PreInit is the stage
            // where ASP.NET accepts this assignment.
            this.Page.Master.Master.MasterPageFile = new CMSResource.SourceCode.Config.MasterConfig().getDefaultMaster();
        }
    }
}
