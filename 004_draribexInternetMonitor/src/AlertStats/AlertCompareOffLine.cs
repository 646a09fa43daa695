/*
 * Compare state used while a monitor's comparison sits in its offline situation. DealMonitor runs
 * the comparison on one monitoring result. On a failed comparison it moves the MonitorAlertCompare
 * back to its no-success compare state, zeroes SuccessCount and sends a ReNOSuccess alert that
 * carries the result. A successful comparison leaves the state unchanged.
 */
using draribex.InternetMonitor.ALertEntity;
using draribex.InternetMonitor.AlertContexts;
using draribex.InternetMonitor.MonitorEntityResults;

namespace draribex.InternetMonitor.AlertStats
{
    /// <summary>
    /// 报警匹配 离线状态
    /// </summary>
    public class AlertCompareOffLine: AlertCompare
    {
        private MonitorAlertCompare theMonitorAlertCompare;
        public AlertCompareOffLine(MonitorAlertCompare nMonitorAlertCompare)
        {
            theMonitorAlertCompare = nMonitorAlertCompare;
        }
        public bool DealMonitor(MonitorEntityResult nResult)
        {
            bool result = false;
            draribex.Public.Log.AlertLog.setDebug(null,"执行匹配状态运行："+ToString()+" "+theMonitorAlertCompare.MonitorObjectUnit.GetRunLog());
            result = theMonitorAlertCompare.RunCompare(nResult);
            if(!result)
            {
                // The state is switched and the success counter reset before the alert is sent.
                // The method still returns the comparison outcome, false in this branch, to its
                // caller.
                theMonitorAlertCompare.setAlertCompare(theMonitorAlertCompare.getAlertCompareNoSuccess());
                theMonitorAlertCompare.SuccessCount = 0;
                AlertContextCompareReNOSuccess nAlertContext = new AlertContextCompareReNOSuccess();
                nAlertContext.MonitorEntityResult = nResult;
                theMonitorAlertCompare.sendAlert(nAlertContext);
                draribex.Public.Log.AlertLog.setDebug(null,"恢复到匹配不成功状态："+theMonitorAlertCompare.MonitorObjectUnit.GetRunLog());
            }
            return result;
        }

    }
}
