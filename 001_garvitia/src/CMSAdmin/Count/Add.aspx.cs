/*
 * Backs the page that adds or updates a count site through the ModifySite control. It checks the
 * admin login and reduces the "m" request value to "i" or "u". In update mode it takes the site id
 * from AdminCheckCount.getWid. It then hands the control the database agent, the mode and the
 * logged-in user id, and closes its own agent. PreInit picks the master page from MasterConfig.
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
    public class Add : System.Web.UI.Page
    {
        protected ModifySite theModifySite;

        protected void Page_Load(object sender, EventArgs e)
        {
            _garvitia.CMSAdmin.Permission.AdminCheck.Check(this);
            if (Request["m"] != null)
            {
                this.modifyType = Request["m"];
            }
            // An absent value, an empty value or anything other than "i" or "u" becomes "i", so
            // the control only ever sees those two modes.
            if (this.modifyType == "" || (this.modifyType != "i" && this.modifyType != "u"))
            {
                this.modifyType = "i";
            }
            if (this.modifyType == "u")
            {
                // Only update mode needs a wid; in insert mode the control's wid is left
                // untouched.
                this.theModifySite.wid = _garvitia.CMSAdmin.counts.Permission.AdminCheckCount.getWid(this);
            }
            this.theDBAgent = _garvitia.CMSResource.SourceCode.WebConection.getDBAgent();
            this.theModifySite.theDBAgent = this.theDBAgent;
            this.theModifySite.modifyType = this.modifyType;
            this.theModifySite.UserID = _garvitia.CMSAdmin.Permission.AdminCheck.getLoginUserID(this);
            this.theDBAgent.close();
        }
        private draribex.Public.ClientDB.DBAgent theDBAgent = new draribex.Public.ClientDB.DBAgent();
        private string modifyType = "";


        protected void Page_PreInit(object sender, EventArgs e)
        {
            _garvitia.CMSResource.SourceCode.Config.MasterConfig mymaster = new _garvitia.CMSResource.SourceCode.Config.MasterConfig();
            // MasterPageFile can only be assigned during PreInit. Here it is set on this page's
            // master, which picks the outer master of a nested layout.
            this.Page.Master.MasterPageFile = mymaster.getDefaultMaster();
        }
}
}
