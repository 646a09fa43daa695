/*
 * Master page with an empty load handler that hosts the admin content placeholder.
 */
namespace _garvitia.CMSMaster
{
    using System;
   
    public partial class CMSMaster : System.Web.UI.MasterPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
