/*
 * Serves the web pages, master pages, one user control and the configuration readers of a content
 * site with free domains, visit counting, internet monitoring and user accounts. The three config
 * classes each keep one static NormalConfig that the first constructor points at a file under the
 * server path, so every later instance reads the same file. The pages follow one order:
 * Page_PreInit picks a master page file from MasterConfig, then Page_Load runs a permission check,
 * takes a DBAgent from WebConection, loads records, builds HTML strings by concatenation, puts
 * them into labels or public fields and closes the agent. SelectDate raises StatDateEvent, which
 * UrlCome and UrlComeDetail handle by re-running their report for the chosen date.
 */
using _garvitia.CMSResource.SourceCode;
using _garvitia.CMSResource.SourceCode.Config;
using _garvitia.CMSResource.SourceCode.Control;
using System;
using System.Data;
using System.Data.Odbc;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Xml;
using System.Xml.Serialization;
namespace _garvitia.CMSWeb.InternetMonitor
{
    public class EmailSMS : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
namespace _garvitia.CMSWeb.FreeDomain
{
    /// <summary>
    /// Master page that builds two ranked domain lists as HTML strings on each load, one from
    /// LoadAllOrderDomainAccess and one from LoadAllOrderDomainRegDate.
    /// </summary>
    public class FreeDomain : System.Web.UI.MasterPage
    {
        protected System.Web.UI.WebControls.ContentPlaceHolder ChildContent;

        protected SEOConfig theSEOConfig = new SEOConfig();
        private draribex.Public.ClientDB.DBAgent theDBAgent = new draribex.Public.ClientDB.DBAgent();
        private draribex.FreeDomains.FreeDomain listDomain = new draribex.FreeDomains.FreeDomain();
        private draribex.Public.Function.CFunction theCFunction = new draribex.Public.Function.CFunction();

        /// <summary>
        /// Filled in Page_Load as a run of li items; each list starts empty and stays empty when
        /// its query returns no records.
        /// </summary>
        public string DataList = "";
        public string AccessList = "";
        protected void Page_Load(object sender, System.EventArgs e)
        {
            // Replaces the agent created by the field initializer; listDomain must get this agent
            // before it runs any query.
            theDBAgent = WebConection.getDBAgent();
            listDomain.DBAgent = theDBAgent;
        //顺序取域名 按域名加载
       listDomain.LoadAllOrderDomainAccess(10);
        if (!listDomain.isEmpty())
        {
            
        // The loop reads Unit as the current record and calls nextRecord once per pass, so the
        // index i and the record stay in step; with three records the em rank numbers shown are 0,
        // 1 and 2, not 1 to 3.
        for (int i = 0; i <= listDomain.count() - 1; i++)
        {
            // Domain name and title go through HtmlAttributeEncode inside the href and title
            // attributes and through HtmlEncode in the link text, so record text cannot close the
            // attribute or add markup; the visible title is passed through StringLength with 10
            // here and with 20 in the second list.
            AccessList = AccessList + "<li><em>" + i + "</em><a href=\"/FreeDomain_" + System.Web.HttpUtility.HtmlAttributeEncode(Convert.ToString(listDomain.Unit.DomainName)) + ".html\" title=\"" + System.Web.HttpUtility.HtmlAttributeEncode(listDomain.Unit.DomainTitle + "-" + listDomain.Unit.DomainName + ".domains.example") + "\" target=_blank>" + System.Web.HttpUtility.HtmlEncode(Convert.ToString(theCFunction.StringLength(listDomain.Unit.DomainTitle, 10))) + "  </a><span>" + System.Web.HttpUtility.HtmlEncode(Convert.ToString(listDomain.Unit.DomainAccess)) + "</span></li>";
            listDomain.nextRecord();
        }
         
        }
                    //排序是 订单列表
             listDomain.LoadAllOrderDomainRegDate(10);
        // The same listDomain object is used for the second query, after the first loop has
        // finished with it.
        if (!listDomain.isEmpty())
        {

            for (int i = 0; i <= listDomain.count() - 1; i++)
            {
                DataList = DataList + "<li><em>" + i + "</em><a href=\"/FreeDomain_" + System.Web.HttpUtility.HtmlAttributeEncode(Convert.ToString(listDomain.Unit.DomainName)) + ".html\" title=\"" + System.Web.HttpUtility.HtmlAttributeEncode(listDomain.Unit.DomainTitle + "-" + listDomain.Unit.DomainName + ".domains.example") + "\" target=_blank>" + System.Web.HttpUtility.HtmlEncode(Convert.ToString(theCFunction.StringLength(listDomain.Unit.DomainTitle, 20))) + "</a></li>";
                listDomain.nextRecord();
            }

        }

            // Closes the domain object before its DBAgent, after both lists are built.
            listDomain.close();
            theDBAgent.close();


        }
    }

}
namespace _garvitia.CMSWeb.Count
{
    public class download : System.Web.UI.Page
    {
        protected PublicNotes PublicNotes1;

        protected SEOConfig theSEOConfig = new SEOConfig();

