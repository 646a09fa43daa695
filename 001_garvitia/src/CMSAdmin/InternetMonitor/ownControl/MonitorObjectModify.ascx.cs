/*
 * Lets a user add, edit or list the network checks (ping, web page, TCP port) that belong to one
 * monitor group, rendering the list and history tables as HTML strings. Page_Load reads
 * ModifyType: "i" shows an empty form for MonitorType, "u" fills the form from MonitorObject, and
 * any other value builds the list. On save, validation runs first; the server check blocks
 * blacklisted or already-monitored addresses and tests the address live. ButtonSave_Click then
 * inserts or updates the entity and the object and answers with an alert script that reloads the
 * edit page. Every handler shares theDBAgent and opens and closes it itself.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using draribex.InternetMonitor.MonitorGroupObject;
using draribex.InternetMonitor.ServerCommand;
using draribex.InternetMonitor.MonitorEntityORM;
using draribex.InternetMonitor.Filter;
using draribex.InternetMonitor.Reports;
using draribex.Public.Log;

using draribex.Public.PFW;

using draribex.Public.ClientDB;
using _garvitia.CMSResource.SourceCode.Config;
using draribex.Public.Function;
using _garvitia.CMSResource.SourceCode.Control;

namespace _garvitia.CMSAdmin.InternetMonitor.ownControl
{
    public partial class MonitorObjectModify : System.Web.UI.UserControl
    {
        /// <summary>
        /// Shared by every query in this control; each entity, command and log object created below
        /// is handed this same agent. Page_Load, ButtonSave_Click and the validator handler each
        /// call active() on entry and close() before leaving.
        /// </summary>
        public DBAgent theDBAgent = new DBAgent();
        /// <summary>
        /// Blacklist lookup used only by isServerValid, which closes it and sets this field to null
        /// once the check is done.
        /// </summary>
        private BlackServerAddressSQLCommand theBlackServerAddressSQLCommand = new BlackServerAddressSQLCommand();

        /// <summary>
        /// Filled only for the length of one UpdateDefaultMonitor call in InsertMonitorObject or
        /// ModifyMonitorObject, then closed.
        /// </summary>
        private MonitorObjectSQLCommand theMonitorObjectSQLCommand;
        /// <summary>
        /// Holds the object being edited in "u" mode. In list mode it is replaced by the group's
        /// object set and walked as a cursor. After an insert it holds the new record, whose key
        /// builds the redirect URL.
        /// </summary>
        private MonitorObject theMonitorObject;
        /// <summary>
        /// Owning group: it supplies the user ID, the default name and server for new objects and
        /// the server lines for the list, and is marked by SetUpdateStat after each save.
        /// </summary>
        private MonitorGroup theMonitorGroup;

        /// <summary>
        /// "i" adds, "u" edits, anything else lists. Plain fields are not kept between requests, so
        /// the host must set this on every request, postbacks included, before Page_Load runs.
        /// </summary>
        public string ModifyType = "";
        /// <summary>
        /// One of "ping", "weburl" or "socket". In "u" mode Page_Load overwrites it with the stored
        /// type key, so the host's value only counts when adding. It picks the view, the entity
        /// type that gets written and the suffix of a new object's default name.
        /// </summary>
        public string MonitorType = "";
        /// <summary>
        /// Table rows built by ShowMonitorObjectList; it starts empty and is only appended to.
        /// </summary>
        protected string MonitorObjectList = "";
        /// <summary>
        /// Up to 30 recent check results, all server lines together, built in
        /// ModifyMonitorObjectInit.
        /// </summary>
        protected string EntityResultListString = "";
        /// <summary>
        /// Up to 10 recent alert log entries for this object, built in ModifyMonitorObjectInit.
        /// </summary>
        protected string EntityLogListString = "";

        /// <summary>
        /// Supplies the validator ranges and the default error pause time that each save writes.
        /// </summary>
        private InternetMonitorConfig theInternetMonitorConfig = new InternetMonitorConfig();
        private CFunction theCFunction = new CFunction();
        private WebFormFunction theWebFormFunction = new WebFormFunction();

        /// <summary>
        /// Must be assigned before Page_Load in "u" mode, because Page_Load, the save path, the
        /// server check and ButtonDel_Click read its Unit without a null check.
        /// </summary>
        public MonitorObject MonitorObject
        {
            set
            {
                theMonitorObject = value;
            }
            get
            {
                return theMonitorObject;
            }
        }

        /// <summary>
        /// Write-only. Every mode reads theMonitorGroup.Unit, so the host must assign it on each
        /// request.
        /// </summary>
        public MonitorGroup MonitorGroup
        {
            set
            {
                theMonitorGroup = value;
            }
        }

        /// <summary>
        /// On first load the mode picks the view and fills the controls. On postback only
        /// MonitorType is restored, and only in "u" mode, so that the validator and
        /// ButtonSave_Click take the branch that matches the stored type.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            theDBAgent.active();

            if (IsPostBack == false)  //没有PostBack
            {
                if (ModifyType == "i")
                {
                    switch (MonitorType)
                    {
                        case "ping":
                            theMultiView.SetActiveView(ViewPing);
                            // InitValidator must run before ControlValueInit, because
                            // ControlValueInit copies the validators' MinimumValue strings into
                            // the text boxes.
                            InitValidator();

                            ControlValueInit();

                            LabMessage.Text = "添加Ping监控";
                            break;
                        case "weburl":
                            theMultiView.SetActiveView(ViewWebUrl);

                            InitValidator();

                            ControlValueInit();

                            LabMessage.Text = "添加网页监控";
                            break;
                        case "socket":
                            theMultiView.SetActiveView(ViewSocket);

                            LabMessage.Text = "添加TCP端口监控";

                            InitValidator();

                            ControlValueInit();
                            break;
                            
                        // An unknown type fills nothing and leaves the MultiView on its current
                        // view, yet the email selector below is still shown.
                        default:
                            break;
                    }

                    // Email accounts are picked only when adding; the selection reaches
                    // InsertDefaultMonitorAlert on save.
                    PanelSelectEmailAcount.Visible = true;
                    ButtonDel.Visible = false;

                    // The selector is given the shared agent and the group owner's user ID.
                    theSelectEmailAcount.theDBAgent = theDBAgent;
                    theSelectEmailAcount.UserID = theMonitorGroup.Unit.UserID;
                }
                else if (ModifyType == "u")
                {
                    // The stored type key wins over any MonitorType the host passed.
                    MonitorType = theMonitorObject.Unit.MonitorObjectTypeKey;

                    switch (MonitorType)
                    {
                        case "ping":

                            theMultiView.SetActiveView(ViewPing);
                            // The title must be set before ModifyMonitorObjectInit, because that
                            // method appends the last alert status to LabMessage.Text.
                            LabMessage.Text = "修改Ping监控";

                            ModifyMonitorObjectInit();

                            // The server entity is cast to the class that matches the type key; an
                            // entity of another class would throw InvalidCastException.
                            TBPingServer.Text = ((PingEntity)theMonitorObject.Unit.ServerEntity).Unit.Server;
                            break;
                        case "socket":

                            theMultiView.SetActiveView(ViewSocket);
                            LabMessage.Text = "修改TCP端口监控";

                            ModifyMonitorObjectInit();

                            TBSocketServer.Text = ((SocketEntity)theMonitorObject.Unit.ServerEntity).Unit.Server;
                            // The port is shown as text and read back with Convert.ToInt32 on save
                            // and during the server check.
                            TBSocketPort.Text = ((SocketEntity)theMonitorObject.Unit.ServerEntity).Unit.port.ToString();
                            break;
                        case "weburl":

                            theMultiView.SetActiveView(ViewWebUrl);
                            LabMessage.Text = "修改网页监控";

                            ModifyMonitorObjectInit();

                            TBWebUrlServer.Text = ((WebPage200Entity)theMonitorObject.Unit.ServerEntity).Unit.Server;
                            break;

                        default:
                            break;
                    }

                    PanelSelectEmailAcount.Visible = false;
                    ButtonDel.Visible = true;
                    // If the confirm dialog returns false the click is cancelled, so
                    // ButtonDel_Click runs only after the user agrees.
                    ButtonDel.Attributes["OnClick"] = "return confirm('确定要删除监控对象吗？删除后不能恢复！')";
                }
                else
                {
                    // List mode: the form panel and the save button are hidden inside
                    // ShowMonitorObjectList.
                    ShowMonitorObjectList();
                    PanelSelectEmailAcount.Visible = false;
                    ButtonDel.Visible = false;
                }
            }
            else
            {
                // Add mode needs nothing restored on postback; MonitorType stays whatever the host
                // set on this request.
                if (ModifyType == "i")
                {
                }
                else if (ModifyType == "u")
                {
                    // Edit mode re-reads the type from the stored object, as on first load.
                    MonitorType = theMonitorObject.Unit.MonitorObjectTypeKey;
                }
            }

            // The agent is closed here, so the validator handler and ButtonSave_Click reopen it
            // themselves later in the same request.
            theDBAgent.close();

            // The menu control gets the current key on every request; in add mode no object was
            // given and this is skipped.
            if (theMonitorObject != null)
            {
                theDropDownListMonitotObjectMenu.MonitorObjectKey = theMonitorObject.Unit.MonitorObjectKey;
            }
        }

        /// <summary>
        /// Builds one row's action icons: an edit link only when nisEdit is true, then the delete,
        /// alert and report links. For key 42 the edit link is
        /// EditMonitorObject.aspx?m=u&amp;MonitorObjectKey=42. The delete link's onclick returns
        /// DelConfirm(), so the browser follows it only when that script returns true.
        /// </summary>
        private string MonitorObjectMenu(int nMonitorObjectKey, Boolean nIsBr, Boolean nisEdit)
        {
            string theMonitorObjectMenu = "";
            string theBr = "";

            if (nisEdit == true)
            {
                theMonitorObjectMenu = "<a href='/CMSAdmin/InternetMonitor/EditMonitorObject.aspx?m=u&MonitorObjectKey="
                        + nMonitorObjectKey.ToString() + "'><img border='0' src='/CMSResource/Images/Action/ViewDetail.gif' title='修改'/></a>";
            }

            theMonitorObjectMenu = theMonitorObjectMenu
                    + "<a href='/CMSAdmin/InternetMonitor/PublicDeal.aspx?DealType=MonitorObjectDel&MonitorObjectKey="
                    + nMonitorObjectKey.ToString() + "' onclick='return DelConfirm()'><img border='0' src='/CMSResource/Images/Action/del.gif' title='删除'/></a>"
                    + theBr
                    + "<a href='EditMonitorAlertGroup.aspx?MonitorObjectKey=" + nMonitorObjectKey.ToString() + "'><img border='0' src='/CMSResource/Images/Action/Alert.gif' title='告警管理'/></a>"
                    + "<a href='MonitorObjectChar.aspx?MonitorObjectKey=" + nMonitorObjectKey.ToString() + "'><img border='0' src='/CMSResource/Images/Action/document.gif' title='监控报表'/></a>";

            return theMonitorObjectMenu;
        }

        /// <summary>
        /// The tooltip titles contain &lt;br&gt; tags, so their text is read as HTML after the
        /// browser has already decoded the attribute once. Encoding twice leaves one level in place
        /// at that point: "a&lt;b" becomes "a&amp;amp;lt;b", the attribute yields "a&amp;lt;b", and
        /// the tooltip shows "a&lt;b".
        /// </summary>
        private static string TooltipEncode(string nText)
        {
            return HttpUtility.HtmlEncode(HttpUtility.HtmlEncode(nText));
        }

        /// <summary>
        /// Shows the list view and emits one eight-cell row per object of the group: name link,
        /// type, run icon, default icon, last status icon, last result per server line, last alert
        /// log entry and action links. Two cursors advance together here: the object set in the
        /// outer loop and the group's server lines in the inner loop.
        /// </summary>
        private void ShowMonitorObjectList()
        {
            theMultiView.SetActiveView(ViewList);

            thePanel.Visible = false;
            ButtonSave.Visible = false;

            // Any object the host passed is replaced by the group's object set, which is read
            // through Unit and advanced with nextRecord once per row.
            theMonitorObject = theMonitorGroup.Unit.MonitorObject;

            //输出
            string theEntityResultListString;
            int i, j;
            EntityTimeoutResult theEntityTimeoutResult;
            EntityTimeoutResultReport theEntityResultReport;
            SystemLog theSystemLog;

            if (!theMonitorObject.isEmpty())
            {
                theEntityResultListString = "";
            
                // Runs count() times; with 3 objects, i takes 0, 1 and 2.
                for (i = 0; i <= theMonitorObject.count() - 1; i++)
                {
                    // Cleared for each object so that one row's line results are not carried into
                    // the next row.
                    theEntityResultListString = "";

                    MonitorObjectList = MonitorObjectList + "<tr height='25'>";

                    MonitorObjectList = MonitorObjectList + "<td>&nbsp;"; //监控对象名称
                    MonitorObjectList = MonitorObjectList + "<a href='/CMSAdmin/InternetMonitor/EditMonitorObject.aspx?m=u&MonitorObjectKey="
                            + theMonitorObject.Unit.MonitorObjectKey.ToString() + "'>"+HttpUtility.HtmlEncode(theMonitorObject.Unit.MonitorObjectName)+"</a>";
                    MonitorObjectList = MonitorObjectList + "</td>";

                    MonitorObjectList = MonitorObjectList + "<td>&nbsp;"; //监控类型
                    MonitorObjectList = MonitorObjectList + theMonitorObject.Unit.MonitorObjectType.Unit.MonitorTypeName;  
                    MonitorObjectList = MonitorObjectList + "</td>";

                    MonitorObjectList = MonitorObjectList + "<td align='center'>"; //状态
                    // The icon path comes from RunStat given the run message, and the same message
                    // is used as the hover title; the next two cells work the same way.
                    MonitorObjectList = MonitorObjectList + "<img src='"+InternetMonitorFunction.RunStat(theMonitorObject.Unit.isRunMessage)+"' border='0' title='"+theMonitorObject.Unit.isRunMessage+"'/>";
                    MonitorObjectList = MonitorObjectList + "</td>";

                    MonitorObjectList = MonitorObjectList + "<td align='center'>"; //默认对象
                    MonitorObjectList = MonitorObjectList + "<img src='" + InternetMonitorFunction.DefaultStat(theMonitorObject.Unit.isDefaultMessage) + "' border='0' title='" + theMonitorObject.Unit.isDefaultMessage + "'/>";
                    MonitorObjectList = MonitorObjectList + "</td>";

                    MonitorObjectList = MonitorObjectList + "<td align='center'>"; //监控对象最后状态
                    MonitorObjectList = MonitorObjectList + "<img src='" + InternetMonitorFunction.MonitorStat(theMonitorObject.Unit.AlertStatsMessage) + "' border='0' title='" + theMonitorObject.Unit.AlertStatsMessage + "'/>";
                    MonitorObjectList = MonitorObjectList + "</td>";

                    MonitorObjectList = MonitorObjectList + "<td>"; //各线路最后监控结果

                    // Rewinds the server-line cursor for each object, because the previous
                    // object's inner loop left it past the last line.
                    theMonitorGroup.Unit.MonitorGroupServerLine.firstRecord();
                    // One pass per server line of the group, j from 0 to count()-1.
                    for (j = 0; j <= theMonitorGroup.Unit.MonitorGroupServerLine.count() - 1; j++)
                    {
                        // The report is keyed by the current line's ServerLineKey;
                        // RecordEntityLastRecordOneResult(1) then asks for that line's single
                        // latest result.
                        theEntityResultReport = (EntityTimeoutResultReport)theMonitorObject.Unit.EntityResultReport(theMonitorGroup.Unit.MonitorGroupServerLine.Unit.ServerLineKey);

                        theEntityTimeoutResult = theEntityResultReport.RecordEntityLastRecordOneResult(1);
                        // A line with no result adds nothing. From the second index on, a <br>
                        // goes before the line text.
                        if (!theEntityTimeoutResult.isEmpty())
                        {
                            if (j > 0)
                            {
                                theEntityResultListString = theEntityResultListString + "<br>";
                            }

                            // Visible text is the line name, the time as MM/dd HH:mm, a success
                            // icon and a details icon whose title holds the full fields separated
                            // by <br>. Of those fields only Message goes through TooltipEncode.
                            theEntityResultListString = theEntityResultListString + theMonitorGroup.Unit.MonitorGroupServerLine.Unit.ServerLine.Unit.lineName + "&nbsp;"
                                + theEntityTimeoutResult.Unit.creatDate.ToString("MM/dd HH:mm")
                                + "<img src='"+InternetMonitorFunction.MonitorRecordResultStat(theEntityTimeoutResult.Unit.isSuccessMessage)+"' border='0' title='"+theEntityTimeoutResult.Unit.isSuccessMessage+"'/>"
                                + "<a href='#' class='show-tooltip' title='线路："
                                    +theMonitorGroup.Unit.MonitorGroupServerLine.Unit.ServerLine.Unit.lineName+"<br>"
                                    +"时间："+theEntityTimeoutResult.Unit.creatDate.ToString()+"<br>"
                                    +"类型："+theEntityTimeoutResult.Unit.ResultTypeMessage+"<br>"
                                    +"是否成功："+theEntityTimeoutResult.Unit.isSuccessMessage+"<br>"
                                    +"延时："+theEntityTimeoutResult.Unit.AverageTimeout.ToString()+"(ms)<br>"
                                    +"信息："+TooltipEncode(theEntityTimeoutResult.Unit.Message)+"'><img src='/CMSAdmin/Images/Icon/more.gif' border='0' title='详细'/></a>";
                        }

                        // Moves the server-line cursor forward for the next j.
                        theMonitorGroup.Unit.MonitorGroupServerLine.nextRecord();
                    }
                    MonitorObjectList = MonitorObjectList + theEntityResultListString;

                    MonitorObjectList = MonitorObjectList + "</td>";

                    theEntityResultListString = "";
                    // A new log reader is made for each row. The final argument 1 asks for the
                    // latest single entry for this object's alert key, while
                    // ModifyMonitorObjectInit asks for 10.
                    theSystemLog = new SystemLog();
                    theSystemLog.DBAgent = theDBAgent;

                    theSystemLog.LoadSystemLogLast(theMonitorGroup.Unit.UserID, 3, "网络监控告警", theMonitorObject.Unit.MonitorAlert.Unit.MonitorAlertKey, 1);
                    if (!theSystemLog.isEmpty())
                    {
                        // The log title and content go through TooltipEncode before being placed
                        // in the title attribute; the content is then passed to AutoLine.
                        theEntityResultListString = theSystemLog.Unit.LogDateTime.ToString("MM/dd HH:mm")+"&nbsp;"
                            +"...<a class='show-tooltip' title='时间："+theSystemLog.Unit.LogDateTime.ToString()+"<br>"
                            +"类型："+theSystemLog.Unit.MessageTypeMessage+"<br>"
                            +"标题："+TooltipEncode(theSystemLog.Unit.LogTitle)+"<br>"
                            +"内容：<br>"+theWebFormFunction.AutoLine(TooltipEncode(theSystemLog.Unit.LogContext))+"'>"
                            +"<img src='/CMSAdmin/Images/Icon/more.gif' border='0' title='详细'/></a>";
                    }

                    MonitorObjectList = MonitorObjectList + "<td><pre>";
                    MonitorObjectList = MonitorObjectList + theEntityResultListString;
                    MonitorObjectList = MonitorObjectList + "</pre></td>";

                    MonitorObjectList = MonitorObjectList + "<td>&nbsp;"; //操作
                    // The list rows always include the edit link.
                    MonitorObjectList = MonitorObjectList + MonitorObjectMenu(theMonitorObject.Unit.MonitorObjectKey, true, true);
                    MonitorObjectList = MonitorObjectList + "</td>";

                    MonitorObjectList = MonitorObjectList + "</tr>";

                    // Moves the object cursor to the next row's object.
                    theMonitorObject.nextRecord();
                }
            }
            else
            {
                // With no objects a single message row is written instead.
                MonitorObjectList = MonitorObjectList + "<tr height='25'>";
                MonitorObjectList = MonitorObjectList + "<td colspan='6'><font color='red'>未添加监控对象</font>";
                MonitorObjectList = MonitorObjectList + "</td>";
                MonitorObjectList = MonitorObjectList + "</tr>";
            }

            // The object set is closed on both branches once its rows are written.
            theMonitorObject.close();
        }
        //添加
        private void ControlValueInit()
        {
            TBMonitorCycle.Text = RangeValidatorMonitorCycle.MinimumValue;
            TBMonitorValueRecordCycle.Text = RangeValidatorMonitorValueRecordCycle.MinimumValue;
            // Convert.ToInt32 throws FormatException when the configured minimum is not an integer
            // string.
            TBTimes.Text = (Convert.ToInt32(RangeValidatorTimes.MinimumValue) + 1).ToString();
            TBErrrortimes.Text = TBTimes.Text;
            TBContinuerrrorcount.Text = RangeValidatorContinuerrrorcount.MinimumValue;
            // Display only: InsertMonitorObject stamps its own DateTime.Now when the record is
            // saved.
            LabCreatDate.Text = System.DateTime.Now.ToString();

            // A new object cannot change its run flag here, so InsertMonitorObject saves whatever
            // item DropDownListisRun has selected.
            DropDownListisRun.Enabled = false;

            // The error pause time and the other edit-only details stay hidden while adding.
            PanelMonitorObjectModify.Visible = false;

            //名称
            TBMonitorObjectName.Text = theMonitorGroup.Unit.GroupName + "监控" + MonitorType;

            //地址

            switch (MonitorType)
            {
                case "ping":
                    TBPingServer.Text = theMonitorGroup.Unit.Server;
                    break;
                case "socket":
                    TBSocketServer.Text = theMonitorGroup.Unit.Server;
                    break;
                case "weburl":
                    TBWebUrlServer.Text = theMonitorGroup.Unit.Server;
                    break;
                default:
                    break;
            }
        }
        //修改
        private void ModifyMonitorObjectInit()
        {
            TBMonitorObjectName.Text = theMonitorObject.Unit.MonitorObjectName; //监控对象名称

            //状态
            DropDownListisRun.SelectedIndex = theWebFormFunction.DropDownListSelect(DropDownListisRun, theMonitorObject.Unit.isRun.ToString());

            //默认对象
            DropDownListisDefault.SelectedIndex = theWebFormFunction.DropDownListSelect(DropDownListisDefault, theMonitorObject.Unit.isDefault.ToString());

            TBMonitorCycle.Text = theMonitorObject.Unit.MonitorCycle.ToString(); //监控周期
            TBMonitorValueRecordCycle.Text = theMonitorObject.Unit.MonitorValueRecordCycle.ToString(); //监控记录周期
            TBTimes.Text = theMonitorObject.Unit.Times.ToString(); //超时时间
            TBErrrortimes.Text = theMonitorObject.Unit.Errrortimes.ToString();//超时次数
            TBContinuerrrorcount.Text = theMonitorObject.Unit.continueErrorCount.ToString();  //连续错误

            LabCreatDate.Text = theMonitorObject.Unit.CreatDate.ToString(); //建立时间

            PanelMonitorObjectModify.Visible = true;

            // The stored pause time is a slash-separated list of minutes: "5/10/30" becomes "5分钟
            // 10分钟 30分钟".
            LabErrorPauseTime.Text = theMonitorObject.Unit.errorPauseTime.Replace("/","分钟 ") + "分钟";

            EntityTimeoutResultReport theEntityResultReport;
            EntityTimeoutResult theEntityTimeoutResult;
            SystemLog theSystemLog;

            //监控
            if (theMonitorGroup.Unit.isRun)
            {
                DropDownListisRun.Enabled = true;
            }
            else
            {
                DropDownListisRun.Enabled = false;
            }

            PanelMonitotObjectMenu.Visible = true;
            // The go-to list is given the shared agent, the group key and the current key to
            // preselect.
            theDropDownListMonitorObjectGoTo.DBAgent = theDBAgent;
            theDropDownListMonitorObjectGoTo.MonitorGroupKey = theMonitorGroup.Unit.MonitorGroupKey;
            theDropDownListMonitorObjectGoTo.SelectMonitorObjectKey = theMonitorObject.Unit.MonitorObjectKey;

            PanelRecord.Visible = true;
            // Appends the last alert status to the title Page_Load set just before this call.
            LabMessage.Text = LabMessage.Text+"(最后监控状态："+theMonitorObject.Unit.AlertStatsMessage+")";

            // An empty line key asks for results from all lines together, and the argument 30
            // limits the rows.
            theEntityResultReport = (EntityTimeoutResultReport)theMonitorObject.Unit.EntityResultReport("");
            theEntityTimeoutResult = theEntityResultReport.RecordEntityLastRecordOneResultAllServerLine(30);
            // The empty check comes first because the body reads Unit at once; nextRecord
            // returning false ends the loop after the last record.
            while(!theEntityTimeoutResult.isEmpty())
            {
                EntityResultListString = EntityResultListString + "<tr>";
                EntityResultListString = EntityResultListString + "<td>";
                EntityResultListString = EntityResultListString + theEntityTimeoutResult.Unit.ServerLine.Unit.lineName;
                EntityResultListString = EntityResultListString + "</td>";
                EntityResultListString = EntityResultListString + "<td>";
                EntityResultListString = EntityResultListString + theEntityTimeoutResult.Unit.creatDate.ToString("MM/dd HH:mm");
                EntityResultListString = EntityResultListString + "</td>";
                EntityResultListString = EntityResultListString + "<td>";
                EntityResultListString = EntityResultListString + theEntityTimeoutResult.Unit.isSuccessMessage;
                EntityResultListString = EntityResultListString + "</td>";
                EntityResultListString = EntityResultListString + "<td>";
                // The message is encoded only once here, because it goes into cell text and not
                // into a tooltip attribute.
                EntityResultListString = EntityResultListString + HttpUtility.HtmlEncode(theEntityTimeoutResult.Unit.Message);
                EntityResultListString = EntityResultListString + "</td>";
                EntityResultListString = EntityResultListString + "<tr>";
                EntityResultListString = EntityResultListString + "</tr>";

                if(!theEntityTimeoutResult.nextRecord()) break;
            }

            EntityLogListString = "";
            theSystemLog = new SystemLog();
            theSystemLog.DBAgent = theDBAgent;
            // Same query as the list row's, but for up to 10 entries.
            theSystemLog.LoadSystemLogLast(theMonitorGroup.Unit.UserID, 3, "网络监控告警", theMonitorObject.Unit.MonitorAlert.Unit.MonitorAlertKey, 10);
            if (!theSystemLog.isEmpty())
            {
                // Runs only after the isEmpty check has passed and stops when nextRecord returns
                // false, so every loaded entry gets one row.
                while(true)
                {
                    EntityLogListString = EntityLogListString+"<tr valign='top'>";
                    EntityLogListString = EntityLogListString+"<td>";
                    EntityLogListString = EntityLogListString+theSystemLog.Unit.LogDateTime.ToString("MM/dd HH:mm");
                    EntityLogListString = EntityLogListString+"</td>";
                    EntityLogListString = EntityLogListString+"<td valign='top'>";
                    EntityLogListString = EntityLogListString+HttpUtility.HtmlEncode(theSystemLog.Unit.LogTitle);
                    EntityLogListString = EntityLogListString+"</td>";
                    EntityLogListString = EntityLogListString+"<td valign='top'>";
                    // The content is HTML-encoded first and then passed through AutoLine.
                    EntityLogListString = EntityLogListString + theWebFormFunction.AutoLine(HttpUtility.HtmlEncode(theSystemLog.Unit.LogContext));
                    EntityLogListString = EntityLogListString+"</td>";
                    EntityLogListString = EntityLogListString+"</tr>";

                    if(!theSystemLog.nextRecord()) break;
                }
            }
            // Sets ranges and messages now, so the form's stored values are checked against them
            // on the next save.
            InitValidator();
        }

        /// <summary>
        /// Shows the form and the save button and sets each range validator from the config. Each
        /// message reads "请输入{min}和{max}之间的数字", so a range of 1 to 60 gives "请输入1和60之间的数字". It runs
        /// only on first load; the validators carry these settings to the postback through their
        /// view state.
        /// </summary>
        private void InitValidator()
        {
            thePanel.Visible = true;
            ButtonSave.Visible = true;
            RangeValidatorMonitorCycle.MinimumValue = theInternetMonitorConfig.getDefaultMonitorCycleMin();
            RangeValidatorMonitorCycle.MaximumValue = theInternetMonitorConfig.getDefaultMonitorCycleMax();
            RangeValidatorMonitorCycle.ErrorMessage = "请输入" + RangeValidatorMonitorCycle.MinimumValue + "和" + RangeValidatorMonitorCycle.MaximumValue + "之间的数字";
            RangeValidatorMonitorCycle.Text = RangeValidatorMonitorCycle.ErrorMessage;

            RangeValidatorMonitorValueRecordCycle.MinimumValue = theInternetMonitorConfig.getDefaultMonitorValueRecordCycleMin();
            // Only the minimum is set for the record cycle, so its maximum and message use
            // whatever MaximumValue the validator already has.
            RangeValidatorMonitorValueRecordCycle.ErrorMessage = "请输入" + RangeValidatorMonitorValueRecordCycle.MinimumValue + "和" + RangeValidatorMonitorValueRecordCycle.MaximumValue + "之间的数字";
            RangeValidatorMonitorValueRecordCycle.Text = RangeValidatorMonitorValueRecordCycle.ErrorMessage;

            RangeValidatorTimes.MinimumValue = theInternetMonitorConfig.getDefaultTimesMin();
            RangeValidatorTimes.MaximumValue = theInternetMonitorConfig.getDefaultTimesMax();
            RangeValidatorTimes.ErrorMessage = "请输入" + RangeValidatorTimes.MinimumValue + "和" + RangeValidatorTimes.MaximumValue + "之间的数字";
            RangeValidatorTimes.Text = RangeValidatorTimes.ErrorMessage;

            RangeValidatorContinuerrrorcount.MinimumValue = theInternetMonitorConfig.getDefaultContinuerrrorcountMin();
            RangeValidatorContinuerrrorcount.MaximumValue = theInternetMonitorConfig.getDefaultContinuerrrorcountMax();
            RangeValidatorContinuerrrorcount.ErrorMessage = "请输入" + RangeValidatorContinuerrrorcount.MinimumValue + "和" + RangeValidatorContinuerrrorcount.MaximumValue + "之间的数字";
            RangeValidatorContinuerrrorcount.Text = RangeValidatorContinuerrrorcount.ErrorMessage;
        }

        /// <summary>
        /// Writes only when Page.IsValid is true, which covers the range, required and custom
        /// server validators. Add mode creates the entity first and then the object that points at
        /// it. Edit mode saves the object and then its entity.
        /// </summary>
        protected void ButtonSave_Click(object sender, EventArgs e)
        {
            theDBAgent.active();

            int thelastMonitorEntityKey;

            if (this.Page.IsValid)
            {
                if (ModifyType == "i")
                {
                    // Stays 0 for an unknown type, and no insert is made then.
                    thelastMonitorEntityKey = 0;

                    switch(MonitorType)
                    {
                        case "ping":
                            PingEntitySQLCommand thePingEntitySQLCommand = new PingEntitySQLCommand();
                            thePingEntitySQLCommand.DBAgent = theDBAgent;

                            // insert returns the new entity's key, which InsertMonitorObject
                            // stores as MonitorEntityKey, so the entity has to be written first.
                            thelastMonitorEntityKey = thePingEntitySQLCommand.insert(TBPingServer.Text);

                            thePingEntitySQLCommand.close();

                            InsertMonitorObject(thelastMonitorEntityKey);
                            break;
                        case "weburl":
                            WebPage200EntitySQLCommand theWebPage200EntitySQLCommand = new WebPage200EntitySQLCommand();
                            theWebPage200EntitySQLCommand.DBAgent = theDBAgent;

                            thelastMonitorEntityKey = theWebPage200EntitySQLCommand.insert( TBWebUrlServer.Text);

                            theWebPage200EntitySQLCommand.close();

                            InsertMonitorObject(thelastMonitorEntityKey);
                            break;
                        case "socket":
                            SocketEntitySQLCommand theSocketEntitySQLCommand = new SocketEntitySQLCommand();
                            theSocketEntitySQLCommand.DBAgent = theDBAgent;

                            // Convert.ToInt32 throws FormatException on text that is not a number.
                            thelastMonitorEntityKey = theSocketEntitySQLCommand.insert(TBSocketServer.Text, Convert.ToInt32(TBSocketPort.Text));

                            theSocketEntitySQLCommand.close();

                            InsertMonitorObject(thelastMonitorEntityKey);
                            break;

                        default:
                            break;
                    }

                    // The agent is closed before the script is written. location.replace swaps the
                    // current history entry, so going back does not return to the posted form.
                    theDBAgent.close();
                    Response.Write("<script   language='javascript'>window.alert('监控对象添加成功！添加或者修改完毕全部监控对象后，需要点 激活 按钮生效');location.replace('/CMSAdmin/InternetMonitor/EditMonitorObject.aspx?m=u&MonitorObjectKey=" + theMonitorObject.Unit.MonitorObjectKey + "');</script>");
                }
                else if (ModifyType == "u")
                {
                    switch(MonitorType)
                    {
                        case "ping":
                            // Saves the object row first; the server entity loaded with that
                            // object is updated next from the ping box.
                            ModifyMonitorObject();

                            PingEntity thePingEntity = (PingEntity)theMonitorObject.Unit.ServerEntity;
                            thePingEntity.Unit.Server = TBPingServer.Text;
                            // The same Unit.update() then save() sequence the object uses.
                            thePingEntity.Unit.update();
                            thePingEntity.save();
                            break;
                        case "weburl":
                            ModifyMonitorObject();

                            WebPage200Entity theWebPage200Entity = (WebPage200Entity)theMonitorObject.Unit.ServerEntity;
                            theWebPage200Entity.Unit.Server = TBWebUrlServer.Text;
                            theWebPage200Entity.Unit.update();
                            theWebPage200Entity.save();
                            break;
                        case "socket":
                            ModifyMonitorObject();

                            SocketEntity theSocketEntity = (SocketEntity)theMonitorObject.Unit.ServerEntity;
                            theSocketEntity.Unit.Server = TBSocketServer.Text;
                            // Port text goes through Convert.ToInt32 as in the add path.
                            theSocketEntity.Unit.port = Convert.ToInt32(TBSocketPort.Text);
                            theSocketEntity.Unit.update();
                            theSocketEntity.save();
                            break;

                        default:
                            break;
                    }

                    theDBAgent.close();
                    Response.Write("<script   language='javascript'>window.alert('监控对象修改成功！添加或者修改完毕全部监控对象后，需要点 激活 按钮生效');location.replace('/CMSAdmin/InternetMonitor/EditMonitorObject.aspx?m=u&MonitorObjectKey=" + theMonitorObject.Unit.MonitorObjectKey + "');</script>");
                }

            }

            // Also runs on the invalid path, which otherwise never reaches a close call after
            // active().
            theDBAgent.close();
        }

        //添加
        private void InsertMonitorObject(int nMonitorEntityKey)
        {
            theMonitorObject = new MonitorObject();
            theMonitorObject.DBAgent = theDBAgent;

            theMonitorObject.loadNull();
            theMonitorObject.beginAdd();

            theMonitorObject.Unit.MonitorObjectTypeKey = MonitorType;
            theMonitorObject.Unit.MonitorGroupKey = theMonitorGroup.Unit.MonitorGroupKey;
            theMonitorObject.Unit.MonitorObjectName = TBMonitorObjectName.Text;

            theMonitorObject.Unit.MonitorEntityKey = nMonitorEntityKey;
            theMonitorObject.Unit.isRun = Convert.ToBoolean(DropDownListisRun.SelectedValue);
            theMonitorObject.Unit.isDefault = Convert.ToBoolean(DropDownListisDefault.SelectedValue);
            theMonitorObject.Unit.CreatDate = System.DateTime.Now;
            theMonitorObject.Unit.MonitorCycle = Convert.ToInt32(TBMonitorCycle.Text);
            theMonitorObject.Unit.MonitorValueRecordCycle = Convert.ToInt32(TBMonitorValueRecordCycle.Text);
            theMonitorObject.Unit.continueErrorCount = Convert.ToInt32(TBContinuerrrorcount.Text);
            theMonitorObject.Unit.Times = Convert.ToInt32(TBTimes.Text);
            theMonitorObject.Unit.Errrortimes = Convert.ToInt32(TBErrrortimes.Text);
            // A new object always starts with run type 0 and the configured default pause time.
            theMonitorObject.Unit.MonitorRunType = 0;
            theMonitorObject.Unit.errorPauseTime = theInternetMonitorConfig.getDefaultErrorPauseTime();

            theMonitorObject.Unit.insert();
            theMonitorObject.endAdd();
            theMonitorObject.save();

            // Only when this object is marked default is UpdateDefaultMonitor called with the
            // group key and this object's key.
            if (theMonitorObject.Unit.isDefault == true)
            {
                theMonitorObjectSQLCommand = new MonitorObjectSQLCommand();
                theMonitorObjectSQLCommand.DBAgent = theDBAgent;

                theMonitorObjectSQLCommand.UpdateDefaultMonitor(theMonitorObject.Unit.MonitorGroupKey, theMonitorObject.Unit.MonitorObjectKey);

                theMonitorObjectSQLCommand.close();
            }

            // Creates the default alert with the email accounts picked in the selector.
            theMonitorObject.InsertDefaultMonitorAlert(theSelectEmailAcount.getSelect());

            // Marks the group as changed; the save messages tell the user to activate the group
            // for changes to take effect.
            theMonitorGroup.SetUpdateStat();
        }

        //修改
        private void ModifyMonitorObject()
        {
            theMonitorObject.Unit.MonitorObjectName = TBMonitorObjectName.Text;

            theMonitorObject.Unit.isDefault = Convert.ToBoolean(DropDownListisDefault.SelectedValue);
            theMonitorObject.Unit.MonitorCycle = Convert.ToInt32(TBMonitorCycle.Text);
            theMonitorObject.Unit.MonitorValueRecordCycle = Convert.ToInt32(TBMonitorValueRecordCycle.Text);
            theMonitorObject.Unit.continueErrorCount = Convert.ToInt32(TBContinuerrrorcount.Text);
            theMonitorObject.Unit.Times = Convert.ToInt32(TBTimes.Text);
            theMonitorObject.Unit.Errrortimes = Convert.ToInt32(TBErrrortimes.Text);
            theMonitorObject.Unit.MonitorRunType = 0;
            theMonitorObject.Unit.errorPauseTime = theInternetMonitorConfig.getDefaultErrorPauseTime();

            // The old flag is compared before it is overwritten, so IsRunUpdateToResult runs only
            // when the run state really changes. It is given the server lines of the object's own
            // MonitorGroup property.
            if (theMonitorObject.Unit.isRun != Convert.ToBoolean(DropDownListisRun.SelectedValue))
            {
                theMonitorObject.Unit.isRun = Convert.ToBoolean(DropDownListisRun.SelectedValue);
                theMonitorObject.IsRunUpdateToResult(theMonitorObject.MonitorGroup.Unit.MonitorGroupServerLine);
            }

            theMonitorObject.Unit.update();
            theMonitorObject.save();

            // Same default handling as insert, run after the object is saved.
            if (theMonitorObject.Unit.isDefault == true)
            {
                theMonitorObjectSQLCommand = new MonitorObjectSQLCommand();
                theMonitorObjectSQLCommand.DBAgent = theDBAgent;

                theMonitorObjectSQLCommand.UpdateDefaultMonitor(theMonitorObject.Unit.MonitorGroupKey, theMonitorObject.Unit.MonitorObjectKey);

                theMonitorObjectSQLCommand.close();
            }

            theMonitorGroup.SetUpdateStat();
        }

        //验证服务器
        private bool ServerValidate()
        {
            Boolean theValid = false;

            Boolean isDataRight = false;
            bool isServer;

            switch(MonitorType)
            {
                case "ping":
                    isServer = isServerValid(TBPingServer, LabServer);
                    if (isServer)
                    {
                        PingEntity thePingEntity = new PingEntity();
                        thePingEntity.DBAgent = theDBAgent;
                        // Looks up an entity that already watches this server text.
                        thePingEntity.loadServer(TBPingServer.Text);
                            
                        //是否是已经存在的监控对象
                        if (thePingEntity.isEmpty())
                        {
                            isDataRight = true;
                        }
                        else
                        {
                            //修改
                            if (ModifyType == "u")
                            {
                                // An existing entity is accepted only when editing and it is this
                                // object's own. If this object's entity key is 7, a match on
                                // entity 7 passes and a match on entity 9 is refused; when adding,
                                // any match is refused.
                                if (thePingEntity.Unit.MonitorEntityKey==((PingEntity)theMonitorObject.Unit.ServerEntity).Unit.MonitorEntityKey)
                                {
                                    isDataRight=true;
                                }
                            }
                        }

                        thePingEntity.close();

                        if (isDataRight)
                        {
                            // When adding, or when the server text differs from the stored one,
                            // the address is tested; an unchanged edit passes without a network
                            // call.
                            if ((ModifyType == "i") || ((ModifyType == "u") && (((PingEntity)theMonitorObject.Unit.ServerEntity).Unit.Server != TBPingServer.Text)))
                            {
                                //测试服务器是否通过
                                PingServer thePingServer = new PingServer();
                                thePingServer.Ping(TBPingServer.Text);
                                // Only the exact string "ok" counts as success; any other value is
                                // shown to the user as the failure reason.
                                if (thePingServer.valueMessage == "ok")
                                {
                                    LabServer.Text = "测试成功：返回延时"+thePingServer.timeout+" ms";
                                    theValid = true;
                                }
                                else
                                {
                                    LabServer.Text = "测试失败，请修改服务器，返回结果：" + thePingServer.valueMessage;
                                    theWebFormFunction.ShowMeaages(this.Page, LabServer.Text);
                                }
                            }
                            else
                            {
                                theValid = true;
                            }
                        }
                        else
                        {
                            LabServer.Text = "同一个IP地址或者域名只能添加一次的Ping监控，如属于其它用户添加的，请更改其它域名，或者跟管理员联系！";
                            theWebFormFunction.ShowMeaages(this.Page, LabServer.Text);
                        }
                    }
                    break;

                case "socket":
                    isServer = isServerValid(TBSocketServer, LabSocketServer);
                    if (isServer)
                    {
                        SocketEntity theSocketEntity = new SocketEntity();
                        theSocketEntity.DBAgent = theDBAgent;
                        // The lookup uses server and port, so the same host on two ports is two
                        // separate entities.
                        theSocketEntity.loadServer(TBSocketServer.Text, Convert.ToInt32(TBSocketPort.Text));
                            
                        //是否是已经存在的监控对象
                        if (theSocketEntity.isEmpty())
                        {
                            isDataRight = true;
                        }
                        else
                        {
                            //修改
                            if (ModifyType == "u")
                            {
                                if (theSocketEntity.Unit.MonitorEntityKey==((SocketEntity)theMonitorObject.Unit.ServerEntity).Unit.MonitorEntityKey)
                                {
                                    isDataRight=true;
                                }
                            }
                        }

                        theSocketEntity.close();

                        if (isDataRight)
                        {
                            // When adding, the first term decides. When editing, a test runs if
                            // either the server text or the port text differs from the stored
                            // entity.
                            if ((ModifyType == "i") || (ModifyType == "u" && ((SocketEntity)theMonitorObject.Unit.ServerEntity).Unit.Server != TBSocketServer.Text) || (((SocketEntity)theMonitorObject.Unit.ServerEntity).Unit.port.ToString()!=TBSocketPort.Text))
                            {
                                //测试服务器是否通过
                                SocketServer theSocketServer = new SocketServer();
                                theSocketServer.Socket(TBSocketServer.Text, Convert.ToInt32(TBSocketPort.Text));
                                if (theSocketServer.valueMessage == "ok")
                                {
                                    LabSocketServer.Text = "测试成功：返回延时"+theSocketServer.timeout+" ms";
                                    theValid = true;
                                }
                                else
                                {
                                    LabSocketServer.Text = "测试失败，请修改服务器，返回结果：" + theSocketServer.valueMessage;
                                    theWebFormFunction.ShowMeaages(this.Page, LabSocketServer.Text);
                                }
                            }
                            else
                            {
                                theValid = true;
                            }
                        }
                        else
                        {
                            LabSocketServer.Text = "同一个IP地址或者域名只能添加一次的Socket监控，如属于其它用户添加的，请更改其它域名，或者跟管理员联系！";
                            theWebFormFunction.ShowMeaages(this.Page, LabSocketServer.Text);
                        }
                    }
                    break;

                case "weburl":
                    isServer = isServerValid(TBWebUrlServer, LabWebUrlServer);
                    if (isServer)
                    {
                        WebPage200Entity theWebPage200Entity = new WebPage200Entity();
                        theWebPage200Entity.DBAgent = theDBAgent;
                        // Web-page entities are looked up by the URL text alone.
                        theWebPage200Entity.loadServer(TBWebUrlServer.Text);
                            
                        //是否是已经存在的监控对象
                        if (theWebPage200Entity.isEmpty())
                        {
                            isDataRight = true;
                        }
                        else
                        {
                            //修改
                            if (ModifyType == "u")
                            {
                                if (theWebPage200Entity.Unit.MonitorEntityKey==((WebPage200Entity)theMonitorObject.Unit.ServerEntity).Unit.MonitorEntityKey)
                                {
                                    isDataRight=true;
                                }
                            }
                        }

                        theWebPage200Entity.close();

                        if (isDataRight)
                        {
                            // Same rule as ping: test when adding or when the stored URL text
                            // changed.
                            if ((ModifyType == "i") || ((ModifyType == "u") && (((WebPage200Entity)theMonitorObject.Unit.ServerEntity).Unit.Server != TBWebUrlServer.Text)))
                            {
                                //测试服务器是否通过
                                WebPage200Server theWebPage200Server = new WebPage200Server();
                                theWebPage200Server.Test(TBWebUrlServer.Text);
                                if (theWebPage200Server.valueMessage == "ok")
                                {
                                    // Unlike the ping and port tests, no delay is reported here.
                                    LabWebUrlServer.Text = "测试成功";
                                    theValid = true;
                                }
                                else
                                {
                                    LabWebUrlServer.Text = "测试失败，请修改服务器，返回结果：" + theWebPage200Server.valueMessage;
                                    theWebFormFunction.ShowMeaages(this.Page, LabWebUrlServer.Text);
                                }
                            }
                            else
                            {
                                theValid = true;
                            }
                        }
                        else
                        {
                            LabWebUrlServer.Text = "同一个IP地址或者域名只能添加一次的网页是否正常监控监控，如属于其它用户添加的，请更改其它域名，或者跟管理员联系！";
                            theWebFormFunction.ShowMeaages(this.Page, LabWebUrlServer.Text);
                        }
                    }
                    break;
                    
                    
                    default:
                    break;
            }

            // Stays false unless one of the branches above accepted the address.
            return theValid;
        }

        //是否是合法的服务器
        private Boolean isServerValid(TextBox nTextBox, Label nLabel)
        {
            Boolean theisServerValid = true;

            //系统监控涉及到安全问题，所以采用特殊权限判断方式。
            if (theisServerValid)
            {
                theBlackServerAddressSQLCommand.DBAgent = theDBAgent;
                if (theBlackServerAddressSQLCommand.IsInBlackServerAddress(nTextBox.Text))
                {
                    theisServerValid = false;
                    nLabel.Text = "您输入的域名或者IP在“不允许监控域名IP列表”中，请修改为自己服务器或者网站域名IP！";
                    theWebFormFunction.ShowMeaages(this.Page, nLabel.Text);
                }
            }

            if (!theisServerValid)
            {
                theWebFormFunction.ShowMeaages(this.Page, nLabel.Text);
            } 
 
            theBlackServerAddressSQLCommand.close();
            theBlackServerAddressSQLCommand = null;

            return theisServerValid;
        }

        /// <summary>
        /// Validation runs after Page_Load has closed the agent, so it is reopened around
        /// ServerValidate. The result sets args.IsValid, which Page.IsValid in ButtonSave_Click
        /// then reflects.
        /// </summary>
        protected void CustomValidatorPingServer_ServerValidate(object source, ServerValidateEventArgs args)
        {
            theDBAgent.active();

            args.IsValid = ServerValidate();

            theDBAgent.close();
        }
        /// <summary>
        /// Sends the browser to the same delete handler the list's delete link uses;
        /// Response.Redirect with one argument ends the current response.
        /// </summary>
        protected void ButtonDel_Click(object sender, EventArgs e)
        {
            this.Page.Response.Redirect("/CMSAdmin/InternetMonitor/PublicDeal.aspx?DealType=MonitorObjectDel&MonitorObjectKey="+theMonitorObject.Unit.MonitorObjectKey);
        }
    }
}
