namespace _garvitia.admins.counts
{
    public partial class time
    {
        protected global::_garvitia.owncontrol.SelectDate theSelectDate;
        protected global::System.Web.UI.WebControls.Label LabHtml;
        protected global::System.Web.UI.WebControls.Label LabChar;
    }
}
