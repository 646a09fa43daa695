/*
 * Renders a table of the admin's monitor groups and the count of their monitor objects. Page_Load
 * opens the group's DBAgent and walks the preloaded group cursor, building one HTML row per record
 * into MonitorGroupListString. A command object sharing the same connection then queries the
 * object count, and finally the cursor and the connection are closed. The host must set
 * MonitorGroup with its records loaded before Page_Load. Unlike the detail control, the list is
 * rebuilt on every request.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace _garvitia.CMSAdmin.InternetMonitor.ownControl
{
    public class MonitorGroupList : System.Web.UI.UserControl
    {
        protected System.Web.UI.WebControls.Label LabeMonitorObjectCount;

        private draribex.InternetMonitor.MonitorGroupObject.MonitorGroup theMonitorGroup;
        public draribex.InternetMonitor.MonitorGroupObject.MonitorGroup MonitorGroup
        {
            get { return theMonitorGroup; }
            set { theMonitorGroup = value; }
        }
        protected string MonitorGroupListString = "";
        private draribex.InternetMonitor.MonitorGroupObject.MonitorGroupObjectTablesSQLCommand theMonitorGroupObjectTablesSQLCommand = new draribex.InternetMonitor.MonitorGroupObject.MonitorGroupObjectTablesSQLCommand();
       
        protected void Page_Load(object sender, EventArgs e)
        {
             //-----------数据库打开
            this.theMonitorGroup.DBAgent.active();
            //---------------------
            int count;
            // An empty set leaves the string empty; otherwise rows are numbered from 1, using
            // count + 1.
            if (!this.theMonitorGroup.isEmpty())
            {
                for (count = 0; count <= this.theMonitorGroup.count() - 1; count++)
                {
                    this.MonitorGroupListString += "<tr height='30'>"; //开始一行
                    this.MonitorGroupListString += "<td>&nbsp;" + (count + 1).ToString() + "</td>";
                    // The group name is HTML-encoded before it goes into its cell.
                    this.MonitorGroupListString += "<td>&nbsp;" + HttpUtility.HtmlEncode(this.theMonitorGroup.Unit.GroupName) + "</td>";
                    this.MonitorGroupListString += "<td>&nbsp;" + this.theMonitorGroup.Unit.GroupType.Unit.grouyTypeName + "</td>";
                    this.MonitorGroupListString += "<td>&nbsp;" + this.theMonitorGroup.Unit.isRunMessage + "</td>";
                    this.MonitorGroupListString += "<td>&nbsp;" + this.theMonitorGroup.Unit.activeTypeMeaages + "</td>";
                    this.MonitorGroupListString += "<td>&nbsp;" + this.theMonitorGroup.Unit.creatDate.ToString() + "</td>";
                      
                    // Both the edit icon and the delete icon sit inside one link to
                    // EditMonitorObject.aspx for the group, so either one opens that page.
                    this.MonitorGroupListString += "<td>&nbsp;<a href='/CMSAdmin/InternetMonitor/EditMonitorObject.aspx?MonitorGroupKey=" + this.theMonitorGroup.Unit.MonitorGroupKey + "'><img border='0' src='/CMSResource/Images/Action/ViewDetail.gif' title='修改'/>&nbsp;<img border='0' src='/CMSResource/Images/Action/del.gif' title='删除'/></a></td>";
                    this.MonitorGroupListString += "</tr>"; //结束一行
                    this.theMonitorGroup.nextRecord();
                }
            }

            // The count command borrows the group's open connection, then is closed and dropped
            // before the group itself is closed.
            this.theMonitorGroupObjectTablesSQLCommand.DBAgent = this.theMonitorGroup.DBAgent;
            this.LabeMonitorObjectCount.Text = this.theMonitorGroupObjectTablesSQLCommand.getMonitorObjectCount(this.theMonitorGroup.Unit.UserID).ToString();
            this.theMonitorGroupObjectTablesSQLCommand.close();
            this.theMonitorGroupObjectTablesSQLCommand = null;


            this.theMonitorGroup.close();

            //-----------数据库关闭
            this.theMonitorGroup.DBAgent.close();
            //-------------------------
        }
    }
}
