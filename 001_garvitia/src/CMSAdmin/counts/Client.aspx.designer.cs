namespace _garvitia.CMSAdmin.counts
{
    public partial class Client
    {
        protected global::System.Web.UI.WebControls.DropDownList DropDownListClient;
        protected global::_garvitia.owncontrol.SelectDate theSelectDate;
        protected global::System.Web.UI.WebControls.Label LabChart;
        protected global::System.Web.UI.WebControls.Label LabType;
        protected global::System.Web.UI.WebControls.Label LabHtml;
        protected global::System.Web.UI.WebControls.HiddenField HFDate;
    }
}
