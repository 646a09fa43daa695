/*
 * Sends one message over SMTP with UTF-8 subject and body, opening a new SmtpClient for each
 * attempt and stopping at the first success. ErrorMessage holds the last failure of the current
 * call, while the run log keeps a line per attempt across all calls on the instance.
 */
namespace draribex.Public.Emails
{
    using System;
    using System.Net;
    using System.Net.Mail;
    using System.Text;

    /// <summary>
    /// 经SMTP发送邮件：发件帐号即发件人，服务器写作 主机 或 主机:端口，
    /// 有密码时以帐号和密码登录；失败时按TryTimes重试
    /// </summary>
    public class SendEmail
    {
        private string theEmailAccount = "";
        private string theEmailPassword = "";
        private string theEmailSMTP = "";
        private string theEmailCC = "";
        private string theToEmail = "";
        private string theSubject = "";
        private string theBody = "";
        private int theTimeOut = 0;
        private int theTryTimes = 1;
        private string theErrorMessage = "";
        private StringBuilder theRunLog = new StringBuilder();

        /// <summary>
        /// Setters turn null into an empty string, so the checks against "" below cover both.
        /// </summary>
        public string EmailAccount { get { return theEmailAccount; } set { theEmailAccount = value ?? ""; } }
        public string EmailPassword { get { return theEmailPassword; } set { theEmailPassword = value ?? ""; } }
        public string EmailSMTP { get { return theEmailSMTP; } set { theEmailSMTP = value ?? ""; } }
        public string EmailCC { get { return theEmailCC; } set { theEmailCC = value ?? ""; } }
        public string ToEmail { get { return theToEmail; } set { theToEmail = value ?? ""; } }
        public string Subject { get { return theSubject; } set { theSubject = value ?? ""; } }
        public string Body { get { return theBody; } set { theBody = value ?? ""; } }

        /// <summary>
        /// 超时(毫秒)，0为缺省
        /// </summary>
        public int TimeOut { get { return theTimeOut; } set { theTimeOut = value; } }
        public int TryTimes { get { return theTryTimes; } set { theTryTimes = value; } }

        public string ErrorMessage
        {
            get { return theErrorMessage; }
        }

        /// <summary>
        /// 发送，成功返回true；地址写法不对时抛出异常
        /// </summary>
        public bool Send()
        {
            theErrorMessage = "";
            // The recipient string may list several addresses separated by commas; a malformed one
            // makes the constructor throw before any attempt.
            using (MailMessage tMessage = new MailMessage(theEmailAccount, theToEmail, theSubject, theBody))
            {
                tMessage.SubjectEncoding = Encoding.UTF8;
                tMessage.BodyEncoding = Encoding.UTF8;
                if (theEmailCC != "")
                {
                    tMessage.CC.Add(theEmailCC);
                }
                // For example host:587 gives host and port 587; without a colon the client's
                // default port is used, and a non-numeric port throws a FormatException that is
                // not caught.
                string[] tServer = theEmailSMTP.Split(':');
                // TryTimes of zero or less still makes one attempt; 3 allows up to three.
                for (int i = 1; i <= Math.Max(1, theTryTimes); i++)
                {
                    theRunLog.Append("第" + i + "次发送 " + theEmailAccount + " -> " + theToEmail + " 经 " + theEmailSMTP + "：");
                    try
                    {
                        using (SmtpClient tClient = tServer.Length > 1 ? new SmtpClient(tServer[0], Convert.ToInt32(tServer[1])) : new SmtpClient(tServer[0]))
                        {
                            // Zero leaves the SmtpClient default timeout.
                            if (theTimeOut > 0)
                            {
                                tClient.Timeout = theTimeOut;
                            }
                            // Without a password no credentials are sent.
                            if (theEmailPassword != "")
                            {
                                tClient.Credentials = new NetworkCredential(theEmailAccount, theEmailPassword);
                            }
                            tClient.Send(tMessage);
                        }
                        theRunLog.AppendLine("成功");
                        return true;
                    }
                    catch (SmtpException e)
                    {
                        // Only an SmtpException leads to another attempt; any other exception
                        // leaves Send at once.
                        theErrorMessage = e.Message + (e.InnerException == null ? "" : " " + e.InnerException.Message);
                        theRunLog.AppendLine(theErrorMessage);
                    }
                }
            }
            return false;
        }

        public string GetRunLog()
        {
            // The log is never cleared, so it grows with each Send on the same instance.
            return theRunLog.ToString();
        }
    }
}
