/*
 * User control that summarises one monitor object and its group. It shows navigation dropdowns,
 * links, status icons, and the latest timeout result for each server line of the group. The host
 * must assign MonitorObject, whose setter also caches the group, before Page_Load. On first load,
 * the object's DBAgent is opened for rendering and closed afterwards. On postbacks, only the menu
 * dropdown key is set.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;




namespace _garvitia.CMSAdmin.InternetMonitor.ownControl
{
    public partial class MonitorObjectSample : System.Web.UI.UserControl
    {
        draribex.InternetMonitor.MonitorGroupObject.MonitorGroup theMonitorGroup;
        draribex.InternetMonitor.MonitorGroupObject.MonitorObject theMonitorObject;
        /// <summary>
        /// The setter reads value.MonitorGroup at once, so a null value throws; assign it before
        /// the control loads.
        /// </summary>
        public draribex.InternetMonitor.MonitorGroupObject.MonitorObject MonitorObject
        {
            get { return theMonitorObject; }
            set { theMonitorObject = value; theMonitorGroup = theMonitorObject.MonitorGroup; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Everything in this block renders only on the first request; postbacks keep the
            // earlier values.
            if (!IsPostBack)
            {  theMonitorObject.DBAgent.active();
                // Each dropdown gets the agent and the key to preselect: the group dropdown is
                // scoped to the group's user, and the object dropdown to the group.
                theDropDownListMonitorGroupGoTo.DBAgent = theMonitorObject.DBAgent;
                theDropDownListMonitorGroupGoTo.UserID = theMonitorGroup.Unit.UserID;
               theDropDownListMonitorGroupGoTo.SelectMonitorGroupKey=theMonitorGroup.Unit.MonitorGroupKey;
               theDropDownListMonitorObjectGoTo.DBAgent = theMonitorObject.DBAgent;
               theDropDownListMonitorObjectGoTo.MonitorGroupKey = theMonitorGroup.Unit.MonitorGroupKey;
               theDropDownListMonitorObjectGoTo.SelectMonitorObjectKey = theMonitorObject.Unit.MonitorObjectKey;

                HyperLinkMonitorGroup.Text = theMonitorGroup.Unit.GroupName;
                HyperLinkMonitorGroup.NavigateUrl = "/CMSAdmin/InternetMonitor/EditMonitorObject.aspx?MonitorGroupKey=" + theMonitorGroup.Unit.MonitorGroupKey;


                HyperLinkMonitorObject.Text = theMonitorObject.Unit.MonitorObjectName;
                HyperLinkMonitorObject.NavigateUrl = "/CMSAdmin/InternetMonitor/EditMonitorObject.aspx?m=u&MonitorObjectKey=" + theMonitorObject.Unit.MonitorObjectKey;
                // InternetMonitorFunction maps each status message to an image URL, and the
                // tooltip shows the message itself.
                ImageMonirotGroupIsRun.ImageUrl = InternetMonitorFunction.RunStat(theMonitorGroup.Unit.isRunMessage);
                ImageMonirotGroupIsRun.ToolTip = theMonitorGroup.Unit.isRunMessage;
                ImageMonirotGroupActiveType.ImageUrl = InternetMonitorFunction.MonitorGroupActive(theMonitorGroup.Unit.activeTypeMeaages);
                ImageMonirotGroupActiveType.ToolTip = theMonitorGroup.Unit.activeTypeMeaages;
                ImageMonitorObjectIsRun.ImageUrl = InternetMonitorFunction.RunStat(theMonitorGroup.Unit.isRunMessage);
                ImageMonitorObjectIsRun.ToolTip = theMonitorGroup.Unit.isRunMessage;
                ImageMonitorObjectIsDefault.ImageUrl = InternetMonitorFunction.DefaultStat(theMonitorObject.Unit.isDefaultMessage);
                ImageMonitorObjectIsDefault.ToolTip = theMonitorObject.Unit.isDefaultMessage;
                ImageMonitorObjectAlertStat.ImageUrl = InternetMonitorFunction.MonitorStat(theMonitorObject.Unit.AlertStatsMessage);
                ImageMonitorObjectAlertStat.ToolTip = theMonitorObject.Unit.AlertStatsMessage;
                LabMonitorObjectType.Text = theMonitorObject.Unit.MonitorObjectType.Unit.MonitorTypeName;



                // Rewinds the server-line cursor so the loop starts from the first line.
                theMonitorGroup.Unit.MonitorGroupServerLine.firstRecord();
                string LabTimeout = "";
                int nLoopCount = 0;

                for (nLoopCount = 0; nLoopCount <= theMonitorGroup.Unit.MonitorGroupServerLine.count() - 1; nLoopCount++)
                {
                    // Loads the report for this object on the current server line and takes its
                    // last result (argument 1).
                    draribex.InternetMonitor.Reports.EntityTimeoutResultReport theEntityReport = (draribex.InternetMonitor.Reports.EntityTimeoutResultReport)theMonitorObject.Unit.EntityResultReport(theMonitorGroup.Unit.MonitorGroupServerLine.Unit.ServerLineKey);
                    draribex.InternetMonitor.MonitorEntityORM.EntityTimeoutResult theTimeoutResult = theEntityReport.RecordEntityLastRecordOneResult(1);
                    if (!theTimeoutResult.isEmpty())
                    {
                        if (nLoopCount >= 1)
                            LabTimeout += "<br>";
                        // The line name is encoded once for direct HTML. Tooltip values go through
                        // TooltipText because they sit inside a title attribute that itself holds
                        // <br> markup.
                        LabTimeout += HttpUtility.HtmlEncode(theMonitorGroup.Unit.MonitorGroupServerLine.Unit.ServerLine.Unit.lineName) +
                        "&nbsp;" + theTimeoutResult.Unit.creatDate.ToString("MM/dd HH:mm") +
                        "<img src='" + InternetMonitorFunction.MonitorRecordResultStat(theTimeoutResult.Unit.isSuccessMessage) + "' border='0' title='" + HttpUtility.HtmlEncode(theTimeoutResult.Unit.isSuccessMessage) + "'/>" +
                        "<a href='#' class='show-tooltip' title='线路：" + TooltipText(theMonitorGroup.Unit.MonitorGroupServerLine.Unit.ServerLine.Unit.lineName) +
                        "<br>时间：" + theTimeoutResult.Unit.creatDate +
                        "<br>类型：" + TooltipText(theTimeoutResult.Unit.ResultTypeMessage) +
                        "<br>是否成功：" + TooltipText(theTimeoutResult.Unit.isSuccessMessage) +
                        "<br>延时：" + TooltipText(Convert.ToString(theTimeoutResult.Unit.AverageTimeout)) + "(ms)" +
                        "<br>信息：" + TooltipText(theTimeoutResult.Unit.Message) + "'>" +
                        "<img src='/CMSAdmin/Images/Icon/more.gif' border='0' title='详细'/></a>";
                        
                    }
                    // Advances the server-line cursor to the next line; each line is visited once.
                    theMonitorGroup.Unit.MonitorGroupServerLine.nextRecord();
                }
                LabelMonitorLastRecord.Text = LabTimeout;

                // Closes the agent opened at the start of the first-load block.
                theMonitorObject.DBAgent.close();
               
            }

            // Runs on every request, including postbacks, so the menu always knows the current
            // object.
            theDropDownListMonitotObjectMenu.MonitorObjectKey = theMonitorObject.Unit.MonitorObjectKey;

        }

        /// <summary>
        /// Encodes twice: "&lt;" becomes "&amp;lt;" and then "&amp;amp;lt;". After the browser
        /// decodes the attribute, the title holds "&amp;lt;", which stays literal text if the title
        /// is later shown as HTML.
        /// </summary>
        private static string TooltipText(string value)
        {
            return HttpUtility.HtmlEncode(HttpUtility.HtmlEncode(value));
        }
        
    }

}
