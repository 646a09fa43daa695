/*
 * Serves the member login page. Page_Load first checks that the site is installed. It then gives a
 * database agent to the embedded UserLogin control and builds the title from the site name in
 * SEOConfig. Page_PreInit sets the master page from MasterConfig.
 */
namespace _garvitia.CMSAdmin.User
{
    using System;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    using draribex.UserActor;
    using draribex.Public.ClientDB;
    using _garvitia.CMSAdmin.Permission;
    using _garvitia.CMSResource.SourceCode;

    public partial class login : System.Web.UI.Page
    {
        protected _garvitia.CMSResource.SourceCode.Config.SEOConfig theSEOConfig = new _garvitia.CMSResource.SourceCode.Config.SEOConfig();
        DBAgent theDBAgent = new DBAgent();
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs before the agent is opened, so the install check comes ahead of any database
            // use.
            AdminCheck.CheckIsInstall(this);
            theDBAgent = WebConection.getDBAgent();
            // The control does the login work with this agent.
            theUserLogin.theDBAgent = theDBAgent;
            this.Page.Title = "用户会员登录-" + theSEOConfig.getWebSite();
        }

        protected void Page_PreInit(object sender, EventArgs e)
        {
            _garvitia.CMSResource.SourceCode.Config.MasterConfig theMasterConfig = new _garvitia.CMSResource.SourceCode.Config.MasterConfig();
            this.Page.MasterPageFile = theMasterConfig.getDefaultMaster();
        }
    }
}
