/*
 * User control that adds or edits one email account for a user. The host page sets ModifyType,
 * EmailAcountKey, UserID and theDBAgent before Page_Load runs. In update mode, Page_Load loads the
 * record and fills the fields on first load. During validation, the custom validator rejects an
 * address this user already has under another key, then sends a test email and fails validation if
 * sending fails. The save button writes only when the page is valid: it inserts for "i" and
 * updates the loaded record for "u". The agent is opened and closed around each database step.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using draribex.Public;
using draribex.Public.Function;
using draribex.Public.Emails;
using _garvitia.CMSResource.SourceCode;
using _garvitia.CMSResource.SourceCode.Control;
namespace _garvitia.CMSAdmin.Email
{
    public partial class EmailAcountEdit : System.Web.UI.UserControl
    {
        /// <summary>
        /// "i" inserts and "u" updates, and Page_Load turns empty or null into "i". Any other value
        /// matches no branch, so nothing is loaded or saved.
        /// </summary>
        public string ModifyType = "";
        public int UserID = 0;
        /// <summary>
        /// Parsed with Convert.ToInt32 only in update mode, where a non-numeric value throws.
        /// </summary>
        public string EmailAcountKey = "";
        public draribex.Public.ClientDB.DBAgent theDBAgent = new draribex.Public.ClientDB.DBAgent();
        /// <summary>
        /// In update mode this holds the record loaded in Page_Load of the same request; the
        /// validator compares keys against it and ButtonSave writes through it.
        /// </summary>
        private EmailAcount theEmailAcount = new EmailAcount();
        private WebFormFunction theWebFormFunction = new WebFormFunction();
        private EmailControl theEmailControl;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (ModifyType == "" || ModifyType == null) ModifyType = "i";
            if (ModifyType == "i")
            {
                LabModifyType.Text = "新增";
            }
            else if (ModifyType == "u")
            {
                theDBAgent.active();
                LabModifyType.Text = "修改";

                theEmailAcount = new EmailAcount();
                theEmailAcount.DBAgent = theDBAgent;
                // The lookup also filters on UserID, so a key belonging to another user comes back
                // empty and leads to the redirect below.
                theEmailAcount.loadEmailAcountKey(Convert.ToInt32(EmailAcountKey),UserID);
                if (theEmailAcount.isEmpty())
                {
                    // Passing true ends the response, so the field filling below never runs for a
                    // missing record.
                    Response.Redirect("/CMSAdmin/message.aspx?m=找不到修改的邮件帐号&t=b", true);
                }
                // Fields are filled only on first load, so values posted back by the user are not
                // overwritten before saving.
                if (!IsPostBack)
                {
                    TBEmailAccount.Text = theEmailAcount.Unit.EmailAccount;
                    TBEmailSMTP.Text = theEmailAcount.Unit.EmailSMTP;
                    if (theEmailAcount.Unit.EmailPassword != "")
                    {
                        // The stored password goes into a Value attribute rather than Text, and
                        // only when one is stored.
                        TBEmailPassword.Attributes.Add("Value", theEmailAcount.Unit.EmailPassword);
                    }
                    TBEmailCC.Text = theEmailAcount.Unit.EmailCC;
                }
                theDBAgent.close();
            }
        }

        /// <summary>
        /// Runs during page validation, before ButtonSave_Click reads Page.IsValid. The duplicate
        /// check runs first, and the test send runs only if that check passed.
        /// </summary>
        protected void CustomValidator_ServerValidate(object source, ServerValidateEventArgs args)
        {
            #region 验证同一个用户是否邮件帐号可用
            theDBAgent.active();
            EmailAcount theTestEmailAcount = new EmailAcount();
            theTestEmailAcount.DBAgent = theDBAgent;

            theTestEmailAcount.LoadUserIDEmailAccount(UserID, TBEmailAccount.Text);

            // On insert, any match is a duplicate. On update, a match passes only if it is the
            // record being edited: keeping the address unchanged on key 5 finds key 5 and passes.
            if (ModifyType =="i")
            {
                if (!theTestEmailAcount.isEmpty())
                {

                    args.IsValid = false;


                }
                else
                {
                    args.IsValid = true;
                }
            }
            else
            {
                if (!theTestEmailAcount.isEmpty())
                {

                    if (theTestEmailAcount.Unit.EmailAcountKey == theEmailAcount.Unit.EmailAcountKey)
                    {
                        args.IsValid = true;
                    }
                    else
                    {
                        args.IsValid = false;
                    }


                }
                else
                {
                    args.IsValid = true;
                }
            }

            // Only the test record is closed here; theDBAgent stays open for the test send below.
            theTestEmailAcount.close();
            #endregion
           
            if (args.IsValid)
            {
                theEmailControl = new CMSResource.SourceCode.Control.EmailControl(theDBAgent, null);
                // The account's own server is used only when both SMTP and password are filled.
                // Otherwise EmailControl keeps its own sending settings.
                if (TBEmailSMTP.Text != "" && TBEmailPassword.Text != "")
                {
                    theEmailControl.IsUserAcountEmail = false;
                    theEmailControl.EmailAccount = TBEmailAccount.Text;
                    theEmailControl.EmailSMTP = TBEmailSMTP.Text;
                    theEmailControl.EmailPassword = TBEmailPassword.Text;
                }
                // The test message goes to the address being saved, plus the CC list.
                theEmailControl.ToEmail = TBEmailAccount.Text;
                theEmailControl.EmailCC=TBEmailCC.Text;

                if (theEmailControl.SendEmailAcount())
                {
                    args.IsValid = true;
                }
                else
                {
                    args.IsValid = false;
                    // The send error is HTML-encoded because the message is built as markup with
                    // <br> tags.
                    CustomValidator.ErrorMessage = "测试发送邮件发生错误，具体信息：" + HttpUtility.HtmlEncode(theEmailControl.ErrorMessage) + " <br>请修改邮件帐号,直到发送测试邮件成功才能保存。<br>1、修改成有效的能收发邮件的邮箱帐号。2、去掉SMTP服务器和邮件帐号密码，使用系统发送邮件；或者填写有效的SMTP服务器和邮件帐号密码";
                }

            }
            else
            {
                CustomValidator.ErrorMessage = "同一个邮件帐号只能添加一次，请修改后重新保存！";
            }
            theDBAgent.close();
        }
        protected void ButtonSave_Click(object sender, EventArgs e)
        {
            // IsValid includes the custom validator, so nothing is saved unless the address is
            // unique for the user and the test email was sent.
            if (Page.IsValid)
            {
                theDBAgent.active();
                if (ModifyType == "i")
                {
                    theEmailAcount = new EmailAcount();
                    theEmailAcount.DBAgent = theDBAgent;
                    // Insert sequence: load an empty set, begin adding, fill the unit, insert, end
                    // adding, then save writes the row.
                    theEmailAcount.loadNull();
                    theEmailAcount.beginAdd();

                    theEmailAcount.Unit.EmailAccount = TBEmailAccount.Text;
                    theEmailAcount.Unit.EmailCC = TBEmailCC.Text;
                    theEmailAcount.Unit.EmailSMTP = TBEmailSMTP.Text;
                    theEmailAcount.Unit.EmailPassword = TBEmailPassword.Text;
                    theEmailAcount.Unit.UserID = UserID;
                    theEmailAcount.Unit.insert();
                    theEmailAcount.endAdd();
                    theEmailAcount.save();
                    // Shows an alert in the browser, then replaces the location with the account
                    // list.
                    Response.Write("<script   language='javascript'>" + "window.alert('新增邮件帐号成功！已经发送一封测试邮件，如收不到邮件请修改邮箱帐号。');location.replace('/CMSAdmin/Email/default.aspx');</script>");
                }
                else if (ModifyType == "u")
                {
                    // Writes through the record loaded in Page_Load; its key stays the one from
                    // the query string.
                    theEmailAcount.Unit.EmailAccount = TBEmailAccount.Text;
                    theEmailAcount.Unit.EmailCC = TBEmailCC.Text;
                    theEmailAcount.Unit.EmailSMTP = TBEmailSMTP.Text;
                    theEmailAcount.Unit.EmailPassword = TBEmailPassword.Text;
                    theEmailAcount.Unit.update();
                    theEmailAcount.save();
                    Response.Write("<script   language='javascript'>" + "window.alert('修改成功！已经发送一封测试邮件，如收不到邮件请修改邮箱帐号。');location.replace('/CMSAdmin/Email/default.aspx');</script>");
                }


                theDBAgent.close();
            }
        }
    }
}
