namespace _garvitia.admin.counts
{
    public partial class day
    {
        protected global::System.Web.UI.WebControls.Label LabChart;

        protected global::System.Web.UI.WebControls.Label LabHtml;
    }
}
