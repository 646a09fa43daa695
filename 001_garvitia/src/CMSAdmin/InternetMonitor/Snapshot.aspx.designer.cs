namespace _garvitia.CMSAdmin.InternetMonitor
{
    public partial class Snapshot
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::_garvitia.CMSAdmin.InternetMonitor.ownControl.MonitorResultSnapshot theMonitorResultSnapshot;
    }
}
