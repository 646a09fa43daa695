/*
 * Observer that turns an alert into a system log entry. It fetches "log" title and body templates
 * for the context type and the result type, formats them through the context, and stores them with
 * the group's user, the alert key and the message type. Failures are logged and not rethrown.
 */
namespace draribex.InternetMonitor.AlertObservers
{
    using System;
    using draribex.Public;
    using draribex.Public.PFW;
    using draribex.InternetMonitor.AlertContexts;
    using draribex.InternetMonitor.MonitorEntityResults;
    using draribex.InternetMonitor.ALertEntity;
    using draribex.InternetMonitor.Config;
    using draribex.InternetMonitor.Control;
    using draribex.Public.Log;

    public class SysLogAlerter : AlertObserver
    {
        private draribex.InternetMonitor.Config.TemplateConfig theTemplateConfig = new TemplateConfig();
        private int UserID = 0;
        public SysLogAlerter(draribex.InternetMonitor.ALertEntity.AlertAccountUnit nAlertAccountUnit, int nUserID)
        {
            this.theAlertAccountUnit = (draribex.InternetMonitor.ALertEntity.AlertAccountUnit)nAlertAccountUnit.Clone();
            this.UserID = nUserID;
        }
        public override void Alert(AlertContext nAlertContext)
        {
            // The debug line is written before the try, so every call is recorded even when
            // formatting or insertion fails.
            AlertLog.setDebug(null, "日志接受者处理：" + nAlertContext.templateType + " " + this.theAlertAccountUnit.GetRunLog());
             
            try 
            {
                 // The template lookup key is channel "log", the alert context type, the monitor
                 // result type, and the part name: "title" here and "context" on the next line.
                 string title=nAlertContext.FormatTtitle(this.theTemplateConfig.getTemplateResult("log", nAlertContext.templateType,nAlertContext.MonitorEntityResult.templateType, "title"));
                 string context = nAlertContext.FormatContext(this.theTemplateConfig.getTemplateResult("log", nAlertContext.templateType,nAlertContext.MonitorEntityResult.templateType , "context")); SysLogControl.InsertSendAlertSysLog(nAlertContext.MonitorGroupUnit.UserID, context,title,nAlertContext.MonitorAlertUnit.MonitorAlertKey.ToString(),nAlertContext.MonitorAlertUnit.MessageType);
            }
            catch (Exception ERROR)
            {
               // The exception is only logged, so one failed log insert does not reach the code
               // that called Alert.
               AlertLog.setError(ERROR,"");
            }
           
        }
    }
}
