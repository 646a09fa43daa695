/*
 * Adds or edits a counting site for a user. Before the control loads, the host sets UserID,
 * modifyType ("i" to insert, "u" to update) and, for updates, wid. On the first request the
 * control shows the edit view, fills the site-type list from SiteType and, for updates, loads the
 * existing site into the fields. The save button then inserts or updates through
 * CountSiteSQLCommand, and a successful insert switches to the script view, handing the new id to
 * ShowScript.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using draribex.Public;
using draribex.Public.Web;
using draribex.Count.Module;
using draribex.Public.Function;

namespace _garvitia.CMSAdmin
{
    public class ModifySite : System.Web.UI.UserControl
    {
        protected System.Web.UI.WebControls.MultiView theMultiView;
        protected System.Web.UI.WebControls.View ViewEdit;
        protected System.Web.UI.WebControls.TextBox TBsiteName;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidatorsiteName;
        protected System.Web.UI.WebControls.TextBox TBsiteUrl;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidatorsiteUrl;
        protected System.Web.UI.WebControls.DropDownList DropDownListSiteType;
        protected System.Web.UI.WebControls.Button ButtonSave;
        protected System.Web.UI.WebControls.View ViewSctipt;
        protected Count.ShowScript theShowScript;

        /// <summary>
        /// Opened with active() and closed at the end of each handler; every data object created
        /// here shares this agent.
        /// </summary>
        public draribex.Public.ClientDB.DBAgent theDBAgent = new draribex.Public.ClientDB.DBAgent();

        public int UserID; //用户ID
        public string modifyType = ""; //操作类型
        public string wid = ""; //修改时ID

        private draribex.Count.Config.CountConfig theCountConfig = new draribex.Count.Config.CountConfig();
        private draribex.Public.Function.WebFormFunction theWebFormFunction = new WebFormFunction();

        /// <summary>
        /// Used only to load the existing site when modifyType is "u".
        /// </summary>
        private CountSite theCountSite = new CountSite();
        
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.Page.IsPostBack)
            {
                this.theMultiView.SetActiveView(this.ViewEdit);
                //--------------------
                //打开数据库连接
                //--------------------
                this.theDBAgent.active();
                //-----------------
                //加载字段
                //-----------------
                {
                    draribex.Public.Web.SiteType theSiteType;
                    theSiteType = new draribex.Public.Web.SiteType();
                    theSiteType.DBAgent = this.theDBAgent;
                    theSiteType.loadAll();
                    if (!theSiteType.isEmpty())
                    {
                        // The do-while follows the isEmpty check, so the first record is added
                        // before nextRecord moves on, and the loop stops when nextRecord returns
                        // false. Each item carries SiteTypeKey as its value, which Button1_Click
                        // converts back with Convert.ToInt32.
                        do
                        {
                            this.DropDownListSiteType.Items.Add(new ListItem(theSiteType.Unit.SiteTypeName, theSiteType.Unit.SiteTypeKey.ToString()));
                        } while (theSiteType.nextRecord());
                    }
                    theSiteType.close();
                }

                if (this.modifyType == "u")
                {
                    this.theCountSite.DBAgent = this.theDBAgent;
                    this.theCountSite.loadwid(this.wid);
                    this.TBsiteName.Text = this.theCountSite.Unit.siteName;
                    this.TBsiteUrl.Text = this.theCountSite.Unit.siteUrl;
                    // DropDownListSelect gives the index assigned to SelectedIndex, found from the
                    // site's type key as a string.
                    this.DropDownListSiteType.SelectedIndex = this.theWebFormFunction.DropDownListSelect(this.DropDownListSiteType, this.theCountSite.Unit.siteTypeKey.ToString());
                    this.theCountSite.close();
                }

                this.theDBAgent.close();
            }
        }

        /// <summary>
        /// Runs only when the name and URL required validators pass. Any modifyType other than "i"
        /// or "u" opens and closes the connection without writing.
        /// </summary>
        protected void Button1_Click(object sender, EventArgs e)
        {
            //------------------------------------------
            if (this.Page.IsValid)
            {
                //-------------------
                //打开数据库连接
                //-------------------
                this.theDBAgent.active();
                //----------------
                //数据处理
                //----------------
                if (this.modifyType == "i")
                {
                    CountSiteSQLCommand theCountSiteSQLCommand = new CountSiteSQLCommand();
                    theCountSiteSQLCommand.DBAgent = this.theDBAgent;
                    // Name and URL pass through SQLFilter.FilterSctipt before storage. The call
                    // also receives the AddNew folder under the server path and the server root,
                    // and it returns the new site's id.
                    int newwid = theCountSiteSQLCommand.Insert(this.UserID, draribex.Public.Web.SQLFilter.FilterSctipt(this.TBsiteName.Text), draribex.Public.Web.SQLFilter.FilterSctipt(this.TBsiteUrl.Text), Convert.ToInt32(this.DropDownListSiteType.SelectedValue), draribex.Public.Config.ServerMapPath.getServerPath() + "CMSAdmin\\Count\\AddNew", draribex.Public.Config.ServerMapPath.getServerPath());
                    theCountSiteSQLCommand.close();
                    // Switches to the script view and passes the new id to ShowScript; the message
                    // asks the user to place the script on every page of their site.
                    this.theMultiView.SetActiveView(this.ViewSctipt);
                    this.theShowScript.wid = newwid.ToString();
                    theWebFormFunction.ShowMeaages(this.Page, "添加完毕，请把一段脚本放在您网站的所有页面中！");
                }
                else if (this.modifyType == "u")
                {
                    CountSiteSQLCommand theCountSiteSQLCommand = new CountSiteSQLCommand();
                    theCountSiteSQLCommand.DBAgent = this.theDBAgent;
                    // Updates the site with this wid for this UserID using the filtered values;
                    // the control stays on the edit view.
                    theCountSiteSQLCommand.Update(this.UserID, this.wid, draribex.Public.Web.SQLFilter.FilterSctipt(this.TBsiteName.Text), draribex.Public.Web.SQLFilter.FilterSctipt(this.TBsiteUrl.Text), Convert.ToInt32(this.DropDownListSiteType.SelectedValue));
                    theCountSiteSQLCommand.close();
                    theWebFormFunction.ShowMeaages(this.Page, "修改完毕");
                }
                //---------------------
                //关闭数据库连接
                //---------------------
                this.theDBAgent.close();
            }
        }


    }
}
