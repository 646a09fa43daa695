/*
 * Email observer for one alert account. On each alert it asks the alert content whether this
 * account wants that kind of alert. If so, it packs the account's template, its alert key and the
 * content into a SendMailEntity and passes it to SendMailObserver.add. The log text describes that
 * step as adding the mail to a queue.
 */
using System;
using draribex.InternetMonitor.ALertEntity;
using draribex.InternetMonitor.AlertContexts;
using draribex.InternetMonitor.Emails;

namespace draribex.InternetMonitor.AlertObservers
{
	/// <summary>
	/// 邮件接受者
	/// </summary>
	public class EmailAlerter: AlertObserver
	{
		public EmailAlerter(AlertAccountUnit nAlertAccountUnit)
		{
			// Works from the value returned by Clone rather than from the caller's unit, and the
			// template is then read from that clone.
			this.theAlertAccountUnit = (AlertAccountUnit)nAlertAccountUnit.Clone();
			theAlertTemplate = theAlertAccountUnit.AlertTemplate;
		}
		/// <summary>
		/// 提交报警内容
		/// </summary>
		/// <param name="nAlertContext"></param>
		public override void Alert(AlertContext nAlertContext)
		{
            draribex.Public.Log.AlertLog.setDebug(null,"邮件接受者处理："+nAlertContext.templateType+" "+theAlertAccountUnit.GetRunLog());
			try
			{
                //检查是否是配置的，e.g. isSendOffLine
				if(nAlertContext.isSend(theAlertAccountUnit))
				{
                    SendMailEntity nSendMailEntity = new SendMailEntity();
                    nSendMailEntity.AlertTemplate = this.theAlertTemplate;
					nSendMailEntity.AlertKey = theAlertAccountUnit.AlertKey;
					nSendMailEntity.AlertContext = nAlertContext;
                    draribex.Public.Log.AlertLog.setDebug(null,"邮件加到队列："+nAlertContext.templateType+" "+theAlertAccountUnit.GetRunLog());
					// The entity is fully filled before it is handed over, since the template, key
					// and content together make up the mail.
					SendMailObserver.add(nSendMailEntity);
				}
			}
			catch(Exception ex)
			{
				// Exceptions inside the try are logged and not rethrown, so Alert returns normally
				// to whoever notifies this observer.
				draribex.Public.Log.AlertLog.setError(ex,"");
			}
			return;
		}
	}
}
