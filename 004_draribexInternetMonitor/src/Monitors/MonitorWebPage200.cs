/*
 * Web page monitor that works on its own Clone of the object unit. It records each result or error
 * by queueing an insert through MonitorSQLUpdate, tagged with the server line key, rather than
 * writing it at once.
 */
using System;
using System.Threading;
using draribex.InternetMonitor.MonitorEntitys;
using draribex.InternetMonitor.MonitorEntityResults;
using draribex.InternetMonitor.Control;

using draribex.InternetMonitor.MonitorGroupObject;
using draribex.InternetMonitor.Lines;
using draribex.InternetMonitor.MonitorEntityORM;

namespace draribex.InternetMonitor.Monitors
{
    public class MonitorWebPage200:Monitor
    {

        private WebPage200ResultSQLCommand theWebPage200ResultSQLCommand = new WebPage200ResultSQLCommand();


        public MonitorWebPage200(MonitorObjectUnit nMonitorObjectUnit)
        {
	
			//监控对象
			MonitorObjectUnit = (MonitorObjectUnit)nMonitorObjectUnit.Clone();

			//监控实体
			MonitorEntity = (MonitorEntityWebPage200) MonitorObjectUnit.MonitorEntity;

			// The result command uses the clone's DB agent; init runs only after the unit, entity
			// and agent are set.
			theWebPage200ResultSQLCommand.DBAgent = MonitorObjectUnit.DBAgent;

			init();
        }


        protected override void recordMonitorEntity(MonitorEntityResult nMonitorEntityResult)
        {

			// Failures in building or queueing the insert are logged and swallowed, so recording
			// never throws to the caller.
			try
			{
				MonitorSQLUpdate.add(theWebPage200ResultSQLCommand.insert(MonitorObjectUnit.MonitorEntityKey, (MonitorEntityWebPage200Result)nMonitorEntityResult, MonitorServerLine.getServerLineKey()));

			}
			catch (Exception ex)
			{
				draribex.Public.Log.AlertLog.setError(ex, "");
			}

        }
        public override void RecordErrorResult()
        {
			try
			{
				MonitorSQLUpdate.add(theWebPage200ResultSQLCommand.InsertError(MonitorObjectUnit.MonitorEntityKey, MonitorServerLine.getServerLineKey()));
			  
			}
			catch (Exception ex)
			{
				draribex.Public.Log.AlertLog.setError(ex, "");
			}
        }
    }
}
