/*
 * Handles delete requests from the internet-monitor admin pages and picks the action from the
 * DealType request value. Each branch checks that the target belongs to the logged-in user, loads
 * the record on the shared DBAgent, marks its parent group or alert for update, and removes the
 * record. It then writes a script that shows a message and redirects to the editing list, keyed by
 * the parent. A missing or unknown DealType falls to default and nothing is written.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using _garvitia.CMSResource.SourceCode;
using draribex.Public.ClientDB;
using _garvitia.CMSAdmin.Permission;
#region 新增引用
using draribex.InternetMonitor.ALertEntity;
using draribex.InternetMonitor.MonitorEntityORM;
using draribex.InternetMonitor.MonitorGroupObject;
using _garvitia.CMSAdmin.InternetMonitor.Permission;

#endregion
namespace _garvitia.CMSAdmin.InternetMonitor
{
    /// <summary>
    /// 公共处理
    /// </summary>
    public partial class PublicDeal : System.Web.UI.Page
    {
        /// <summary>
        /// Page_Load replaces this initial agent with the one from WebConection.getDBAgent, so
        /// every entity in a branch works on that one connection.
        /// </summary>
        private DBAgent theDBAgent = new DBAgent();
        private TablesSQLCommand theTablesSQLCommand = new TablesSQLCommand();
        /// <summary>
        /// Parent keys are read before deletion so the redirect URL can lead back to the parent's
        /// list.
        /// </summary>
        private int MonitorGroupKey = 0;
        private int MonitorObjectKey = 0; 

        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs first, before any request value is read or the database is touched.
            AdminCheckInternetMonitor.Check(this);

            theDBAgent = WebConection.getDBAgent();
            // The Request indexer searches the query string, form, cookies and server variables,
            // and returns null if the name is absent.
            string DealType = Request["DealType"];
            switch (DealType)
            {
                case "MonitorObjectDel":
                    #region 删除监控对象 MonitorObjectDel
                    //检测权限
                    AdminCheckInternetMonitor.CheckMonitorObjectIsUser(this, theDBAgent, Convert.ToInt32(Request["MonitorObjectKey"].ToString()));

                    MonitorObject theMonitorObject = new MonitorObject();
                    theMonitorObject.DBAgent = this.theDBAgent;
                    theMonitorObject.loadMonitorObjectKey(Convert.ToInt32(Request["MonitorObjectKey"].ToString()));
                    // Marks the owning group for update before its objects are deleted; the
                    // message asks the user to press activate for the change to take effect.
                    theMonitorObject.MonitorGroup.SetUpdateStat();
                    // The group key is taken before DelAllMonitorObject runs so the redirect
                    // returns to that group's object list.
                    MonitorGroupKey = theMonitorObject.Unit.MonitorGroupKey;
                    theMonitorObject.DelAllMonitorObject();
                    theMonitorObject.close();
                    theDBAgent.close();
                    Response.Write("<script   language='javascript'>window.alert('监控对象删除成功！新增或者修改完毕全部监控对象后，需要点 激活 按钮生效！点确定返回监控对象列表');location.replace('/CMSAdmin/InternetMonitor/EditMonitorObject.aspx?MonitorGroupKey=" + MonitorGroupKey + "');</script>");
                    theTablesSQLCommand.close();
                    #endregion
                    break;

                case "MonitorAlertDel":
                    #region MonitorAlert
                    // The command object needs the agent before it can run its ownership query.
                    theTablesSQLCommand.DBAgent = theDBAgent;
                    // Here Convert.ToInt32 receives the raw object, so a missing key becomes 0 and
                    // not an exception.
                    if (theTablesSQLCommand.CheckMonitorAlertIsUser(AdminCheck.getLoginUserID(this), Convert.ToInt32(Request["MonitorAlertKey"])))
                    {
                        MonitorAlert theMonitorAlert = new MonitorAlert();
                        theMonitorAlert.DBAgent = theDBAgent;
                        theMonitorAlert.LoadMonitorAlertKey(Convert.ToInt32(Request["MonitorAlertKey"]));
                        // Default alerts are not deleted here. An empty or default alert gets no
                        // message and no redirect.
                        if (!theMonitorAlert.isEmpty() && !theMonitorAlert.Unit.isDefault)
                        {
                            MonitorObjectKey = theMonitorAlert.Unit.MonitorObjectKey;
                            // The parent alert is flagged for update first. Then removeRecord and
                            // save run in that order on the same entity.
                            theMonitorAlert.ActiveToUpdate();
                            theMonitorAlert.removeRecord();
                            theMonitorAlert.save();
                            theMonitorAlert.close();
                            Response.Write("<script   language='javascript'>window.alert('自定义告警对象删除完毕！');location.replace('/CMSAdmin/InternetMonitor/EditMonitorAlertGroup.aspx?MonitorObjectKey=" + MonitorObjectKey + "');</script>");
                        }
                        theMonitorAlert.close();
                    }
                    theTablesSQLCommand.close();
                    theDBAgent.close();
                    #endregion
                    break;

                case "AlertAccountDel":
                    #region AlertAccount
                    theTablesSQLCommand.DBAgent = theDBAgent;
                    // Same ownership pattern as the alert branch, but checked against the account
                    // key.
                    if (theTablesSQLCommand.CheckAlertAccountIsUser(AdminCheck.getLoginUserID(this), Convert.ToInt32(Request["AlertAccountKey"])))
                    {
                        AlertAccount theAlertAccount = new AlertAccount();
                        theAlertAccount.DBAgent = theDBAgent;
                        theAlertAccount.LoadAlertAccountKey(Convert.ToInt32(Request["AlertAccountKey"]));
                        if (!theAlertAccount.isEmpty())
                        {
                            // The account has no object key of its own, so the key is read through
                            // its parent alert to redirect to that object's alert group page.
                            MonitorObjectKey = theAlertAccount.MonitorAlert.Unit.MonitorObjectKey;
                            theAlertAccount.MonitorAlert.ActiveToUpdate();
                            theAlertAccount.removeRecord();
                            theAlertAccount.save();
                            theAlertAccount.close();
                            Response.Write("<script   language='javascript'>window.alert('告警接受帐号删除完毕！');location.replace('/CMSAdmin/InternetMonitor/EditMonitorAlertGroup.aspx?MonitorObjectKey=" + MonitorObjectKey + "');</script>");
                        }
                        theTablesSQLCommand.close();
                        theAlertAccount.close();
                    }
                    theDBAgent.close();
                    #endregion
                    break;

                case "AlertTemplateDel":
                    #region AlertTemplate
                    theTablesSQLCommand.DBAgent = theDBAgent;
                    // The TemplateKey value is checked and loaded the same way as the other keys.
                    if (theTablesSQLCommand.CheckAlertTemplateIsUser(AdminCheck.getLoginUserID(this), Convert.ToInt32(Request["TemplateKey"])))
                    {
                        AlertTemplate theAlertTemplate = new AlertTemplate();
                        theAlertTemplate.DBAgent = theDBAgent;
                        theAlertTemplate.LoadTemplateKey(Convert.ToInt32(Request["TemplateKey"]));
                        if (!theAlertTemplate.isEmpty())
                        {
                            // The update flag goes on the alert reached through template, then
                            // account, then alert. The object key is read through the same path.
                            theAlertTemplate.AlertAccount.MonitorAlert.ActiveToUpdate();
                            MonitorObjectKey = theAlertTemplate.AlertAccount.MonitorAlert.Unit.MonitorObjectKey;
                            theAlertTemplate.removeRecord();
                            theAlertTemplate.save();
                            Response.Write("<script   language='javascript'>window.alert('自定义告警内容删除完毕！');location.replace('/CMSAdmin/InternetMonitor/EditMonitorAlertGroup.aspx?MonitorObjectKey=" + MonitorObjectKey + "');</script>");
                        }
                        theAlertTemplate.close();
                    }
                    theTablesSQLCommand.close();
                    theDBAgent.close();
                    #endregion
                    break;
                // Any other DealType falls through here without touching the database or writing a
                // response.
                default:
                    break;
            }
        }
     }
}
