/*
 * User control that lists the current user's monitor groups in a drop-down and jumps to the
 * editing page for whichever group is picked. The hosting page must set DBAgent, UserID and
 * SelectMonitorGroupKey before this control's Load runs, because the list is built there. The list
 * is built only on the first request. Later postbacks keep the items through view state.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using draribex.InternetMonitor.MonitorGroupObject;
using draribex.Public.ClientDB;

namespace _garvitia.CMSAdmin.InternetMonitor.ownControl
{
    public partial class DropDownListMonitorGroupGoTo : System.Web.UI.UserControl
    {
        private MonitorGroup theMonitorGroup = new MonitorGroup();

        private DBAgent theDBAgent = new DBAgent();
/// <summary>
/// Write-only; the host supplies its connection agent, and Page_Load activates it and then closes
/// it.
/// </summary>
public DBAgent DBAgent {set { theDBAgent = value; }}
public int UserID;
public int SelectMonitorGroupKey;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (theDBAgent != null)
            {

                if (!IsPostBack)
                {
                    theDBAgent.active();

                    theMonitorGroup.DBAgent = theDBAgent;
                    theMonitorGroup.loadUserID(UserID);

                    if (!theMonitorGroup.isEmpty())
                    {
                        // do-while is used because isEmpty has already confirmed that a current
                        // record exists. Each pass adds that record, then nextRecord moves on
                        // until it returns false.
                        do
                        {
                            ListItem theListItem = new ListItem(theMonitorGroup.Unit.GroupName , theMonitorGroup.Unit.MonitorGroupKey .ToString ());

                            // Marks the group whose key matches SelectMonitorGroupKey as
                            // preselected. If no group matches, the first item shows.
                            if (theMonitorGroup.Unit.MonitorGroupKey == SelectMonitorGroupKey)
                            {
                                theListItem.Selected = true;
                            }

                            DropDownListMonitorGroup.Items.Add(theListItem);
                        } while (theMonitorGroup.nextRecord());
                    }

                    theMonitorGroup.close();
                    theDBAgent.close();
                }

            }
        }
        protected void DropDownListMonitorGroup_SelectedIndexChanged(object sender, EventArgs e)
        {

            
                // Reloads the editing page with the chosen group's key, for example
                // MonitorGroupKey=12.
                Page.Response.Redirect("/CMSAdmin/InternetMonitor/EditMonitorObject.aspx?MonitorGroupKey="+DropDownListMonitorGroup.SelectedValue);
                
        }
}
}
