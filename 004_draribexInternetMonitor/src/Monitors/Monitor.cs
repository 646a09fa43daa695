/*
 * Base for a per-object monitor that runs its entity and drives a set of alert state objects
 * (online, error, offline, default error, run-on-date). runMoitorEntity runs the entity once; on
 * failure it runs the default monitor if one applies, on success it sends other alerts and records
 * results at a throttled interval. monitor() delegates one step to the current alert state, which
 * moves the monitor between states through the getter and UpdateTo methods. Subclasses must call
 * init before monitor so a current state exists; it restores the state saved by UpdateToAlertStat.
 */
using System;
using draribex.InternetMonitor.AlertStats;
using draribex.InternetMonitor.MonitorEntitys;
using draribex.InternetMonitor.MonitorGroupObject;
using draribex.Public.Log;
using draribex.InternetMonitor.MonitorEntityResults;
using draribex.InternetMonitor.ALertEntity;
using draribex.InternetMonitor.Control;
using draribex.InternetMonitor.AlertContexts;

namespace draribex.InternetMonitor.Monitors
{
	public abstract class Monitor
	{
		protected AlertError theAlertError;
		protected AlertOffline theAlertOffline;
		protected AlertOnline theAlertOnline;
		protected AlertDefaultError theAlertDefaultError;
		protected AlertRunOnDate theAlertRunOnDate;
		protected AlertStat currentAlertStat;
		/// <summary>
		/// Both times start at DateTime.MinValue, so the first cycle check passes and the first
		/// success is recorded.
		/// </summary>
		private DateTime lastRunTime;
		private DateTime lastRecordTime;
		private bool theisDefault = false;
		private bool theisDefaultNOSuccess = false;
		private MonitorEntity theMonitorEntity;
		private MonitorGroupUnit theMonitorGroupUnit;
		private MonitorObjectUnit theMonitorObjectUnit;
		private Monitor thedefaultMonitor;
		private GroupMonitor theGroupMonitor;
		private MonitorAlertGroup theMonitorAlertGroup;
		/// <summary>
		/// Consecutive error count, restored by init in the error state, cleared on return to
		/// online and saved with the alert state.
		/// </summary>
		private int thecontinueErrorCount = 0;

		public MonitorEntity MonitorEntity
		{
			get { return theMonitorEntity; }
			set { theMonitorEntity = value; }
		}
		public MonitorGroupUnit MonitorGroupUnit
		{
			get { return theMonitorGroupUnit; }
			set { theMonitorGroupUnit = value; }
		}
		public MonitorObjectUnit MonitorObjectUnit
		{
			get { return theMonitorObjectUnit; }
			set { theMonitorObjectUnit = value; }
		}
		public Monitor defaultMonitor
		{
			get { return thedefaultMonitor; }
			set { thedefaultMonitor = value; }
		}
		public GroupMonitor GroupMonitor
		{
			get { return theGroupMonitor; }
			set { theGroupMonitor = value; }
		}
		public bool isDefault
		{
			get { return theisDefault; }
			set { theisDefault = value; }
		}
		public bool isDefaultNOSuccess
		{
			get { return theisDefaultNOSuccess; }
			set { theisDefaultNOSuccess = value; }
		}

		public MonitorAlertGroup MonitorAlertGroup
		{
			get
			{
				// Taken from the object unit and given the group unit on first access; later
				// changes to the group unit are not copied in.
				if (theMonitorAlertGroup == null)
				{
					theMonitorAlertGroup = MonitorObjectUnit.MonitorAlertGroup;
					theMonitorAlertGroup.MonitorGroupUnit = theMonitorGroupUnit;
				}
				return theMonitorAlertGroup;
			}
		}

		public Monitor()
		{
		}
		public bool isMonitorCycleRun()
		{
			bool isRun = false;
			// Checking also consumes the slot: with MonitorCycle 60, a call 61 seconds after the
			// last run returns true and resets the timer, while one at 30 seconds returns false.
			if ((DateTime.Now - lastRunTime).TotalSeconds >= theMonitorObjectUnit.MonitorCycle)
			{
				isRun = true;
				lastRunTime = DateTime.Now;
			}
			return isRun;
		}
		public bool isRunDefault()
		{
			// Only a non-default monitor whose default monitor's object is running may fall back
			// to it.
			if ((!this.isDefault && this.defaultMonitor != null) && this.defaultMonitor.MonitorObjectUnit.isRun)
			{
				return true;
			}
			else
				return false;
		}

