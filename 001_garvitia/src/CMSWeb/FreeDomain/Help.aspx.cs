/*
 * Free-domain help page hosting the diff1 and service1 controls. Its title comes from the SEO key
 * "FreeDomain_help", and its master page is set in PreInit from MasterConfig.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace _garvitia.CMSWeb.FreeDomain
{
    public class Help : System.Web.UI.Page
    {
        protected diff diff1;
        protected service service1;

        protected _garvitia.CMSResource.SourceCode.Config.SEOConfig theSEOConfig = new _garvitia.CMSResource.SourceCode.Config.SEOConfig();

        protected void Page_Load(object sender, EventArgs e)
        {
            this.Page.Title = theSEOConfig.getSEOValue("FreeDomain_help", true);
        }

        protected void Page_PreInit(object sender, EventArgs e)
        {
            // Assigns the default master in PreInit, the only stage where ASP.NET allows it.
            this.Page.Master.MasterPageFile = new _garvitia.CMSResource.SourceCode.Config.MasterConfig().getDefaultMaster();
        }
    }
}
