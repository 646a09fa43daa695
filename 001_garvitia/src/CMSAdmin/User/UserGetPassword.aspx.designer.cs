namespace _garvitia.CMSAdmin.User
{
    public partial class UserGetPassword
    {
        protected global::System.Web.UI.WebControls.TextBox TBUserName;
        protected global::System.Web.UI.WebControls.TextBox TBUserEmail;
        protected global::_garvitia.CMSResource.owncontrol.ValidateCode theValidateCode;
        protected global::System.Web.UI.WebControls.Label LabError;
    }
}