        protected void Page_Load(object sender, EventArgs e)
        {
            // Title is the SEO value for the key Count_DownLoad with the site name appended,
            // through getSEOValue with true.
            Page.Title = theSEOConfig.getSEOValue("Count_DownLoad", true);
        }

        protected void Page_PreInit(object sender, EventArgs e)
        {
            // Accessing Page.Master in PreInit creates the master instance, and setting its
            // MasterPageFile here chooses the outer master from Master.config before the masters
            // are applied.
            Page.Master.MasterPageFile = new MasterConfig().getDefaultMaster();
        }
    }
}
namespace _garvitia.CMSResource.SourceCode.Config
{

    public class InternetMonitorConfig
    {
        /// <summary>
        /// Static, so one NormalConfig is shared by every InternetMonitorConfig instance for the
        /// life of the application.
        /// </summary>
        static draribex.Public.Config.NormalConfig theNormalConfig;

        public InternetMonitorConfig()
        {
            // Only the first construction creates the reader and sets confile to
            // InternetMonitor.config under the server path; later constructions reuse it
            // unchanged.
            if (theNormalConfig == null)
            {
                theNormalConfig = new draribex.Public.Config.NormalConfig();

                theNormalConfig.confile = draribex.Public.Config.ServerMapPath.getServerPath() + "CMSResource\\Config\\InternetMonitor.config";
            }
        }

        /// <summary>
        /// Each getter returns the raw string stored under one key; callers must parse numbers or
        /// times themselves.
        /// </summary>
        public string getDefaultGroupTypeKey()
        {
            return theNormalConfig.getValue("defaultgrouptypekey");
        }
        public string getDefaultMonitorCycleMin()
        {
            return theNormalConfig.getValue("defaultmonitorcyclemin");
        }
        public string getDefaultMonitorCycleMax()
        {
            return theNormalConfig.getValue("defaultmonitorcyclemax");
        }
        public string getDefaultMonitorValueRecordCycleMin()
        {
            return theNormalConfig.getValue("defaultmonitorvaluerecordvyclemin");
        }

        public string getDefaultTimesMin()
        {
            return theNormalConfig.getValue("defaulttimesmin");
        }
        public string getDefaultTimesMax()
        {
            return theNormalConfig.getValue("defaulttimesmax");
        }

        public string getDefaultContinuerrrorcountMin()
        {
            return theNormalConfig.getValue("defaultcontinuerrrorcountmin");
        }
        public string getDefaultContinuerrrorcountMax()
        {
            return theNormalConfig.getValue("defaultcontinuerrrorcountmax");
        }

        public string getDefaultActiveTime()
        {
            return theNormalConfig.getValue("defaultactivetime");
        }
        public string getDefaultErrorPauseTime()
        {
            return theNormalConfig.getValue("defaulterrorpausetime");
        }

        public string getDefaultServerLine()
        {
            return theNormalConfig.getValue("defaultserverline");
        }
    }
}
namespace _garvitia.CMSResource.SourceCode.Config
{

    /// <summary>
    /// Reads the default master page file name from Master.config; the pages in this document call
    /// getDefaultMaster during Page_PreInit.
    /// </summary>
    public class MasterConfig
    {
        /// <summary>
        /// Shared by all instances, so Master.config is bound once for the whole application.
        /// </summary>
        static draribex.Public.Config.NormalConfig theNormalConfig;

        public MasterConfig()
        {
            if (theNormalConfig == null)
            {
                theNormalConfig = new draribex.Public.Config.NormalConfig();

                theNormalConfig.confile = draribex.Public.Config.ServerMapPath.getServerPath() + "CMSResource\\Config\\Master.config";
            }
        }
        /// <summary>
        /// Returns the value under the key defaltmaster as stored, used directly as a
        /// MasterPageFile path.
        /// </summary>
        public string getDefaultMaster()
        {
            return theNormalConfig.getValue("defaltmaster");
        }


    }
}
namespace _garvitia.CMSMaster.FreeDomain
{
    /// <summary>
    /// Admin page that loads one user's free domain by name and hands it, with the DB agent and
    /// user ID, to the EditDomain control in modify mode.
    /// </summary>
    public class ModifyFreeDomain : System.Web.UI.Page
    {
        protected _garvitia.CMSWeb.FreeDomain.EditDomain theEditDomain;

        private draribex.Public.ClientDB.DBAgent theDBAgent = new draribex.Public.ClientDB.DBAgent();
        private draribex.FreeDomains.FreeDomain theModifyFreeDomain = new draribex.FreeDomains.FreeDomain();

        protected void Page_Load(object sender, System.EventArgs e)
        {
            // The permission check runs first, before any request value is read or any data is
            // loaded.
            _garvitia.CMSMaster.FreeDomain.Permission.CMSMasterFreeDomainCheck.Check(this);
            theDBAgent = WebConection.getDBAgent();
            theModifyFreeDomain.DBAgent = theDBAgent;
            theEditDomain.theDBAgent = theDBAgent;
            // Convert.ToInt32 gives 0 when UserID is missing and throws FormatException when it is
            // not numeric.
            theEditDomain.UserID = Convert.ToInt32(Request["UserID"]);
            theEditDomain.ModifyType = "m";
            // Loads the record matching both DomainName and the user ID, so a domain name under
            // another user is not loaded.
            theModifyFreeDomain.loadDomainNameUserID(Request["DomainName"], theEditDomain.UserID);
            theEditDomain.ModifyFreeDomain = theModifyFreeDomain;
            theDBAgent.close();
        }

