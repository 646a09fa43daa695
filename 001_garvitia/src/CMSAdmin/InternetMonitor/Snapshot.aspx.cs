/*
 * Renders a monitor result snapshot through the MonitorResultSnapshot control. Page_Load runs the
 * monitor access check, then hands the control a database agent, a result key and a type taken
 * from the query string. It then checks that the result belongs to the user before closing the
 * agent.
 */
namespace _garvitia.CMSAdmin.InternetMonitor
{
    using System;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;

    using draribex.Public.ClientDB;

    using _garvitia.CMSAdmin.InternetMonitor.ownControl;
    using _garvitia.CMSAdmin.InternetMonitor.Permission;
    using _garvitia.CMSResource.SourceCode;
   
    public partial class Snapshot : System.Web.UI.Page
    {
        private DBAgent theDBAgent = new DBAgent();
        protected void Page_Load(object sender, EventArgs e)
        {
            AdminCheckInternetMonitor.Check(this);
            theDBAgent = WebConection.getDBAgent();
            // Convert.ToInt32 turns a missing parameter (null) into 0 and throws FormatException
            // on non-numeric text.
            theMonitorResultSnapshot.MonitorEntityResultKey = Convert.ToInt32( Request["MonitorEntityResultKey"]);
            theMonitorResultSnapshot.MonitorObjectTypeKey =   Request["type"] ;
            theMonitorResultSnapshot.DBAgent = theDBAgent;
            // Runs after the control's key and type are set, and checks those same two values.
            AdminCheckInternetMonitor.CheckMonitorObjectResultIsUser(this, theDBAgent, theMonitorResultSnapshot.MonitorObjectTypeKey,  theMonitorResultSnapshot.MonitorEntityResultKey);
            theDBAgent.close();
        }
    }
}
