namespace _garvitia.CMSAdmin.InternetMonitor
{
    public partial class PublicDeal
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
