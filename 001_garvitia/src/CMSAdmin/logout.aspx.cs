/*
 * Logs out the current user through DBWebUserLogin as soon as the page loads, then redirects to
 * the admin root.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace _garvitia.CMSAdmin
{
    public class logout : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            draribex.UserActor.DBWebUserLogin theDBWebUserLogin = new draribex.UserActor.DBWebUserLogin(this);

            theDBWebUserLogin.Logout();

            // The tilde is resolved against the application root.
            Response.Redirect("~/CMSAdmin/");
        }
    }
}
