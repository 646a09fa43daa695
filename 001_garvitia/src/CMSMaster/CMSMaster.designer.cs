namespace _garvitia.CMSMaster
{
    public partial class CMSMaster
    {
        protected global::System.Web.UI.WebControls.ContentPlaceHolder ContentPlaceHolderCMSAdmin;
    }
}
