/*
 * Renders the newest network-monitoring alert log entries for UserID as HTML table rows in
 * EntityLogListString. This happens on the first request only. It activates the DBAgent, has an
 * AlertLog load the records through it, walks them with a do-while over nextRecord, and then
 * closes both the log and the agent. On postbacks nothing is rebuilt.
 */
namespace _garvitia.CMSAdmin.InternetMonitor.ownControl
{
    #region using
    using System;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using draribex.Public.ClientDB;
    using draribex.Public.Function;
    using _garvitia.CMSResource.SourceCode.Config;
    using System.Xml.Serialization;
    using draribex.InternetMonitor.Views;
    #endregion

    public partial class NewAllMonitorAlert : System.Web.UI.UserControl
    {
        /// <summary>
        /// 当前操作用户
        /// </summary>
        public Int32 UserID = 0;
        /// <summary>
        /// 数据库访问类
        /// </summary>
        public DBAgent theDBAgent = new DBAgent();
        private WebFormFunction theWebFormFunction = new WebFormFunction();
        private CFunction theCFunction = new CFunction();
        /// <summary>
        /// Stays null when no record is found or on a postback. Otherwise it holds only &lt;tr&gt;
        /// rows, with no enclosing table element.
        /// </summary>
        protected string EntityLogListString;



        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.Page.IsPostBack)
            {
                // The agent is activated before it is assigned to the AlertLog that loads records
                // through it.
                theDBAgent.active();
                AlertLog tAlertLog = new AlertLog();
                tAlertLog.DBAgent = theDBAgent;
                tAlertLog.LoadSystemLogLast(UserID, 3, "网络监控告警", 15);
                // isEmpty is tested first because the do-while reads Unit before its first
                // nextRecord call, so the first record is already current after loading.
                if (!tAlertLog.isEmpty())
                {
                    EntityLogListString = "";
                    do
                    {
                        // 内容
                        string tLogDateTime = HttpUtility.HtmlEncode(tAlertLog.Unit.LogDateTime);
                        string tLogTitle = HttpUtility.HtmlEncode(tAlertLog.Unit.LogTitle);
                        // Time, title and content are HTML-encoded before being joined with
                        // literal <br> tags. Log text therefore cannot inject markup, while the
                        // line breaks stay real tags. AutoLine runs on the encoded content.
                        string tTooltip = "时间：" + tLogDateTime + "标题：" + tLogTitle + "<br>内容：<br>" + theWebFormFunction.AutoLine(HttpUtility.HtmlEncode(tAlertLog.Unit.LogContext));
                        EntityLogListString += "<tr valign='top'>";
                        EntityLogListString += "<td>";
                        EntityLogListString += tLogDateTime;
                        EntityLogListString += "</td>";
                        EntityLogListString += "<td valign='top'>";
                        // The whole tooltip is attribute-encoded again, so quotes inside it cannot
                        // close the single-quoted title attribute.
                        EntityLogListString += tLogTitle + "...<a class='show-tooltip' title='" + HttpUtility.HtmlAttributeEncode(tTooltip) + "'><img src='/CMSAdmin/Images/Icon/more.gif' border='0' title='详细'/></a>";
                        EntityLogListString += "</td>";
                        EntityLogListString += "</tr>";
                    } while (tAlertLog.nextRecord());
                }
                tAlertLog.close();
                theDBAgent.close();
            }
        }
    }
}
