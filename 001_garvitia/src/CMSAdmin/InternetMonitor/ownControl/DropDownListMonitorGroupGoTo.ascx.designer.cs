namespace _garvitia.CMSAdmin.InternetMonitor.ownControl
{
    public partial class DropDownListMonitorGroupGoTo
    {
        protected global::System.Web.UI.WebControls.DropDownList DropDownListMonitorGroup;
    }
}
