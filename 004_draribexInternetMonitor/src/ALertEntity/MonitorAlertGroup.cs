/*
 * Routes alerts for one monitored object. A default alert goes to the account group of the
 * object's default alert record, and other results are checked against every running non-default
 * record. Both targets are cached on first use and dropped together when isUpdate is set; the
 * alert records are then reloaded by object key. Both send methods log and swallow every
 * exception.
 */
using System;
using System.Collections;
using draribex.InternetMonitor.Control;
using draribex.InternetMonitor.AlertContexts;
using draribex.Public.Log;
using draribex.InternetMonitor.MonitorGroupObject;
using draribex.InternetMonitor.MonitorObjectUpdate;

namespace draribex.InternetMonitor.ALertEntity
{
    public class MonitorAlertGroup
    {
        
        /// <summary>
        /// Replaced by the object unit's MonitorAlert in the constructor, and by a newly loaded one
        /// on each update.
        /// </summary>
        private MonitorAlert theMonitorAlert = new MonitorAlert();
        /// <summary>
        /// Supplies the object key, the agent used on reload, and the unit given to each compare.
        /// </summary>
        private MonitorObjectUnit theMonitorObjectUnit;

        /// <summary>
        /// Null until SendOtherAlert first runs. An empty list stays cached and is rebuilt only
        /// after the next update.
        /// </summary>
        private ArrayList MonitorAlertCompares;
		private bool theisUpdate=false;
        /// <summary>
        /// Null until SendDefaultAlert first runs.
        /// </summary>
        private AlertAccountGroup DefaultAlertAccountGroup;
        private draribex.Public.ClientDB.DBAgent theDBAgent;
		/// <summary>
		/// Copied into each compare when the list is built, so a later change reaches compares only
		/// after the next rebuild.
		/// </summary>
		private MonitorGroupUnit theMonitorGroupUnit;
        /// <summary>
        /// 数据库代理
        /// </summary>
        public draribex.Public.ClientDB.DBAgent DBAgent
        {
            get { return theDBAgent; }
            set { theDBAgent = value; }
        }
        /// <summary>
        /// 监控组单元
        /// </summary>
        public draribex.InternetMonitor.MonitorGroupObject.MonitorGroupUnit MonitorGroupUnit
        {
            get { return theMonitorGroupUnit; }
            set { theMonitorGroupUnit = value; }
        }
        /// <summary>
        /// 监控对象Key
        /// </summary>
        public int MonitorObjectKey
        {
            get { return theMonitorObjectUnit.MonitorObjectKey; }
        }

        /// <summary>
        /// 指示表明当前组有修改、添加、删除告警策略并且循环组中还没更新数据
        /// </summary>
        public bool isUpdate
        {
            // Setting this true makes the next send discard both caches and reload the records;
            // the reload sets it back to false.
            get { return theisUpdate; }
            set { theisUpdate = value; }
        }


		public MonitorAlertGroup(MonitorObjectUnit nMonitorObjectUnit)
		{
			theMonitorObjectUnit = nMonitorObjectUnit;
            theDBAgent = nMonitorObjectUnit.DBAgent;
			theMonitorAlert = nMonitorObjectUnit.MonitorAlert;

			MonitorAlertGroupInit(nMonitorObjectUnit);
			// Registration comes after the caches are reset.
			AlertGroupSubject.registerObserver(this);
		}


        private void MonitorAlertGroupInit(MonitorObjectUnit nMonitorObjectUnit)
        {
            DefaultAlertAccountGroup = null;
            MonitorAlertCompares = null;
            theisUpdate = false;
        }

        /// <summary>
        /// Called at the start of both send methods. When isUpdate is set, it closes the current
        /// records, loads new ones for the same object key with the object unit's agent, and clears
        /// both caches.
        /// </summary>
        private void UpdateMonitorAlertGroup()
        {
            if (theisUpdate)
            {
				AlertLog.setWarn(null, "更新告警组："+theMonitorAlert.Unit.GetRunLog());

				theMonitorAlert.close();
				theMonitorAlert = null;
				theMonitorAlert = new MonitorAlert();
				theMonitorAlert.DBAgent = theMonitorObjectUnit.DBAgent;
				theMonitorAlert.LoadMonitorObjectKey(theMonitorObjectUnit.MonitorObjectKey);
	            
	            DefaultAlertAccountGroup = null;
	            MonitorAlertCompares = null;
				theisUpdate = false;
            }
        }

        public void SendDefaultAlert(AlertContext nAlertContext)
        {
            try
            {

                UpdateMonitorAlertGroup();

                if (DefaultAlertAccountGroup == null)
                {
                    // Moves the record cursor to the default record; that record's account group
                    // becomes the cached target.
                    theMonitorAlert.GoToDefaultMonitorAlert();
					AlertLog.setWarn(null, "添加默认告警组："+theMonitorAlert.Unit.GetRunLog());
                    DefaultAlertAccountGroup = theMonitorAlert.Unit.AlertAccountGroup;

                }
				
                // Each context gets the result of Clone, not the cached unit itself.
                nAlertContext.MonitorAlertUnit = (MonitorAlertUnit)DefaultAlertAccountGroup.MonitorAlertUnit.Clone();
                DefaultAlertAccountGroup.sendAlert(nAlertContext);
            }
            catch (Exception ex)
            {
                AlertLog.setError(ex,"");
            }

        }
        public void SendOtherAlert(draribex.InternetMonitor.MonitorEntityResults.MonitorEntityResult nMonitorEntityResult)
        {
            try
            {
                UpdateMonitorAlertGroup();

                if (MonitorAlertCompares == null)
                {
                    MonitorAlertCompares = new ArrayList();
                    if (!theMonitorAlert.isEmpty())
                    {
                        // nextRecord sits outside the inner try, so a record that throws is
                        // skipped and the walk still advances.
                        theMonitorAlert.firstRecord();
                        for (int i = 0; i <= theMonitorAlert.count() - 1; i++)
                        {
                            try
                            {

                                // The default record is excluded here because SendDefaultAlert
                                // serves it.
                                if (!theMonitorAlert.Unit.isDefault && theMonitorAlert.Unit.IsRun)
                                {
                                    MonitorAlertCompare theMonitorAlertCompare = new MonitorAlertCompare(theMonitorAlert.Unit);
                                    theMonitorAlertCompare.MonitorGroupUnit = theMonitorGroupUnit;
                                    theMonitorAlertCompare.MonitorObjectUnit = theMonitorObjectUnit;
									AlertLog.setWarn(null, "添加非默认告警组："+theMonitorAlert.Unit.GetRunLog());
                                   
                                    MonitorAlertCompares.Add(theMonitorAlertCompare);
                                }
                            }
                            catch (Exception exi)
                            {
                                AlertLog.setError(exi, "");
                            }
                            theMonitorAlert.nextRecord();

                        }

                    }
                }
                if (MonitorAlertCompares.Count >= 1)
                {
                    for (int i = 0; i <= MonitorAlertCompares.Count - 1; i++)
                    {
                        // One failing compare does not stop the others from seeing the result.
                        try
                        {
                            MonitorAlertCompare theMonitorAlertCompare = (MonitorAlertCompare)MonitorAlertCompares[i];
							AlertLog.setInfo(null, "运行匹配告警：" + theMonitorAlertCompare.MonitorAlertUnit.GetRunLog());
                            theMonitorAlertCompare.Compare(nMonitorEntityResult);
                        }
                        catch (Exception exii)
                        {
                            AlertLog.setError(exii, "");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AlertLog.setError(ex,"");
            }

        }
    }
}
