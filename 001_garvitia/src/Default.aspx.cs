/*
 * Home page code-behind that sets the title from SEOConfig's "default" entry and fills
 * TotalDomainCount from DomainSQLCommand.TotalDomainCounts. It then closes the command and its
 * agent.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace _garvitia
{
    public class _default : System.Web.UI.Page
    {
        /// <summary>
        /// Its two initial empty slots are replaced by whatever array TotalDomainCounts returns.
        /// </summary>
        protected string[] TotalDomainCount = new string[2];
        protected _garvitia.CMSResource.SourceCode.Config.SEOConfig theSEOConfig = new _garvitia.CMSResource.SourceCode.Config.SEOConfig();
        protected void Page_Load(object sender, EventArgs e)
        {
            this.Page.Title = theSEOConfig.getSEOValue("default", true);

            draribex.FreeDomains.DomainSQLCommand theDomainSQLCommand = new draribex.FreeDomains.DomainSQLCommand();
            theDomainSQLCommand.DBAgent = _garvitia.CMSResource.SourceCode.WebConection.getDBAgent();
            this.TotalDomainCount = theDomainSQLCommand.TotalDomainCounts();
            theDomainSQLCommand.close();
            theDomainSQLCommand.DBAgent.close();
        }
    }
}