        protected void Page_PreInit(object sender, System.EventArgs e)
        {
            // Sets the MasterPageFile of the page's master's master, so this page sits two master
            // levels deep.
            Page.Master.Master.MasterPageFile = new MasterConfig().getDefaultMaster();
        }
    }
}
namespace _garvitia.CMSMaster
{
    public class Default :  System.Web.UI.Page
    {
        protected void Page_Load(object sender, System.EventArgs e)
        {

            // The page has no content logic of its own; it only enforces the master check.
            _garvitia.CMSMaster.Permission.CMSMasterCheck.Check(this);

        }


        protected void Page_PreInit(object sender, System.EventArgs e)
        {
            Page.Master.Master.MasterPageFile = new MasterConfig().getDefaultMaster();
        }
    }
}
namespace _garvitia.CMSAdmin.User
{
    public class Register : System.Web.UI.Page
    {
        /// <summary>
        /// Created only in Page_Load when registration is open; the click handlers use it, relying
        /// on Page_Load running earlier in the same request.
        /// </summary>
        private draribex.UserActor.DBWebUserLogin theDBWebUserLogin;
        private draribex.Public.ClientDB.DBAgent theDBAgent = new draribex.Public.ClientDB.DBAgent();
        private EmailControl theEmailControl;
        protected SEOConfig theSEOConfig = new SEOConfig();

        protected System.Web.UI.ScriptManager ScriptManager1;
        protected System.Web.UI.WebControls.TextBox TBUserName;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidatorUserName;
        protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidatorUserName;
        protected System.Web.UI.UpdatePanel UpdatePanel1;
        protected System.Web.UI.WebControls.Button ButtonCheckUser;
        protected System.Web.UI.WebControls.Label LabCheckUser;
        protected System.Web.UI.WebControls.TextBox TBUserPassword;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidatorUserPassword;
        protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidatorUserPassword;
        protected System.Web.UI.WebControls.TextBox TBUserPassword1;
        protected System.Web.UI.WebControls.CompareValidator CompareValidatorUserPassword;
        protected System.Web.UI.WebControls.TextBox TBUserEmail;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidatorUserEmail;
        protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidatorUserEmail;
        protected _garvitia.CMSResource.owncontrol.ValidateCode theValidateCode;
        protected System.Web.UI.WebControls.Label LabError;
        protected System.Web.UI.WebControls.Button ButtonReg;


       
        //显示
        protected void Page_Load(object sender, System.EventArgs e)
        {            
          // Registration is open only when the setting equals the exact string true; any other
          // value redirects to a closed message.
          if (new draribex.UserActor.ActorConfig().getIsShowUserReg() == "true")
          {
              theDBWebUserLogin = new draribex.UserActor.DBWebUserLogin(this);

              // A visitor already logged in is sent to a message page; passing true to Redirect
              // ends the response, so nothing after it in Page_Load runs.
              if (theDBWebUserLogin.IsLogined())
              {
                  Response.Redirect("/CMSAdmin/message.aspx?m=对不起，请先注销当前登录用户，再登录！&t=b", true);
              }
              else
              {
                  // Gets the agent here and closes it again; the click handlers later call active
                  // on this same agent before using it.
                  theDBAgent = WebConection.getDBAgent();
                                 
                 
                    theDBAgent.close();
              }
          }
          else
          {
              Response.Redirect("/CMSAdmin/message.aspx?m=对不起，已经关闭用户注册&t=b", true);
          }
          // Set only when no redirect has ended the response; the title is a fixed label joined to
          // the site name.
          Page.Title = "用户会员注册-" + theSEOConfig.getWebSite();
        }
        protected void Page_PreInit(object sender, EventArgs e)
        {
            // Page.MasterPageFile may only be set during PreInit; setting it later throws
            // InvalidOperationException.
            Page.MasterPageFile = new MasterConfig().getDefaultMaster();
        }

        #region "用户注册"
        //检索是否有这个用户
        protected void ButtonCheckUser_Click(object sender, System.EventArgs e)
        {
            // Reopens the agent that Page_Load closed and hands it to the login object before the
            // name lookup.
            theDBAgent.active();
            theDBWebUserLogin.DBAgent = theDBAgent;

            // When the name exists the label shows it HtmlEncoded; when it is free the label is
            // hidden, clearing any message from an earlier check.
            if (theDBWebUserLogin.CheckHaveUserName(TBUserName.Text))
            {
                LabCheckUser.Visible = true;
                LabCheckUser.Text = "对不起，您要注册的用户名" + System.Web.HttpUtility.HtmlEncode(TBUserName.Text) + " 已经被注册，请重新输入其它的用户名。";
            }
            else
            {
                LabCheckUser.Visible = false;
            }

            theDBAgent.close();
        }

