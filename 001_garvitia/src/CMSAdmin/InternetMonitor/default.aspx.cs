/*
 * Loads the logged-in user's monitor groups and hands them to the group list control. It also
 * gives the alert control the database agent and the user ID. Page_Load checks permission first,
 * and PreInit sets the outer master from config.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using _garvitia.CMSResource.SourceCode.Config;
using draribex.InternetMonitor.Filter;
using draribex.Public.ClientDB;
using draribex.InternetMonitor.MonitorGroupObject;

namespace _garvitia.CMSAdmin.InternetMonitor
{
    public class _default : System.Web.UI.Page
    {
        protected ownControl.MonitorGroupList theMonitorGroupList;
        protected ownControl.NewAllMonitorAlert theNewAllMonitorAlert;

        private DBAgent theDBAgent = new DBAgent();
        /// <summary>
        /// The same instance that Page_Load loads by user is handed to the list control.
        /// </summary>
        MonitorGroup theMonitorGroup = new MonitorGroup();

        protected void Page_Load(object sender, EventArgs e)
        {
            global::_garvitia.CMSAdmin.InternetMonitor.Permission.AdminCheckInternetMonitor.Check(this);
            theDBAgent = CMSResource.SourceCode.WebConection.getDBAgent();
            theMonitorGroup.DBAgent = theDBAgent;
            // Runs on every request, postbacks included, so the list is reloaded each time.
            theMonitorGroup.loadUserID(global::_garvitia.CMSAdmin.Permission.AdminCheck.getLoginUserID(this));
            theMonitorGroupList.MonitorGroup = theMonitorGroup;

            theNewAllMonitorAlert.theDBAgent = theDBAgent;
            theNewAllMonitorAlert.UserID = global::_garvitia.CMSAdmin.Permission.AdminCheck.getLoginUserID(this);

            theDBAgent.close();
        }

        protected void Page_PreInit(object sender, EventArgs e)
        {
            this.Page.Master.Master.MasterPageFile = new MasterConfig().getDefaultMaster();
        }
    }
}
