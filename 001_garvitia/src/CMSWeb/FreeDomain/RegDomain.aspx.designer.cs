namespace _garvitia.CMSWeb.FreeDomain
{
    public partial class RegDomain
    {
        protected global::_garvitia.CMSWeb.FreeDomain.EditDomain theEditDomain;
    }
}