		public MonitorEntityResult runMoitorEntity()
		{
			AlertLog.setDebug(null, "执行监控实体：" + this.theMonitorObjectUnit.GetRunLog());
			// The entity run sits outside the try, so its exceptions reach the caller, while
			// failures in alerting or recording are only logged.
			MonitorEntityResult  starMonitorEntityResult = theMonitorEntity.Run();
			try
			{
				//看看有没有默认告警
				if (!starMonitorEntityResult.isSuccess && this.isRunDefault())
				{
					//运行默认告警对象
					if (!defaultMonitor.monitor())
					{
						starMonitorEntityResult.isDefaultNOSuccess = true;
					}
				}
				else if (starMonitorEntityResult.isSuccess)
				{
					// On success, other alerts go out every time, but recording waits
					// MonitorValueRecordCycle minutes; with 5, successes at 10:00, 10:03 and 10:05
					// record at 10:00 and 10:05 only.
					MonitorAlertGroup.SendOtherAlert(starMonitorEntityResult);
					//告警后，也不能马上进行记录，也得到时间才能记录
					if ((DateTime.Now - lastRecordTime).TotalMinutes >= theMonitorObjectUnit.MonitorValueRecordCycle)
					{
						AlertLog.setDebug(null, "记录结果：" + this.theMonitorObjectUnit.GetRunLog());
						lastRecordTime = DateTime.Now;
						recordMonitorEntity(starMonitorEntityResult);
					}
				}
			}
			catch (Exception e)
			{
				AlertLog.setError(e, "");
			}
			return starMonitorEntityResult;
		}
		public bool monitor()
		{
			bool b = false;
			try
			{
				// The flag is cleared before each step; an exception is logged and the step
				// reports false.
				theisDefaultNOSuccess = false;
				b = currentAlertStat.dealMonitor();
			}
			catch (Exception e)
			{
				AlertLog.setError(e, "");
			}
			return b;
		}
		/// <summary>
		/// 只保存错误状态
		/// </summary>
		public void UpdateToAlertStat()
		{
			MonitorObjectSQLCommand nCommand = new MonitorObjectSQLCommand();
			nCommand.DBAgent = this.theMonitorObjectUnit.DBAgent;
			// The update is queued on MonitorSQLUpdate, storing the state name and error count.
			MonitorSQLUpdate.add(nCommand.UpdateAlertStat(this.theMonitorObjectUnit.MonitorObjectKey, this.currentAlertStat.AlertStatsName,this.continueErrorCount));
		}
		protected void init()
		{
			// Run type 1 creates only the run-on-date state, leaving the other states null.
			if (theMonitorObjectUnit.MonitorRunType == 1)
			{
				theAlertRunOnDate = new AlertRunOnDate(this);
				currentAlertStat = theAlertRunOnDate;
				return;
			}
			theAlertError = new AlertError(this);
			theAlertOffline = new AlertOffline(this);
			theAlertOnline = new AlertOnline(this);
			theAlertDefaultError = new AlertDefaultError(this);
			// A saved "error" also restores the error count, "offline" resumes offline, and any
			// other or empty value starts online.
			if (theMonitorObjectUnit.AlertStats != "")
			{
				switch (theMonitorObjectUnit.AlertStats)
				{
					case ("error"):
						currentAlertStat = theAlertError;
						continueErrorCount = theMonitorObjectUnit.AlertContinueErrorCount;
						break;
					case ("offline"):
						currentAlertStat = theAlertOffline;
						break;
					default:
						currentAlertStat = theAlertOnline;
						break;
				}
			}
			else
				currentAlertStat = theAlertOnline;
		}
		public void sendAlert(AlertContext nAlertContext)
		{
			AlertLog.setDebug(null, "发生默认告警对象：" + theMonitorObjectUnit.GetRunLog());
			// The context gets this monitor's group and object units before the alert group sends
			// it.
			nAlertContext.MonitorGroupUnit = theMonitorGroupUnit;
			nAlertContext.MonitorObjectUnit = theMonitorObjectUnit;
			MonitorAlertGroup.SendDefaultAlert(nAlertContext);
		}
		public void UpdateToOnLineStat()
		{
			currentAlertStat = getAlertOnline();
			continueErrorCount = 0;
		}
		public void UpdateToDefaultError()
		{
			AlertLog.setDebug(null,"默认告警对象发生错误，记录非默认告警对象的错误记录："+ this.theMonitorObjectUnit.GetRunLog());
			// The default-error state is fetched before the current state is replaced, because it
			// stores the current state as the one to return to.
			currentAlertStat = getAlertDefaultError();
			RecordErrorResult();
		}

		public void setAlertStat(AlertStat nAlertStat)
		{
			currentAlertStat = nAlertStat;
		}
		public abstract void RecordErrorResult();
		protected abstract void recordMonitorEntity(MonitorEntityResult nMonitorEntityResult);

		public int continueErrorCount
		{
			get { return thecontinueErrorCount; }
			set { thecontinueErrorCount = value; }
		}

		public AlertError getAlertError()
		{

			return theAlertError;
		}
		public AlertOffline getAlertOffline()
		{
			// Handing out the offline state stamps its lastRunTime with the current time.
			theAlertOffline.lastRunTime = DateTime.Now;
			return theAlertOffline;
		}
		public AlertOnline getAlertOnline()
		{
			return theAlertOnline;
		}
		public AlertDefaultError getAlertDefaultError()
		{
			theAlertDefaultError.SetOldAlertStat(currentAlertStat);
			theAlertDefaultError.isAlreadyInsert = true;
			return theAlertDefaultError;
		}
		public AlertRunOnDate getAlertRunOnDate()
		{

			return theAlertRunOnDate;
		}
	}
}
