/*
 * A holding state a monitor enters while its group's default check is failing. It records one
 * error result per stay. Once the group recovers, it puts the monitor back into the state it came
 * from and runs that state straight away. SetOldAlertStat must be called before the state can
 * recover, because the stored old state is what it returns to.
 */
using System;
using draribex.InternetMonitor.MonitorEntityResults;
using draribex.InternetMonitor.AlertContexts;
using draribex.InternetMonitor.Monitors;
using System.Runtime.CompilerServices;
using draribex.Public.Log;

namespace draribex.InternetMonitor.AlertStats
{
    /// <summary>
    /// 告警状态类 [AlertDefaultError.cs]
    /// </summary>
    public class AlertDefaultError : AlertStat
    {
        private AlertStat theOldAlertStat;
        private bool theisAlreadyInsert = false;
        private Monitor theMonitor;
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="nMonitor">监控处理者</param>
        public AlertDefaultError(Monitor nMonitor)
        {
            theMonitor = nMonitor;
            AlertStatsName = "defaulterror";
        }
        /// <summary>
        /// 设置原来的状态
        /// </summary>
        /// <param name="nAlertStat"></param>
        public void SetOldAlertStat(AlertStat nAlertStat)
        {
            theOldAlertStat = nAlertStat;
            // Clearing the flag lets each new entry into this state record its error row again.
            isAlreadyInsert = false;
        }
        /// <summary>
        /// 是否已更新
        /// </summary>
        public bool isAlreadyInsert
        {
            get { return theisAlreadyInsert; }
            set { theisAlreadyInsert = value; }
        }
        /// <summary>
        /// 覆盖 处理监控
        /// </summary>
        /// <returns>true ok false exception</returns>
        public override bool dealMonitor()
        {
            bool isok = false;
            try
            {
                if (theMonitor.GroupMonitor.isDefaultNOSuccess)
                {
                    // Three calls while the group is still failing record only one error result.
                    if (!isAlreadyInsert)
                    {
                        theMonitor.RecordErrorResult();
                        isAlreadyInsert = true;
                    }
                }
                else {
                    // The old state is restored before it runs, so any state change it makes
                    // during dealMonitor is the one that stays.
                    theMonitor.setAlertStat(theOldAlertStat);
                    isok = theOldAlertStat.dealMonitor();
                    isAlreadyInsert = false;
                }


            }
            catch (Exception ex)
            {
                AlertLog.setError(ex, "");
            }
            // Returns false while the group is failing or after an exception, otherwise the old
            // state's result.
            return isok;
        }

    }
}
