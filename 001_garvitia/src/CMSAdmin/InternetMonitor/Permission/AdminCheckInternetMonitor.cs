/*
 * Checks permissions for the internet-monitor pages. Check passes straight through to the general
 * admin check. The other methods confirm that a monitor group, monitor object or monitor result
 * belongs to the logged-in user, using the caller's DBAgent and the user ID from
 * AdminCheck.getLoginUserID. When the item does not belong to that user, they redirect to the
 * message page with endResponse set to true.
 */
using System.Web.UI;
using _garvitia.CMSAdmin.Permission;
using draribex.InternetMonitor.MonitorEntityORM;
using draribex.InternetMonitor.MonitorGroupObject;
using draribex.Public.ClientDB;

namespace _garvitia.CMSAdmin.InternetMonitor.Permission
{
    public class AdminCheckInternetMonitor
    {
        /// <summary>
        /// Adds no checks of its own beyond AdminCheck.Check.
        /// </summary>
        public static void Check(Page nPage)
        {
            AdminCheck.Check(nPage);
        }
        /// <summary>
        /// 检查监控组是否属于本用户,不管是否为空如果不是直接就跳转了
        /// </summary>
        /// <param name="nPage"></param>
        /// <param name="nDBAgent"></param>
        /// <param name="nMonitorGroupKey"></param>
        /// <returns></returns>
        public static MonitorGroup CheckMonitorGroupIsUser(Page nPage,DBAgent nDBAgent,int nMonitorGroupKey)
        {
             MonitorGroup theMonitorGroup = new  MonitorGroup();
             theMonitorGroup.DBAgent = nDBAgent;
             // Loads by both user ID and key, so a group owned by another user comes back empty,
             // just like a missing one.
             theMonitorGroup.loadMonitorGroupKeyUserID(AdminCheck.getLoginUserID(nPage), nMonitorGroupKey);
            if (theMonitorGroup.isEmpty())
          {
                // Redirect with true ends the response, so the return below is reached only when
                // the group was found. The caller gets the loaded group and must close it.
                nPage.Response.Redirect("/CMSAdmin/message.aspx?m=找不到监控组&t=b", true);
          }
            return theMonitorGroup;
        }
        /// <summary>
        /// 检查监控对象是否属于本用户
        /// </summary>
        /// <param name="nPage"></param>
        /// <param name="nDBAgent"></param>
        /// <param name="nMonitorObjectKey"></param>
        public static void CheckMonitorObjectIsUser(Page nPage, DBAgent nDBAgent, int nMonitorObjectKey)
        {
            TablesSQLCommand theTablesSQLCommand = new TablesSQLCommand();
            theTablesSQLCommand.DBAgent = nDBAgent;
            if (!theTablesSQLCommand.CheckMonitorObjectIsUser(AdminCheck.getLoginUserID(nPage), nMonitorObjectKey))
            {
                // The command is closed on both branches before any redirect, because Redirect
                // with true ends the request and code after it never runs.
                theTablesSQLCommand.close();
                nPage.Response.Redirect("/CMSAdmin/message.aspx?m=找不到监控对象&t=b", true);
            }
            else
            {
                theTablesSQLCommand.close();
            }
        }

        public static void CheckMonitorObjectResultIsUser(Page nPage, DBAgent nDBAgent, string nMonitorObjectTypeKey, int nMonitorEntityResultKey)
        {
            TablesSQLCommand theTablesSQLCommand = new TablesSQLCommand();
            theTablesSQLCommand.DBAgent = nDBAgent;
            // Same pattern as the object check, but the ownership lookup also takes the monitor
            // type key along with the result key.
            if (!theTablesSQLCommand.CheckMonitorObjectResultIsUser(AdminCheck.getLoginUserID(nPage), nMonitorObjectTypeKey, nMonitorEntityResultKey))
            {
                theTablesSQLCommand.close();
                nPage.Response.Redirect("/CMSAdmin/message.aspx?m=找不到监控对象结果&t=b", true);
            }
            else
            {
                theTablesSQLCommand.close();
            }
        }
    }
}
