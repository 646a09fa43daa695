/*
 * Master page with a single content placeholder for child pages and an empty load handler.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace _garvitia.CMSWeb.Count
{
    public class Count : System.Web.UI.MasterPage
    {
        protected ContentPlaceHolder ChildContent;

        protected void Page_Load(object sender, EventArgs e)
        {
            
        }
    }
}
