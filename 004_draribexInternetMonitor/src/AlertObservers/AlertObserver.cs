/*
 * Abstract base for an alert sender: each subclass keeps the account record it alerts, readable
 * through AlertAccountUnit, plus an alert template, and implements Alert to act on a context.
 */
using draribex.InternetMonitor.ALertEntity;
using draribex.InternetMonitor.AlertContexts;

namespace draribex.InternetMonitor.AlertObservers
{
    public abstract class AlertObserver
    {
        protected AlertAccountUnit theAlertAccountUnit = null;
        public AlertAccountUnit AlertAccountUnit
        {
            get { return theAlertAccountUnit; }
        }
       
        protected AlertTemplate theAlertTemplate;//告警模块
       // 告警方式
      
        public  abstract  void Alert(AlertContext nAlertContext);
    }
   
}
