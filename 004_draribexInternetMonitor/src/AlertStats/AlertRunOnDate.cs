/*
 * State that only runs the monitor's check and returns whether it succeeded. It sends no alert,
 * changes no state and has no default-monitor check. An exception is logged and counts as false.
 */
using System;
using draribex.InternetMonitor.Monitors;
using draribex.InternetMonitor.AlertContexts;
using draribex.InternetMonitor.MonitorEntityResults;

namespace draribex.InternetMonitor.AlertStats
{
    /// <summary>
    /// 报警状态 RunOnDate状态
    /// </summary>
    public class AlertRunOnDate: AlertStat
    {
        private Monitor theMonitor;

        public AlertRunOnDate(Monitor nMonitor)
        {
            this.theMonitor = nMonitor;
            this.AlertStatsName = "runondate";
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
                // The entity's isSuccess is the only thing that decides the return value.
                MonitorEntityResult nMonitorEntityResult = theMonitor.runMoitorEntity();
                if (!nMonitorEntityResult.isSuccess)
                {
                }
                else
                {
                    result = true;
                }
            } catch(Exception ex)
            {
                draribex.Public.Log.AlertLog.setError(ex,"");
            }
            return result;
        }
    }
}
