/*
 * Master page for the InternetMonitor section, with a MenuCount menu and a PublicChild placeholder
 * for child pages; its Load does nothing.
 */
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace _garvitia.CMSMaster.InternetMonitor
{
    public class InternetMonitorMaster : System.Web.UI.MasterPage
    {
        protected System.Web.UI.WebControls.Menu MenuCount;
        protected System.Web.UI.WebControls.ContentPlaceHolder PublicChild;

        protected void Page_Load(object sender, System.EventArgs e)
        {

        }
    }
}
