namespace _garvitia.CMSAdmin.InternetMonitor.ownControl
{
    public partial class MonitorObjectModify
    {
        protected global::System.Web.UI.WebControls.Panel thePanel;
        protected global::System.Web.UI.WebControls.Label LabMessage;
        protected global::System.Web.UI.WebControls.Panel PanelMonitotObjectMenu;
        protected DropDownListMonitotObjectMenu theDropDownListMonitotObjectMenu;
        protected DropDownListMonitorObjectGoTo theDropDownListMonitorObjectGoTo;
        protected global::System.Web.UI.WebControls.TextBox TBMonitorObjectName;
        protected global::System.Web.UI.WebControls.Button ButtonDel;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidatorMonitorObjectName;
        protected global::System.Web.UI.WebControls.DropDownList DropDownListisDefault;
        protected global::System.Web.UI.WebControls.DropDownList DropDownListisRun;
        protected global::System.Web.UI.WebControls.TextBox TBMonitorCycle;
        protected global::System.Web.UI.WebControls.RangeValidator RangeValidatorMonitorCycle;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidatorMonitorCycle;
        protected global::System.Web.UI.WebControls.TextBox TBMonitorValueRecordCycle;
        protected global::System.Web.UI.WebControls.RangeValidator RangeValidatorMonitorValueRecordCycle;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidatorMonitorValueRecordCycle;
        protected global::System.Web.UI.WebControls.TextBox TBTimes;
        protected global::System.Web.UI.WebControls.RangeValidator RangeValidatorTimes;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidatorTimes;
        protected global::System.Web.UI.WebControls.TextBox TBErrrortimes;
        protected global::System.Web.UI.WebControls.CompareValidator CompareValidatorErrrortimes;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidatorErrrortimes;
        protected global::System.Web.UI.WebControls.TextBox TBContinuerrrorcount;
        protected global::System.Web.UI.WebControls.RangeValidator RangeValidatorContinuerrrorcount;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidatorContinuerrrorcount;
        protected global::System.Web.UI.WebControls.Label LabCreatDate;
        protected global::System.Web.UI.WebControls.Panel PanelMonitorObjectModify;
        protected global::System.Web.UI.WebControls.Label LabErrorPauseTime;
        protected global::System.Web.UI.WebControls.MultiView theMultiView;
        protected global::System.Web.UI.WebControls.View ViewList;
        protected global::System.Web.UI.WebControls.View ViewPing;
        protected global::System.Web.UI.WebControls.TextBox TBPingServer;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidatorPingServer;
        protected global::System.Web.UI.WebControls.Label LabServer;
        protected global::System.Web.UI.WebControls.View ViewWebUrl;
        protected global::System.Web.UI.WebControls.TextBox TBWebUrlServer;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidatorWebUrlServer;
        protected global::System.Web.UI.WebControls.Label LabWebUrlServer;
        protected global::System.Web.UI.WebControls.View ViewSocket;
        protected global::System.Web.UI.WebControls.TextBox TBSocketServer;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidatorSocketServer;
        protected global::System.Web.UI.WebControls.Label LabSocketServer;
        protected global::System.Web.UI.WebControls.TextBox TBSocketPort;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidatorSocketPort;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidatorSocketPort;
        protected global::System.Web.UI.WebControls.CustomValidator CustomValidatorServer;
        protected global::System.Web.UI.WebControls.Panel PanelSelectEmailAcount;
        protected global::_garvitia.CMSAdmin.Email.SelectEmailAcount theSelectEmailAcount;
        protected global::System.Web.UI.WebControls.Button ButtonSave;
        protected global::System.Web.UI.WebControls.Panel PanelRecord;
    }
}
