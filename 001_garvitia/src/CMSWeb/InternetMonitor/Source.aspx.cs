/*
 * Sets this public page's title from the SEO setting "InternetMonitor_Source" and switches it to
 * the configured default master before the page is built.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using _garvitia.CMSResource.SourceCode.Config;
using _garvitia.CMSResource.SourceCode;

namespace _garvitia.CMSWeb.InternetMonitor
{
    public class Source : System.Web.UI.Page
    {
        protected SEOConfig theSEOConfig = new SEOConfig();

        protected void Page_Load(object sender, EventArgs e)
        {
            this.Page.Title = theSEOConfig.getSEOValue("InternetMonitor_Source", true);
        }
        protected void Page_PreInit(object sender, EventArgs e)
        {
            MasterConfig theMasterConfig = new MasterConfig();
            // PreInit is the last stage at which a page's master page can still be changed.
            this.Page.MasterPageFile = theMasterConfig.getDefaultMaster();
        }
    }
}
