/*
 * Runs an admin user control that lists a monitored object's alert groups, with their receiving
 * accounts and custom message templates, and edits one of those three levels per request. The host
 * sets GroupType ("group", "acount" or "template") and ModifyType ("i" insert, "u" update),
 * supplies the database agent, and loads the entity through one of the Init methods before
 * Page_Load runs. Page_Load picks the matching view and fills its fields on the first request. The
 * button handlers then write back through the same entity objects. Every handler opens the shared
 * agent with active() and closes it before returning.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections;

using draribex.Public.ClientDB;
using draribex.Public.Function;

using draribex.InternetMonitor.ALertEntity;
using draribex.InternetMonitor.MonitorGroupObject;

using draribex.InternetMonitor.Config;

using draribex.Public.Emails;

namespace _garvitia.CMSAdmin.InternetMonitor.ownControl
{
    public partial class AlertGroupDetail : System.Web.UI.UserControl
    {
        /// <summary>
        /// Shared by every entity this control loads; the DBAgent setter can replace it, and it
        /// must be set before any Init call, because each Init copies the current agent into the
        /// entity it creates.
        /// </summary>
        DBAgent theDBAgent = new DBAgent();
        WebFormFunction theWebFormFunction = new WebFormFunction();

        /// <summary>
        /// Root of the entity chain; Page_Load dereferences it at once, so the host must set it
        /// directly or through one of the Init methods.
        /// </summary>
        private MonitorObject theMonitorObject;
        public MonitorObject MonitorObject
        {
            get { return theMonitorObject; }
            set { theMonitorObject = value; }
        }

        /// <summary>
        /// Base edit URL ending in "?"; all links and redirects built here append their query
        /// parameters to it.
        /// </summary>
        String url = "/CMSAdmin/InternetMonitor/EditMonitorAlertGroup.aspx?";
        public int UserID = 0;
        /// <summary>
        /// Chooses the view in Page_Load: "group", "acount" or "template"; any other value leaves
        /// the MultiView untouched.
        /// </summary>
        public String GroupType = "";
        public String ModifyType = "";
        public String AlertType = "";

        /// <summary>
        /// Record set of every alert group of theMonitorObject; it drives the rendered list and
        /// receives new groups added by ButtonGroupSave_Click.
        /// </summary>
        MonitorAlert ShowMonitorAlert;//主机监控告警组列表

        /// <summary>
        /// The single alert group being edited, or the parent of the account being added. It is set
        /// by an Init method or by the host.
        /// </summary>
        MonitorAlert theMonitorAlert;
        public MonitorAlert MonitorAlert { set { theMonitorAlert = value; } }

        AlertAccount theAlertAccount;
        public AlertAccount AlertAccount { set { theAlertAccount = value; } }

        AlertTemplate theAlertTemplate;
        public AlertTemplate AlertTemplate { set { theAlertTemplate = value; } }

        #region
        /// <summary>
        /// HTML rows accumulated by ListMonitorAlertList for the markup to render; it is empty on
        /// postbacks unless a handler rebuilds it.
        /// </summary>
        protected string AlertGroupList = "";
        #endregion

        private String urlMonitorObjectKey;
        public DBAgent DBAgent
        {
            set
            {
                this.theDBAgent = value;
            }
        }

        /// <summary>
        /// Loads a template by key and walks up its owners, so one call fills the template,
        /// account, alert and monitor object fields; used for template updates.
        /// </summary>
        public void AlertTemplateInit(int nTemplateKey)
        {
            theAlertTemplate = new AlertTemplate();
            theAlertTemplate.DBAgent = theDBAgent;
            theAlertTemplate.LoadTemplateKey(nTemplateKey);

            theAlertAccount = theAlertTemplate.AlertAccount;

            theMonitorAlert = theAlertAccount.MonitorAlert;

            theMonitorObject = theMonitorAlert.MonitorObject;

        }

        /// <summary>
        /// Loads an account by key and fills its alert and monitor object from it; needed for
        /// account updates and template inserts.
        /// </summary>
        public void AlertAccountInit(int nAlertAccounKey)
        {
            theAlertAccount = new AlertAccount();
            theAlertAccount.DBAgent = theDBAgent;
            theAlertAccount.LoadAlertAccountKey(nAlertAccounKey);

            theMonitorAlert = theAlertAccount.MonitorAlert;

            theMonitorObject = theMonitorAlert.MonitorObject;

        }

        /// <summary>
        /// Loads one alert group by key and takes its monitor object; needed for group updates and
        /// account inserts.
        /// </summary>
        public void MonitorAlertInit(int nMonitorAlertKey)
        {
            theMonitorAlert = new MonitorAlert();
            theMonitorAlert.DBAgent = theDBAgent;
            theMonitorAlert.LoadMonitorAlertKey(nMonitorAlertKey);

            theMonitorObject = theMonitorAlert.MonitorObject;

        }

        protected void Page_Load(object sender, EventArgs e)
        {
            this.theDBAgent.active();

            // Any mode other than "u" or "i" falls back to insert, and then forces AlertType to
            // email. For example, ModifyType "" with AlertType "sms" becomes "i" and "email". A
            // valid mode leaves AlertType as given.
            if ((ModifyType != "u") && (ModifyType != "i"))
            {
                ModifyType = "i";
                if (AlertType != "email")
                {
                    AlertType = "email";
                }
            }

            // The back link for this object, e.g. key 7 gives
            // ".../EditMonitorAlertGroup.aspx?MonitorObjectKey=7". The handlers' success scripts
            // redirect here.
            urlMonitorObjectKey = url + "MonitorObjectKey=" + theMonitorObject.Unit.MonitorObjectKey;


            HyperLinkMonitorAlertAdd.NavigateUrl = urlMonitorObjectKey + "&g=group&m=i";

            // Links the alert record set back to its object, so the list and new groups can reach
            // the object's data.
            ShowMonitorAlert = theMonitorObject.Unit.MonitorAlert;
            ShowMonitorAlert.MonitorObject = theMonitorObject;

            
            // Builds the list only on first load; postback handlers that show the list again must
            // call ListMonitorAlertList themselves.
            if (!IsPostBack)
                ListMonitorAlertList();


            switch (GroupType)
            {
                case "group"://主机监控组服务器线路添加
                    theMultiView.SetActiveView(Viewgroup);



                    // Server lines are added only on first load; view state keeps the items on
                    // postback, and adding them again would duplicate them. Each item shows the
                    // line name and carries ServerLineKey as its value.
                    if (!IsPostBack)
                    {
                        if (!theMonitorObject.MonitorGroup.Unit.MonitorGroupServerLine.isEmpty())
                        {
                            theMonitorObject.MonitorGroup.Unit.MonitorGroupServerLine.firstRecord();
                            do
                            {
                                DropDownListMonitorServerLine.Items.Add(new ListItem(theMonitorObject.MonitorGroup.Unit.MonitorGroupServerLine.Unit.ServerLine.Unit.lineName, theMonitorObject.MonitorGroup.Unit.MonitorGroupServerLine.Unit.ServerLineKey));
                            }
                            while (theMonitorObject.MonitorGroup.Unit.MonitorGroupServerLine.nextRecord());
                        }
                    }

                    if (ModifyType == "i")
                    {
                        LabeGroupModifyTtiel.Text = "添加";
                        if (!IsPostBack)
                        {
                            // Insert defaults: the name is the object name plus the suffix, min
                            // and max are 1, success times is 3, and the date is the current time.
                            TBMonitorAlertName.Text = theMonitorObject.Unit.MonitorObjectName + "告警";
                            TBAlertValueMin.Text = "1";
                            TBAlertValueMax.Text = "1";
                            TBAlertSuccessTimes.Text = "3";
                            LabCreatDate.Text = System.DateTime.Now.ToString();

                            PanelSelectEmailAcount.Visible = true;
                            // The email account picker gets the agent and user only on first load;
                            // on save, ButtonGroupSave_Click reads its selection with getSelect().
                            this.theSelectEmailAcount.theDBAgent = this.theDBAgent;
                            this.theSelectEmailAcount.UserID = UserID;
                        }
                    }
                    else
                    {
                        if (ModifyType == "u")
                        {
                            if (!IsPostBack)
                            {
                                // The alert name is HTML-encoded here because the label renders
                                // raw text, while the TextBox below encodes its own value.
                                LabeGroupModifyTtiel.Text = "修改“" + HtmlText(theMonitorAlert.Unit.MonitorAlertName) + "”";
                                TBMonitorAlertName.Text = theMonitorAlert.Unit.MonitorAlertName;
                                TBAlertValueMin.Text = theMonitorAlert.Unit.AlertValueMin;
                                TBAlertValueMax.Text = theMonitorAlert.Unit.AlertValueMax;
                                TBAlertSuccessTimes.Text = theMonitorAlert.Unit.AlertSuccessTimes.ToString();
                                // DropDownListSelect returns the index of the item whose value
                                // matches the stored value; boolean and integer fields are matched
                                // through their ToString() form.
                                DropDownListProperty.SelectedIndex = theWebFormFunction.DropDownListSelect(DropDownListProperty, theMonitorAlert.Unit.Property);
                                DropDownListIsRun.SelectedIndex = theWebFormFunction.DropDownListSelect(DropDownListIsRun, theMonitorAlert.Unit.IsRun.ToString());
                                DropDownListMessageType.SelectedIndex = theWebFormFunction.DropDownListSelect(DropDownListMessageType, theMonitorAlert.Unit.MessageType.ToString());
                                LabCreatDate.Text = theMonitorAlert.Unit.CreatDate.ToString();

                                DropDownListMonitorServerLine.SelectedIndex = theWebFormFunction.DropDownListSelect(DropDownListMonitorServerLine, theMonitorAlert.Unit.ServerLineKey);

                            }
                        }
                    }
                    break;
                case "acount":
                    theMultiView.SetActiveView(Viewacount);

                    if (ModifyType == "i")
                    {
                        if (AlertType == "email")
                        {

                            if (!IsPostBack)
                            {
                                LabStat.Text = "添加邮件告警对象";
                                PanelModifyEmail.Visible = true;
                                LabAccountCreatDate.Text = System.DateTime.Now.ToString();
                                RadioButtonListEmailAcount.Visible = true;
                                LabAlertKey.Visible = false;

                                // PanelDefault is shown only for non-default alert groups, both
                                // here and in the update branch below.
                                if (theMonitorAlert.Unit.isDefault)
                                {
                                    PanelDefault.Visible = false;
                                }
                                else
                                {
                                    PanelDefault.Visible = true;
                                }

                                EmailAcount theEmailAcount = new EmailAcount();
                                theEmailAcount.DBAgent = theDBAgent;
                                // Loads the user's email accounts whose keys are not in the keys
                                // returned by InAlertKey() for the alert's accounts, so an account
                                // already attached to this group is not offered again.
                                theEmailAcount.LoadUserIDNotInEmailAcountKey(UserID, theMonitorAlert.Unit.AlertAccount.InAlertKey());

                                String EmailAccont = "";
                                if (!theEmailAcount.isEmpty())
                                {
                                    // Walks count() records with nextRecord(). The entry text is
                                    // the address plus any CC, and the value is the account key.
                                    // The first entry is preselected so a selection exists on
                                    // save.
                                    for (int i = 0; i <= theEmailAcount.count() - 1; i++)
                                    {
                                        EmailAccont = theEmailAcount.Unit.EmailAccount;
                                        if (theEmailAcount.Unit.EmailCC != "")
                                        {
                                            EmailAccont = EmailAccont + " (抄送:" + theEmailAcount.Unit.EmailCC + ")";
                                        }
                                        RadioButtonListEmailAcount.Items.Add(new System.Web.UI.WebControls.ListItem(HtmlText(EmailAccont), theEmailAcount.Unit.EmailAcountKey.ToString()));

                                        if (i == 0)
                                        {
                                            RadioButtonListEmailAcount.Items[0].Selected = true;
                                        }
                                        theEmailAcount.nextRecord();
                                    }
                                    // Save is shown only when at least one account can be added.
                                    ButtonSave.Visible = true;
                                }
                                else
                                {
                                    ButtonSave.Visible = false;
                                }
                                theEmailAcount.close();

                            }
                        }
                    }
                    else
                    {
                        if (ModifyType == "u")
                        {
                            // Unlike the insert branch, these lines run on postbacks too, so the
                            // radio list stays hidden and AlertType follows the account's sender
                            // type on every request.
                            LabStat.Text = "修改邮件告警对象";
                            RadioButtonListEmailAcount.Visible = false;
                            LabAlertKey.Visible = true;
                            // The stored sender type replaces the query-string AlertType; only
                            // "email" accounts get the edit panel.
                            AlertType = theAlertAccount.Unit.AlertSenderType;

                            if (AlertType == "email")
                            {
                                PanelModifyEmail.Visible = true;

                                if (!IsPostBack)
                                {
                                    LabAlertKey.Text = HtmlText(theAlertAccount.Unit.AlertEntityAcountString);
                                    LabAccountCreatDate.Text = theAlertAccount.Unit.CreatDate.ToString();
                                    TBContinuErrrorCount.Text = theAlertAccount.Unit.continueErrorCount.ToString();
                                    DropDownListisActive.SelectedIndex = theWebFormFunction.DropDownListSelect(DropDownListisActive, theAlertAccount.Unit.isActive.ToString());
                                    DropDownListisSendEveryReSuccess.SelectedIndex = theWebFormFunction.DropDownListSelect(DropDownListisSendEveryReSuccess, theAlertAccount.Unit.isSendEveryReSuccess.ToString());
                                    DropDownListisSendReSuccess.SelectedIndex = theWebFormFunction.DropDownListSelect(DropDownListisSendReSuccess, theAlertAccount.Unit.isSendReSuccess.ToString());
                                    if (theMonitorAlert.Unit.isDefault)
                                    {
                                        PanelDefault.Visible = false;
                                    }
                                    else
                                    {
                                        PanelDefault.Visible = true;
                                    }
                                }
                            }
                        }
                    }
                    break;
                case "template"://自定义内容
                    theMultiView.SetActiveView(Viewtemplate);

                    PanelContext.Visible = true;
                    LabelMonitorAlertName.Text = HtmlText(theMonitorAlert.Unit.MonitorAlertName);
                    LabContextAlertCountKey.Text = HtmlText(theAlertAccount.Unit.AlertEntityAcountString);
                    // AlertType comes from the account's sender type; for updates the template's
                    // own AlertType then replaces it. ButtonContext_Click stores this value on
                    // insert.
                    AlertType = theAlertAccount.Unit.AlertSenderType;
                    // Default alert groups get a different set of context-type views than custom
                    // ones.
                    if (theMonitorAlert.Unit.isDefault == true)
                        MultiViewLCT.SetActiveView(ViewLCTDefault);
                    else
                        MultiViewLCT.SetActiveView(ViewLCTNODefault);

                    if (ModifyType == "i")
                    {
                        LabContext.Text = "添加自定义告警内容";
                        if (!IsPostBack)
                        {
                            DropDownListContextType.Visible = true;
                            // Lists the context types this account has not yet customized for a
                            // default or custom group. If every type is covered, a single
                            // placeholder item is shown and the add button is hidden.
                            ArrayList NotHaveContextTypeArray = theAlertAccount.Unit.AlertTemplate.getNotHaveContextType(theMonitorAlert.Unit.isDefault);
                            DropDownListContextType.Items.Clear();
                            if (NotHaveContextTypeArray.Count == 0)
                            {
                                DropDownListContextType.Items.Add(new ListItem("全部告警内容已经自定义完毕,不需要添加"));
                                ButtonContext.Visible = false;
                            }
                            else
                            {
                                for (int i = 0; i <= NotHaveContextTypeArray.Count - 1; i++)
                                {
                                    DropDownListContextType.Items.Add(new ListItem(theAlertAccount.Unit.AlertTemplate.getContextTypeMessage(theMonitorAlert.Unit.isDefault, NotHaveContextTypeArray[i].ToString()), NotHaveContextTypeArray[i].ToString()));
                                }
                                // Preloads the default title and body for the first listed type,
                                // which is the selected one right after filling.
                                getInitTemplate(DropDownListContextType.SelectedValue);
                                ButtonContext.Visible = true;
                            }

                        }
                    }
                    else
                    {
                        if (ModifyType == "u")
                        {
                            LabContext.Text = "修改自定义告警内容";
                            AlertType = theAlertTemplate.Unit.AlertType;
                            if (!IsPostBack)
                            {

                                DropDownListContextType.Visible = false;
                                // The context type cannot be changed during an update; only its
                                // description is shown, and only the title and body can be edited.
                                LabContextType.Text = theAlertTemplate.getContextTypeMessage(theMonitorAlert.Unit.isDefault);
                                TBTemplateTitle.Text = theAlertTemplate.Unit.TemplateTitle;
                                TBTemplateContext.Text = theAlertTemplate.Unit.TemplateContext;
                            }
                        }
                    }
                    break;
            }
            // Closes the agent opened at the top; every event handler after Page_Load opens it
            // again before using entities.
            this.theDBAgent.close();
        }

        /// <summary>
        /// Null becomes "". Otherwise the text is HTML-encoded and apostrophes are replaced with
        /// &amp;#39;, because the markup in this file puts values inside single-quoted attributes.
        /// For example, "O'Neil &amp; Co" becomes "O&amp;#39;Neil &amp;amp; Co".
        /// </summary>
        private static String HtmlText(String value)
        {
            return value == null ? "" : HttpUtility.HtmlEncode(value).Replace("'", "&#39;");
        }

        /// <summary>
        /// Sets the outer master's master page to the default master named by MasterConfig.
        /// </summary>
        protected void Page_PreInit(object sender, EventArgs e)
        {
            this.Page.Master.Master.MasterPageFile = (new _garvitia.CMSResource.SourceCode.Config.MasterConfig()).getDefaultMaster();
        }

        /// <summary>
        /// 主机监控和告警组获取相关
        /// </summary>
        private void ListMonitorAlertList()
        {
            // One table row per alert group, using the record set's firstRecord / nextRecord
            // cursor; each row is followed by that group's account rows.
            if (!ShowMonitorAlert.isEmpty())
            {
                ShowMonitorAlert.firstRecord();
                do
                {
                    AlertGroupList = AlertGroupList + "<tr height='25'>";
                    AlertGroupList = AlertGroupList + "<td >&nbsp;";
                    AlertGroupList = AlertGroupList + HtmlText(ShowMonitorAlert.Unit.MonitorAlertName);
                    AlertGroupList = AlertGroupList + "</td>";
                    AlertGroupList = AlertGroupList + "<td >&nbsp;";
                    AlertGroupList = AlertGroupList + HtmlText(ShowMonitorAlert.Unit.ServerLine.Unit.lineName);
                    AlertGroupList = AlertGroupList + "</td>";

                    AlertGroupList = AlertGroupList + "<td>&nbsp;";
                    AlertGroupList = AlertGroupList + HtmlText(ShowMonitorAlert.Unit.PropertyName);
                    AlertGroupList = AlertGroupList + "</td>";

                    AlertGroupList = AlertGroupList + "<td>&nbsp;";
                    // DefaultStat and RunStat turn the status messages into icon paths; the
                    // message itself, encoded, becomes the tooltip.
                    this.AlertGroupList = this.AlertGroupList + "<img src='" + InternetMonitorFunction.DefaultStat(ShowMonitorAlert.Unit.isDefaultMessage) + "' border='0' title='" + HtmlText(ShowMonitorAlert.Unit.isDefaultMessage) + "'/>";
                    AlertGroupList = AlertGroupList + "</td>";
                    AlertGroupList = AlertGroupList + "<td>&nbsp;";
                    this.AlertGroupList = this.AlertGroupList + "<img src='" + InternetMonitorFunction.RunStat(ShowMonitorAlert.Unit.isRunMessage) + "' border='0' title='" + HtmlText(ShowMonitorAlert.Unit.isRunMessage) + "'/>";
                    AlertGroupList = AlertGroupList + "</td>";

                    AlertGroupList = AlertGroupList + "<td>";
                    // Default groups get no edit or delete links. Every group gets an "add email
                    // account" link with m=i, g=acount and t=email, which Page_Load reads on the
                    // next request.
                    if (!ShowMonitorAlert.Unit.isDefault)
                    {
                        this.AlertGroupList = this.AlertGroupList + "<a href='" + url + "&m=u&g=group&MonitorAlertKey=" + ShowMonitorAlert.Unit.MonitorAlertKey + "'><img border='0' src='/CMSResource/Images/Action/ViewDetail.gif' title='修改'/></a>";
                        this.AlertGroupList = this.AlertGroupList + "&nbsp;&nbsp;";
                        // The delete link goes to PublicDeal.aspx with the alert key. Because the
                        // onclick returns DelConfirm()'s result, a false result cancels the
                        // navigation.
                        this.AlertGroupList = this.AlertGroupList + "<a href='/CMSAdmin/InternetMonitor/PublicDeal.aspx?DealType=MonitorAlertDel&MonitorAlertKey=" + ShowMonitorAlert.Unit.MonitorAlertKey + "' onclick='return DelConfirm()'><img border='0' src='/CMSResource/Images/Action/del.gif' title='删除'/></a>";
                    }
                    this.AlertGroupList = this.AlertGroupList + "<a href='" + url + "&m=i&g=acount&t=email&MonitorAlertKey=" + ShowMonitorAlert.Unit.MonitorAlertKey + "'><img border='0' src='/CMSResource/Images/Action/add.gif' title='添加接受告警帐号'/></a>";
                    AlertGroupList = AlertGroupList + "</td>";

                    AlertGroupList = AlertGroupList + "</tr>";

                    AlertGroupList = AlertGroupList + this.ShowAlertAcountList(ShowMonitorAlert.Unit.AlertAccount);
                }
                while (ShowMonitorAlert.nextRecord());
            }
        }

        /// <summary>
        /// Renders an account set as a nested table inside one row, or a red placeholder row when
        /// it has no records. Each account row has edit, delete and add-template links, followed by
        /// its templates.
        /// </summary>
        private String ShowAlertAcountList(AlertAccount nAlertAccount)
        {
            String strAlertAcountList = "";

            int i;
            if (!nAlertAccount.isEmpty())
            {
                strAlertAcountList = "<tr><td colspan='5'>";
                strAlertAcountList = strAlertAcountList + "<table width='95%' cellpadding='1' cellspacing='1' align='right'>";
                nAlertAccount.firstRecord();
                i = 0;
                // The counter, not nextRecord()'s return value, ends the loop. With two accounts,
                // rows are written for i = 0 and 1, and the loop stops when i reaches 2, which is
                // greater than count() - 1.
                do
                {
                    strAlertAcountList = strAlertAcountList + "<tr>";
                    strAlertAcountList = strAlertAcountList + "<td>";
                    strAlertAcountList = strAlertAcountList + "&nbsp;<font color='#800080'>告警接受帐号(" + HtmlText(nAlertAccount.Unit.isActiveMessage) + ")：" + HtmlText(nAlertAccount.Unit.AlertEntityAcountString) + "&nbsp;" + HtmlText(nAlertAccount.Unit.AlertSender.Unit.AlertSenderTypeName) + "</font>";
                    strAlertAcountList = strAlertAcountList + "</td>";
                    strAlertAcountList = strAlertAcountList + "<td>";
                    strAlertAcountList = strAlertAcountList + "&nbsp;<a href='" + url + "&m=u&g=acount&AlertAccountKey=" +
                                                              nAlertAccount.Unit.AlertAccountKey + "'><img border='0' src='/CMSResource/Images/Action/ViewDetail.gif' title='修改'/></a>";
                    strAlertAcountList = strAlertAcountList + " <a href='/CMSAdmin/InternetMonitor/PublicDeal.aspx?DealType=AlertAccountDel&AlertAccountKey=" +
                                                              nAlertAccount.Unit.AlertAccountKey + "' onclick='return DelConfirm()'><img border='0' src='/CMSResource/Images/Action/del.gif' title='删除'/></a>";

                    // The add-template link carries the account's sender type as t and its key,
                    // which the template view uses to set AlertType.
                    strAlertAcountList = strAlertAcountList + " <a href='" + url + "&g=template&m=i&t=" + nAlertAccount.Unit.AlertSenderType + "&AlertAccountKey=" +
                                          nAlertAccount.Unit.AlertAccountKey + "'><img border='0' src='/CMSResource/Images/Action/add.gif' title='添加自定义告警内容'/></a>";
                    strAlertAcountList = strAlertAcountList + "</td>";
                    strAlertAcountList = strAlertAcountList + "</tr>";

                    //输出自定义告警组列表
                    strAlertAcountList = strAlertAcountList + this.ShowAlertTemplate(nAlertAccount.Unit.AlertTemplate, nAlertAccount.Unit.AlertSenderType);


                    nAlertAccount.nextRecord();
                    i = i + 1;
                }
                while (i <= nAlertAccount.count() - 1);
                strAlertAcountList = strAlertAcountList + "</table></td></tr>";
            }
            else
            {
                strAlertAcountList = "<tr><td colspan='5' align='center'><font color='red'>(未添加告警接受帐号)</font></td></tr>";
            }
            return strAlertAcountList;
        }

        /// <summary>
        /// Renders an account's templates as a nested table; an empty set returns "" with no
        /// placeholder row.
        /// </summary>
        private String ShowAlertTemplate(AlertTemplate nAlertTemplate, String nAlertSenderType)
        {
            String strShowAlertTemplate = "";
            int i;
            if (!nAlertTemplate.isEmpty())
            {
                strShowAlertTemplate = "<tr><td colspan='4'>";
                strShowAlertTemplate = strShowAlertTemplate + "<table width='90%' cellpadding='1' cellspacing='1' align='right'>";
                i = 0;
                // Runs count() times, like the account loop above.
                do
                {
                    strShowAlertTemplate = strShowAlertTemplate + "<tr>";
                    strShowAlertTemplate = strShowAlertTemplate + "<td>";
                    // Reads isDefault from ShowMonitorAlert, so it relies on the outer loop in
                    // ListMonitorAlertList still pointing at this account's alert group.
                    strShowAlertTemplate = strShowAlertTemplate + "<font color='#0000FF'>自定义告警内容：" + nAlertTemplate.getContextTypeMessage(ShowMonitorAlert.Unit.isDefault) + "</font>";
                    strShowAlertTemplate = strShowAlertTemplate + "</td>";
                    strShowAlertTemplate = strShowAlertTemplate + "<td>";
                    strShowAlertTemplate = strShowAlertTemplate + "<a href='" + url + "&g=template&m=u&TemplateKey=" +
                                          nAlertTemplate.Unit.TemplateKey + "'><img border='0' src='/CMSResource/Images/Action/ViewDetail.gif' title='修改'/></a>";
                    strShowAlertTemplate = strShowAlertTemplate + " <a href='/CMSAdmin/InternetMonitor/PublicDeal.aspx?DealType=AlertTemplateDel&TemplateKey=" +
                                          nAlertTemplate.Unit.TemplateKey + "' onclick='return DelConfirm()'><img border='0' src='/CMSResource/Images/Action/del.gif' title='删除'/></a>";
                    strShowAlertTemplate = strShowAlertTemplate + "</td>";
                    strShowAlertTemplate = strShowAlertTemplate + "</tr>";

                    nAlertTemplate.nextRecord();
                    i = i + 1;
                }
                while (i <= nAlertTemplate.count() - 1);
                strShowAlertTemplate = strShowAlertTemplate + "</table></td></tr>";
            }
            return strShowAlertTemplate;
        }

        /// <summary>
        /// Fills the title and body boxes from TemplateConfig, keyed by alert type, context type
        /// and the object's type key.
        /// </summary>
        private void getInitTemplate(String nValue)
        {
            TemplateConfig theTemplateConfig = new TemplateConfig();
            TBTemplateTitle.Text = theTemplateConfig.getTemplateResult(AlertType, nValue, theMonitorObject.Unit.MonitorObjectTypeKey, "title");
            TBTemplateContext.Text = theTemplateConfig.getTemplateResult(AlertType, nValue, theMonitorObject.Unit.MonitorObjectTypeKey, "context");
            // Removes every pair of tabs from the body. For example, "\t\tCPU high" becomes "CPU
            // high", and three tabs in a row become one.
            TBTemplateContext.Text = TBTemplateContext.Text.Replace("\t\t", "");
        }

        /// <summary>
        /// Saves the group form: insert appends a new record to ShowMonitorAlert, and update edits
        /// theMonitorAlert.
        /// </summary>
        protected void ButtonGroupSave_Click(object sender, EventArgs e)
        {
            this.theDBAgent.active();
            if (ModifyType == "i")
            {
                // The beginAdd, field assignment, insert, endAdd and save calls run in this order
                // to add a record.
                ShowMonitorAlert.beginAdd();
                ShowMonitorAlert.Unit.MonitorObjectKey = theMonitorObject.Unit.MonitorObjectKey;
                ShowMonitorAlert.Unit.MonitorAlertName = TBMonitorAlertName.Text;
                ShowMonitorAlert.Unit.Property = DropDownListProperty.SelectedValue;
                ShowMonitorAlert.Unit.PropertyName = DropDownListProperty.Items[DropDownListProperty.SelectedIndex].Text;
                ShowMonitorAlert.Unit.AlertValueMin = TBAlertValueMin.Text;
                ShowMonitorAlert.Unit.AlertValueMax = TBAlertValueMax.Text;
                // Convert.ToInt32 throws FormatException on text that is not an integer, and
                // Convert.ToBoolean accepts only "True" or "False" in any case. The same holds in
                // the update branch below.
                ShowMonitorAlert.Unit.AlertSuccessTimes = Convert.ToInt32(TBAlertSuccessTimes.Text);
                // New groups are always stored with PropertyType "int" and as non-default groups.
                ShowMonitorAlert.Unit.PropertyType = "int";
                ShowMonitorAlert.Unit.isDefault = false;
                ShowMonitorAlert.Unit.IsRun = Convert.ToBoolean(DropDownListIsRun.SelectedValue);
                ShowMonitorAlert.Unit.MessageType = Convert.ToInt32(DropDownListMessageType.SelectedValue);
                ShowMonitorAlert.Unit.ServerLineKey = DropDownListMonitorServerLine.SelectedValue;

                ShowMonitorAlert.Unit.insert();
                ShowMonitorAlert.endAdd();
                ShowMonitorAlert.save();

                // After the group is saved, attaches the email accounts chosen in the picker to
                // the new group.
                ShowMonitorAlert.InsertAlertAccount(theSelectEmailAcount.getSelect());

                ShowMonitorAlert.ActiveToUpdate();
                // Shows an alert in the browser, then replaces the location with the object's edit
                // URL, so the page reloads and shows the refreshed list.
                Response.Write("<script   language='javascript'>window.alert('自定义告警对象添加成功！');location.replace('" + urlMonitorObjectKey + "');</script>");
            }
            else
            {
                theMonitorAlert.Unit.MonitorAlertName = TBMonitorAlertName.Text;
                theMonitorAlert.Unit.Property = DropDownListProperty.SelectedValue;
                theMonitorAlert.Unit.PropertyName = DropDownListProperty.Items[DropDownListProperty.SelectedIndex].Text;
                theMonitorAlert.Unit.AlertValueMin = TBAlertValueMin.Text;
                theMonitorAlert.Unit.AlertValueMax = TBAlertValueMax.Text;
                theMonitorAlert.Unit.AlertSuccessTimes = Convert.ToInt32(TBAlertSuccessTimes.Text);
                theMonitorAlert.Unit.PropertyType = "int";
                theMonitorAlert.Unit.IsRun = Convert.ToBoolean(DropDownListIsRun.SelectedValue);
                theMonitorAlert.Unit.MessageType = Convert.ToInt32(DropDownListMessageType.SelectedValue);
                theMonitorAlert.Unit.ServerLineKey = DropDownListMonitorServerLine.SelectedValue;

                // The update branch does not redirect. The list is rebuilt because Page_Load skips
                // it on postbacks, and without the rebuild the table would be empty after saving.
                theMonitorAlert.Unit.update();
                theMonitorAlert.save();

                ShowMonitorAlert.ActiveToUpdate();
                ListMonitorAlertList();
                theWebFormFunction.ShowMeaages(this.Page, "修改告警对象成功！");

            }
            theDBAgent.close();
        }



        /// <summary>
        /// Runs only for email inserts and checks that the selected email account still exists;
        /// ButtonSave_Click acts only when the page is valid.
        /// </summary>
        protected void CustomValidator_ServerValidate(object source, ServerValidateEventArgs args)
        {
            args.IsValid = true;
            if (ModifyType == "i")
            {
                if (AlertType == "email")
                {
                    //如果是添加邮件帐号,需要检查记录是否存在
                    theDBAgent.active();
                    EmailAcount theEmailAcount = new EmailAcount();
                    theEmailAcount.DBAgent = theMonitorObject.DBAgent;
                    theEmailAcount.loadEmailAcountKey(Convert.ToInt32(RadioButtonListEmailAcount.SelectedValue));
                    if (theEmailAcount.isEmpty())
                    {
                        args.IsValid = false;
                        CustomValidator.ErrorMessage = "没找到添加的邮件帐号，请刷新本页面！";
                    }
                    theEmailAcount.close();
                    theDBAgent.close();
                }
            }

        }

        /// <summary>
        /// Saves the account form. Insert creates an account linking theMonitorAlert to the chosen
        /// email account key; update changes only the active flag, the two resend flags and the
        /// error count.
        /// </summary>
        protected void ButtonSave_Click(object sender, EventArgs e)
        {
            if (this.Page.IsValid)
            {
                theDBAgent.active();
                if (ModifyType == "i")
                {
                    theAlertAccount = new AlertAccount();
                    theAlertAccount.DBAgent = this.theDBAgent;
                    // loadNull gives an empty record set, so beginAdd appends to a set with
                    // nothing else loaded.
                    theAlertAccount.loadNull();
                    theAlertAccount.beginAdd();

                    theAlertAccount.Unit.MonitorAlertKey = theMonitorAlert.Unit.MonitorAlertKey;
                    // AlertType comes from Page_Load, where the default fallback makes it "email"
                    // for inserts started without a valid mode.
                    theAlertAccount.Unit.AlertSenderType = AlertType;
                    theAlertAccount.Unit.AlertKey = Convert.ToInt32(RadioButtonListEmailAcount.SelectedValue);
                    theAlertAccount.Unit.isActive = Convert.ToBoolean(DropDownListisActive.SelectedValue);
                    theAlertAccount.Unit.isSendEveryReSuccess = Convert.ToBoolean(DropDownListisSendEveryReSuccess.SelectedValue);
                    theAlertAccount.Unit.isSendReSuccess = Convert.ToBoolean(DropDownListisSendReSuccess.SelectedValue);
                    theAlertAccount.Unit.continueErrorCount = Convert.ToInt32(TBContinuErrrorCount.Text);
                    theAlertAccount.Unit.insert();

                    theAlertAccount.endAdd();
                    theAlertAccount.save();

                    ShowMonitorAlert.ActiveToUpdate();
                    Response.Write("<script   language='javascript'>window.alert('添加告警接受帐号成功');location.replace('" + urlMonitorObjectKey + "');</script>");
                }
                else
                {
                    if (ModifyType == "u")
                    {
                        theAlertAccount.Unit.isActive = Convert.ToBoolean(DropDownListisActive.SelectedValue);
                        theAlertAccount.Unit.isSendEveryReSuccess = Convert.ToBoolean(DropDownListisSendEveryReSuccess.SelectedValue);
                        theAlertAccount.Unit.isSendReSuccess = Convert.ToBoolean(DropDownListisSendReSuccess.SelectedValue);
                        theAlertAccount.Unit.continueErrorCount = Convert.ToInt32(TBContinuErrrorCount.Text);
                        theAlertAccount.Unit.update();//更新记录
                        theAlertAccount.save();//更新记录
                        ShowMonitorAlert.ActiveToUpdate();
                        Response.Write("<script   language='javascript'>window.alert('告警接受帐号修改成功');location.replace('" + urlMonitorObjectKey + "');</script>");
                    }
                }
            }
            theDBAgent.close();
        }

        /// <summary>
        /// Saves the template form. Insert ties a new template to theAlertAccount and sets its
        /// result type from the object's type key. Update rewrites only the title and body of
        /// theAlertTemplate.
        /// </summary>
        protected void ButtonContext_Click(object sender, EventArgs e)
        {
            this.theDBAgent.active();
            if (ModifyType == "i")
            {
                theAlertTemplate = new AlertTemplate();
                theAlertTemplate.DBAgent = theMonitorObject.DBAgent;
                theAlertTemplate.loadNull();
                theAlertTemplate.beginAdd();

                theAlertTemplate.Unit.AlertAccountKey = theAlertAccount.Unit.AlertAccountKey;
                theAlertTemplate.Unit.ResultType = theMonitorObject.Unit.MonitorObjectTypeKey;
                // The chosen context type is stored as is; when no types remain, ButtonContext is
                // hidden, so this insert is not offered.
                theAlertTemplate.Unit.ContextType = DropDownListContextType.SelectedValue;
                theAlertTemplate.Unit.AlertType = this.AlertType;
                theAlertTemplate.Unit.TemplateTitle = TBTemplateTitle.Text;
                theAlertTemplate.Unit.TemplateContext = TBTemplateContext.Text;
                theAlertTemplate.Unit.insert();

                theAlertTemplate.endAdd();
                theAlertTemplate.save();
                theAlertTemplate.close();

                ShowMonitorAlert.ActiveToUpdate();
                Response.Write("<script   language='javascript'>window.alert('自定义告警内容添加成功');location.replace('" + urlMonitorObjectKey + "');</script>");
            }
            else
            {
                if (ModifyType == "u")
                {
                    LabContextType.Text = theAlertTemplate.getContextTypeMessage(theMonitorAlert.Unit.isDefault);
                    theAlertTemplate.Unit.TemplateTitle = TBTemplateTitle.Text;
                    theAlertTemplate.Unit.TemplateContext = TBTemplateContext.Text;
                    theAlertTemplate.Unit.update();
                    theAlertTemplate.save();
                    theAlertTemplate.close();

                    ShowMonitorAlert.ActiveToUpdate();
                    Response.Write("<script   language='javascript'>window.alert('修改自定义告警内容成功');location.replace('" + urlMonitorObjectKey + "');</script>");
                }
            }
            theDBAgent.close();
        }

        /// <summary>
        /// Runs after Page_Load has closed the agent, so the agent is opened again. The defaults
        /// are reloaded for the newly chosen type, and the list is rebuilt because postbacks skip
        /// it.
        /// </summary>
        protected void DropDownListContextType_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.theDBAgent.active();
            getInitTemplate(DropDownListContextType.SelectedValue);
            this.ListMonitorAlertList();
            this.theDBAgent.close();
        }
    }
}
