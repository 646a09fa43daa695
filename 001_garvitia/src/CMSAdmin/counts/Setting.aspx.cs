/*
 * Settings page for one count site. Load checks count rights, gives ModifySite the agent, update
 * mode, the site's wid and the user id, and gives ShowScript the wid. It then closes the agent.
 * Three buttons remove data for the wid: ButtonDetail trims detail records by a day count,
 * ButtonTotal trims total data and then detail by its own day count, and ButtonClear clears
 * everything. Each button reactivates the agent that Load closed and ends with a message.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace _garvitia.CMSAdmin.counts
{
    public class Setting : System.Web.UI.Page
    {
        protected _garvitia.CMSAdmin.Count.ShowScript theShowScript;
        protected Panel PanelEdit;
        protected ModifySite theModifySite;
        protected Button ButtonClear;
        protected TextBox TextBoxDetail;
        protected Button ButtonDetail;
        protected RegularExpressionValidator RegularExpressionValidatorDetail;
        protected TextBox TextBoxTotal;
        protected Button ButtonTotal;
        protected RegularExpressionValidator RegularExpressionValidatorDetailTotal;

        protected void Page_Load(object sender, EventArgs e)
        {
            _garvitia.CMSAdmin.counts.Permission.AdminCheckCount.Check(this);
            this.theDBAgent = _garvitia.CMSResource.SourceCode.WebConection.getDBAgent();
            // The edit panel is made visible on every request, first load and postback alike.
            this.PanelEdit.Visible = true;   
            this.theModifySite.theDBAgent = this.theDBAgent;       
            this.theModifySite.modifyType = "u";
            // The wid from getWid is used both for the site being edited and for every delete on
            // this page.
            this.theModifySite.wid = _garvitia.CMSAdmin.counts.Permission.AdminCheckCount.getWid(this);
            this.theModifySite.UserID = _garvitia.CMSAdmin.Permission.AdminCheck.getLoginUserID(this);
            this.theShowScript.wid = _garvitia.CMSAdmin.counts.Permission.AdminCheckCount.getWid(this);
            this.theDBAgent.close();
        }
        protected void ButtonDetail_Click(object sender, EventArgs e)
        {
            // The day count is converted only when every validator on the page passes.
            if (this.Page.IsValid)
            {
                // Postback click events fire after Load, which has already closed the agent, so it
                // has to be activated again.
                this.theDBAgent.active();
                delDetail(Convert.ToInt32(this.TextBoxDetail.Text));
                this.theDBAgent.close();
                this.theWebFormFunction.ShowMeaages(this.Page, "删除完毕！");
            }
        }
        /// <summary>
        /// Shared by both day-based buttons; it applies the day count to the detail records of the
        /// current wid.
        /// </summary>
        private void delDetail(int nday)
        {
            draribex.Count.Module.CountSiteDetailSQLCommand delDetail = new draribex.Count.Module.CountSiteDetailSQLCommand();
            delDetail.DBAgent = this.theDBAgent;
            // Setting the wid as the table key limits the deletion to this site's detail data.
            delDetail.c_widtableNameKey = _garvitia.CMSAdmin.counts.Permission.AdminCheckCount.getWid(this);
            delDetail.deleteDayBefault(nday);
        }
        protected void ButtonTotal_Click(object sender, EventArgs e)
        {
            if (this.Page.IsValid)
            {
                this.theDBAgent.active();
                draribex.Count.Module.MuiltTableSQLCommand theSqlcommand = new draribex.Count.Module.MuiltTableSQLCommand();
                theSqlcommand.DBAgent = this.theDBAgent;
                theSqlcommand.deleTotalData(Convert.ToInt32(this.TextBoxTotal.Text), _garvitia.CMSAdmin.counts.Permission.AdminCheckCount.getWid(this));
                // The same day count trims the detail records too, so totals and details are cut
                // at one cutoff.
                delDetail(Convert.ToInt32(this.TextBoxTotal.Text));
                this.theDBAgent.close();
                this.theWebFormFunction.ShowMeaages(this.Page, "删除完毕！");
            }
           
        }

        private draribex.Public.ClientDB.DBAgent theDBAgent = new draribex.Public.ClientDB.DBAgent();
        private draribex.Count.Config.CountConfig theCountConfig = new draribex.Count.Config.CountConfig();
        private draribex.Public.Function.WebFormFunction theWebFormFunction = new draribex.Public.Function.WebFormFunction();


        protected void Page_PreInit(object sender, EventArgs e)
        {
            _garvitia.CMSResource.SourceCode.Config.MasterConfig mymaster = new _garvitia.CMSResource.SourceCode.Config.MasterConfig();
            this.Page.Master.Master.MasterPageFile = mymaster.getDefaultMaster();
        }
        protected void ButtonClear_Click(object sender, EventArgs e)
        {
            // No IsValid check guards this handler; a click clears all data for the wid straight
            // away.
            this.theDBAgent.active();
            draribex.Count.Module.MuiltTableSQLCommand theMuil = new draribex.Count.Module.MuiltTableSQLCommand();
            theMuil.DBAgent = this.theDBAgent;
            theMuil.ClearALLData(_garvitia.CMSAdmin.counts.Permission.AdminCheckCount.getWid(this));
            this.theDBAgent.close();
            this.theWebFormFunction.ShowMeaages(this.Page, "数据清零完毕！");
        }
        
    }
}
