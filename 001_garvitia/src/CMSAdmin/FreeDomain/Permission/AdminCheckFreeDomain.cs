/*
 * Permission helpers for the free-domain admin pages. They run the general login check and confirm
 * that a named free domain belongs to the logged-in user.
 */
using System.Web;
using System.Web.UI;
using draribex.FreeDomains;
using draribex.Public.ClientDB;
using _garvitia.CMSAdmin.Permission;
using _garvitia.CMSResource.SourceCode;

namespace _garvitia.CMSAdmin.FreeDomain.Permission
{
    public class AdminCheckFreeDomain
    {
        public static void Check(Page nPage)
        {
            AdminCheck.Check(nPage);
        }

        /// <summary>
        /// Loads the domain by name together with the login user ID. If no row matches, it
        /// redirects to the message page. Redirect with true ends the response, so the return is
        /// reached only when the domain was found.
        /// </summary>
        public static draribex.FreeDomains.FreeDomain CheckFreeDomain(Page nPage,DBAgent nDBAgent ,string nDomainName)
        {
            draribex.FreeDomains.FreeDomain theCheckDomian = new draribex.FreeDomains.FreeDomain();
            theCheckDomian.DBAgent = nDBAgent;
            theCheckDomian.loadDomainNameUserID(nDomainName, AdminCheck.getLoginUserID(nPage));
            if (theCheckDomian.isEmpty())
            {

                nPage.Response.Redirect("/CMSAdmin/message.aspx?m=找不到免费域名&t=b", true);
            
            }
            return theCheckDomian;
        
        }



    }
}
