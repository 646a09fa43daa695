/*
 * Deletes one free-domain record named by the DomainName request value, and does nothing unless
 * that value is non-empty. The admin permission check runs first, then
 * AdminCheckFreeDomain.CheckFreeDomain looks up the record. The record is removed and saved, the
 * record and the database agent are closed, and an alert script sends the browser back to the
 * free-domain list.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using _garvitia.CMSResource.SourceCode.Control;
using draribex.FreeDomains;
using draribex.UserActor;

namespace _garvitia.CMSAdmin.FreeDomain
{
    public class DeleteDomain : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        private draribex.Public.ClientDB.DBAgent theDBAgent = new draribex.Public.ClientDB.DBAgent();
        protected void Page_Load(object sender, EventArgs e)
        {
            string nDomainName = Request["DomainName"];

            if ((nDomainName != "") && (nDomainName != null))
            {

                // The permission check runs before any connection is opened.
                _garvitia.CMSAdmin.FreeDomain.Permission.AdminCheckFreeDomain.Check(this);
                theDBAgent = _garvitia.CMSResource.SourceCode.WebConection.getDBAgent();

                draribex.FreeDomains.FreeDomain theFreeDomain = _garvitia.CMSAdmin.FreeDomain.Permission.AdminCheckFreeDomain.CheckFreeDomain(this, theDBAgent, nDomainName);
                theFreeDomain.removeRecord();
                theFreeDomain.save();
                theFreeDomain.close();

                theDBAgent.close();
                Response.Write("<script   language='javascript'>window.alert('删除成功！');window.location.href='/CMSAdmin/FreeDomain'</script>");

            }
        }
    }
}
