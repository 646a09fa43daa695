/*
 * Edits a monitor object inside a monitor group. It checks InternetMonitor admin rights and reads
 * the mode "m" (i or u) and the monitor type "t" (ping, socket or weburl) for the
 * MonitorObjectModify control. In update mode it checks that the user owns the object, loads it by
 * MonitorObjectKey and gives its group to both controls. Otherwise it checks group ownership by
 * MonitorGroupKey and gives that group to both controls. The shared agent is closed at the end of
 * Load.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace _garvitia.CMSAdmin.InternetMonitor
{
    public class EditMonitorObject : System.Web.UI.Page
    {
        protected _garvitia.CMSAdmin.InternetMonitor.ownControl.MonitorGroupDetail theMonitorGroupDetail;
        protected _garvitia.CMSAdmin.InternetMonitor.ownControl.MonitorObjectModify theMonitorObjectModify;
        private draribex.Public.ClientDB.DBAgent theDBAgent = new draribex.Public.ClientDB.DBAgent();
        protected void Page_Load(object sender, EventArgs e)
        {
            _garvitia.CMSAdmin.InternetMonitor.Permission.AdminCheckInternetMonitor.Check(this);
            this.theDBAgent = _garvitia.CMSResource.SourceCode.WebConection.getDBAgent();
            // When "m" is absent, ModifyType keeps the control's own default; only a present but
            // unrecognised value is forced to "i".
            if (Request["m"] != null)
            {
                if (Request["m"] == "i" || Request["m"] == "u")
                {
                    this.theMonitorObjectModify.ModifyType = Request["m"];
                }
                else
                {
                    this.theMonitorObjectModify.ModifyType = "i";
                }
            }
            if (Request["t"] != null)
            {
                // Same rule for the type: only ping, socket and weburl pass through, any other
                // present value becomes "ping", and an absent one leaves the control's default.
                if (Request["t"] == "ping" || Request["t"] == "socket" || Request["t"] == "weburl")
                {
                    this.theMonitorObjectModify.MonitorType = Request["t"];
                }
                else
                {
                    this.theMonitorObjectModify.MonitorType = "ping";
                }
            }
            this.theMonitorObjectModify.theDBAgent = this.theDBAgent;
            if (this.theMonitorObjectModify.ModifyType == "u")
            {
                // Request["MonitorObjectKey"].ToString() throws when the key is missing, so update
                // mode needs that parameter.
                _garvitia.CMSAdmin.InternetMonitor.Permission.AdminCheckInternetMonitor.CheckMonitorObjectIsUser(this, this.theDBAgent, Convert.ToInt32(Request["MonitorObjectKey"].ToString()));
                this.theMonitorObjectModify.MonitorObject = new draribex.InternetMonitor.MonitorGroupObject.MonitorObject();
                this.theMonitorObjectModify.MonitorObject.DBAgent = this.theDBAgent;
                // The object is loaded only after the ownership check. Its MonitorGroup is then
                // shared by both controls, so the detail panel and the edit form show the same
                // group.
                this.theMonitorObjectModify.MonitorObject.loadMonitorObjectKey(Convert.ToInt32(Request["MonitorObjectKey"].ToString()));
                this.theMonitorObjectModify.MonitorGroup = this.theMonitorObjectModify.MonitorObject.MonitorGroup;
                this.theMonitorGroupDetail.MonitorGroup = this.theMonitorObjectModify.MonitorObject.MonitorGroup;
            }
            else
            {
                // Convert.ToInt32 on a null string returns 0, so a missing MonitorGroupKey is
                // checked as group 0.
                draribex.InternetMonitor.MonitorGroupObject.MonitorGroup nmonitorgroup = _garvitia.CMSAdmin.InternetMonitor.Permission.AdminCheckInternetMonitor.CheckMonitorGroupIsUser(this, this.theDBAgent, Convert.ToInt32(Request["MonitorGroupKey"]));
                this.theMonitorGroupDetail.MonitorGroup=nmonitorgroup;
                this.theMonitorObjectModify.MonitorGroup = nmonitorgroup;
            }
            this.theDBAgent.close();
        }


        protected void Page_PreInit(object sender, EventArgs e)
        {
            _garvitia.CMSResource.SourceCode.Config.MasterConfig mymaster = new _garvitia.CMSResource.SourceCode.Config.MasterConfig();
            // Master.Master reaches two levels up, because this page sits under a nested master
            // whose outer master file is chosen here.
            this.Page.Master.Master.MasterPageFile = mymaster.getDefaultMaster();
        }
    }
}
