/*
 * Contract for a component that takes one MonitorEntityResult and handles it in DealMonitor,
 * returning a bool.
 */
namespace draribex.InternetMonitor.AlertStats
{
    using draribex.Public.PFW;
    using draribex.Public.ClientDB;
    using draribex.Public;
    using draribex.Public.Log;
    using draribex.InternetMonitor.Config;
    using draribex.InternetMonitor.Control;
    using draribex.InternetMonitor.AlertContexts;
    using draribex.InternetMonitor.MonitorEntityResults;
    using draribex.InternetMonitor.AlertObservers;
    using draribex.InternetMonitor.MonitorObjectTypeClasss;
    using draribex.InternetMonitor.ALertEntity;

    public interface AlertCompare
    {
        /// <summary>
        /// The meaning of the returned bool is set by each implementation.
        /// </summary>
        bool DealMonitor(MonitorEntityResult nResult);
    }
}
