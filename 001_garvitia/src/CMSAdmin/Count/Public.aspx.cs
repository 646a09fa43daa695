/*
 * Handles count-site actions chosen by the "DealType" request value; only "Del" is handled. For
 * "Del" it checks the admin login and runs the wid ownership check. It then deletes the site's
 * statistics through CountSiteSQLCommand and writes a script that alerts and sends the browser
 * back to /CMSAdmin/Count. Any other DealType only opens and closes the agent.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace _garvitia.CMSAdmin.Count
{
    public class PublicDeal : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            _garvitia.CMSAdmin.Permission.AdminCheck.Check(this);
            this.theDBAgent = _garvitia.CMSResource.SourceCode.WebConection.getDBAgent();
            string dealType = Request["DealType"];
            switch (dealType)
            {
                case "Del":
                    string delwid = Request["wid"];
                    // The ownership check for the wid runs before any deletion is issued.
                    _garvitia.CMSAdmin.counts.Permission.AdminCheckCount.CheckWidIsUser(this, delwid);
                    draribex.Count.Module.CountSiteSQLCommand theSqlCommand=new draribex.Count.Module.CountSiteSQLCommand();
                    theSqlCommand.DBAgent = this.theDBAgent;
                    // Delete receives the server root path along with the wid.
                    theSqlCommand.Delete(delwid, draribex.Public.Config.ServerMapPath.getServerPath());
                    theSqlCommand.close();theSqlCommand = null;
                    Response.Write("<script   language='javascript'>window.alert('网站统计资料已经全部删除！');location.replace('/CMSAdmin/Count');</script>");
                    break;
            }
            // Closing after the switch means the agent is closed for every DealType, including
            // ones that match no case.
            this.theDBAgent.close();
        }
        private draribex.Public.ClientDB.DBAgent theDBAgent = new draribex.Public.ClientDB.DBAgent();
}
}
