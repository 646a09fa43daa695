/*
 * Shows the public details of one free domain, named by the DomainName query value. Page_Load
 * loads the record through FreeDomain with a database agent. If nothing is found it redirects to
 * the message page. Otherwise it copies the fields into public strings, closes the record and the
 * agent, and builds the page title. Page_PreInit sets the master file of this page's master.
 */
namespace _garvitia.CMSWeb.FreeDomain
{
    using System;

    using draribex.Public.ClientDB;
    using draribex.FreeDomains;
    using _garvitia.CMSResource.SourceCode;

    public partial class DomainInfo : System.Web.UI.Page
    {
        protected _garvitia.CMSResource.SourceCode.Config.SEOConfig theSEOConfig = new _garvitia.CMSResource.SourceCode.Config.SEOConfig();
        DBAgent theDBAgent = new DBAgent();
        draribex.FreeDomains.FreeDomain ShowDomainInfo = new draribex.FreeDomains.FreeDomain();
        /// <summary>
        /// Filled in Page_Load after a successful load. Until then each is an empty string.
        /// </summary>
        public string DomainName = "";
        public string DomainTitle = "";
        public string DomainNotes = "";
        public string SiteTypeName = "";
        public string DomainAccess = "";
        protected void Page_Load(object sender, EventArgs e)
        {

            theDBAgent = _garvitia.CMSResource.SourceCode.WebConection.getDBAgent();
            ShowDomainInfo.DBAgent=theDBAgent;
            ShowDomainInfo.loadDomainNameIsPublic(Request["DomainName"]);
            // Both the record and the agent are closed before the redirect. Passing true ends the
            // response, so the lines below run only when a record was found.
            if (ShowDomainInfo.isEmpty())
            {
                ShowDomainInfo.close();
                theDBAgent.close();
                Response.Redirect("/CMSAdmin/message.aspx?m=找不到免费域名&t=b", true);
            }
            DomainName = ShowDomainInfo.Unit.DomainName;
            DomainTitle = ShowDomainInfo.Unit.DomainTitle;
            DomainNotes = ShowDomainInfo.Unit.DomainNotes;
            DomainAccess = ShowDomainInfo.Unit.DomainAccess.ToString();
            SiteTypeName=ShowDomainInfo.Unit.SiteType.Unit.SiteTypeName;
            ShowDomainInfo.close();
            theDBAgent.close();
            // For example, title Blog, name abc, site type Personal and site name S give
            // "Blog-abc.freedomain.example-Personal-S".
            this.Page.Title = DomainTitle + "-" + DomainName + ".freedomain.example-" + SiteTypeName + "-" + theSEOConfig.getWebSite();
        }
        protected void Page_PreInit(object sender,
            EventArgs e)
        {
            _garvitia.CMSResource.SourceCode.Config.MasterConfig theMasterConfig = new _garvitia.CMSResource.SourceCode.Config.MasterConfig();
            this.Page.Master.MasterPageFile = theMasterConfig.getDefaultMaster();
        }
    }
}
