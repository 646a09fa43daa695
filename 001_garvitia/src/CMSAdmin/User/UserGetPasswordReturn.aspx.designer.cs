namespace _garvitia.CMSAdmin.User
{
    public partial class UserGetPasswordReturn
    {
        protected global::System.Web.UI.WebControls.MultiView theMultiView;
        protected global::System.Web.UI.WebControls.View View1;
        protected global::System.Web.UI.WebControls.Label LabMessage;
        protected global::System.Web.UI.WebControls.View View2;
        protected global::System.Web.UI.WebControls.TextBox TBUserName;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidatorUserName;
        protected global::System.Web.UI.WebControls.TextBox TBUserPassword;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidatorUserPassword;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidatorUserPassword;
        protected global::System.Web.UI.WebControls.TextBox TBUserPassword1;
        protected global::System.Web.UI.WebControls.CompareValidator CompareValidatorUserPassword;
        protected global::_garvitia.CMSResource.owncontrol.ValidateCode theValidateCode;
        protected global::System.Web.UI.WebControls.Label LabError;
        protected global::System.Web.UI.WebControls.Button Button1;
        protected global::System.Web.UI.WebControls.HiddenField HiddenFieldUserID;
    }
}
