namespace _garvitia.CMSAdmin.User
{
    public partial class login
    {
        protected global::_garvitia.CMSResource.SourceCode.User.UserLogin theUserLogin;
    }
}
