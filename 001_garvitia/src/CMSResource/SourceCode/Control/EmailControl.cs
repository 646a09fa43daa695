/*
 * Sends templated notification emails to one user. The constructor sets the timeout and retry
 * count, loads all templates through the given database agent, registers site and user tags with
 * the template manager, and fetches the "public" template, whose body is appended to every
 * message. Each public send method fetches one named template, fills its own placeholders and
 * passes it to the private Send. That method picks system or per-instance credentials, a recipient
 * and a CC, delivers through the single SendEmail object and returns its result. ErrorMessage
 * reads that same object, so it reflects the latest attempt.
 */
using draribex.UserActor;
using draribex.Public.Emails;
using draribex.Public.ClientDB;
using _garvitia.CMSResource.SourceCode.Config; 
using draribex.FreeDomains;  

namespace _garvitia.CMSResource.SourceCode.Control
{
    using User = draribex.UserActor.User;
    /// <summary>
    /// 邮件控制器
    /// </summary>
    public class EmailControl
    {

        /// <summary>
        /// Configuration is static and shared by every instance; the template store and the template
        /// manager belong to each instance, and each constructor loads its own.
        /// </summary>
        static CMSConfig theCMSConfig = new CMSConfig(); //实例化配置文件

        #region 邮件内容模板
        EmailTemplate theEmailTemplate = new EmailTemplate();
        EmailTemplateManager theEmailTemplateManager;
        /// <summary>
        /// Fetched once in the constructor and reused as the closing part of every message sent by
        /// this instance.
        /// </summary>
        EveryEmailTemplate PublicEveryEmailTemplate;
        #endregion

        /// <summary>
        /// There is one sender per instance. Send reassigns its account, password, SMTP server,
        /// recipient, CC, subject and body on every call, while the timeout and retry count are set
        /// only here in the constructor.
        /// </summary>
        SendEmail theSendEmail = new SendEmail();

        /// <summary>
        /// Field initializers run before this body, so theDBAgent and theSendMailUser already hold
        /// new objects. The constructor argument replaces the agent. A null nUser leaves the
        /// default User in place, and its Unit then supplies the user tags and the fallback
        /// recipient.
        /// </summary>
        public EmailControl(DBAgent nDBAgent, User nUser)
        {
            theDBAgent = nDBAgent;

            if (nUser != null)
            {
                theSendMailUser = nUser;
            }

            theSendEmail.TimeOut = theCMSConfig.getSystemEmailTimeout();                //邮件发送超时时间
            theSendEmail.TryTimes = theCMSConfig.getSystemEmailTryTimes();       //邮件发送尝试次数


            theEmailTemplate.DBAgent = theDBAgent;
            theEmailTemplate.loadAll();

            theEmailTemplateManager = new EmailTemplateManager(theEmailTemplate);

            // All four tags are registered before any template is fetched, including the public
            // template fetched just below.
            theEmailTemplateManager.AddPublicTag("{Normal.WebName}", theCMSConfig.getWebName());
            theEmailTemplateManager.AddPublicTag("{Normal.WebSite}", theCMSConfig.getWebSite());
            theEmailTemplateManager.AddPublicTag("{User.UserName}", theSendMailUser.Unit.UserName);
            theEmailTemplateManager.AddPublicTag("{User.UserID}", theSendMailUser.Unit.UserID.ToString());

            PublicEveryEmailTemplate = theEmailTemplateManager.getEveryEmailTemplates("public");


        }

        private DBAgent theDBAgent = new DBAgent();

        public DBAgent DBAgent
        {
            get { return theDBAgent; }
        }

        /// <summary>
        /// 是否是用户帐号发送邮件。
        /// 为true表示采用后台设置的系统邮件帐号发送
        /// 为false表示使用用户自己的邮件帐号发送
        /// </summary>
        private bool theIsUserAcountEmail = true;

        /// <summary>
        /// 是否是用户帐号发送邮件。
        /// 为true表示采用后台设置的系统邮件帐号发送
        /// 为false表示使用用户自己的邮件帐号发送
        /// </summary>
        public bool IsUserAcountEmail
        {
            get { return theIsUserAcountEmail; }
            set { theIsUserAcountEmail = value; }
        }

