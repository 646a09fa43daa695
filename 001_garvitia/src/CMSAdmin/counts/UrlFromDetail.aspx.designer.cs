namespace _garvitia.CMSAdmin.counts
{
    public partial class UrlFromDetail
    {
        protected global::_garvitia.owncontrol.SelectDate theSelectDate;
        protected global::System.Web.UI.WebControls.Label LabChart;
        protected global::System.Web.UI.WebControls.Label LabHtml;
    }
}
