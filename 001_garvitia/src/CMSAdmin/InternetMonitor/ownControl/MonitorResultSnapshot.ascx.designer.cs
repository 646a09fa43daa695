namespace _garvitia.CMSAdmin.InternetMonitor.ownControl
{
    public partial class MonitorResultSnapshot
    {
        protected global::System.Web.UI.WebControls.Label LabServerLine;
        protected global::System.Web.UI.WebControls.Label LabcreatDate;
        protected global::System.Web.UI.WebControls.Label LabisSuccess;
        protected global::System.Web.UI.WebControls.MultiView theMultiView;
        protected global::System.Web.UI.WebControls.View ViewPing;
        protected global::System.Web.UI.WebControls.Label LabIP;
        protected global::System.Web.UI.WebControls.Label LabBuffer;
        protected global::System.Web.UI.WebControls.Label LabTTL;
        protected global::System.Web.UI.WebControls.View ViewSocket;
        protected global::System.Web.UI.WebControls.Label LabSocketIP;
        protected global::System.Web.UI.WebControls.View Viewweburl;
        protected global::System.Web.UI.WebControls.Label LabAverageTimeout;
        protected global::System.Web.UI.WebControls.Label LabMaxtimeout;
        protected global::System.Web.UI.WebControls.Label LabMintimeout;
        protected global::System.Web.UI.WebControls.Label LabMonitorTimes;
        protected global::System.Web.UI.WebControls.Label LabErrorTimes;
        protected global::System.Web.UI.WebControls.Label LabPer;
        protected global::System.Web.UI.WebControls.Label LabMessage;
        protected global::System.Web.UI.WebControls.TextBox TextBoxEveryResult;
    }
}
