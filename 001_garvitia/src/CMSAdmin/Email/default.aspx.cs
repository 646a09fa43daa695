/*
 * Email account list page. After the permission check, it passes the shared agent, the
 * query-string mode and key, and the logged-in user's ID to the embedded edit control. It then
 * builds one HTML table row for each of that user's accounts, with edit and delete links.
 * Page_PreInit picks the outer master page.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using draribex.Public;
using draribex.Public.Emails;
using _garvitia.CMSResource.SourceCode;
using _garvitia.CMSResource.SourceCode.Config;
namespace _garvitia.CMSAdmin.Email
{
    public partial class _default : System.Web.UI.Page
    {
        private draribex.Public.ClientDB.DBAgent theDBAgent = new draribex.Public.ClientDB.DBAgent();
        private EmailAcount theEmailAcount = new EmailAcount();
        protected string EmailList = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            Permission.AdminCheckEmail.Check(this);
            theDBAgent = WebConection.getDBAgent();
            theEmailAcountEdit.theDBAgent = theDBAgent;
            // Either query value may be null; the control treats a null ModifyType as insert.
            theEmailAcountEdit.ModifyType = Request["ModifyType"];
            theEmailAcountEdit.EmailAcountKey = Request["EmailAcountKey"];
            theEmailAcountEdit.UserID = _garvitia.CMSAdmin.Permission.AdminCheck.getLoginUserID(this);

            theEmailAcount.DBAgent = theDBAgent;
            // Only accounts of the logged-in user are loaded.
            theEmailAcount.LoadUserID(_garvitia.CMSAdmin.Permission.AdminCheck.getLoginUserID(this));
            if (!theEmailAcount.isEmpty())
            {
                // Unit always reflects the current record, and nextRecord advances it, so the loop
                // from 0 to count() - 1 visits every record once.
                for (int nLoopCount = 0; nLoopCount <= theEmailAcount.count() - 1; nLoopCount++)
                {
                    EmailList += "<tr>";
                    EmailList += "<td>";
                    EmailList += HttpUtility.HtmlEncode(theEmailAcount.Unit.EmailAccount);
                    EmailList += "</td>";
                    EmailList += "<td>";
                    EmailList += HttpUtility.HtmlEncode(theEmailAcount.Unit.EmailSMTP);
                    EmailList += "</td>";
                    EmailList += "<td>";
                    EmailList += HttpUtility.HtmlEncode(theEmailAcount.Unit.EmailCC);
                    EmailList += "</td>";
                    EmailList += "<td>";
                    // Only the numeric key goes into the links unencoded; the text columns above
                    // are HTML-encoded.
                    EmailList += "<a href='default.aspx?ModifyType=u&EmailAcountKey=" + theEmailAcount.Unit.EmailAcountKey.ToString() + "'>【修改】</a>" +
                        "&nbsp;<a href='Delete.aspx?EmailAcountKey=" + theEmailAcount.Unit.EmailAcountKey.ToString() + "' onclick='return DelConfirm()'>【删除】</a>";
                    EmailList += "</td>";
                    EmailList += "</tr>";
                    theEmailAcount.nextRecord();
                }
            }
            // Closes the shared agent after the list is built.
            theDBAgent.close();
        }
         protected void Page_PreInit(object sender, EventArgs e)
        {
            // Sets the master of this page's master; it must run in PreInit, before master pages
            // are applied.
            this.Page.Master.Master.MasterPageFile = new MasterConfig().getDefaultMaster();
        }
    }
}
