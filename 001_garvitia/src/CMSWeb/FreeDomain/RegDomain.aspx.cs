/*
 * Page for registering a new free domain or changing an existing one for the logged-in user. It
 * passes the connection, user ID and mode to the embedded editing control, plus the current domain
 * when the page is in modify mode. The mode comes from the "t" query value.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using draribex.Public.ClientDB;
using draribex.FreeDomains;
using _garvitia.CMSResource.SourceCode;
using _garvitia.CMSResource.SourceCode.Control;
using _garvitia.CMSResource.SourceCode.Config;
using _garvitia.CMSAdmin.Permission;

namespace _garvitia.CMSWeb.FreeDomain
{
    public partial class RegDomain : System.Web.UI.Page
    {
        private DBAgent theDBAgent = new DBAgent();

        private draribex.FreeDomains.FreeDomain theModifyFreeDomain =new draribex.FreeDomains.FreeDomain();
        protected void Page_Load(object sender, EventArgs e)
        {
            AdminCheck.Check(this);

            theDBAgent = WebConection.getDBAgent();

            theEditDomain.theDBAgent = theDBAgent;

            theModifyFreeDomain.DBAgent = theDBAgent;


            theEditDomain.UserID = AdminCheck.getLoginUserID(this);
            theEditDomain.ModifyType = Request["t"];

            // Any value other than "m", including a missing one, is turned into insert mode "i".
            if (theEditDomain.ModifyType != "m")
            {
                theEditDomain.ModifyType = "i";
            }
            if (theEditDomain.ModifyType == "m")
            {


                // The domain is looked up by name and the logged-in user's ID together, so only
                // the user's own domain is handed to the editor.
                theModifyFreeDomain.loadDomainNameUserID(Request["DomainName"], theEditDomain.UserID);


                theEditDomain.ModifyFreeDomain = theModifyFreeDomain;
            
            
            
            }

            theDBAgent.close();

            
        }

        protected void Page_PreInit(object sender, EventArgs e)
        {

            this.Page.Master.MasterPageFile = new MasterConfig().getDefaultMaster();

        }
}
}
