/*
 * Abstract base for an alert statistic with a subclass-defined dealMonitor check and a name that
 * is stored and returned trimmed.
 */
using System;

namespace draribex.InternetMonitor.AlertStats
{
    public abstract class AlertStat
    {
        public abstract Boolean dealMonitor();
        //告警名字
        private string theAlertStatsName = "";

        public string AlertStatsName
        {
            get { return theAlertStatsName.Trim(); }
            set { theAlertStatsName = value.Trim(); }
        }
      
    }
}
