/*
 * Handles a one-step page that creates a web-page monitor from a group name and a server address.
 * Page_Load checks the admin permission and gets a database agent. On first load only, it inserts
 * a default email account for the logged-in user and gives the agent and user ID to the
 * email-account picker. On postback, CustomValidatorServer_ServerValidate rejects an address that
 * is on the blocked list, already stored, or fails a live test, and ButtonSave_Click saves only
 * when Page.IsValid. Saving inserts a monitor group, a web-page entity and a monitor object linked
 * to both, attaches a default alert, activates the group and redirects to the edit page. All
 * handlers share the one DBAgent field, reopening it with active() and closing it when done.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using draribex.Public.ClientDB;
using draribex.InternetMonitor.ServerCommand;
using draribex.InternetMonitor.MonitorEntityORM;
using draribex.InternetMonitor.MonitorGroupObject;
using draribex.InternetMonitor.Filter;
using _garvitia.CMSResource.SourceCode.Config;
using draribex.Public.Function;

namespace _garvitia.CMSAdmin.InternetMonitor
{
    public class OneAddWebUrl : System.Web.UI.Page
    {
        protected TextBox TBGroupName;
        protected RequiredFieldValidator RequiredFieldValidatorGroupName;
        protected TextBox TBWebUrlServer;
        protected RequiredFieldValidator RequiredFieldValidatorWebUrlServer;
        protected global::_garvitia.CMSAdmin.Email.SelectEmailAcount theSelectEmailAcount;
        protected CustomValidator CustomValidatorServer;
        protected Button ButtonSave;

        /// <summary>
        /// Replaced in Page_Load by the agent from WebConection.getDBAgent, so the instance created
        /// here is not the one the handlers use.
        /// </summary>
        private DBAgent theDBAgent = new DBAgent();
        /// <summary>
        /// The validator closes this command and then sets the field to null, so it serves one
        /// validation per request.
        /// </summary>
        private BlackServerAddressSQLCommand theBlackServerAddressSQLCommand = new BlackServerAddressSQLCommand();
        
        private WebFormFunction theWebFormFunction = new WebFormFunction();
        /// <summary>
        /// Used by Page_Load for the default email account; ButtonSave_Click declares its own local
        /// command of the same type.
        /// </summary>
        MonitorGroupSQLCommand theMonitorGroupSQLCommand = new MonitorGroupSQLCommand();
        /// <summary>
        /// Read in ButtonSave_Click only for the error pause time; the other defaults there come
        /// from a local instance with the same name.
        /// </summary>
        InternetMonitorConfig theInternetMonitorConfig = new InternetMonitorConfig();

        protected void Page_Load(object sender, EventArgs e)
        {
            // The permission check runs before any database work.
            global::_garvitia.CMSAdmin.InternetMonitor.Permission.AdminCheckInternetMonitor.Check(this);
            theDBAgent = CMSResource.SourceCode.WebConection.getDBAgent();

            // The default email account is inserted and the picker is set up only on the first
            // request, so postbacks skip the insert.
            if (!this.Page.IsPostBack)
            {
                theMonitorGroupSQLCommand.DBAgent = theDBAgent;
                theMonitorGroupSQLCommand.InsertDefaultEmailAcount(global::_garvitia.CMSAdmin.Permission.AdminCheck.getLoginUserID(this));
                theMonitorGroupSQLCommand.close();

                theSelectEmailAcount.theDBAgent = theDBAgent;
                theSelectEmailAcount.UserID = global::_garvitia.CMSAdmin.Permission.AdminCheck.getLoginUserID(this);

            }
            // Closed on every load, postbacks included; the save and validation handlers reopen it
            // with active() before use.
            theDBAgent.close();
        }
        protected void Page_PreInit(object sender, EventArgs e)
        {
            // ASP.NET accepts master page changes only in PreInit. This line sets the master file
            // of the page's master's master, so the page sits at least two masters deep.
            this.Page.Master.Master.MasterPageFile = new MasterConfig().getDefaultMaster();
        }
        //保存数据
        protected void ButtonSave_Click(object sender, EventArgs e)
        {
            // Page.IsValid includes CustomValidatorServer's result, so a blocked, duplicate or
            // failing address stops the save here.
            if (this.Page.IsValid)
            {
                // Reopens the agent that Page_Load closed earlier in this request.
                theDBAgent.active();
                //自动添加监控组
                InternetMonitorConfig theInternetMonitorConfig = new InternetMonitorConfig();
                // This local command shadows the field of the same name.
                MonitorGroupSQLCommand theMonitorGroupSQLCommand = new MonitorGroupSQLCommand();
                theMonitorGroupSQLCommand.DBAgent = theDBAgent;
                // The group is named after the entered text and owned by the login user, with the
                // configured default type and server line. The returned key ties the monitor
                // object to this group and is used again to activate the group at the end.
                int MonitorGroupKey = theMonitorGroupSQLCommand.insertMonitorGroup(TBGroupName.Text, global::_garvitia.CMSAdmin.Permission.AdminCheck.getLoginUserID(this)
                    , theInternetMonitorConfig.getDefaultGroupTypeKey(), true, "", theInternetMonitorConfig.getDefaultServerLine());
                theMonitorGroupSQLCommand.close();

                
                WebPage200EntitySQLCommand theWebPage200EntitySQLCommand = new WebPage200EntitySQLCommand();
                theWebPage200EntitySQLCommand.DBAgent = theDBAgent;
                // Stores the entered address as a new entity; the returned key becomes the monitor
                // object's MonitorEntityKey.
                int MonitorEntityKey = theWebPage200EntitySQLCommand.insert(TBWebUrlServer.Text);
                theWebPage200EntitySQLCommand.close();


                MonitorObject theMonitorObject = new MonitorObject();
                theMonitorObject.DBAgent = theDBAgent;
                // Adds one new row in this order: loadNull, beginAdd, set the Unit fields, insert,
                // endAdd, then save. The object's key is read only after save.
                theMonitorObject.loadNull();
                theMonitorObject.beginAdd();
                // The object type is fixed to "weburl", and its name reuses the group name.
                theMonitorObject.Unit.MonitorObjectTypeKey = "weburl";
                theMonitorObject.Unit.MonitorGroupKey = MonitorGroupKey;
                theMonitorObject.Unit.MonitorObjectName = TBGroupName.Text;
                theMonitorObject.Unit.MonitorEntityKey = MonitorEntityKey;
                theMonitorObject.Unit.isRun = true;
                theMonitorObject.Unit.isDefault = false;
                theMonitorObject.Unit.CreatDate = DateTime.Now;
                // If a config getter returns text that is not a whole number, Convert.ToInt32
                // throws here, and the group and entity inserted above stay in the database.
                theMonitorObject.Unit.MonitorCycle = Convert.ToInt32(theInternetMonitorConfig.getDefaultMonitorCycleMin());
                theMonitorObject.Unit.MonitorValueRecordCycle = Convert.ToInt32(theInternetMonitorConfig.getDefaultMonitorValueRecordCycleMin());
                theMonitorObject.Unit.continueErrorCount = Convert.ToInt32(theInternetMonitorConfig.getDefaultContinuerrrorcountMin());
                theMonitorObject.Unit.Times = Convert.ToInt32(theInternetMonitorConfig.getDefaultTimesMin());
                // Errrortimes takes the same configured default as Times.
                theMonitorObject.Unit.Errrortimes = Convert.ToInt32(theInternetMonitorConfig.getDefaultTimesMin());
                theMonitorObject.Unit.MonitorRunType = 0;
                theMonitorObject.Unit.errorPauseTime = this.theInternetMonitorConfig.getDefaultErrorPauseTime();
                theMonitorObject.Unit.insert();
                theMonitorObject.endAdd();
                theMonitorObject.save();
                // Read after save so it holds the stored key, which the redirect below needs.
                int MonitorObjectKey = theMonitorObject.Unit.MonitorObjectKey;
                //自动设置默认报警模版
                theMonitorObject.InsertDefaultMonitorAlert(theSelectEmailAcount.getSelect());

                theMonitorObject.close();
                //设置监控组
                MonitorGroup theMonitorGroup = new MonitorGroup();
                theMonitorGroup.DBAgent = theDBAgent;
                // The group is reloaded by key only after the monitor object exists. ActiveStat is
                // then applied and saved.
                theMonitorGroup.loadMonitorGroupKey(MonitorGroupKey);
                theMonitorGroup.Unit.ActiveStat();
                theMonitorGroup.save();
                theMonitorGroup.close();

                theDBAgent.close();
                // Shows a success alert, then replaces the location with the edit page in update
                // mode for the new object. location.replace keeps this form out of the browser
                // history, so Back does not return to it.
                Response.Write("<script   language='javascript'>window.alert('一步添加网站监控成功，您可以按实际情况微调监控参数！');location.replace('/CMSAdmin/InternetMonitor/EditMonitorObject.aspx?m=u&MonitorObjectKey=" + MonitorObjectKey + "');</script>");
            }
        }
        //验证服务器地址
        protected void CustomValidatorServer_ServerValidate(object source, ServerValidateEventArgs args)
        {
            // Runs during page validation, before ButtonSave_Click, and opens the shared agent for
            // its own lookups.
            theDBAgent.active();
            theBlackServerAddressSQLCommand.DBAgent = theDBAgent;
            //黑名单IP
            if (theBlackServerAddressSQLCommand.IsInBlackServerAddress(TBWebUrlServer.Text))
            {
                // The blocked-list check comes first; a match fails validation without the
                // duplicate lookup or the live test.
                args.IsValid = false;
                CustomValidatorServer.ErrorMessage = "您输入的域名或者IP在“不允许监控域名IP列表”中，请修改为自己服务器或者网站域名IP！";
                theBlackServerAddressSQLCommand.close();
                // The command is closed and dropped on both branches before the next check runs.
                theBlackServerAddressSQLCommand = null;
            }
            else
            {


                theBlackServerAddressSQLCommand.close();
                theBlackServerAddressSQLCommand = null;
                //验证不能重复添加
                WebPage200Entity theWebPage200Entity = new WebPage200Entity();
                theWebPage200Entity.DBAgent = theDBAgent;
                // The lookup uses only the address text, not the user, so an address added by any
                // account is rejected.
                theWebPage200Entity.loadServer(TBWebUrlServer.Text);
                if (!theWebPage200Entity.isEmpty())
                {
                    args.IsValid = false;
                    CustomValidatorServer.ErrorMessage = "同一个IP地址或者域名只能添加一次的网页是否正常监控监控，如属于其它用户添加的，请更改其它域名，或者跟管理员联系！";
                    theWebPage200Entity.close();
                }
                else
                {
                    WebPage200Server theWebPage200Server = new WebPage200Server();
                    // A live test of the address runs only after both database checks pass.
                    theWebPage200Server.Test(TBWebUrlServer.Text);
                    // Any valueMessage other than exactly "ok" fails validation. The returned
                    // message goes into the validator text and is also shown through ShowMeaages.
                    if (theWebPage200Server.valueMessage != "ok")
                    {
                        args.IsValid = false;
                        CustomValidatorServer.ErrorMessage = "测试失败，请修改服务器，返回结果：" + theWebPage200Server.valueMessage;
                        theWebFormFunction.ShowMeaages(this.Page, CustomValidatorServer.ErrorMessage);
                    }
                }
            }

            // Closed on every branch; ButtonSave_Click reopens it if validation passed.
            theDBAgent.close();
        }
       
    }
}
