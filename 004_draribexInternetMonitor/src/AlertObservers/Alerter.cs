/*
 * Keeps a list of alert observers, refusing duplicates, and hands each alert context to every
 * registered observer in registration order. Each hand-off is logged at debug level first.
 */
using System;
using System.Collections.Generic;
using draribex.InternetMonitor.AlertContexts;
using draribex.Public.Log;

namespace draribex.InternetMonitor.AlertObservers
{/// <summary>
/// 监控结果类 [Alerter.cs]
/// </summary>
    public class Alerter : AlertSubject
    {
        private System.Collections.ArrayList theAlertObserver = new System.Collections.ArrayList();
        public Boolean registerObserver(AlertObserver nAlertObserver)
        {
            // IndexOf compares with Equals, so an observer already in the list is not added again
            // and the call returns false.
            if (theAlertObserver.IndexOf(nAlertObserver) == -1)
            {
                theAlertObserver.Add(nAlertObserver);
                return true;
            }
            return false;
        }

        public Boolean removeObserver(AlertObserver nAlertObserver)
        {
            if (theAlertObserver.IndexOf(nAlertObserver) != -1)
            {
                theAlertObserver.Remove(nAlertObserver);
                return true;
            }
            return false;
        }


        public void notifyObserver(AlertContext nAlertContext)
        {
            // There is no try/catch here, so an exception from one observer's Alert leaves the
            // later observers in the list unnotified.
            for (int i = 0; i <= theAlertObserver.Count - 1; i++)
            {
                AlertObserver theAlertObserver2 = (AlertObserver)theAlertObserver[i];
                AlertLog.setDebug(null, "遍历告警接受者：" + theAlertObserver2.ToString() + " " + nAlertContext.MonitorAlertUnit.GetRunLog());
                theAlertObserver2.Alert(nAlertContext);
            }

        }
    }
}
