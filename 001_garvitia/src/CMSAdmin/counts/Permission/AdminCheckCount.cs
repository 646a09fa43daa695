/*
 * Session-based helpers for the statistics admin pages. They store and read the currently chosen
 * site ID ("wid") and site name. They also make sure a site is chosen, and that the logged-in user
 * has rights to a given site. Without a site ID, the user is redirected to the statistics home
 * page.
 */
using System.Web;
using System.Web.UI;
using _garvitia.CMSAdmin.Permission;
using draribex.Count.Module;
using draribex.Public.Function;
using draribex.Public.ClientDB;
using _garvitia.CMSResource.SourceCode;


namespace _garvitia.CMSAdmin.counts.Permission
{
    public static class AdminCheckCount
    {
        /// <summary>
        /// 设置当前的站点编号
        /// </summary>
        /// <param name="nPage"></param>
        /// <param name="nwid"></param>
        public static void setWid(Page nPage, string nwid)
        {

            // Kept in session, so it lasts across requests until changed. getWid and CheckWid read
            // the same key.
            nPage.Session["wid"] = nwid;
        }
        /// <summary>
        /// 获取当前的站点的编号
        /// </summary>
        /// <param name="nPage"></param>
        /// <returns></returns>
        public static string getWid(Page nPage)
        {
            // CheckWid redirects and ends the response when no site ID is set, so the ToString
            // below never runs on a null entry.
            CheckWid(nPage);


            return nPage.Session["wid"].ToString();


        }
        public static void setSiteName(Page nPage, string nsitename)
        {

            nPage.Session["sitename"] = nsitename;
        }
        public static string getSiteName(Page nPage)
        {
            CheckWid(nPage);


            return nPage.Session["sitename"].ToString();


        }



        public static void CheckWid(Page nPage)
        {
            // Counts as missing when the entry is null or an empty string.
            if (!(nPage.Session["wid"] != null && nPage.Session["wid"].ToString () !=""))
            {
                nPage.Response.Redirect("~/CMSAdmin/Count/", true);
            }
        
        }
        /// <summary>
        /// 检测是否当前站点监控权限
        /// </summary>
        /// <param name="nPage"></param>
        public static void Check(Page nPage)
        {

            // The login check runs first, then the site-ID check.
            AdminCheck.Check(nPage);
            CheckWid(nPage);
            
        }

        public static void CheckWidIsUser(Page nPage,string nwid)
        {
            CountSite theCountSite = new CountSite();
            theCountSite.DBAgent =WebConection.getDBAgent();
            // Loads the site only if the logged-in user has rights to it. An empty result means no
            // rights or no such site.
            theCountSite.loadwidHavePower(nwid, AdminCheck.getLoginUserID(nPage));

            if (theCountSite.isEmpty())
            {
                // Resources are closed before the redirect, because Redirect with true ends the
                // response and code after it does not run.
                theCountSite.close();
                theCountSite.DBAgent.close();

                nPage.Response.Redirect("~/CMSAdmin/Count/", true);
            }
            else
            {
                theCountSite.close();
                theCountSite.DBAgent.close();
            }
        
        
        }
    }
}
