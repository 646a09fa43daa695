/*
 * Admin page that shows a site's script: it runs the admin check, passes the request's "wid" value
 * to the ShowScript control, and in PreInit sets the master page of this page's master to the
 * default one.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using _garvitia.CMSResource.SourceCode.Config;
using _garvitia.CMSAdmin.Permission;
namespace _garvitia.CMSAdmin.Count
{
    public class Script : System.Web.UI.Page
    {
        protected ShowScript theShowScript;

        protected void Page_Load(object sender, EventArgs e)
        {
            AdminCheck.Check(this);
            theShowScript.wid = Request["wid"];
        }
        protected void Page_PreInit(Object sender, EventArgs e)
        {
            this.Page.Master.MasterPageFile = new MasterConfig().getDefaultMaster();
        }
    }
}