        //注册用户
        protected void ButtonReg_Click(object sender, System.EventArgs e)
        {

            theDBAgent.active();
            theDBWebUserLogin.DBAgent = theDBAgent;

            // The name is checked again on submit because the check button is a separate postback
            // that need not have been clicked.
            if (theDBWebUserLogin.CheckHaveUserName(TBUserName.Text))
            {
                LabError.Visible = true;
                LabError.Text = "对不起，您要注册的用户名" + System.Web.HttpUtility.HtmlEncode(TBUserName.Text) + " 已经被注册，请重新输入其它的用户名。";
            }
            else
            {
                // The return code chooses the message: 0 logs the new user in straight away, 1
                // means admin approval is needed, 3 means an activation email was sent; any other
                // value leaves strInfo empty.
                int theRe = theDBWebUserLogin.NewUser(TBUserName.Text, TBUserPassword.Text, TBUserEmail.Text);
                string strInfo = "";

                if (theRe == 0)
                {
                    //直接可以使用
                    theDBWebUserLogin.Login(TBUserName.Text, TBUserPassword.Text);

                    strInfo = "注册成功, 您已经用注册用户登录！";
                }
                else if (theRe == 1)
                {
                    strInfo = "注册成功，需要管理员审核后才能正式使用。";
                }
                else if (theRe == 3)
                {
                    strInfo = "注册成功，激活邮件已经发到你邮箱，请收邮件后按提示操作激活用户。";

                }




                //邮件通知

                theEmailControl = new EmailControl(theDBAgent, theDBWebUserLogin.getCurrentUser());
                // The registration email is sent for every return code, using the current user
                // returned by getCurrentUser.
                theEmailControl.SendUserReg();

                // Passing false lets execution continue, so the agent is still closed below before
                // the redirect completes.
                Response.Redirect("RegisterSuccess.aspx?m=" + strInfo, false);
            }

            theDBAgent.close();
        }
        #endregion
    }
}
namespace _garvitia.CMSAdmin
{
    /// <summary>
    /// User control that lists the counted sites the logged-in user has power over as table rows in
    /// LabHtml, with links chosen by CountConfig settings.
    /// </summary>
    public class ShowSite : System.Web.UI.UserControl
    {
        protected System.Web.UI.WebControls.Label LabHtml;
        protected System.Web.UI.WebControls.HyperLink HyperLinkAdd;

        private draribex.Count.Config.CountConfig theCountConfig = new draribex.Count.Config.CountConfig();
        /// <summary>
        /// True when IsManuCount holds; switches the refresh column between the two refresh links
        /// and one detail link.
        /// </summary>
        protected bool isShowManu = false;
        protected void Page_Load(object sender, System.EventArgs e)
        {
            // The table is built only on the first request; on a postback LabHtml keeps whatever
            // state it held.
            if (!IsPostBack)
            {

                if (theCountConfig.IsManuCount())
                {
                    isShowManu = true;
                }


                // The value 1 shows the add link here and the delete link in each row below; any
                // other value hides both.
                if (theCountConfig.getIsAdd() == "1")
                {
                    HyperLinkAdd.Visible = true;
                }
                else
                {
                    HyperLinkAdd.Visible = false;
                }

           draribex.Public.ClientDB.DBAgent theDBAgent = new draribex.Public.ClientDB.DBAgent();
                    // Replaces the agent created on the line above with the shared connection
                    // agent.
                    theDBAgent = _garvitia.CMSResource.SourceCode.WebConection.getDBAgent();
                draribex.UserActor.DBWebUserLogin theDBWebUserLogin = new draribex.UserActor.DBWebUserLogin(Page);


                //loadData

                draribex.Count.Module.CountSite SearchResult = new draribex.Count.Module.CountSite();
                        SearchResult.DBAgent = theDBAgent;
                // Only sites that loadAllHavePower returns for the logged-in user ID are listed.
                SearchResult.loadAllHavePower(theDBWebUserLogin.getLoginUserID());
                string strhtml = "";

                if (!SearchResult.isEmpty())
                {
                    // The loop reads Unit as the current site and calls nextRecord once per pass
                    // to move to the next one.
                    for (int i = 0; i <= SearchResult.count() - 1; i++)
                    {

                            strhtml += "<tr>";
                            strhtml += "<td height=25>";
                            strhtml += System.Web.HttpUtility.HtmlEncode(Convert.ToString(SearchResult.Unit.siteName));
                            strhtml += "</td>";
                            strhtml += "<td height=25>";
                            // Formats the start date with the short date pattern of the current
                            // culture.
                            strhtml += SearchResult.Unit.startData.ToString("d");
                            strhtml += "</td>";
                            strhtml += "<td height=25>";
                            strhtml += "<a href='/CMSAdmin/Count/Script.aspx?wid=" + SearchResult.Unit.wid + "'>统计代码</a>";
                            strhtml += "</td>";
                            strhtml += "<td height=25>";

                            if (isShowManu)
                            {
                                strhtml += "<a href='/CMSAdmin/Count/defaultSubmit.aspx?wid=" + SearchResult.Unit.wid + "'>自动刷新更新数据</a>&nbsp;&nbsp;";
                                strhtml += "<a href='/CMSAdmin/Count/defaultSubmit.aspx?wid=" + SearchResult.Unit.wid + "&ajax=false'>手工刷新更新数据</a>";
                            }
                            else
                            {
                                strhtml += "<a href='/CMSAdmin/Count/defaultSubmit.aspx?wid=" + SearchResult.Unit.wid + "'>查看详细访问数据</a>";
                            }

                            strhtml += "</td>";
                            strhtml += "<td height=25>";
                            if (theCountConfig.getIsAdd() == "1")
                            {
                                // The onclick returns the result of DelConfirm, so a false answer
                                // cancels navigation to the delete URL.
                                strhtml += "<a href='PublicDeal.aspx?DealType=Del&wid=" + SearchResult.Unit.wid + "' onclick='return DelConfirm()'>删除</a>";
                            }
                            strhtml += "</td>";
                            strhtml += "</tr>";
                

                        SearchResult.nextRecord();
                    }
                }
              

                // The rows go into LabHtml as raw markup; the site name was HtmlEncoded above.
                LabHtml.Text = strhtml;
                SearchResult.close();
                theDBAgent.close();
            }
        }

    }
}
namespace _garvitia.CMSAdmin.InternetMonitor
{
    /// <summary>
    /// Admin page that checks access to one monitored object, loads it by the MonitorObjectKey in
    /// the request and passes it to a sample control and a chart control.
    /// </summary>
    public class MonitorObjectChar : System.Web.UI.Page
    {
        protected _garvitia.CMSAdmin.InternetMonitor.ownControl.MonitorObjectSample theMonitorObjectSample;
        protected _garvitia.CMSAdmin.InternetMonitor.ownControl.MonitorObjectStatChar theMonitorObjectStatChar;

