/*
 * Confirmation page shown after registration; it has no load logic and only picks its master page
 * from MasterConfig at PreInit.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace _garvitia.CMSAdmin.User
{
    public class RegisterSuccess : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }


        protected void Page_PreInit(object sender, EventArgs e)
        {
            _garvitia.CMSResource.SourceCode.Config.MasterConfig mymaster = new _garvitia.CMSResource.SourceCode.Config.MasterConfig();
            // Unlike the nested pages, this one sets its own MasterPageFile directly.
            this.Page.MasterPageFile = mymaster.getDefaultMaster();
        }
    }
}
