/*
 * State object for a monitor that is currently up. Each dealMonitor call runs one check and
 * returns true while the check succeeds, without sending anything. The first failure switches the
 * monitor to its error state, counts that failure and sends an error alert. Default-monitor
 * failures are handled as in the error state, without counting.
 */
using System;
using draribex.InternetMonitor.Monitors;
using draribex.InternetMonitor.AlertContexts;
using draribex.InternetMonitor.MonitorEntityResults;

namespace draribex.InternetMonitor.AlertStats
{
    /// <summary>
    /// 报警状态 在线状态
    /// </summary>
    public class AlertOnline: AlertStat
    {
        private Monitor theMonitor;

        public AlertOnline(Monitor nMonitor)
        {
            this.theMonitor = nMonitor;
            this.AlertStatsName = "online";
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
                // When the group's default monitor already failed this cycle, the check is skipped
                // and the monitor is only marked as a default error.
                if(theMonitor.GroupMonitor.isDefaultNOSuccess && !theMonitor.isDefault)
                {
                    theMonitor.UpdateToDefaultError();
                    return result;
                }
                MonitorEntityResult nMonitorEntityResult = theMonitor.runMoitorEntity();
                if(nMonitorEntityResult.isDefaultNOSuccess)
                {
                    if(!theMonitor.isDefault)
                    {
                        theMonitor.UpdateToDefaultError();
                    }
                    theMonitor.isDefaultNOSuccess = true;
                    return result;
                }
                if(!nMonitorEntityResult.isSuccess)
                {
                    // The switch to the error state comes first, and the counter is then raised so
                    // that AlertError continues from 1. The alert therefore reports
                    // continueErrorCount 1 for a counter that started at 0.
                    theMonitor.setAlertStat(theMonitor.getAlertError());
                    theMonitor.continueErrorCount++;
                    AlertContextError nAlertContext = new AlertContextError();
                    nAlertContext.continueErrorCount = theMonitor.continueErrorCount;
                    nAlertContext.MonitorEntityResult = nMonitorEntityResult;
                    theMonitor.sendAlert(nAlertContext);
                    theMonitor.UpdateToAlertStat();
                    draribex.Public.Log.AlertLog.setDebug(null,"转为错误状态："+theMonitor.MonitorObjectUnit.GetRunLog());
                } else {
                    // Success in the online state sends no alert and does not touch the counter.
                    result = true;
                }
            }catch(Exception ex)
            {
                draribex.Public.Log.AlertLog.setError(ex,"");
            }
            return result;
        }
    }
}