        private draribex.Public.ClientDB.DBAgent theDBAgent = new draribex.Public.ClientDB.DBAgent();

        protected void Page_Load(object sender, EventArgs e)
        {
            // The general monitor check runs before the agent is opened, and the ownership check
            // runs before the object is loaded.
            _garvitia.CMSAdmin.InternetMonitor.Permission.AdminCheckInternetMonitor.Check(this);
            theDBAgent = _garvitia.CMSResource.SourceCode.WebConection.getDBAgent();
            // Request of MonitorObjectKey then ToString throws NullReferenceException when the key
            // is absent, and Convert.ToInt32 throws when it is not numeric.
            _garvitia.CMSAdmin.InternetMonitor.Permission.AdminCheckInternetMonitor.CheckMonitorObjectIsUser(this, theDBAgent, Convert.ToInt32(Request["MonitorObjectKey"].ToString()));
            draribex.InternetMonitor.MonitorGroupObject.MonitorObject theMonitorObject = new draribex.InternetMonitor.MonitorGroupObject.MonitorObject();
            theMonitorObject.DBAgent = theDBAgent;
            theMonitorObject.loadMonitorObjectKey(Convert.ToInt32(Request["MonitorObjectKey"].ToString()));

            theMonitorObjectSample.MonitorObject = theMonitorObject;


            //画图
            theMonitorObjectStatChar.DBAgent = theDBAgent;
            theMonitorObjectStatChar.MonitorObject = theMonitorObject;
            theMonitorObjectStatChar.UserID = _garvitia.CMSAdmin.Permission.AdminCheck.getLoginUserID(this);


            // CharType is set only when the request carries it; otherwise the chart control keeps
            // its own value.
            if (Request["CharType"] != null)
            {
                theMonitorObjectStatChar.CharType = Request["CharType"];
            }

            theDBAgent.close();
        }


        protected void Page_PreInit(object sender, EventArgs e)
        {
            Page.Master.Master.MasterPageFile = new MasterConfig().getDefaultMaster();
        }
    }
}
namespace _garvitia.CMSAdmin.counts
{

    /// <summary>
    /// Report page showing referrer detail for one day as an HTML table and a 3D pie chart, both
    /// built from the same XML.
    /// </summary>
    public class UrlComeDetail : System.Web.UI.Page
    {
        protected _garvitia.owncontrol.SelectDate theSelectDate;
        protected System.Web.UI.WebControls.Label LabChart;
        protected System.Web.UI.WebControls.Label LabHtml;
      


        protected void Page_Load(object sender, EventArgs e)
        {
            _garvitia.CMSAdmin.counts.Permission.AdminCheckCount.Check(this);
            // The handler is attached on every request because event subscriptions do not survive
            // between requests; postback events fire after Page_Load, so it is attached before
            // SelectDate raises it.
            theSelectDate.StatDateEvent += new _garvitia.owncontrol.StatDatedelegate(controldeal);
            // The first request shows today; later requests are redrawn only when SelectDate
            // raises its event.
            if (!IsPostBack)
            {
                deal(DateTime.Now);
            }
        }



