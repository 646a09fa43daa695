/*
 * Master page that holds a menu and one content placeholder for child pages; its load handler does
 * nothing.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace _garvitia.CMSMaster.FreeDomain
{
    public class FreeDomain : System.Web.UI.MasterPage
    {
        protected Menu MenuCount;
        protected ContentPlaceHolder FreeDomainChild;

        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
