/*
 * Reads and writes rows of the monitor-object table through the FullControl cursor base, exposing
 * the current row as a MonitorObjectUnit. Each load method closes any previous result, sets a
 * parameterised query and refreshes, always sorting default objects first. Deletion walks every
 * loaded row and removes its server entity, entity results and alerts before removing the rows
 * themselves. UpdateIsRun and IsRunUpdateToResult push a run flag change to the per-line results
 * through the object's type class. InsertDefaultMonitorAlert creates one default success alert per
 * server line of the object's group, plus optional email recipients.
 */
using System;
using draribex.Public.PFW;
using draribex.InternetMonitor.Lines;
using draribex.InternetMonitor.Monitors;
using draribex.InternetMonitor.MonitorEntitys;
using draribex.Public.Log;
using draribex.InternetMonitor.Control;
using System.Collections;
using draribex.InternetMonitor.MonitorEntityORM;
using draribex.InternetMonitor.ALertEntity;
using draribex.Public.Emails;

namespace draribex.InternetMonitor.MonitorGroupObject
{
	public class MonitorObject : FullControl
	{
		/// <summary>
		/// Group of the current row, loaded on first access and kept afterwards, so moving to
		/// another row does not reload it unless the setter replaces it.
		/// </summary>
		private MonitorGroup theMonitorGroup;
		public MonitorObject()
		{
			// PKey and TableName feed the base class's queries; singleData holds the current row,
			// built by newObject so that Unit can cast it back.
			PKey = "MonitorObjectKey";
			TableName = "draribex_InternetMonitor_MonitorObject";
			singleData = newObject();
			haveCacheObject = false;
		}
		public void loadMonitorObjectKey(int nMonitorObjectKey)
		{
			// Closing first drops the previous result and command so the new query starts clean.
			close();
			SQLText = "select * from  " + TableName + "   where MonitorObjectKey=@MonitorObjectKey order by isdefault desc";
			initCommand();
			addParameter(nMonitorObjectKey, "@MonitorObjectKey");
			refresh();
		}
		public void loadMonitorGroupKey(int nMonitorGroupKey)
		{
			close();
			// Default objects come first, then the rest by name.
			SQLText = "select * from  " + TableName + "   where MonitorGroupKey=@MonitorGroupKey order by isdefault desc,MonitorObjectName";
			initCommand();
			addParameter(nMonitorGroupKey, "@MonitorGroupKey");
			refresh();
		}
		public void loadMonitorGroupKeyAndMonitorObjectKey(int nMonitorGroupKey, int nMonitorObjectKey)
		{
			close();
			SQLText = "select * from  " + TableName + "   where MonitorGroupKey=@MonitorGroupKey and MonitorObjectKey=@MonitorObjectKey order by isdefault desc";
			initCommand();
			addParameter(nMonitorGroupKey, "@MonitorGroupKey");
			addParameter(nMonitorObjectKey, "@MonitorObjectKey");
			refresh();
		}
		public void DelAllMonitorObject()
		{
			// For each row, its server entity record, entity results and all alert rows are
			// removed and saved before moving on; only after the loop are the monitor-object rows
			// removed, so dependents go before their owners.
			if (!isEmpty())
			{
				firstRecord();
				for (int i = 0; i <= count() - 1; i++)
				{
					Unit.ServerEntity.removeRecord();
					Unit.ServerEntity.save();
					Unit.ServerEntityResultDel();
					Unit.MonitorAlert.removeAllRecord();
					Unit.MonitorAlert.save();
					nextRecord();
				}
				removeAllRecord();
				save();
			}
		}
		public MonitorGroup MonitorGroup
		{
			get
			{
				// The group key is read from whichever row is current at the first access.
				if (theMonitorGroup == null)
				{
					theMonitorGroup = new MonitorGroup();
					// The group reuses this object's DBAgent rather than opening its own.
					theMonitorGroup.DBAgent = DBAgent;
					theMonitorGroup.loadMonitorGroupKey(Unit.MonitorGroupKey);
				}
				return theMonitorGroup;
			}
			set { theMonitorGroup = value; }
		}
		public void UpdateIsRun(bool nisRun, MonitorGroupServerLine nMonitorGroupServerLine)
		{
			// A stop request counts as a change only if the unit was running, but a run request
			// always counts, so results are rewritten even when already running; for example isRun
			// true with nisRun true still writes results and updates.
			bool isChange = false;
			if (!nisRun)
			{
				if (Unit.isRun)
				{
					isChange = true;
					Unit.isRun = false;
				}
			}
			else
			{
				isChange = true;
				Unit.isRun = true;
			}
			if (isChange)
			{
				// Results are written before Unit.update() persists the new flag.
				IsRunUpdateToResult(nMonitorGroupServerLine);
				Unit.update();
			}
		}
		public void IsRunUpdateToResult(MonitorGroupServerLine nMonitorGroupServerLine)
		{
			// For every server line in the given cursor, the type class records the run state
			// under that line's key, advancing from wherever the cursor currently stands.
			if (!nMonitorGroupServerLine.isEmpty())
			{
				for (int j = 0; j <= nMonitorGroupServerLine.count() - 1; j++)
				{
					Unit.MonitorObjectTypeClass.IsRunUpdateToResult(nMonitorGroupServerLine.Unit.ServerLineKey);
					nMonitorGroupServerLine.nextRecord();
				}
			}
		}
		/// <summary>
		/// 插入默认监控对象
		/// </summary>
		public void InsertDefaultMonitorAlert(ArrayList nSelects)
		{
			// Loads the server lines of this object's group; each line gets its own default alert.
			MonitorGroupServerLine nMonitorGroupServerLine = new MonitorGroupServerLine();
			nMonitorGroupServerLine.DBAgent = DBAgent;
			nMonitorGroupServerLine.loadMonitorGroupKey(Unit.MonitorGroupKey);
			if (!nMonitorGroupServerLine.isEmpty())
			{
				for (int j = 0; j <= nMonitorGroupServerLine.count() - 1; j++)
				{
					MonitorAlert nMonitorAlert = new MonitorAlert();
					nMonitorAlert.DBAgent = DBAgent;
					// loadNull gives an empty cursor; beginAdd, insert, endAdd and save then add
					// one new row.
					nMonitorAlert.loadNull();
					nMonitorAlert.beginAdd();
					nMonitorAlert.Unit.MonitorObjectKey = Unit.MonitorObjectKey;
					nMonitorAlert.Unit.MonitorAlertName = "默认告警对象";
					// The default alert compares the result's isSuccess property with "=" against
					// True.
					nMonitorAlert.Unit.Property = "isSuccess";
					nMonitorAlert.Unit.PropertyName = "是否成功";
					nMonitorAlert.Unit.Operatore = "=";
					nMonitorAlert.Unit.AlertValueMin = "True";
					nMonitorAlert.Unit.PropertyType = "bool";
					nMonitorAlert.Unit.isDefault = true;
					nMonitorAlert.Unit.IsRun = true;
					nMonitorAlert.Unit.Times = 0;
					nMonitorAlert.Unit.AlertSuccessTimes = 0;
					nMonitorAlert.Unit.ServerLineKey = nMonitorGroupServerLine.Unit.ServerLineKey;
					nMonitorAlert.Unit.insert();
					nMonitorAlert.endAdd();
					nMonitorAlert.save();
					// Each selected account key that loads an email account gets an AlertAccount
					// linked to the new alert, sending recovery notices and using a threshold of 3
					// consecutive errors; keys with no account are skipped, and a value
					// Convert.ToInt32 cannot parse throws.
					if (nSelects != null && nSelects.Count >= 1)
					{
						EmailAcount nEmailAcount = new EmailAcount();
						nEmailAcount.DBAgent = this.DBAgent;
						for (int i = 0; i <= nSelects.Count - 1; i++)
						{
							nEmailAcount.loadEmailAcountKey(Convert.ToInt32(nSelects[i]));
							if (!nEmailAcount.isEmpty())
							{
								AlertAccount nAlertAccount = new AlertAccount();
								nAlertAccount.DBAgent = this.DBAgent;
								nAlertAccount.loadNull();
								nAlertAccount.beginAdd();
								nAlertAccount.Unit.MonitorAlertKey = nMonitorAlert.Unit.MonitorAlertKey;
								nAlertAccount.Unit.AlertSenderType = "email";
								nAlertAccount.Unit.AlertKey = Convert.ToInt32(nSelects[i]);
								nAlertAccount.Unit.isActive = true;
								nAlertAccount.Unit.isSendEveryReSuccess = false;
								nAlertAccount.Unit.isSendReSuccess = true;
								nAlertAccount.Unit.continueErrorCount = 3;
								nAlertAccount.Unit.insert();
								nAlertAccount.endAdd();
								nAlertAccount.save();
							}
							// Closing after every lookup lets the same cursor load the next key.
							nEmailAcount.close();
						}
					}

					nMonitorGroupServerLine.nextRecord();
				}
			}
			nMonitorGroupServerLine.close();
		}

		public MonitorObjectUnit Unit
		{
			get { return (MonitorObjectUnit)singleData; }
		}

		protected override UnitClass newObject()
		{
			return new MonitorObjectUnit();
		}
	}
}
