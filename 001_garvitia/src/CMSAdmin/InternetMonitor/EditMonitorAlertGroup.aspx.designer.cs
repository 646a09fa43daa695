namespace _garvitia.CMSAdmin.InternetMonitor {
    
    
    public partial class EditMonitorAlertGroup {
        
        /// <summary>
        /// theMonitorObjectSample 控件。
        /// </summary>
        protected global::_garvitia.CMSAdmin.InternetMonitor.ownControl.MonitorObjectSample theMonitorObjectSample;
        
        /// <summary>
        /// theAlertGroupDetail 控件。
        /// </summary>
        protected global::_garvitia.CMSAdmin.InternetMonitor.ownControl.AlertGroupDetail theAlertGroupDetail;
    }
}