        private void controldeal(object sender, EventArgs e)
        {
            // selectDatetime is read while the event is being raised, the only time it holds the
            // chosen date.
            deal(theSelectDate.selectDatetime);

        }
        
      
        private void deal(DateTime nDealDate)
        {
            draribex.Public.ClientDB.DBAgent theDBAgent = new draribex.Public.ClientDB.DBAgent();
            theDBAgent = _garvitia.CMSResource.SourceCode.WebConection.getDBAgent();
            draribex.Count.Module.CountUrlComeDetail theCountUrlComeDetail = new draribex.Count.Module.CountUrlComeDetail();
            theCountUrlComeDetail.DBAgent = theDBAgent;
            // Loads the day's figures for the site ID that getWid returns for this page.
            theCountUrlComeDetail.loadDate(nDealDate, _garvitia.CMSAdmin.counts.Permission.AdminCheckCount.getWid(this));
            
            string theReXml = theCountUrlComeDetail.getDateXML();          

            System.Data.DataSet ds = new System.Data.DataSet();
            // Parses the XML into a DataSet; the table code below expects Tables[0] to have the
            // columns field, PV, PVper, UV, UVper, IP, IPper and averagePage.
            ds.ReadXml(System.Xml.XmlReader.Create(new System.IO.StringReader(theReXml)));

            DataTable dt = ds.Tables[0];
            string theHtml = "";
            if (dt.Rows.Count >= 1)
            {
                for (int i = 0; i <= dt.Rows.Count - 1; i++)
                {
                    theHtml += "<tr >";
                    theHtml += "<td>";
                    // The direct input and total rows carry fixed labels, not URLs, and are
                    // written as they are.
                    if (dt.Rows[i]["field"].ToString() == "直接输入" || dt.Rows[i]["field"].ToString() == "合计")
                    {
                        theHtml += dt.Rows[i]["field"].ToString();
                    }
                    else
                    {
                        string strurl = dt.Rows[i]["field"].ToString();
                        // Only values starting with http or https, in any letter case, become
                        // links; for example a value starting with HTTPS in upper case still
                        // becomes a link, while one with any other scheme is shown as encoded
                        // text.
                        if (strurl.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || strurl.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
                        {
                            theHtml += "<a  target='_blank' href='" + System.Web.HttpUtility.HtmlAttributeEncode(strurl) + "'>" + System.Web.HttpUtility.HtmlEncode(strurl) + "</a>";
                        }
                        else
                        {
                            theHtml += System.Web.HttpUtility.HtmlEncode(strurl);
                        }
                    }
                    theHtml += "</td>";
                    theHtml += "<td>";
                    // The count and percent columns are written as the DataTable returns them.
                    theHtml += dt.Rows[i]["PV"].ToString();
                    theHtml += "</td>";
                    theHtml += "<td>";
                    theHtml += dt.Rows[i]["PVper"].ToString();
                    theHtml += "</td>";
                    theHtml += "<td>";
                    theHtml += dt.Rows[i]["UV"].ToString();
                    theHtml += "</td>";
                    theHtml += "  <td>";
                    theHtml += dt.Rows[i]["UVper"].ToString();
                    theHtml += " </td>";
                    theHtml += " <td>";
                    theHtml += dt.Rows[i]["IP"].ToString();
                    theHtml += " </td>";
                    theHtml += "<td>";
                    theHtml += dt.Rows[i]["IPper"].ToString();
                    theHtml += "</td>";
                    theHtml += "<td>";
                    theHtml += dt.Rows[i]["averagePage"].ToString();
                    theHtml += "</td>";
                    theHtml += "</tr>";
                }


            }

            draribex.Count.Chart.UrlComeDetailChart theUrlComeDetailChart = new draribex.Count.Chart.UrlComeDetailChart();
            // The same XML feeds the chart, so the chart and the table always show the same day;
            // the chart is 700 by 400 with the id myFirst.
            LabChart.Text = InfoSoftGlobal.FusionCharts.RenderChartHTML("/CMSResource/FusionCharts/Pie3D.swf", "", theUrlComeDetailChart.CreatSEChart(theReXml), "myFirst", "700", "400", false);
        

            LabHtml.Text = theHtml;
            // Closes the detail module before the agent, after both labels are filled.
            theCountUrlComeDetail.close();
            theDBAgent.close();
        }


        protected void Page_PreInit(object sender, System.EventArgs e)
        {
            Page.Master.Master.MasterPageFile = new MasterConfig().getDefaultMaster();
        }

       

    }
}
namespace _garvitia.CMSAdmin.counts
{

    /// <summary>
    /// Same flow as the referrer detail page but for the referrer summary, using CountUrlCome for
    /// data and UrlComeChart for the pie chart.
    /// </summary>
    public class UrlCome : System.Web.UI.Page
    {
        protected _garvitia.owncontrol.SelectDate theSelectDate;
        protected System.Web.UI.WebControls.Label LabChart;
        protected System.Web.UI.WebControls.Label LabHtml;
       


        protected void Page_Load(object sender, EventArgs e)
        {
            _garvitia.CMSAdmin.counts.Permission.AdminCheckCount.Check(this);
            // Attached again on each request so that a date chosen on a postback reaches deal.
            theSelectDate.StatDateEvent += new _garvitia.owncontrol.StatDatedelegate(controldeal);
            if (!IsPostBack)
            {
                deal(DateTime.Now);
            }
        }



        private void controldeal(object sender, EventArgs e)
        {
            deal(theSelectDate.selectDatetime);

        }


