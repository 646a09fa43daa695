/*
 * Sends one alert email. It renders a subject and body from the email template that the alert
 * context selects. It takes SMTP credentials from the alert's account row, or from system
 * configuration when that row is incomplete, sends the message and records it in the send log.
 * Callers set AlertTemplate, AlertContext and AlertKey before calling sendMail, and pass in the
 * DBAgent used to read the account. Every failure inside sendMail is caught and written to the
 * alert error log, so the caller never receives an exception.
 */
using System;
using draribex.Public.Log;
using System.Collections;
using draribex.InternetMonitor.ALertEntity;
using draribex.InternetMonitor.AlertContexts;
using draribex.InternetMonitor.Config;

using draribex.Public.Emails;
using draribex.InternetMonitor.Control;
using draribex.Public.ClientDB;
using draribex.Public.PFW;

namespace draribex.InternetMonitor.Emails
{
    public class SendMailEntity
    {
        //邮件帐户管理
        private EmailAcount theEmailAcount;
        //警报模板
        private AlertTemplate theAlertTemplate;
        public AlertTemplate AlertTemplate { get { return theAlertTemplate; } set { theAlertTemplate = value; } }
        ///警报内容
        private AlertContext theAlertContext;
        public AlertContext AlertContext { get { return theAlertContext; } set { theAlertContext = value; } }
        //报警账号表中的标识
        private int theAlertKey = 0;
        public int AlertKey { get { return theAlertKey; } set { theAlertKey = value; } }
        ///系统配置信息
        private SystemConfig theSystemConfig = new SystemConfig();
        SystemLog theSystemLog = new SystemLog();
        private int  theMessageType=1;
        /// <summary>
        /// Passed unchanged into the send log entry; defaults to 1 unless the caller sets it.
        /// </summary>
        public int MessageType { get { return theMessageType; } set { theMessageType = value; } }

        //发送消息
        public void sendMail(DBAgent nDBAgent)
        {
            try
            {
                //取得电子邮件模板标题、内容
                AlertLog.setDebug(null, "邮件队列实际处理者发送邮件：" + theAlertContext.templateType);
                // The list returns the subject template at index 0 and the body template at index
                // 1. They are selected by the channel "email" plus the template type of the alert
                // context and of its monitor result.
                ArrayList theResultList = theAlertTemplate.getTemplateResult("email", theAlertContext.templateType,theAlertContext.MonitorEntityResult.templateType);

                string theSubject = theAlertContext.FormatTtitle(theResultList[0].ToString());
                string theBody = theAlertContext.FormatContext(theResultList[1].ToString());
                //发送电子邮件
                SendEmail nSendEmail = new SendEmail();
                theEmailAcount = new EmailAcount();
                theEmailAcount.DBAgent = nDBAgent;
                theEmailAcount.loadEmailAcountKey(theAlertKey);

                // The account's own credentials are used only when address, password and SMTP host
                // are all non-empty. If any one is empty, all three come from system
                // configuration, so the two sources are never mixed.
                if (theEmailAcount.Unit.EmailAccount != "" && theEmailAcount.Unit.EmailPassword != "" && theEmailAcount.Unit.EmailSMTP != "")
                {
                    nSendEmail.EmailAccount = theEmailAcount.Unit.EmailAccount;
                    nSendEmail.EmailPassword = theEmailAcount.Unit.EmailPassword;
                    nSendEmail.EmailSMTP = theEmailAcount.Unit.EmailSMTP;
                }
                else
                {
                    nSendEmail.EmailAccount = theSystemConfig.getSystemEmailUser();
                    nSendEmail.EmailPassword = theSystemConfig.getSystemEmailPassword();
                    nSendEmail.EmailSMTP = theSystemConfig.getSystemEmailSMTP();
                    
                }
                
                
               // The recipient is the account's address in both branches, even when the message
               // goes out through the system mailbox.
               nSendEmail.ToEmail = theEmailAcount.Unit.EmailAccount;
                if (theEmailAcount.Unit.EmailCC != "")
                     nSendEmail.EmailCC = theEmailAcount.Unit.EmailCC;
                nSendEmail.Subject = theSubject;
                nSendEmail.Body = theBody;
                // Timeout and retry count come from system configuration for every message,
                // whichever credentials were chosen.
                nSendEmail.TimeOut = theSystemConfig.getEmailTimeout();
                nSendEmail.TryTimes = theSystemConfig.getEmailTryTimes();
                AlertLog.setDebug(null, "发送邮件：" + nSendEmail.GetRunLog());
                nSendEmail.Send();
                // Written only after Send returns without throwing. The stored body is prefixed
                // with the account address, and the monitor alert key is stored as text.
                SysLogControl.InsertSendAlertEmailLog(theEmailAcount.Unit.UserID, theEmailAcount.Unit.EmailAccount + "发送内容：" + theBody, theSubject, theAlertContext.MonitorAlertUnit.MonitorAlertKey.ToString(), MessageType);

                if (theEmailAcount != null)
                {
                    theEmailAcount.close();
                    theEmailAcount = null;
                }
            }
            catch (Exception err)
            {
                AlertLog.setError(err,"");
            }
        }


    }
}
