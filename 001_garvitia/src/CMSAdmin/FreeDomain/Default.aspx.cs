/*
 * Lists the free domains of the logged-in user for the free-domain admin. After the free-domain
 * admin check it opens the configured connection and loads that user's domains. It then builds
 * ListFreeDomain as HTML table rows, each with a running index, the full host name, a status
 * message and links to edit, view visit counts or delete. The record set and the connection are
 * closed at the end of the load.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using draribex.FreeDomains;
using draribex.Public.ClientDB;
using _garvitia.CMSResource.SourceCode.Config;
using _garvitia.CMSResource.SourceCode;
using _garvitia.CMSAdmin.Permission;
using _garvitia.CMSAdmin.FreeDomain.Permission;
using draribex.Public.Function;
namespace _garvitia.CMSAdmin.FreeDomain
{
    /// <summary>
    /// 免费域名管理 首页
    /// </summary>
    public class Default : System.Web.UI.Page
    {
        public string ListFreeDomain = "";
        /// <summary>
        /// This default agent is replaced in Page_Load by the one from WebConection.getDBAgent, and
        /// that one is closed at the end of the load.
        /// </summary>
        private DBAgent theDBAgent = new DBAgent();

        protected void Page_Load(object sender, EventArgs e)
        {
            AdminCheckFreeDomain.Check(this);
           
            theDBAgent = WebConection.getDBAgent();
            draribex.FreeDomains.FreeDomain theFreeDomain = new draribex.FreeDomains.FreeDomain();
            theFreeDomain.DBAgent = theDBAgent;
            theFreeDomain.loadUserID(AdminCheck.getLoginUserID(this));
            if (theFreeDomain.isEmpty() == false)
            {
                // The record set works as a cursor: Unit is the current row and nextRecord moves
                // it on, so the loop runs count() times. Because i starts at 0, three domains are
                // numbered 0, 1 and 2.
                for (int i = 0; i <= theFreeDomain.count() - 1; i++)
                {
                    ListFreeDomain += "<tr>";
                    ListFreeDomain += "<td>";
                    ListFreeDomain += i;
                    ListFreeDomain += "</td>";
                    ListFreeDomain += "<td>";
                    ListFreeDomain = ListFreeDomain + theFreeDomain.Unit.DomainName + ".freesite.example";
                    ListFreeDomain += "</td>";
                    ListFreeDomain += "<td>";
                    ListFreeDomain += theFreeDomain.Unit.DomainStatMessage;
                    ListFreeDomain += "</td>";
                    ListFreeDomain += "<td>";
                    // The domain name goes into the query string of each link, so edit, statistics
                    // and delete all target the same row.
                    ListFreeDomain = this.ListFreeDomain + "<a href='/CMSWeb/FreeDomain/RegDomain.aspx?t=m&DomainName=" + theFreeDomain.Unit.DomainName + "'>修改</a> <a href='Counts.aspx?DomainName=" + theFreeDomain.Unit.DomainName + "'>查看访问统计</a> <a href='DeleteDomain.aspx?DomainName=" + theFreeDomain.Unit.DomainName + "' onclick='javascript:return p_del()'>删除域名</a>";
                    ListFreeDomain += "</td>";
                    ListFreeDomain += "</tr>";
                    theFreeDomain.nextRecord();
                }
            }
            // Both closes sit outside the isEmpty check, so they run whether or not the user has
            // any domains.
            theFreeDomain.close();
            theDBAgent.close();
        }
        protected void Page_PreInit(Object sender, EventArgs e)
        {
            // Sets the MasterPageFile two levels up, on the master of this page's master.
            this.Page.Master.Master.MasterPageFile = new MasterConfig().getDefaultMaster();
        }
    }
}
