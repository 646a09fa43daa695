namespace _garvitia.count
{
    public partial class count
    {
        protected global::System.Web.UI.WebControls.Menu MenuCount;
        protected global::System.Web.UI.WebControls.DropDownList DropDownListSiteName;
        protected global::System.Web.UI.WebControls.Button ButReflash;
        protected global::System.Web.UI.WebControls.HiddenField HDajax;
    }
}