        private void deal(DateTime nDealDate)
        {
            draribex.Public.ClientDB.DBAgent theDBAgent = new draribex.Public.ClientDB.DBAgent();
            theDBAgent = _garvitia.CMSResource.SourceCode.WebConection.getDBAgent();
            draribex.Count.Module.CountUrlCome theCountUrlCome = new draribex.Count.Module.CountUrlCome();
            theCountUrlCome.DBAgent = theDBAgent;
            // Loads one day's referrer summary for the site ID from getWid.
            theCountUrlCome.loadDate(nDealDate, _garvitia.CMSAdmin.counts.Permission.AdminCheckCount.getWid(this));

            string theReXml = theCountUrlCome.getDateXML();


            System.Data.DataSet ds = new System.Data.DataSet();
            ds.ReadXml(System.Xml.XmlReader.Create(new System.IO.StringReader(theReXml)));

            // Tables[0] must hold the columns read below; an empty table leaves theHtml empty and
            // clears LabHtml.
            DataTable dt = ds.Tables[0];
            string theHtml = "";
            if (dt.Rows.Count >= 1)
            {
                for (int i = 0; i <= dt.Rows.Count - 1; i++)
                {
                    theHtml += "<tr >";
                    theHtml += "<td>";
                    if (dt.Rows[i]["field"].ToString() == "直接输入" || dt.Rows[i]["field"].ToString() == "合计")
                    {
                        theHtml += dt.Rows[i]["field"].ToString();
                    }
                    else
                    {
                        string strurl = dt.Rows[i]["field"].ToString();
                        // Matching is ordinal and ignores case; anything else is HtmlEncoded as
                        // plain text.
                        if (strurl.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || strurl.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
                        {
                            theHtml += "<a  target='_blank' href='" + System.Web.HttpUtility.HtmlAttributeEncode(strurl) + "'>" + System.Web.HttpUtility.HtmlEncode(strurl) + "</a>";
                        }
                        else
                        {
                            theHtml += System.Web.HttpUtility.HtmlEncode(strurl);
                        }
                    }
                    theHtml += "</td>";
                    theHtml += "<td>";
                    theHtml += dt.Rows[i]["PV"].ToString();
                    theHtml += "</td>";
                    theHtml += "<td>";
                    theHtml += dt.Rows[i]["PVper"].ToString();
                    theHtml += "</td>";
                    theHtml += "<td>";
                    theHtml += dt.Rows[i]["UV"].ToString();
                    theHtml += "</td>";
                    theHtml += "  <td>";
                    theHtml += dt.Rows[i]["UVper"].ToString();
                    theHtml += " </td>";
                    theHtml += " <td>";
                    theHtml += dt.Rows[i]["IP"].ToString();
                    theHtml += " </td>";
                    theHtml += "<td>";
                    theHtml += dt.Rows[i]["IPper"].ToString();
                    theHtml += "</td>";
                    theHtml += "<td>";
                    theHtml += dt.Rows[i]["averagePage"].ToString();
                    theHtml += "</td>";
                    theHtml += "</tr>";
                }


            }

            draribex.Count.Chart.UrlComeChart theUrlComeChart = new draribex.Count.Chart.UrlComeChart();
            // Builds the chart from the same XML string as the table.
            LabChart.Text = InfoSoftGlobal.FusionCharts.RenderChartHTML("/CMSResource/FusionCharts/Pie3D.swf", "", theUrlComeChart.CreatSEChart(theReXml), "myFirst", "700", "400", false);



            LabHtml.Text = theHtml;
            theCountUrlCome.close();
            theDBAgent.close();
        }


        protected void Page_PreInit(object sender, System.EventArgs e)
        {
            Page.Master.Master.MasterPageFile = new MasterConfig().getDefaultMaster();
        }

    }
}
namespace _garvitia.CMSAdmin
{

    public class CMSAdminDefault : System.Web.UI.MasterPage
    {
        protected System.Web.UI.WebControls.ContentPlaceHolder ContentPlaceHolderCMSAdmin;

        protected void Page_Load(object sender, EventArgs e)
        {
         
        }
    }
}
namespace _garvitia.owncontrol
{
    /// <summary>
    /// User control for picking a report day from today, yesterday, the day before or a calendar;
    /// each pick stores the date in selectDatetime and raises StatDateEvent.
    /// </summary>
    public class SelectDate : System.Web.UI.UserControl
    {
        protected System.Web.UI.WebControls.RadioButton RadioButtonToday;
        protected System.Web.UI.WebControls.RadioButton RadioButtonYesterday;
        protected System.Web.UI.WebControls.RadioButton RadioButtonbeforeyesterday;
        protected System.Web.UI.WebControls.Button ButtonDay;
        protected System.Web.UI.WebControls.Label LabDate;
        protected System.Web.UI.WebControls.Calendar CalendarDay;
      
        /// <summary>
        /// A plain field, so it is reset on every request and holds a chosen date only while
        /// StatDateEvent is being raised.
        /// </summary>
        public DateTime selectDatetime;
        /// <summary>
        /// Subscribers read selectDatetime from their handler to get the chosen date.
        /// </summary>
        public event StatDatedelegate StatDateEvent;

