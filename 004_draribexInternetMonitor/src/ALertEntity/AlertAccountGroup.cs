/*
 * Builds a set of alert senders from the account records attached to a monitor alert unit, then
 * passes alert contexts to them. The constructor works on a clone of the given unit and walks its
 * account list with the count and nextRecord cursor. For each active record whose sender type is
 * "email" it registers an EmailAlerter on an Alerter subject. sendAlert logs the unit's run log
 * and hands the context to the subject's notifyObserver. More observers can be added through
 * AddAlertObserver.
 */
using System;
using draribex.InternetMonitor.AlertObservers;
using draribex.Public.PFW;
using draribex.InternetMonitor.AlertContexts;
using draribex.Public.Log;
using draribex.Public.ClientDB;
using System.Data.SqlClient;

namespace draribex.InternetMonitor.ALertEntity
{
    public class AlertAccountGroup
    {
        AlertSubject theAlertSubject;
        AlertAccount theAlertAccount;
        DBAgent theDBAgent;

        MonitorAlertUnit theMonitorAlertUnit;

        public MonitorAlertUnit MonitorAlertUnit
        {
            get { return theMonitorAlertUnit; }
            set { theMonitorAlertUnit = value; }
        }
        public DBAgent DBAgent
        {
            get { return theDBAgent; }
            set { theDBAgent = value; }
        }
        public AlertAccount AlertAccount
        {
            get
            {
                return theAlertAccount;
            }
        }
        public AlertAccountGroup(MonitorAlertUnit nMonitorAlertUnit)
        {
            theMonitorAlertUnit = (MonitorAlertUnit)nMonitorAlertUnit.Clone();
            theAlertAccount = theMonitorAlertUnit.AlertAccount;
            theAlertSubject = new Alerter();
            if (theAlertAccount.isEmpty() == false)
            {
                // Makes count() passes, reading the current record through Unit and calling
                // nextRecord at the end of every pass, active or not, so the cursor moves one
                // record per pass.
                for (int i = 0; i <= theAlertAccount.count() - 1; i++)
                {
                    if (theAlertAccount.Unit.isActive)
                    {
                        // Only the "email" sender type creates an observer; records with any other
                        // type are passed over without a log entry.
                        switch (theAlertAccount.Unit.AlertSenderType)
                        {
                            case "email":
                                AlertLog.setDebug(null, "添加email告警对象：" + theAlertAccount.Unit.GetRunLog());
                                EmailAlerter theEmailAlerter = new EmailAlerter(theAlertAccount.Unit);
                                AddAlertObserver(theEmailAlerter);
                                break;
                        }
                    }
                    theAlertAccount.nextRecord();
                }
            }
            
        }
        
        public void AddAlertObserver(AlertObserver nAlertObserver)
        {
            theAlertSubject.registerObserver(nAlertObserver);
        }
        public void sendAlert(AlertContext nAlertContext)
        {
            try
            {
                AlertLog.setDebug(null, "通知告警观察者发送告警：" + nAlertContext.MonitorAlertUnit.GetRunLog());
                theAlertSubject.notifyObserver(nAlertContext);
            }catch(Exception e){
                AlertLog.setError(e, "");}
        }
    }
}
