namespace _garvitia.CMSAdmin.InternetMonitor.ownControl {
    
    
    public partial class MonitorObjectSample {
        
        /// <summary>
        /// theDropDownListMonitorGroupGoTo 控件。
        /// </summary>
        protected global::_garvitia.CMSAdmin.InternetMonitor.ownControl.DropDownListMonitorGroupGoTo theDropDownListMonitorGroupGoTo;
        
        /// <summary>
        /// HyperLinkMonitorGroup 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.HyperLink HyperLinkMonitorGroup;
        
        /// <summary>
        /// HyperLinkMonitorObject 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.HyperLink HyperLinkMonitorObject;
        
        /// <summary>
        /// theDropDownListMonitorObjectGoTo 控件。
        /// </summary>
        protected global::_garvitia.CMSAdmin.InternetMonitor.ownControl.DropDownListMonitorObjectGoTo theDropDownListMonitorObjectGoTo;
        
        /// <summary>
        /// ImageMonirotGroupIsRun 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.Image ImageMonirotGroupIsRun;
        
        /// <summary>
        /// ImageMonirotGroupActiveType 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.Image ImageMonirotGroupActiveType;
        
        /// <summary>
        /// LabMonirotGroupUpdate 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.Label LabMonirotGroupUpdate;
        
        /// <summary>
        /// LabMonitorObjectType 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.Label LabMonitorObjectType;
        
        /// <summary>
        /// ImageMonitorObjectIsRun 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.Image ImageMonitorObjectIsRun;
        
        /// <summary>
        /// ImageMonitorObjectIsDefault 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.Image ImageMonitorObjectIsDefault;
        
        /// <summary>
        /// ImageMonitorObjectAlertStat 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.Image ImageMonitorObjectAlertStat;
        
        /// <summary>
        /// LabelMonitorLastRecord 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.Label LabelMonitorLastRecord;
        
        /// <summary>
        /// theDropDownListMonitotObjectMenu 控件。
        /// </summary>
        protected global::_garvitia.CMSAdmin.InternetMonitor.ownControl.DropDownListMonitotObjectMenu theDropDownListMonitotObjectMenu;
    }
}