        /// <summary>
        /// Shows today's date on the first request only; later requests keep the text from view
        /// state.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                LabDate.Text=DateTime.Now.ToString("d");
            }
        }

        /// <summary>
        /// Each radio handler sets selectDatetime before calling dealStat, since dealStat raises
        /// the event that reads it.
        /// </summary>
        protected void RadioButton1_CheckedChanged(object sender, EventArgs e)
        {
            
            selectDatetime = DateTime.Now;
            ButtonDay.Text = "选择日期";
            dealStat(sender, e);
        }

        /// <summary>
        /// Hides the calendar, shows the chosen date, then raises the event; the sender passed on
        /// is the radio button or calendar, not this control.
        /// </summary>
        protected void dealStat(object sender, EventArgs e)
        {
            CalendarDay.Visible = false;
            LabDate.Text = selectDatetime.ToString("d");
            // Raising the event with no subscriber would throw NullReferenceException, so it is
            // raised only when one is attached.
            if (StatDateEvent != null)
            {
                StatDateEvent(sender, e);
            }
        }

        protected void RadioButtonYesterday_CheckedChanged(object sender, EventArgs e)
        {
            // AddDays(-1) keeps the current time of day; for example at 15:00 the value is
            // yesterday at 15:00.
            selectDatetime = DateTime.Now.AddDays(-1);
            ButtonDay.Text = "选择日期";
            dealStat(sender, e);
        }


        protected void RadioButtonbeforeyesterday_CheckedChanged(object sender, EventArgs e)
        {
            selectDatetime = DateTime.Now.AddDays(-2);
            ButtonDay.Text = "选择日期";
            dealStat(sender, e);
        }

        /// <summary>
        /// Only shows the calendar; the date is taken later in CalendarDay_SelectionChanged.
        /// </summary>
        protected void Button1_Click(object sender, EventArgs e)
        {

            CalendarDay.Visible = true;
        
        }

        protected void CalendarDay_SelectionChanged(object sender, EventArgs e)
        {
            // Clears all three radio buttons so none stays checked while a calendar date is in
            // use.
            RadioButtonToday.Checked = false;
            RadioButtonYesterday.Checked = false;
            RadioButtonbeforeyesterday.Checked = false;
             // The chosen date also becomes the button text, and each radio handler resets that
             // text to its label.
             selectDatetime = CalendarDay.SelectedDate;
            ButtonDay.Text = selectDatetime.ToString("d");
            dealStat(sender, e); 
         
        }
    }


    /// <summary>
    /// Handler signature for StatDateEvent, matching the sender and EventArgs of EventHandler.
    /// </summary>
    public delegate void StatDatedelegate(object sender, EventArgs e);
}
namespace _garvitia.CMSResource.SourceCode.Config
{

    /// <summary>
    /// Reads page titles and the site name from SEO.config through one static reader shared by all
    /// instances.
    /// </summary>
    public class SEOConfig
    {
        static draribex.Public.Config.NormalConfig theNormalConfig;

        public SEOConfig()
        {
            if (theNormalConfig == null)
            {
                theNormalConfig = new draribex.Public.Config.NormalConfig();

                theNormalConfig.confile = draribex.Public.Config.ServerMapPath.getServerPath() + "CMSResource\\Config\\SEO.config";
            }
        }
        /// <summary>
        /// With nIsHaveWebsite true the site name is appended after a hyphen; for example a value
        /// Downloads and a site name Example give Downloads-Example.
        /// </summary>
        public string getSEOValue(string nName, bool nIsHaveWebsite)
        {
            if (nIsHaveWebsite)
            {
                return theNormalConfig.getValue(nName) + "-" + getWebSite();
            }
            else
            {
                return theNormalConfig.getValue(nName);
            }
        }
        /// <summary>
        /// Returns the value under the key website, the suffix that getSEOValue appends.
        /// </summary>
        public string getWebSite()
        {
            return theNormalConfig.getValue("website");
        }
    }
}
namespace _garvitia.CMSMaster.Permission
{
    /// <summary>
    /// Switches the login between master admin and a chosen user, then redirects to the matching
    /// area.
    /// </summary>
    public class MasterChange : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        protected void Page_Load(object sender, System.EventArgs e)
        {
            // The master check runs before any switch, so only a user who passes it can change
            // identity.
            CMSMasterCheck.Check(this);
            draribex.UserActor.DBWebUserLogin theDBWebUserLogin = new draribex.UserActor.DBWebUserLogin(this);
            // A missing or unknown type matches no case, so the page does nothing and renders.
            switch (Request["type"])
            {
                case "touser":

             
                       // Convert.ToInt32 gives 0 for a missing userID and throws for a non-numeric
                       // one; the one-argument Redirect ends the response, so break is not
                       // reached.
                       theDBWebUserLogin.SetMasterAdminChangeUser(Request["userName"], Convert.ToInt32(Request["userID"]));

                        Response.Redirect("/CMSAdmin");
                   
                    break;
                case "tomaster":

                    // Restores the master admin identity before sending the browser to the master
                    // area.
                    theDBWebUserLogin.ReturnUserToMasterAdmin();

                    Response.Redirect("/CMSMaster");
                    break;
            }

        }
    }

}
