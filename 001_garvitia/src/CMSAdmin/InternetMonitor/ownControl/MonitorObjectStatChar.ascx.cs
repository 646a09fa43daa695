/*
 * Shows one monitor object's history for a chosen day in one of four views picked by CharType: a
 * per-minute status grid ("active", also used when CharType is empty), a response-time chart
 * ("timeout"), a list of single results ("record") and the sent alert log ("send"). The host sets
 * DBAgent, MonitorObject, UserID and CharType before Page_Load, which does nothing when the agent
 * is null. The day is kept in the hidden field HFDate, so the date picker and every drop-down
 * change rebuild the view through deal for that day. The HTML that deal and ShowSendReport build
 * goes into labels and protected strings for the markup.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using draribex.InternetMonitor.Reports;
using draribex.InternetMonitor.Chars;
using draribex.Public.ClientDB;
using draribex.InternetMonitor.MonitorEntityORM;
using draribex.InternetMonitor.MonitorGroupObject;
using draribex.InternetMonitor.Lines;
using draribex.Public.Log;
using draribex.Public.Function;

namespace _garvitia.CMSAdmin.InternetMonitor.ownControl
{
    public class MonitorObjectStatChar : System.Web.UI.UserControl
    {
        protected _garvitia.owncontrol.SelectDate theSelectDate;
        protected DropDownList DropDownListServerLine;
        protected MultiView theMultiView;
        protected View Viewactive;
        protected Label LabStatChar;
        protected View ViewTimeout;
        protected Label LabChart;
        protected View ViewRecord;
        protected DropDownList DropDownListEntityResultType;
        protected View ViewSend;
        protected DropDownList DropDownListSendType;
        protected DropDownList DropDownListMonitorAlert;
        protected HiddenField HFDate;

        private DBAgent theDBAgent = new DBAgent();
        private MonitorObject theMonitorObject;
        /// <summary>
        /// Used only by ShowSendReport to pick this user's log entries.
        /// </summary>
        public int UserID;
        private WebFormFunction theWebFormFunction = new WebFormFunction();
        /// <summary>
        /// Selects the view in deal; Page_Load turns an empty value into "active".
        /// </summary>
        public string CharType = "";
        /// <summary>
        /// Link to the chart page for this object, built on every load.
        /// </summary>
        protected string url = "";

        /// <summary>
        /// Rows for the "record" view. They are appended to a string that starts empty on each
        /// request.
        /// </summary>
        protected string EntityResultListString = "";
        //-------------------------发送报告图表-----------
        protected string SysLogList = "";

        /// <summary>
        /// Totals for the "active" view, filled from the day's stat collection.
        /// </summary>
        protected int TotalOnLineReportMinute = 0;
        protected int TotalSuccessReportMinute = 0;
        protected int TotalErrorReportMinute = 0;
        protected string SuccessPer = "0";

        /// <summary>
        /// Write-only; the host must set it before Page_Load.
        /// </summary>
        public DBAgent DBAgent
        {
            set { theDBAgent = value; }
        }

        public MonitorObject MonitorObject
        {
            get { return theMonitorObject; }
            set { theMonitorObject = value; }
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            // A null agent skips all work, so none of the views are filled.
            if (theDBAgent != null)
            {
                theDBAgent.active();
                //默认为在线状态
                if (CharType == "")
                {
                    CharType = "active";
                }
                url = "/CMSAdmin/InternetMonitor/MonitorObjectChar.aspx?MonitorObjectKey=" + theMonitorObject.Unit.MonitorObjectKey;
                // Attached on every load, postbacks included, because event subscriptions are not
                // kept between requests. Without it, the picker's event would not reach
                // controldeal.
                theSelectDate.StatDateEvent += new _garvitia.owncontrol.StatDatedelegate(controldeal);
                if (!this.Page.IsPostBack)
                {
                    // Server lines are listed and the first view is built only on the first
                    // request; postbacks rebuild the view only through the event handlers.
                    MonitorGroupServerLine theMonitorGroupServerLine = theMonitorObject.MonitorGroup.Unit.MonitorGroupServerLine;
                    if (!theMonitorGroupServerLine.isEmpty())
                    {
                        // A non-empty set is positioned on a row. The loop adds the current row
                        // and stops when nextRecord returns false.
                        while (true)
                        {
                            // Shows the line name and uses ServerLineKey as the value that deal
                            // passes to EntityResultReport.
                            DropDownListServerLine.Items.Add(new ListItem(theMonitorGroupServerLine.Unit.ServerLine.Unit.lineName, theMonitorGroupServerLine.Unit.ServerLineKey));
                            if (!theMonitorGroupServerLine.nextRecord())
                            {
                                break;
                            }
                        }
                    }
                    theMonitorGroupServerLine.close();
                    // Stores now as text so later postbacks can rebuild the view for the same day
                    // with Convert.ToDateTime.
                    HFDate.Value = DateTime.Now.ToString();
                    deal(DateTime.Now);//初始化。。。程序吧
                }
                theDBAgent.close();
            }
        }
        /// <summary>
        /// 控件处理
        /// </summary >
        private void controldeal(object sender, EventArgs e)
        {
            //保存日期
            HFDate.Value = theSelectDate.selectDatetime.ToString();
            //开始刷新处理
            deal(theSelectDate.selectDatetime);
        }
        /// <summary>
        /// Reopens the agent, fills the view named by CharType, then closes the agent. A CharType
        /// outside the four cases only opens and closes the agent.
        /// </summary>
        private void deal(System.DateTime nDealDate)
        {
            theDBAgent.active();
            switch (CharType)
            {
                case "active":
                    //活动状态统计表
                    theMultiView.SetActiveView(Viewactive);
                    // Report for the selected server line; with no lines listed, SelectedValue is
                    // an empty string.
                    EntityResultReport theOnlineEntityResultReport = theMonitorObject.Unit.EntityResultReport(DropDownListServerLine.SelectedValue);
                    ResultReportStatCollection theResultReportStatCollection = theOnlineEntityResultReport.OnlineReport(nDealDate);
                    // 所有的监控结果 
                    System.Collections.ArrayList theStatList = theResultReportStatCollection.GetStatEveryMinute();

                    //-----------------------------------
                    //----实现表格输出结果-------
                    //--------------------------------
                    string TableList = "<table width='700' cellspacing='1' cellpadding='0'>";
                    // j walks theStatList one entry per data cell. sj is the next minute label for
                    // the header, and jg is how many minute columns each label spans.
                    int j = 0;//当前项指针
                    int sj = 2;
                    int jg = 5;//间隔

                    // Builds 25 rows by 61 columns. Row 0 is the minute header and column 0 the
                    // hour, leaving 24 rows of 60 cells that take entries row by row. Entry j is
                    // therefore hour j/60 and minute j%60; for example, entry 125 is shown at
                    // 2:05.
                    for (int x = 0; x <= 24; x++)
                    {
                        TableList += "<tr  height='10'>";
                        for (int y = 0; y <= 60; y++)
                        {
                            if ((x == 0) && (y == 0))//第一个格
                            {
                                TableList += "<td ></td>";
                            }
                            else
                            {
                                //-----------列头---------
                                if ((x == 0) && (y > 0))
                                {
                                    // Fires at y = 3, 8, ..., 58, where y-1 equals sj. sj starts
                                    // at 2 and grows by 5, so the header has 12 cells, 5 columns
                                    // wide, labelled 02, 07, ..., 57. Each label is centred over
                                    // its five minutes: 02 sits over minutes 00 to 04.
                                    if (((y - 1) % sj == 0) && (y - 1 >= 1))//大于小时了
                                    {
                                        TableList += "<td colspan='" + jg + "' align='center' >" + formatInt(sj.ToString()) + "</td>";
                                        sj += jg;
                                    }
                                }
                                else
                                {
                                    if ((x > 0) && (y == 0))//行头
                                    {
                                        // Hour label is x-1, giving 0 to 23.
                                        TableList += "<td >" + (x - 1) + "</td>";
                                    }
                                    else
                                    {
                                        // Once the list runs out, the remaining cells get the
                                        // empty status: a white background and no text.
                                        if (j >= theStatList.Count)
                                        {
                                            TableList += "<td  bgcolor='" + GetStatColor("") + "'>" + GetStatText("", x, y, nDealDate) + "</td>";
                                        }
                                        else
                                        {
                                            TableList += "<td  bgcolor='" + GetStatColor(theStatList[j].ToString()) + "'>" + GetStatText(theStatList[j].ToString(), x, y, nDealDate) + "</td>";
                                        }
                                        j++;//指向下一个记录
                                    }
                                }
                            }
                        }
                        TableList += "</tr>";
                    }



                    TableList += "<tr><td colspan='24'>小时</td></tr>";
                    TableList += "</table>";
                    LabStatChar.Text = TableList;
                    // The totals below come from this same collection, read after
                    // CalculateRecodeMinute.
                    theResultReportStatCollection.CalculateRecodeMinute();
                    TotalOnLineReportMinute = theResultReportStatCollection.TotalOnLineReportMinute;
                    TotalSuccessReportMinute = theResultReportStatCollection.TotalSuccessReportMinute;
                    TotalErrorReportMinute = theResultReportStatCollection.TotalErrorReportMinute;
                    // The success ratio is scaled to a percentage with two decimals; for example,
                    // 0.98761 becomes "98.76".
                    SuccessPer = Math.Round(theResultReportStatCollection.SuccessPer * 100, 2).ToString();

                    break;
                case "timeout":
                    theMultiView.SetActiveView(ViewTimeout);
                    //超时响应时图
                    EntityTimeoutResultReport theEntityTimeoutResultReport = (EntityTimeoutResultReport)theMonitorObject.Unit.EntityResultReport(DropDownListServerLine.SelectedValue);
                    draribex.InternetMonitor.Chars.MonitorObjectChar theMonitorObjectChar = new draribex.InternetMonitor.Chars.MonitorObjectChar();
                    // Renders the timeout chart as HTML through FusionCharts at 700 by 400, with
                    // data from CreatTimeoutChart for the day's timeout report.
                    LabChart.Text = InfoSoftGlobal.FusionCharts.RenderChartHTML("/CMSResource/FusionCharts/ScrollLine2D.swf"
                    , "", theMonitorObjectChar.CreatTimeoutChart(theEntityTimeoutResultReport.TimeoutReport(nDealDate)), "myFirst", "700", "400", false);
                    break;
                case "record":
                    theMultiView.SetActiveView(ViewRecord);
                    //响应时列表
                    EntityTimeoutResultReport theEntityTimeoutResultReport2 = (EntityTimeoutResultReport)theMonitorObject.Unit.EntityResultReport(DropDownListServerLine.SelectedValue);
                    // The day's results for the selected line, filtered by the result-type
                    // drop-down.
                    EntityTimeoutResult theEntityTimeoutResult = theEntityTimeoutResultReport2.RecordEntityResult(nDealDate, DropDownListEntityResultType.SelectedValue);
                    while (!theEntityTimeoutResult.isEmpty())
                    {
                        EntityResultListString += "<tr>";
                        EntityResultListString += "<td>";
                        EntityResultListString += theEntityTimeoutResult.Unit.creatDate.ToString();
                        EntityResultListString += "</td>";
                        EntityResultListString += "<td>";
                        EntityResultListString += theEntityTimeoutResult.Unit.ResultTypeMessage;
                        EntityResultListString += "</td>";
                        EntityResultListString += "<td>";
                        EntityResultListString += theEntityTimeoutResult.Unit.isSuccessMessage;
                        EntityResultListString += "</td>";
                        EntityResultListString += "<td>";
                        EntityResultListString += theEntityTimeoutResult.Unit.AverageTimeout.ToString();
                        EntityResultListString += "</td>";
                        EntityResultListString += "<td>";
                        // Only the message is HTML-encoded; the date, type, success text and
                        // timeout are written as they are.
                        EntityResultListString += HttpUtility.HtmlEncode(theEntityTimeoutResult.Unit.Message);
                        EntityResultListString += "</td>";
                        EntityResultListString += "<td>";
                        // A snapshot link appears only for results with ResultType 0. It passes
                        // the result key and the object's type key to Snapshot.aspx.
                        if (theEntityTimeoutResult.Unit.ResultType == 0)
                        {
                            EntityResultListString += "<a align='center' href='Snapshot.aspx?MonitorEntityResultKey=" + theEntityTimeoutResult.Unit.MonitorEntityResultKey + "&type=" + theMonitorObject.Unit.MonitorObjectTypeKey + "' class='snapshot' title='快照'>快照</a>";
                        }
                        EntityResultListString += "</td>";
                        EntityResultListString += "<tr>";
                        EntityResultListString += "</tr>";
                        if (!(theEntityTimeoutResult.nextRecord()))
                        {
                            break;
                        }
                    }
                    break;
                case "send":
                    theMultiView.SetActiveView(ViewSend);
                    //填充告警模板
                    if (!this.Page.IsPostBack)
                    {
                        if (!(theMonitorObject.Unit.MonitorAlert.isEmpty()))
                        {
                            theMonitorObject.Unit.MonitorAlert.firstRecord();
                            while (true)
                            {
                                // The default template gets the value "default" and is
                                // preselected; the others get their numeric key, which
                                // ShowSendReport parses.
                                if (theMonitorObject.Unit.MonitorAlert.Unit.isDefault)
                                {
                                    DropDownListMonitorAlert.Items.Add(new ListItem(theMonitorObject.Unit.MonitorAlert.Unit.MonitorAlertName, "default"));
                                    DropDownListMonitorAlert.Items[DropDownListMonitorAlert.Items.Count - 1].Selected = true;
                                }
                                else
                                {
                                    DropDownListMonitorAlert.Items.Add(new ListItem(theMonitorObject.Unit.MonitorAlert.Unit.MonitorAlertName, theMonitorObject.Unit.MonitorAlert.Unit.MonitorAlertKey.ToString()));
                                }
                                if (!(theMonitorObject.Unit.MonitorAlert.nextRecord()))
                                {
                                    break;
                                }
                            }
                        }
                    }
                    // Runs on every "send" request, whatever the template list state.
                    ShowSendReport(nDealDate);
                    break;
            }
            theDBAgent.close();
        }
        //输出网页的颜色
        private string GetStatColor(string nStat)
        {
            // Known statuses map to fixed colours; any other value, including the empty string for
            // cells past the list, gives white.
            switch (nStat)
            {
                case "modifysuccess":
                    return "#00FF00";
                case "modifyerror":
                    return "#FF0000";
                case "pasue":
                    return "#FFFF00";
                case "nodata":
                    return "#C0C0C0";
                default:
                    return "#FFFFFF";
            }
        }
        //格式化字符
        private string GetStatText(string nStat, int nx, int ny, DateTime nDateTime)
        {
            // The tooltip reads date, hour and two-digit minute; for x=3, y=11 it gives the date
            // then "2:10分". Known statuses return a link with a one-letter marker in the status
            // colour, and any other value returns an empty string.
            string TimeString = "<a href='#' title='" + nDateTime.ToString("d") + " " + (nx - 1) + ":" + formatInt((ny - 1).ToString()) + "分 ";
            switch (nStat)
            {
                case "modifysuccess":
                    return TimeString + " 成功'><font color='" + GetStatColor(nStat) + "'>S</font></a>";
                case "modifyerror":
                    return TimeString + "出错'><font color='" + GetStatColor(nStat) + "'>E</font></a>";
                case "pasue":
                    return TimeString + "暂停'><font color='" + GetStatColor(nStat) + "'>P</font></a>";
                case "nodata":
                    return TimeString + "无数据'><font color='" + GetStatColor(nStat) + "'>N</font></a>";
                default:
                    return "";
            }
        }
        /// <summary>
        /// Pads only one-character strings with a leading zero: "5" becomes "05", "12" stays, and
        /// an empty string stays empty.
        /// </summary>
        private string formatInt(string nInt)
        {
            if (nInt.Length == 1)
            {
                return "0" + nInt;
            }
            else
            {
                return nInt;
            }
        }
        //线路变化
        protected void DropDownListServerLine_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Page_Load calls deal only on the first request, so each drop-down postback rebuilds
            // the view here for the day saved in HFDate.
            deal(Convert.ToDateTime(HFDate.Value));
        }

        protected void DropDownListEntityResultType_SelectedIndexChanged(object sender, EventArgs e)
        {
            deal(Convert.ToDateTime(HFDate.Value));
        }

        protected void DropDownListSendType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The send type chosen here decides which message type and title ShowSendReport loads.
            deal(Convert.ToDateTime(HFDate.Value));
        }

        protected void DropDownListMonitorAlert_SelectedIndexChanged(object sender, EventArgs e)
        {
            deal(Convert.ToDateTime(HFDate.Value));
        }

       
        private void ShowSendReport(System.DateTime nDealDate)
        {
            int ReferenceKey = 0;
            // ReferenceKey is the chosen template's key. For "default", the alert set moves to the
            // default template and that key is read; an empty selection leaves 0.
            if (DropDownListMonitorAlert.SelectedValue == "default")
            {
                theMonitorObject.Unit.MonitorAlert.GoToDefaultMonitorAlert();
                ReferenceKey = theMonitorObject.Unit.MonitorAlert.Unit.MonitorAlertKey;
            }
            else if (DropDownListMonitorAlert.SelectedValue != "")
            {
                ReferenceKey = Convert.ToInt32(DropDownListMonitorAlert.SelectedValue);
            }
            //获取日志类型
            int MessageType = 0;
            string LogTitle = "";
            // "log" maps to message type 3 and "email" to 5, each with its own title; any other
            // value leaves type 0 and an empty title.
            switch (DropDownListSendType.SelectedValue)
            {
                case "log":
                    MessageType = 3;
                    LogTitle = "网络监控告警";
                    break;
                case "email":
                    MessageType = 5;
                    LogTitle = "网络监控告警邮件";
                    break;
            }
            SystemLog theSystemLog = new SystemLog();
            theSystemLog.DBAgent = theDBAgent;
            // Loads the logs for this user, message type, title, day and template key.
            theSystemLog.LoadSystemLog(UserID, MessageType, LogTitle, nDealDate, ReferenceKey);
            //显示
            if (!theSystemLog.isEmpty())
            {
                while (true)
                {
                    SysLogList += "<tr valign='top'>";
                    SysLogList += "<td>";
                    SysLogList += theSystemLog.Unit.LogDateTime.ToString();
                    SysLogList += "</td>";
                    SysLogList += "<td valign='top'>";
                    SysLogList += theSystemLog.Unit.MessageTypeMessage;
                    SysLogList += "</td>";
                    SysLogList += "<td valign='top'>";
                    SysLogList += HttpUtility.HtmlEncode(theSystemLog.Unit.LogTitle);
                    SysLogList += "</td>";
                    SysLogList += "<td valign='top'>";
                    // Log content is HTML-encoded before AutoLine, so markup in a log entry shows
                    // as text.
                    SysLogList += theWebFormFunction.AutoLine(HttpUtility.HtmlEncode(theSystemLog.Unit.LogContext));
                    SysLogList += "</td>";
                    SysLogList += "</tr>";
                    if (!theSystemLog.nextRecord())
                    {
                        break;
                    }
                }
            }
        }
    }
}
