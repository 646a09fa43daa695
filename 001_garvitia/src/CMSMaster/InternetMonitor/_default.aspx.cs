/*
 * Admin overview of all monitor groups. It loads every group and appends one HTML table row per
 * group to MonitorGroupListString, which the markup emits. Each row holds a 1-based index, the
 * encoded group and type names, the run and active messages, the creation date, and an owner link
 * to MasterChange.aspx carrying the owner's name and ID. A monitor-object count is shown in
 * LabeMonitorObjectCount; it reuses the group's connection and runs before the group and the
 * connection are closed.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

using draribex.Public.ClientDB;
using draribex.InternetMonitor.MonitorGroupObject;

namespace _garvitia.CMSMaster.InternetMonitor
{
    public class _default : System.Web.UI.Page
    {
        DBAgent theDBAgent = new DBAgent();
        MonitorGroupObjectTablesSQLCommand theMonitorGroupObjectTablesSQLCommand = new MonitorGroupObjectTablesSQLCommand();

        MonitorGroup theMonitorGroup;
        /// <summary>
        /// Starts as null. Concatenating onto null treats it as empty, so the field stays null when
        /// there are no groups.
        /// </summary>
        protected string MonitorGroupListString;
        protected Label LabeMonitorObjectCount;

        protected void Page_Load(object sender, EventArgs e)
        {
            _garvitia.CMSMaster.Permission.CMSMasterCheck.Check(this);

            theDBAgent = _garvitia.CMSResource.SourceCode.WebConection.getDBAgent();
            theMonitorGroup = new MonitorGroup();
            theMonitorGroup.DBAgent = theDBAgent;

            theMonitorGroup.LoadAllMonitorGroup();
            if (!theMonitorGroup.isEmpty())
            {
                // Walks the groups by index. nextRecord at the end of each pass moves Unit to the
                // next group, so the index and the cursor advance together.
                for (int i = 0; i <= theMonitorGroup.count() - 1; i++)
                {
                    MonitorGroupListString += "<tr height='30'>";

                    MonitorGroupListString += "<td>&nbsp;" + (i + 1).ToString() + "</td>";
                    MonitorGroupListString += "<td>&nbsp;" + Server.HtmlEncode(theMonitorGroup.Unit.GroupName) + "</td>";
                    MonitorGroupListString += "<td>&nbsp;" + Server.HtmlEncode(theMonitorGroup.Unit.GroupType.Unit.grouyTypeName) + "</td>";
                    MonitorGroupListString += "<td>&nbsp;" + theMonitorGroup.Unit.isRunMessage + "</td>";
                    MonitorGroupListString += "<td>&nbsp;" + theMonitorGroup.Unit.activeTypeMeaages + "</td>";
                    MonitorGroupListString += "<td>&nbsp;" + theMonitorGroup.Unit.creatDate.ToString() + "</td>";
                    // The user name is URL-encoded for the query string and then HTML-encoded for
                    // the attribute. The numeric ID is inserted unchanged.
                    MonitorGroupListString += "<td>&nbsp;" +
                      "<a href='/CMSMaster/Permission/MasterChange.aspx?type=touser&userName=" + Server.HtmlEncode(Server.UrlEncode(theMonitorGroup.Unit.User.Unit.UserName)) + "&userID=" + theMonitorGroup.Unit.User.Unit.UserID + "'>" + Server.HtmlEncode(theMonitorGroup.Unit.User.Unit.UserName) + "</a>" +
                     "</td>";

                    MonitorGroupListString += "</tr>";

                    theMonitorGroup.nextRecord();
                }
            }

            theMonitorGroupObjectTablesSQLCommand.DBAgent = theMonitorGroup.DBAgent;
            // Passes the UserID of whichever record Unit holds once the loop ends.
            LabeMonitorObjectCount.Text = theMonitorGroupObjectTablesSQLCommand.getMonitorObjectCount(theMonitorGroup.Unit.UserID).ToString();
            theMonitorGroupObjectTablesSQLCommand.close();
            theMonitorGroupObjectTablesSQLCommand = null;

            theMonitorGroup.close();

            theDBAgent.close();
        }

        protected void Page_PreInit(object sender, EventArgs e)
        {
            this.Page.Master.Master.MasterPageFile = new _garvitia.CMSResource.SourceCode.Config.MasterConfig().getDefaultMaster();
        }
    }
}
