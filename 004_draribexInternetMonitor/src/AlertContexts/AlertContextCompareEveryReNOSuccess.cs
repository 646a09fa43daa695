/*
 * Alert content for the "every recovery, no success" comparison case: it tags itself with the
 * "compareeveryrenosuccess" template type, and isSend answers with the account's
 * isSendEveryReSuccess flag.
 */
using draribex.InternetMonitor.ALertEntity;

namespace draribex.InternetMonitor.AlertContexts
{
    /// <summary>
    /// 报警内容类 不成功
    /// </summary>
    public class AlertContextCompareEveryReNOSuccess: AlertContextCompare
    {
        public AlertContextCompareEveryReNOSuccess()
            : base()
        {
            thetemplateType = "compareeveryrenosuccess";
        }

        public override bool isSend(AlertAccountUnit nAlertAccountUnit)
        {
            return nAlertAccountUnit.isSendEveryReSuccess;
        }
    }
}
