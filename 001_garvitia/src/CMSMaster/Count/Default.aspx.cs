/*
 * Lists every count site for the master admin. After CMSMasterCheck it loads all sites and builds
 * one table row per site with the name, start date and an owner link to MasterChange with
 * type=touser. The rows go into LabHtml.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
namespace _garvitia.CMSMaster.Count
{
    public class _default : System.Web.UI.Page
    {
        protected Label LabHtml;

        protected void Page_Load(object sender, System.EventArgs e)
        {
            _garvitia.CMSMaster.Permission.CMSMasterCheck.Check(this);
            draribex.Public.ClientDB.DBAgent theDBAgent = new draribex.Public.ClientDB.DBAgent();
            theDBAgent = _garvitia.CMSResource.SourceCode.WebConection.getDBAgent();
            draribex.Count.Module.CountSite theSite = new draribex.Count.Module.CountSite();
            theSite.DBAgent = theDBAgent;
            // Loads all count sites through the shared agent.
            theSite.LoadAllCountSite();
            string html = "";

            if (!theSite.isEmpty())
            {
                // The loop runs count() times, and nextRecord at the end of each pass moves Unit
                // to the next site.
                for (int i = 0; i <= theSite.count() - 1; i++)
                {
                    html += "<tr>";
                    html += "<td height=25>";
                    // Label.Text is output as raw HTML, so the site name is HTML-encoded before it
                    // goes in.
                    html += Server.HtmlEncode(theSite.Unit.siteName);
                    html += "</td>";
                    html += "<td height=25>";
                    // "d" formats the start date with the current culture's short date pattern.
                    html += theSite.Unit.startData.ToString("d");
                    html += "</td>";
                    html += "<td height=25>";
                    // The user name is URL-encoded for the query string and then HTML-encoded for
                    // the attribute. The numeric userID is inserted as it is.
                    html += "<a href='/CMSMaster/Permission/MasterChange.aspx?type=touser&userName=" + Server.HtmlEncode(Server.UrlEncode(theSite.Unit.User.Unit.UserName)) + "&userID=" + theSite.Unit.User.Unit.UserID + "'>" + Server.HtmlEncode(theSite.Unit.User.Unit.UserName) + "</a>";
                    html += "</td>";
                    html += "</tr>";
                    theSite.nextRecord();
                }
            }

            this.LabHtml.Text = html;
            // The loader and agent are closed once the HTML string is complete.
            theSite.close();
            theDBAgent.close();
        }
        protected void Page_PreInit(object sender, EventArgs e)
        {
            _garvitia.CMSResource.SourceCode.Config.MasterConfig mymaster = new _garvitia.CMSResource.SourceCode.Config.MasterConfig();
            // Sets the outer master of this page's nested master from MasterConfig.
            this.Page.Master.Master.MasterPageFile = mymaster.getDefaultMaster();
        }
    }
}
