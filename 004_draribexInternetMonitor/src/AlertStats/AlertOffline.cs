/*
 * The offline state of a monitor. It retries the check only after a back-off delay, in minutes,
 * taken from the slash-separated errorPauseTime setting. A successful retry returns the monitor to
 * online, sends a re-success alert and resets the back-off. A failing group default check diverts
 * a non-default monitor to the default-error state instead.
 */
using System;
using draribex.InternetMonitor.MonitorEntityORM;
using draribex.InternetMonitor.AlertContexts;
using draribex.InternetMonitor.MonitorEntityResults;
using draribex.InternetMonitor.Monitors;
using System.Runtime.CompilerServices;
using draribex.Public.Log;

namespace draribex.InternetMonitor.AlertStats
{
    /// <summary>
    /// 告警状态类
    /// </summary>
    public class AlertOffline : AlertStat
    {
        private Monitor theMonitor;
        private int errorPauseTimesCount = 0;
        private String[] errorPauseTimes;
        /// <summary>
        /// Defaults to DateTime.MinValue, so the first isDeal call passes at once unless
        /// lastRunTime was set.
        /// </summary>
        private DateTime thelastRunTime;
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="nMonitor">监控处理者</param>
        public AlertOffline(Monitor nMonitor)
        {
            theMonitor = nMonitor;
            // For example, "1/5/10" gives delays of 1, 5 and 10 minutes.
            errorPauseTimes = theMonitor.MonitorObjectUnit.errorPauseTime.Split(Convert.ToChar("/"));
            AlertStatsName = "offline";
        }
        /// <summary>
        /// 上次运行时间
        /// </summary>
        public DateTime lastRunTime
        {
            get { return thelastRunTime; }
            set { thelastRunTime = value; }
        }
        /// <summary>
        /// 检查时间是否符合减免条件
        /// </summary>
        /// <returns></returns>
        public bool isDeal()
        {
            bool isok = false;
            // The index is clamped to the last entry, so once every step is used the last delay
            // repeats.
            if (errorPauseTimesCount > errorPauseTimes.Length - 1)
            {//判断所有减压循环
                errorPauseTimesCount = errorPauseTimes.Length - 1;
            }

            // With "1/5/10" and a last run at 10:00, the first retry is due at 10:01 and the count
            // goes to 1. The next retry comes 5 minutes after that run. From the third retry on,
            // the count is clamped to 2, so the delay is 10 minutes every time.
            if (lastRunTime.AddMinutes(Convert.ToDouble(errorPauseTimes[errorPauseTimesCount])) <= DateTime.Now)
            {//符合检查
                isok = true;
                lastRunTime = DateTime.Now;
                errorPauseTimesCount++;
            }
            else
            {//不符合检查
                // No check runs on this call, and dealMonitor returns false.
                AlertLog.setDebug(null, "离线状态在时间间隔 " + errorPauseTimes[errorPauseTimesCount].ToString() + " 分暂停在线监控:" + theMonitor.MonitorObjectUnit.GetRunLog());
            }
            return isok;
        }
        /// <summary>
        /// notes 处理监控
        /// </summary>
        /// <returns>处理是否正常</returns>
        public override bool dealMonitor()
        {
            bool isok = false;
            try
            {
                AlertLog.setDebug(null, "执行状态运行：" + this.ToString() + " " + theMonitor.MonitorObjectUnit.GetRunLog());


                // Only non-default monitors leave for the default-error state here. The default
                // monitor keeps retrying on its own back-off.
                if (theMonitor.GroupMonitor.isDefaultNOSuccess && !theMonitor.isDefault)
                {//group0 毁灭 单监控异常 终止操作
                    theMonitor.UpdateToDefaultError();
                    return false;
                }
                if (isDeal())
                {
                    MonitorEntityResult nresult = theMonitor.runMoitorEntity();
                    // A failed result that is not a default failure leaves the monitor offline.
                    // The back-off index has already advanced, so the next wait is longer.
                    if(!nresult.isDefaultNOSuccess)
                    {
                        if (nresult.isSuccess)//成功
                        {
                            // The monitor is set online before the alert is sent.
                            // UpdateToAlertStat is called after the back-off reset.
                            theMonitor.UpdateToOnLineStat();
                            AlertContextReSuccess theAlertContextReSuccess = new AlertContextReSuccess();
                            theAlertContextReSuccess.MonitorEntityResult = nresult;
                            theMonitor.sendAlert(theAlertContextReSuccess);
                            errorPauseTimesCount = 0;
                            theMonitor.UpdateToAlertStat();
                            AlertLog.setDebug(null, "恢复正常状态：" + theMonitor.MonitorObjectUnit.GetRunLog());
                            isok = true;
                        }
                    }
                    else {
                        if(!theMonitor.isDefault)
                        {
                            theMonitor.UpdateToDefaultError();
                        }
                        // Marks the monitor itself once its own result reports the default
                        // failure.
                        theMonitor.isDefaultNOSuccess = true;
                    }
                }
            }
            catch (Exception ex)
            {
                AlertLog.setError(ex, "");
            }
                // True only when the monitor recovered on this call.
                return isok;
        }
    }
}
