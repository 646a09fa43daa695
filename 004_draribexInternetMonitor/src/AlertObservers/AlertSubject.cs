/*
 * Contract for an object that registers and removes AlertObserver instances and passes an
 * AlertContext to them through notifyObserver.
 */
namespace draribex.InternetMonitor.AlertObservers
{
    using draribex.InternetMonitor.Config;
    using draribex.InternetMonitor.AlertContexts;

    public interface AlertSubject
    {
        bool registerObserver(AlertObserver nAlertObserver);
        bool removeObserver(AlertObserver nAlertObserver);
        void notifyObserver(AlertContext nAlertContext);
    }
}
