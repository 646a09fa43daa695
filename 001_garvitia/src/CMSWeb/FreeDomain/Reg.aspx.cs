/*
 * Public free-domain registration page. It sets its title from the SEO configuration and picks its
 * outer master page from configuration.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using _garvitia.CMSResource.SourceCode.Config;
using _garvitia.CMSResource.SourceCode;

namespace _garvitia.CMSWeb.FreeDomain
{
    public partial class Reg : System.Web.UI.Page
    {
        protected SEOConfig theSEOConfig = new SEOConfig();
        protected void Page_Load(object sender, EventArgs e)
        {
            this.Page.Title = theSEOConfig.getSEOValue("FreeDomain_Reg", true);


        }
        protected void Page_PreInit(object sender, EventArgs e)
        {

            // This page's master is nested, so the master's own master file is set, which must
            // happen during PreInit.
            this.Page.Master.MasterPageFile = new MasterConfig().getDefaultMaster();

        }
        
}
}
