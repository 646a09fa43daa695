/*
 * Alert context for the "resuccess" template, sent to an account only when that account's
 * isSendReSuccess flag is set.
 */
using draribex.InternetMonitor.ALertEntity;

namespace draribex.InternetMonitor.AlertContexts
{
    public class AlertContextReSuccess : AlertContext
    {
        public AlertContextReSuccess()
            : base()
        {
            this.thetemplateType = "resuccess";
        }

        

        public override bool isSend(AlertAccountUnit nAlertAccountUnit)
        {
            return nAlertAccountUnit.isSendReSuccess;
        }
    }
}