        User theSendMailUser = new User();
        public User SendMailUser
        {
            get { return theSendMailUser; }
        }

        /// <summary>
        /// 邮件发送错误信息
        /// </summary>
        public string ErrorMessage
        {
            get { return theSendEmail.ErrorMessage; }
        }



        #region 个人邮件帐号信息

        /// <summary>
        /// Like the other account fields below, the setter trims the value on the way in, so Send
        /// can copy the raw field. Assigning null throws, because Trim is called on it.
        /// </summary>
        private string theEmailAccount = "";
        /// <summary>
        /// 用户邮件帐户
        /// </summary>
        public string EmailAccount
        {
            get { return theEmailAccount.Trim(); }
            set { theEmailAccount = value.Trim(); }
        }

        private string theEmailSMTP = "";
        /// <summary>
        /// 用户邮件服务器
        /// </summary>
        public string EmailSMTP
        {
            get { return theEmailSMTP.Trim(); }
            set { theEmailSMTP = value.Trim(); }
        }

        private string theEmailPassword = "";
        /// <summary>
        /// 用户邮件密码
        /// </summary>
        public string EmailPassword
        {
            get { return theEmailPassword.Trim(); }
            set { theEmailPassword = value.Trim(); }
        }

        private string theEmailCC = "";
        /// <summary>
        /// 用于抄送的邮件帐号
        /// </summary>
        public string EmailCC
        {
            get { return theEmailCC.Trim(); }
            set { theEmailCC = value.Trim(); }
        }


        private string theToEmail = "";
        /// <summary>
        ///临时 把邮件发送到的邮箱地址，如果不设置本参数则自动调用发送对象邮箱
        /// </summary>
        public string ToEmail
        {
            get { return theToEmail.Trim(); }
            set { theToEmail = value.Trim(); }
        }


        #endregion

        /// <summary>
        /// 真正方法调用
        /// </summary>
        /// <param name="nEveryEmailTemplate"></param>
        /// <returns></returns>
        private bool Send(EveryEmailTemplate nEveryEmailTemplate)
        {

            // When true, the account, password and SMTP server come from configuration. When
            // false, they are copied from the values set through EmailAccount, EmailPassword and
            // EmailSMTP, which stay empty unless assigned.
            if (theIsUserAcountEmail)
            {
                //如果是用系统统一发送帐号发送。
                theSendEmail.EmailAccount = theCMSConfig.getSystemEmailUser();
                theSendEmail.EmailPassword = theCMSConfig.getSystemEmailPassword();
                theSendEmail.EmailSMTP = theCMSConfig.getSystemEmailSMTP();
            }
            else
            {
                theSendEmail.EmailAccount = theEmailAccount;
                theSendEmail.EmailPassword = theEmailPassword;
                theSendEmail.EmailSMTP = theEmailSMTP;
            }


            // If ToEmail is left as "", the recipient is theSendMailUser.Unit.UserEmail. Any
            // non-empty value wins, even one set for an earlier send on this instance, because the
            // field is never reset here.
            if (theToEmail != "")
            {
                theSendEmail.ToEmail = theToEmail;  //把邮件发送给
            }
            else
            {
                theSendEmail.ToEmail = theSendMailUser.Unit.UserEmail;  //把邮件发送给
            }



            // Copied on every send, empty or not, so the sender never keeps a CC that this
            // instance no longer holds.
            theSendEmail.EmailCC = theEmailCC;  //邮件抄送

            theSendEmail.Subject = nEveryEmailTemplate.EmailTemplateTitle;


            //把公共邮件内容追加到原来邮件内容之后作为邮件发送结尾内容。
            theSendEmail.Body = nEveryEmailTemplate.EmailTemplateBody + "\n\r" + this.PublicEveryEmailTemplate.EmailTemplateBody;



            // The result is the sender's own return value. ErrorMessage reads this same sender, so
            // it shows whatever this attempt left there.
            return theSendEmail.Send();
        }



        /// <summary>
        /// 发送用户注册邮件
        /// </summary>
        /// <returns>发送成功返回 true 否则返回 false</returns>
        public bool SendUserReg()
        {

            // Only the body gets the account status text. The title is sent as the template
            // manager returned it.
            EveryEmailTemplate nEveryEmailTemplate = theEmailTemplateManager.getEveryEmailTemplates("userreg");

            nEveryEmailTemplate.EmailTemplateBody = nEveryEmailTemplate.EmailTemplateBody.Replace("{User.UserStat}", theSendMailUser.Unit.UserStatMessags);
            return Send(nEveryEmailTemplate);
        }

