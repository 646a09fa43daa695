/*
 * State object for a monitor that has failed at least once but is not yet offline. Each
 * dealMonitor call runs one check and moves the Monitor between states. A success sends a recovery
 * alert and returns true. Failures accumulate in the monitor's continueErrorCount until the
 * object's configured threshold sends it to the offline state. A failure of the group's default
 * monitor short-circuits everything into the default-error path.
 */
using System;
using draribex.InternetMonitor.Monitors;
using draribex.InternetMonitor.AlertContexts;
using draribex.InternetMonitor.MonitorEntityResults;

namespace draribex.InternetMonitor.AlertStats
{
    /// <summary>
    /// 报警状态 错误状态
    /// </summary>
    public class AlertError: AlertStat
    {
        private Monitor theMonitor;

        public AlertError(Monitor nMonitor)
        {
            this.theMonitor = nMonitor;
            this.AlertStatsName = "error";
        }
        /// <summary>
        /// 处理监控
        /// </summary>
        /// <returns></returns>
        public override bool dealMonitor()
        {
            bool result = false;
            try
            {
                draribex.Public.Log.AlertLog.setDebug(null,"执行状态运行："+ToString()+" "+theMonitor.MonitorObjectUnit.GetRunLog());
                // When the group's default monitor already failed this cycle, a non-default
                // monitor skips its own check and is only marked as a default error. The method
                // returns false.
                if(theMonitor.GroupMonitor.isDefaultNOSuccess && !theMonitor.isDefault)
                {
                    theMonitor.UpdateToDefaultError();
                    return result;
                }
                MonitorEntityResult nMonitorEntityResult = theMonitor.runMoitorEntity();
                // The check itself can report that the default monitor is at fault. Then only
                // non-default monitors are moved to default error, and the monitor flag lets
                // GroupMonitor raise the group-wide flag.
                if(nMonitorEntityResult.isDefaultNOSuccess)
                {
                    if(!theMonitor.isDefault)
                    {
                        theMonitor.UpdateToDefaultError();
                    }
                    theMonitor.isDefaultNOSuccess = true;
                    return result;
                }
                if(nMonitorEntityResult.isSuccess)
                {
                    // On recovery, UpdateToOnLineStat is called first, then the EveryReSuccess
                    // alert is sent, then UpdateToAlertStat runs. This is the only branch that
                    // returns true.
                    theMonitor.UpdateToOnLineStat();
                    AlertContextEveryReSuccess nAlertContext = new AlertContextEveryReSuccess();
                    nAlertContext.MonitorEntityResult = nMonitorEntityResult;
                    theMonitor.sendAlert(nAlertContext);
                    theMonitor.UpdateToAlertStat();
                    draribex.Public.Log.AlertLog.setDebug(null,"单次恢复正常状态："+theMonitor.MonitorObjectUnit.GetRunLog());
                    result = true;
                } else {
                    // The counter continues from the failure recorded when AlertOnline switched to
                    // this state.
                    theMonitor.continueErrorCount++;
                    // Example with a threshold of 3: the first failure in AlertOnline makes the
                    // count 1, and the next two failures here make it 2, then 3. At 3 the monitor
                    // goes offline and the alert carries 3.
                    if(theMonitor.continueErrorCount>=theMonitor.MonitorObjectUnit.continueErrorCount)
                    {
                        theMonitor.setAlertStat(theMonitor.getAlertOffline());
                        AlertContextOffLine nAlertContext = new AlertContextOffLine();
                        nAlertContext.continueErrorCount = theMonitor.continueErrorCount;
                        nAlertContext.MonitorEntityResult = nMonitorEntityResult;
                        theMonitor.sendAlert(nAlertContext);
                        // Reset after the alert is built, so the offline alert still reports the
                        // count that triggered it.
                        theMonitor.continueErrorCount = 0;
                        theMonitor.UpdateToAlertStat();
                        draribex.Public.Log.AlertLog.setDebug(null,"进入离线状态："+theMonitor.MonitorObjectUnit.GetRunLog());
                    } else {
                        AlertContextError nAlertContext = new AlertContextError();
                        nAlertContext.continueErrorCount = theMonitor.continueErrorCount;
                        nAlertContext.MonitorEntityResult = nMonitorEntityResult;
                        theMonitor.sendAlert(nAlertContext);
                        theMonitor.UpdateToAlertStat();
                        draribex.Public.Log.AlertLog.setDebug(null,"连续出错状态："+theMonitor.MonitorObjectUnit.GetRunLog());
                    }
                }
            }catch(Exception ex)
            {
                // An exception is logged and the result stays false, so the caller sees it as a
                // failed check.
                draribex.Public.Log.AlertLog.setError(ex,"");
            }
            return result;
        }
    }
}
