/*
 * An alert context for the compare flow that sets its template type to "comparerenosuccess" and
 * lets an alert account receive it only when that account's isSendReSuccess flag is set.
 */
using draribex.InternetMonitor.ALertEntity;

namespace draribex.InternetMonitor.AlertContexts
{
    /// <summary>
    /// 告警上下文 [AlertContextCompareReNOSuccess.cs]
    /// </summary>
    public class AlertContextCompareReNOSuccess:AlertContextCompare
    {
        public AlertContextCompareReNOSuccess()
            : base()
        {
            thetemplateType = "comparerenosuccess";
        }

        /// <summary>
        /// 覆盖 判断是否可以发送警告
        /// </summary>
        /// <returns>判断是否可以发送警告</returns>
        public override bool isSend(AlertAccountUnit nAlertAccountUnit)
        {
            // The decision rests entirely on the account's isSendReSuccess flag.
            return nAlertAccountUnit.isSendReSuccess;
        }
    }
}
