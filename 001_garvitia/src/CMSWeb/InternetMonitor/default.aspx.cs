/*
 * Public network-monitoring landing page. It sets its title from the SEO configuration and picks
 * its master page from configuration.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using _garvitia.CMSResource.SourceCode;
using _garvitia.CMSResource.SourceCode.Config;

namespace _garvitia.CMSWeb.InternetMonitor
{
    public partial class _default : System.Web.UI.Page
    {
        protected SEOConfig theSEOConfig = new SEOConfig();
        protected void Page_Load(object sender, EventArgs e)
        {
            this.Page.Title = theSEOConfig.getSEOValue("InternetMonitor_default", true);
        }
        protected void Page_PreInit(object sender, EventArgs e)
        {

            // A master page file can be changed only during PreInit, so it is set here.
            this.Page.MasterPageFile = new _garvitia.CMSResource.SourceCode.Config.MasterConfig().getDefaultMaster();

        }
    }
}
