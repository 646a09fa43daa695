/*
 * Implements the "weburl" type by delegating every operation to the WebPage200 entity, result,
 * monitor and report classes. Every member works on this instance's unit, using its
 * MonitorEntityKey to select rows and its DBAgent for database access. Database commands are
 * created, used for one call and closed within the same method, so nothing stays open between
 * calls.
 */
using System;
using System.Threading;
using draribex.InternetMonitor.Monitors;
using draribex.Public.Log;
using draribex.InternetMonitor.MonitorEntitys;
using draribex.Public.PFW;
using draribex.InternetMonitor.MonitorEntityORM;
using draribex.InternetMonitor.Reports;
using draribex.InternetMonitor.MonitorGroupObject;

namespace draribex.InternetMonitor.MonitorObjectTypeClasss
{
	public class MonitorObjectTypeClassWebUrl : MonitorObjectTypeClass
	{
		public MonitorObjectTypeClassWebUrl(MonitorObjectUnit nMonitorObjectUnit)
		{
			this.MonitorObjectUnit =(MonitorObjectUnit) nMonitorObjectUnit.Clone();
			// Matches the name the factory switches on for this type.
			this.ClassName = "weburl";
		}

		public override FullControl ServerEntity()
		{
			WebPage200Entity nWebPage200Entity = new WebPage200Entity();
			nWebPage200Entity.DBAgent = this.MonitorObjectUnit.DBAgent;
			// Returns an open cursor positioned on the entity row; the caller works with it and
			// closes it.
			nWebPage200Entity.loadMonitorEntityKey(this.MonitorObjectUnit.MonitorEntityKey);
			return nWebPage200Entity;
		}

		public override void ServerEntityResultDel()
		{
			WebPage200ResultSQLCommand nCommand = new WebPage200ResultSQLCommand();
			nCommand.DBAgent = this.MonitorObjectUnit.DBAgent;
			// Deletes all stored results for this entity key in one command.
			nCommand.DelAllResult(this.MonitorObjectUnit.MonitorEntityKey);
			nCommand.close();
			nCommand = null;
		}

		public override MonitorEntity MonitorEntity()
		{
			return (new MonitorEntityWebPage200(this.MonitorObjectUnit));
		}

		public override draribex.InternetMonitor.Monitors.Monitor Monitor()
		{
			return new MonitorWebPage200(this.MonitorObjectUnit);
		}
		public override void IsRunUpdateToResult(String nServerLineKey)
		{
			WebPage200ResultSQLCommand nCommand = new WebPage200ResultSQLCommand();
			nCommand.DBAgent = this.MonitorObjectUnit.DBAgent;
			// Writes the unit's isRun flag as a run-state result for the given server line.
			nCommand.InsertMonitorEntityPingResultRunStat(this.MonitorObjectUnit.MonitorEntityKey, nServerLineKey, this.MonitorObjectUnit.isRun);
			nCommand.close();
			nCommand = null;
		}
		public override EntityResultReport EntityResultReport(string nServerLineKey)
		{
			// The report is only configured with entity key, agent and line key; running it is up
			// to the caller.
			WebPage200ResultReport nWebPage200ResultReport = new WebPage200ResultReport();
			nWebPage200ResultReport.MonitorEntityKey = MonitorObjectUnit.MonitorEntityKey;
			nWebPage200ResultReport.DBAgent = MonitorObjectUnit.DBAgent;
			nWebPage200ResultReport.ServerLineKey = nServerLineKey;
			return nWebPage200ResultReport;
		}
	}
}
