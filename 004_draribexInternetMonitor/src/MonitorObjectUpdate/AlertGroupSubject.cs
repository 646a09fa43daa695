/*
 * Keeps a process-wide static table of alert groups keyed by MonitorObjectKey, so other code can
 * look up the group for a monitored object. Registering a key that is already present keeps the
 * first group and ignores the new one. Removing an absent key does nothing, and fetching one
 * returns null. ClearAll swaps in a new empty table.
 */
using draribex.InternetMonitor.ALertEntity;
using draribex.InternetMonitor.Config;
using draribex.Public.Log;
using System.Collections;
using System.Collections.Generic;

namespace draribex.InternetMonitor.MonitorObjectUpdate
{
    public static class AlertGroupSubject
    {
        static Hashtable Alerts = new Hashtable();

        public static void registerObserver(MonitorAlertGroup nMonitorAlertGroup)
        {
            if (Alerts.ContainsKey(nMonitorAlertGroup.MonitorObjectKey) ==false)
            {
                Alerts.Add(nMonitorAlertGroup.MonitorObjectKey, nMonitorAlertGroup);
            }
        }

        public static void removeObserver(MonitorAlertGroup nMonitorAlertGroup)
        {
            if (Alerts.ContainsKey(nMonitorAlertGroup.MonitorObjectKey))
            {
                Alerts.Remove(nMonitorAlertGroup.MonitorObjectKey);
            }
        }

        public static MonitorAlertGroup getObserver(int nMonitorObjectKey)
        {
            if (Alerts.ContainsKey(nMonitorObjectKey))
            {
                return (MonitorAlertGroup)Alerts[nMonitorObjectKey];
            }
            else
            {
                return null;
            }
        }

        public static void ClearAll()
        {
            Alerts = new Hashtable();
        }



    }
}
