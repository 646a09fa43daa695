/*
 * Web page monitor whose constructor works on a clone of the given monitor object unit. It takes
 * the clone's entity as a MonitorEntityWebPage, gives the result command the clone's DBAgent and
 * then calls init.
 */
using System;
using draribex.InternetMonitor.MonitorGroupObject;

using draribex.InternetMonitor.MonitorEntitys;

using draribex.InternetMonitor.MonitorEntityResults;
using draribex.InternetMonitor.MonitorEntityORM;
using draribex.Public.Log;

namespace draribex.InternetMonitor.Monitors
{
    public class MonitorWebPage : Monitor
    {
        private WebPageResultSQLCommand theWebPageResultSQLCommand = new WebPageResultSQLCommand();
        public MonitorWebPage(MonitorObjectUnit nMonitorObjectUnit)
        {
            this.MonitorObjectUnit =(MonitorObjectUnit) nMonitorObjectUnit.Clone();
            // The cast throws InvalidCastException when the unit's entity is not a web page
            // entity.
            this.MonitorEntity = (MonitorEntityWebPage)this.MonitorObjectUnit.MonitorEntity;
            theWebPageResultSQLCommand.DBAgent = this.MonitorObjectUnit.DBAgent;
            // init runs last so it sees the unit, the entity and the command already set.
            init();
        }
        protected override void recordMonitorEntity(MonitorEntityResult nMonitorEntityResult)
        {
            try
            {
            }
            catch (Exception e)
            {
                AlertLog.setError(e, "");}
        }

        public override void RecordErrorResult()
        {
            try
            {
            }
            catch (Exception e)
            {
                AlertLog.setError(e,"");}
        }
    }
}
