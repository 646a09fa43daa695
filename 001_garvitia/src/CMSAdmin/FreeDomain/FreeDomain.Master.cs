/*
 * Code-behind of the master page for the free-domain admin area. It declares the two content
 * placeholders, one for email and one for free-domain content, and does nothing on load.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace _garvitia.CMSAdmin.FreeDomain
{
    public class FreeDomain : System.Web.UI.MasterPage
    {
        protected System.Web.UI.WebControls.ContentPlaceHolder ContentPlaceHolderEmail;
        protected System.Web.UI.WebControls.ContentPlaceHolder ContentPlaceHolderFreeDomain;

        protected void Page_Load(object sender, EventArgs e)
        {

        }

    }
}
