/*
 * User control for applying for or editing a free domain, which is a prefix plus a forward URL.
 * The host sets ModifyType, UserID and, for editing, ModifyFreeDomain. With ModifyType "m",
 * loading refuses missing records and those with DomainStat 3. The first load lists FreeAuditsUrl
 * records, binds site types and, when editing, fills the form. Saving runs checks that stop at the
 * first failure, each showing an alert: validation code, prefix in LawlessKeyword, prefix taken,
 * forward URL in LawlessKeyword, forward URL taken. If all pass, the record is updated or inserted
 * and the browser goes to the result page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using draribex.Public.Web;
using draribex.FreeDomains;

namespace _garvitia.CMSWeb.FreeDomain
{
    public class EditDomain : System.Web.UI.UserControl
    {
        protected System.Web.UI.WebControls.TextBox TBDomainName;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidatorDomainName;
        protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidatorDomainName;
        protected System.Web.UI.WebControls.TextBox TBDomainTitle;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidatorDomainTitle;
        protected System.Web.UI.WebControls.TextBox TBDomainNotes;
        protected System.Web.UI.WebControls.TextBox TBDomainToUrl;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidatorDomainToUrl;
        protected System.Web.UI.WebControls.Label LabFreeAuditsUrl;
        protected System.Web.UI.WebControls.DropDownList DropDownListIsPublic;
        protected System.Web.UI.WebControls.DropDownList DropDownListSiteType;
        protected _garvitia.CMSResource.owncontrol.ValidateCode ValidateCode;
        protected System.Web.UI.WebControls.Button ButtonSave;

        /// <summary>
        /// Public so the host can supply an agent. Page_Load opens it with active() and closes it
        /// on every exit, including both redirects.
        /// </summary>
        public draribex.Public.ClientDB.DBAgent theDBAgent = new draribex.Public.ClientDB.DBAgent();
        protected void Page_Load(object sender, EventArgs e)
        {
            theDBAgent.active();
            if (ModifyType == "m")
            {
                if (ModifyFreeDomain.isEmpty())
                {
                    ModifyFreeDomain.close();
                    theDBAgent.close();
                    // Redirect with true ends the request, so the record and agent are closed
                    // first; the locked case below does the same.
                    Response.Redirect("/CMSAdmin/message.aspx?m=找不到免费域名&t=b", true);
                }

                // Only the state value 3 is refused here; records in other states may be edited.
                if (ModifyFreeDomain.Unit.DomainStat == 3)
                {
                    ModifyFreeDomain.close();
                    theDBAgent.close();
                    Response.Redirect("/CMSAdmin/message.aspx?m=域名被锁定，不能修改&t=b", true);
                }

            }
            // The audit list, site types and pre-filled values are built only on the first load;
            // on postback the controls keep them through view state.
            if (!IsPostBack)
            {
                theFreeAuditsUrl.DBAgent = theDBAgent;
                theFreeAuditsUrl.LoadAllOrderBy();
                

                if (!theFreeAuditsUrl.isEmpty())
                {
                    // Each pass appends one table row with two cells, the current record's notes
                    // and its resolved URL name, then advances with nextRecord; the loop runs
                    // count() times.
                    for (int i = 0; i <= theFreeAuditsUrl.count() - 1; i++)
                    {
                        LabFreeAuditsUrl.Text = LabFreeAuditsUrl.Text + "<tr>";
                        LabFreeAuditsUrl.Text = LabFreeAuditsUrl.Text + "<td>";
                        LabFreeAuditsUrl.Text = LabFreeAuditsUrl.Text + theFreeAuditsUrl.Unit.UrlNotes;
                        LabFreeAuditsUrl.Text = LabFreeAuditsUrl.Text + "</td>";
                        LabFreeAuditsUrl.Text = LabFreeAuditsUrl.Text + "<td>";
                        LabFreeAuditsUrl.Text = LabFreeAuditsUrl.Text + theFreeAuditsUrl.Unit.getRealFreeAuditsUrlName();
                        LabFreeAuditsUrl.Text = LabFreeAuditsUrl.Text + "</td>";
                        LabFreeAuditsUrl.Text = LabFreeAuditsUrl.Text + "</tr>";
                        theFreeAuditsUrl.nextRecord();
                    }
                    
                }
                theFreeAuditsUrl.close();





                 draribex.Public.Web.SiteType theSiteType = new draribex.Public.Web.SiteType();
                 theSiteType.DBAgent = theDBAgent;
                 theSiteType.loadAll();
                 DropDownListSiteType.DataSource = theSiteType.DataTable;
                 DropDownListSiteType.DataBind();

                if (ModifyType == "m")
                {
                    TBDomainName.Text = ModifyFreeDomain.Unit.DomainName;
                    TBDomainNotes.Text = ModifyFreeDomain.Unit.DomainNotes;
                    TBDomainToUrl.Text = ModifyFreeDomain.Unit.DomainToUrl;
                    TBDomainTitle.Text = ModifyFreeDomain.Unit.DomainTitle;
                    // The stored SiteTypeKey and IsPublic values must match item values in the
                    // lists; FindByValue returns null otherwise, and setting Selected then throws.
                    DropDownListSiteType.Items.FindByValue(ModifyFreeDomain.Unit.SiteTypeKey.ToString()).Selected = true;
                    DropDownListIsPublic.Items.FindByValue(ModifyFreeDomain.Unit.IsPublic.ToString()).Selected = true;
                }
            }
            theDBAgent.close();
        }

        protected void ButtonSave_Click(object sender, EventArgs e)
        { 
            theDBAgent.active();
            // nflag carries each result into the next check: once one fails, later lookups are
            // skipped and nothing is written, but any alert already written stays in the response.
            bool nflag = true;
            if (this.Page.IsValid)
            {
                // A wrong code writes the alert and clears nflag, but the method continues and
                // only skips the blocks guarded by nflag.
                if (!ValidateCode.CheckCode())
                {
                    Response.Write("<script   language='javascript'>window.alert('验证码输入错误，请重新输入！');</script>");
                    nflag = false;
                }

                draribex.FreeDomains.FreeDomain theFreeDomain = new draribex.FreeDomains.FreeDomain();
                theFreeDomain.DBAgent = theDBAgent;


                LawlessKeyword theLawlessKeyword = new LawlessKeyword();
                theLawlessKeyword.DBAgent = theDBAgent;

                if (nflag)
                {
                    //判断域名是否在黑名单
                    theLawlessKeyword.loadLawlessKeyWordName(TBDomainName.Text);
                    // Any record returned for the entered prefix blocks it.
                    if (!theLawlessKeyword.isEmpty())
                    {
                        Response.Write("<script   language='javascript'>window.alert('您申请的域名前缀 ‘" + HttpUtility.JavaScriptStringEncode(TBDomainName.Text) + "’ 已经被占用，请重新输入其它域名前缀！');</script>");
                        nflag = false;
                    }

                    theLawlessKeyword.close();
                }

                if (nflag)
                {
                    //判断域名是否已经被申请
                    theFreeDomain.loadDomainName(TBDomainName.Text);
                    if (!theFreeDomain.isEmpty())
                    {
                        // When editing, a match with the same FreeDomainKey is the record being
                        // edited, so keeping its own prefix is allowed; for a new application any
                        // match blocks it.
                        if (ModifyType == "m")
                        {
                            if (theFreeDomain.Unit.FreeDomainKey != ModifyFreeDomain.Unit.FreeDomainKey)
                            {
                                Response.Write("<script   language='javascript'>window.alert('您申请的域名前缀 ‘" + HttpUtility.JavaScriptStringEncode(TBDomainName.Text) + "’ 已经被申请了，请重新输入其它域名前缀！');</script>");
                                nflag = false;
                            }
                        }
                        else
                        {
                            Response.Write("<script   language='javascript'>window.alert('您申请的域名前缀 ‘" + HttpUtility.JavaScriptStringEncode(TBDomainName.Text) + "’ 已经被申请了，请重新输入其它域名前缀！');</script>");
                            nflag = false;
                        }
                    }

                    theFreeDomain.close();
                }

                if (nflag)
                {
                    //判断转发地址是否在黑名单
                    theLawlessKeyword.loadLawlessKeyWordName(TBDomainToUrl.Text);
                    if (!theLawlessKeyword.isEmpty())
                    {
                        Response.Write("<script   language='javascript'>window.alert('您填写的转发地址 ‘" + HttpUtility.JavaScriptStringEncode(TBDomainToUrl.Text) + "’ 不能使用，请填写您的个人主页或者IP地址！');</script>");
                        nflag = false;
                    }

                    theLawlessKeyword.close();
                }

                if (nflag)
                {
                    //判断转发地址是否已经被申请
                    theFreeDomain.loadDomainToUrl(TBDomainToUrl.Text);
                    if (!theFreeDomain.isEmpty())
                    {
                        // Same rule as for the prefix: only another record's use of the forward
                        // URL blocks an edit.
                        if (ModifyType == "m")
                        {
                            if (theFreeDomain.Unit.FreeDomainKey != ModifyFreeDomain.Unit.FreeDomainKey)
                            {
                                Response.Write("<script   language='javascript'>window.alert('您填写的转发地址‘" + HttpUtility.JavaScriptStringEncode(TBDomainToUrl.Text) + "’ 已经被申请了，请重新输入其它的转发地址！');</script>");
                                nflag = false;
                            }
                        }
                        else
                        {
                            Response.Write("<script   language='javascript'>window.alert('您填写的转发地址‘" + HttpUtility.JavaScriptStringEncode(TBDomainToUrl.Text) + "’ 已经被申请了，请重新输入其它的转发地址！');</script>");
                            nflag = false;
                        }
                    }

                    theFreeDomain.close();
                }

                if (nflag)
                {
                    DomainSQLCommand theDomainSQLCommand = new DomainSQLCommand();
                    theDomainSQLCommand.DBAgent = theDBAgent;

                    // Holds the string returned by Update or Insert, passed on unchanged as
                    // DomainStat in the redirect.
                    String DomainStat = "";
                    if (ModifyType == "m")
                    {
                        DomainStat = theDomainSQLCommand.Update(ModifyFreeDomain.Unit.FreeDomainKey, FilterString(TBDomainName.Text),
                        FilterString(TBDomainTitle.Text), FilterString(TBDomainToUrl.Text), DropDownListSiteType.SelectedValue, FilterString(TBDomainNotes.Text),
                        System.Convert.ToBoolean(DropDownListIsPublic.SelectedValue));
                    }
                    else
                    {
                        DomainStat = theDomainSQLCommand.Insert(UserID, FilterString(TBDomainName.Text),
                        FilterString(TBDomainTitle.Text), FilterString(TBDomainToUrl.Text), DropDownListSiteType.SelectedValue, FilterString(TBDomainNotes.Text),
                        System.Convert.ToBoolean(DropDownListIsPublic.SelectedValue));
                        // After an insert the new record is reloaded by its prefix, so
                        // EmailControl can be given its user and send the registration mail.
                        draribex.FreeDomains.FreeDomain theFreeDomain1 = new draribex.FreeDomains.FreeDomain();
                        theFreeDomain1.DBAgent = theDBAgent;
                        theFreeDomain1.loadDomainName(TBDomainName.Text);

                        _garvitia.CMSResource.SourceCode.Control.EmailControl theEmailControl = new CMSResource.SourceCode.Control.EmailControl(this.theDBAgent, theFreeDomain1.Unit.User);
                        theEmailControl.SendRegFreeDomain(theFreeDomain1);
                        theFreeDomain1.close();
                    }

                    theDomainSQLCommand.close();
                    theDBAgent.close();
                    System.Web.HttpResponse theResponse = Response;
                    // The default Redirect ends the response, which is why the agent is closed
                    // just above; the forward URL is URL-encoded for the query string.
                    theResponse.Redirect("/CMSWeb/FreeDomain/RegResult.aspx?DomainStat=" + DomainStat + "&DomainName=" +TBDomainName.Text+"&DomainToUrl="+HttpUtility.UrlEncode(TBDomainToUrl.Text));
                }

                // Reached when a check failed, closing the agent that active() opened at the top
                // of the handler.
                theDBAgent.close();

            }

        }

        /// <summary>
        /// Strips only angle brackets and keeps other characters: "&lt;b&gt;x&lt;/b&gt;" becomes
        /// "bx/b". The duplicate checks above use the unfiltered text, while the saved values are
        /// filtered.
        /// </summary>
        private String FilterString(string nvalue)
        {
            nvalue = nvalue.Replace("<", "");
            nvalue = nvalue.Replace(">", "");

            return nvalue;
        }

        /// <summary>
        /// "m" selects edit mode; any other value, including the default empty string, means a new
        /// application.
        /// </summary>
        public string ModifyType = "";
        private draribex.FreeDomains.FreeAuditsUrl theFreeAuditsUrl = new draribex.FreeDomains.FreeAuditsUrl();
        public draribex.FreeDomains.FreeDomain ModifyFreeDomain = new draribex.FreeDomains.FreeDomain();
        /// <summary>
        /// Owner ID passed to Insert; editing does not use it.
        /// </summary>
        public int UserID;
}
}
