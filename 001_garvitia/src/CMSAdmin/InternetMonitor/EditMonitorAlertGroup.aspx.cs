/*
 * Page that chooses what the alert group detail control shows, based on which query key is
 * present. Before initialising the control, it checks that the logged-in user owns the requested
 * item. TemplateKey takes priority, then AlertAccountKey, then MonitorAlertKey; if none is
 * present, MonitorObjectKey is used. It then passes the optional mode values m, t and g to the
 * control, and PreInit picks the outer master page.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using draribex.Public;
using draribex.InternetMonitor;
using draribex.InternetMonitor.MonitorGroupObject;
using draribex.InternetMonitor.MonitorEntityORM;

using draribex.Public.Function;

using _garvitia.CMSResource.SourceCode;
using _garvitia.CMSAdmin.InternetMonitor.ownControl;
using _garvitia.CMSResource.SourceCode.Config;


namespace _garvitia.CMSAdmin.InternetMonitor
{
    public partial class EditMonitorAlertGroup : System.Web.UI.Page
    {
        
        draribex.Public.ClientDB.DBAgent theDBAgent = new draribex.Public.ClientDB.DBAgent();

        private TablesSQLCommand theTablesSQLCommand = new TablesSQLCommand();

        protected void Page_Load(object sender, EventArgs e)
        {
            // The permission check runs before any query value is read.
            Permission.AdminCheckInternetMonitor.Check(this);
            theDBAgent = WebConection.getDBAgent();
            theTablesSQLCommand.DBAgent = theDBAgent;

            // The detail control gets the shared agent and user ID before any of its Init methods
            // run below.
            theAlertGroupDetail.DBAgent = theDBAgent;
            theAlertGroupDetail.UserID = _garvitia.CMSAdmin.Permission.AdminCheck.getLoginUserID(this);

            #region 显示报警事件 或者 报警策略
            // Only the first present key is used: with both TemplateKey and MonitorAlertKey in the
            // query, the template branch runs and the other key is ignored.
            if (Request["TemplateKey"] != null)
            {
                #region 显示报警事件

                // Convert.ToInt32 throws on a non-numeric value.
                int nTemplateKey = Convert.ToInt32(Request["TemplateKey"]);
                // If the ownership check fails, neither control gets its MonitorObject.
                if (theTablesSQLCommand.CheckAlertTemplateIsUser(_garvitia.CMSAdmin.Permission.AdminCheck.getLoginUserID(this), nTemplateKey))
                {
                    theAlertGroupDetail.AlertTemplateInit(nTemplateKey);
                    theMonitorObjectSample.MonitorObject = theAlertGroupDetail.MonitorObject;
                }
                // Only this branch closes theTablesSQLCommand.
                theTablesSQLCommand.close();
                #endregion
            }
            else
            {
                if (Request["AlertAccountKey"] != null)
                {
                    #region 显示 报警帐号

                    int nAlertAccountKey = Convert.ToInt32(Request["AlertAccountKey"]);
                    if (theTablesSQLCommand.CheckAlertAccountIsUser(_garvitia.CMSAdmin.Permission.AdminCheck.getLoginUserID(this), nAlertAccountKey))
                    {

                        theAlertGroupDetail.AlertAccountInit(nAlertAccountKey);
                        theMonitorObjectSample.MonitorObject = theAlertGroupDetail.MonitorObject;
                    }

                    #endregion
                }
                else
                {
                    if (Request["MonitorAlertKey"] != null)
                    {
                        #region 显示 报警组

                        int nMonitorAlertKey = Convert.ToInt32(Request["MonitorAlertKey"]);
                        if (theTablesSQLCommand.CheckMonitorAlertIsUser(_garvitia.CMSAdmin.Permission.AdminCheck.getLoginUserID(this), nMonitorAlertKey))
                        {
                            theAlertGroupDetail.MonitorAlertInit(nMonitorAlertKey);
                            theMonitorObjectSample.MonitorObject = theAlertGroupDetail.MonitorObject;
                        }
                        #endregion
                    }
                    else
                    {

                        #region 增加判断是否是当前用户

                        // Request["MonitorObjectKey"] must be present here; if it is missing,
                        // ToString throws.
                        _garvitia.CMSAdmin.InternetMonitor.Permission.AdminCheckInternetMonitor.CheckMonitorObjectIsUser(this, theDBAgent, Convert.ToInt32(Request["MonitorObjectKey"].ToString()));

                        #endregion

                        // Loaded directly by key, and the same instance is given to both controls.
                        MonitorObject theMonitorObject = new MonitorObject();
                        theMonitorObject.DBAgent = theDBAgent;
                        theMonitorObject.loadMonitorObjectKey(Convert.ToInt32(Request["MonitorObjectKey"].ToString()));

                        theMonitorObjectSample.MonitorObject = theMonitorObject;
                        theAlertGroupDetail.MonitorObject = theMonitorObject;
                    }
                }
            }
            #endregion


            // These optional values are passed to the detail control only when present, so absent
            // ones leave its defaults in place.
            if (Request["m"] != null)
            {
                theAlertGroupDetail.ModifyType = Request["m"];
            }
            if (Request["t"] != null)
            {
                theAlertGroupDetail.AlertType = Request["t"];
            }
            if (Request["g"] != null)
            {
                theAlertGroupDetail.GroupType = Request["g"];
            }

            if (Request["g"] != null)
            {
                theAlertGroupDetail.GroupType = Request["g"];
            }

            // Closes the shared agent after setup; child controls that render later open it again
            // themselves.
            theDBAgent.close();
        }

        /// <summary>
        /// Runs in PreInit so the nested master's master page file is set before masters are
        /// applied.
        /// </summary>
        protected void Page_PreInit(object sender, EventArgs e)
        {
            this.Page.Master.Master.MasterPageFile = new MasterConfig().getDefaultMaster();
        }
    }

}
