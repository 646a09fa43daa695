/*
 * Monitor entity for web pages. It keeps the unit returned by Clone and its server entity cast to
 * a web page entity, but its single check returns no result.
 */
using draribex.InternetMonitor.MonitorGroupObject;
using draribex.InternetMonitor.MonitorEntityORM;
using draribex.InternetMonitor.MonitorEntityResults;
using draribex.InternetMonitor.ServerCommand;

namespace draribex.InternetMonitor.MonitorEntitys
{
    public class MonitorEntityWebPage : MonitorEntity
    {
        private WebPageEntity theWebPageEntity;
        private draribex.InternetMonitor.ServerCommand.WebPageServer theWebPageServer = new WebPageServer();

        public MonitorEntityWebPage(draribex.InternetMonitor.MonitorGroupObject.MonitorObjectUnit nMonitorObjectUnit)
            : base()
        {

            // The entity works on the object returned by Clone, not on the unit passed in.
            theMonitorObjectUnit = (MonitorObjectUnit)nMonitorObjectUnit.Clone();
            // Throws an InvalidCastException if the unit's ServerEntity is not a WebPageEntity.
            theWebPageEntity = (WebPageEntity)theMonitorObjectUnit.ServerEntity;

        }

        protected override MonitorEntityResult RunOne()
        {
            // Always returns null, so callers of RunOne get no result from this entity.
            return null;
        }

    }
}