        /// <summary>
        /// 发送用户找回改密码邮件
        /// </summary>
        /// <returns></returns>
        public bool SendUserGetPassword()
        {
            // The password code is converted with ToString and inserted into the body only.
            EveryEmailTemplate nEveryEmailTemplate = theEmailTemplateManager.getEveryEmailTemplates("usergetpasswword");
            nEveryEmailTemplate.EmailTemplateBody = nEveryEmailTemplate.EmailTemplateBody.Replace("{User.GetPasswordCode}", theSendMailUser.Unit.GetPasswordCode.ToString());
            return Send(nEveryEmailTemplate);
        }

        /// <summary>
        /// 发送用户注册子域名后的邮件
        /// </summary>
        /// <returns></returns>
        public bool SendRegFreeDomain( FreeDomain nFreeDomain)
        {
            // The domain name and status are filled into both the title and the body. The target
            // URL is filled into the body only.
            EveryEmailTemplate nEveryEmailTemplate = theEmailTemplateManager.getEveryEmailTemplates("regfreedomain");
            nEveryEmailTemplate.EmailTemplateTitle = nEveryEmailTemplate.EmailTemplateTitle.Replace("{FreeDomain.DomainName}", nFreeDomain.Unit.DomainName);
            nEveryEmailTemplate.EmailTemplateTitle = nEveryEmailTemplate.EmailTemplateTitle.Replace("{FreeDomain.DomainStat}", nFreeDomain.Unit.DomainStatMessage);

            nEveryEmailTemplate.EmailTemplateBody = nEveryEmailTemplate.EmailTemplateBody.Replace("{FreeDomain.DomainName}", nFreeDomain.Unit.DomainName);
            nEveryEmailTemplate.EmailTemplateBody = nEveryEmailTemplate.EmailTemplateBody.Replace("{FreeDomain.DomainStat}", nFreeDomain.Unit.DomainStatMessage);
            nEveryEmailTemplate.EmailTemplateBody = nEveryEmailTemplate.EmailTemplateBody.Replace("{FreeDomain.DomainToUrl}", nFreeDomain.Unit.DomainToUrl);
 

            return Send(nEveryEmailTemplate);
        }

        /// <summary>
        /// 发送审核子域名后的邮件
        /// </summary>
        /// <returns></returns>
        public bool SendAduitFreeDomain(FreeDomain nFreeDomain)
        {

            // Makes the same substitutions as SendRegFreeDomain except the target URL, which this
            // template does not get.
            EveryEmailTemplate nEveryEmailTemplate = theEmailTemplateManager.getEveryEmailTemplates("auditfreedomain");
            nEveryEmailTemplate.EmailTemplateTitle = nEveryEmailTemplate.EmailTemplateTitle.Replace("{FreeDomain.DomainName}", nFreeDomain.Unit.DomainName);
            nEveryEmailTemplate.EmailTemplateTitle = nEveryEmailTemplate.EmailTemplateTitle.Replace("{FreeDomain.DomainStat}", nFreeDomain.Unit.DomainStatMessage);

            nEveryEmailTemplate.EmailTemplateBody = nEveryEmailTemplate.EmailTemplateBody.Replace("{FreeDomain.DomainName}", nFreeDomain.Unit.DomainName);
            nEveryEmailTemplate.EmailTemplateBody = nEveryEmailTemplate.EmailTemplateBody.Replace("{FreeDomain.DomainStat}", nFreeDomain.Unit.DomainStatMessage);
             
            return Send(nEveryEmailTemplate);
        }


        /// <summary>
        /// 测试邮件帐号
        /// </summary>
        /// <returns></returns>
        public bool SendEmailAcount()
        {
            // Nothing is replaced here beyond what the manager already applied. With the public
            // footer added, it tests whichever account Send selects.
            EveryEmailTemplate nEveryEmailTemplate = theEmailTemplateManager.getEveryEmailTemplates("testemailacount");
            return Send(nEveryEmailTemplate);
        }

    }
}
