/*
 * Sets the free-download page title from the SEO value stored under the InternetMonitor_FreeDown
 * key. Page_PreInit picks the master page from MasterConfig, since the master can only be changed
 * that early.
 */
namespace _garvitia.CMSWeb.InternetMonitor
{
    using System;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    using _garvitia.CMSResource.SourceCode;


    public partial class FreeDownload : System.Web.UI.Page
    {
        protected _garvitia.CMSResource.SourceCode.Config.SEOConfig theSEOConfig = new _garvitia.CMSResource.SourceCode.Config.SEOConfig();
        protected void Page_Load(object sender, EventArgs e)
        {

            this.Page.Title = theSEOConfig.getSEOValue("InternetMonitor_FreeDown",true);
        }
        protected void Page_PreInit(object sender,
EventArgs e)
        {
            _garvitia.CMSResource.SourceCode.Config.MasterConfig theMasterConfig = new _garvitia.CMSResource.SourceCode.Config.MasterConfig();
            this.Page.MasterPageFile = theMasterConfig.getDefaultMaster();
        }
    }
}
