namespace _garvitia.CMSMaster.FreeDomain
{
    public partial class LawlessKeywordList
    {
        protected global::System.Web.UI.WebControls.GridView theGridView;
    }
}
