/*
 * User control that lists the monitor objects of one group in a drop-down and jumps to the edit
 * page of the one chosen. The host sets DBAgent, MonitorGroupKey and optionally
 * SelectMonitorObjectKey before this control's Load runs. Without DBAgent the list is not filled.
 * Changing the selection redirects to EditMonitorObject in update mode.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace _garvitia.CMSAdmin.InternetMonitor.ownControl
{
    public class DropDownListMonitorObjectGoTo : System.Web.UI.UserControl
    {
        protected DropDownList DropDownListMonitorObject;
        /// <summary>
        /// Group whose objects are listed; with 0 the load asks for group key 0.
        /// </summary>
        public int MonitorGroupKey = 0;
        /// <summary>
        /// Key of the item to preselect; the default 0 selects nothing unless an object has key 0.
        /// </summary>
        public int SelectMonitorObjectKey = 0;
        private draribex.Public.ClientDB.DBAgent theDBAgent = null;
        private draribex.InternetMonitor.MonitorGroupObject.MonitorObject theMonitorObject = new draribex.InternetMonitor.MonitorGroupObject.MonitorObject();
        public draribex.Public.ClientDB.DBAgent DBAgent
        {
            set { this.theDBAgent = value; }
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            if (this.theDBAgent != null && !this.IsPostBack)
            {
                // The agent is activated again because a host may close it after handing it over;
                // the page's Load runs before a child control's Load.
                this.theDBAgent.active();
                this.theMonitorObject.DBAgent = this.theDBAgent;
                this.theMonitorObject.loadMonitorGroupKey(this.MonitorGroupKey);
                if (!this.theMonitorObject.isEmpty())
                {
                    // A do/while loop is used because isEmpty being false means a current record
                    // already exists. nextRecord returning false ends the loop after the last
                    // record.
                    do
                    {
                        System.Web.UI.WebControls.ListItem nitem = new System.Web.UI.WebControls.ListItem(theMonitorObject.Unit.MonitorObjectName,theMonitorObject.Unit.MonitorObjectKey.ToString());
                        if (theMonitorObject.Unit.MonitorObjectKey == this.SelectMonitorObjectKey)
                        {
                            nitem.Selected = true;
                        }
                        this.DropDownListMonitorObject.Items.Add(nitem);
                    } while (this.theMonitorObject.nextRecord());
                }
                // The loader and agent are closed after the read, so the agent is left closed for
                // later users.
                this.theMonitorObject.close();
                this.theDBAgent.close();
            }
        }

        protected void DropDownListMonitorObject_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The selected value is the object key, so key 42 redirects to
            // EditMonitorObject.aspx?m=u&MonitorObjectKey=42.
            this.Page.Response.Redirect("/CMSAdmin/InternetMonitor/EditMonitorObject.aspx?m=u&MonitorObjectKey=" + this.DropDownListMonitorObject.SelectedValue);
        }
    }
}
