/*
 * Code-behind for a user control with no logic; Page_Load is empty, so the control renders its
 * markup unchanged.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace _garvitia.CMSWeb.FreeDomain{
    public class service : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {    
        }
    }
}
