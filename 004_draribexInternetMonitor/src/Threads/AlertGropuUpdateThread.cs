/*
 * Background loop that passes alert-group changes to the running observers. On each pass that is
 * not paused, it reads update rows for its GroupType and this server line. It sets isUpdate on the
 * registered MonitorAlertGroup of each row's monitor object, then hands the last row's
 * AlertGroupUpdateKey, the group type and the server line to a delete command. Every pass sleeps
 * threadsleep, including paused ones.
 */
using System;
using draribex.InternetMonitor.MonitorObjectUpdate;
using draribex.InternetMonitor.Lines;
using draribex.InternetMonitor.ALertEntity;

namespace draribex.InternetMonitor.Threads
{
    /// <summary>
    /// 当前告警中心处理监控组进程
    /// </summary>
    public class AlertGropuUpdateThread: InternetMonitorThread
    {
        private string theGroupType = "";
        /// <summary>
        /// Passed unchanged to loadGroupTypeKey, so "all" or a comma list of group type keys works
        /// here.
        /// </summary>
        public string GroupType
        {
            get {
                return theGroupType;
            }
            set {
                theGroupType = value;
            }
        }

        public override void run()
        {
            while(isrun)
            {
                try
                {
                    if(!Pause)
                    {
                        AlertGroupUpdate nAlertGroupUpdate = new AlertGroupUpdate();
                        try
                        {
                            nAlertGroupUpdate.DBAgent = DBAgent;
                            nAlertGroupUpdate.loadGroupTypeKey(theGroupType,MonitorServerLine.getServerLineKey());
                            // With no rows, nothing is flagged and the delete command is not run.
                            if(!nAlertGroupUpdate.isEmpty())
                            {
                                int last=0;
                                for (int i = 0;i<=nAlertGroupUpdate.count()-1;i++)
                                {
                                    // Rows whose monitor object has no registered observer are
                                    // skipped but still count toward last.
                                    MonitorAlertGroup olditem = AlertGroupSubject.getObserver(nAlertGroupUpdate.Unit.MonitorObjectKey);
                                    if(olditem != null)
                                    {
                                        olditem.isUpdate = true;
                                        draribex.Public.Log.AlertLog.setDebug(null,"告警组更新："+nAlertGroupUpdate.Unit.GetRunLog());
                                    }
                                    // After the loop, last holds the key of the final row in read
                                    // order.
                                    last = nAlertGroupUpdate.Unit.AlertGroupUpdateKey;
                                    nAlertGroupUpdate.nextRecord();
                                }
                                // Closed before the delete runs. The close in finally covers the
                                // path where an exception leaves it open.
                                nAlertGroupUpdate.close();
                                AlertGroupUpdateSQLCommand nAlertGroupUpdateSQLCommand = new AlertGroupUpdateSQLCommand();
                                nAlertGroupUpdateSQLCommand.DBAgent = DBAgent;
                                nAlertGroupUpdateSQLCommand.delGroupTypeKey(last, theGroupType, MonitorServerLine.getServerLineKey());
                                nAlertGroupUpdateSQLCommand.close(); 
                                nAlertGroupUpdateSQLCommand = null;
                            } else {
                                draribex.Public.Log.AlertLog.setDebug(null,"无告警组更新");
                            }
                        }catch(Exception ex)
                        {  
                            draribex.Public.Log.AlertLog.setError(ex,"");
                        }finally
                        {
                            nAlertGroupUpdate.close();
                            nAlertGroupUpdate = null;  
                        }
                        // With IsExecuteAllBreak set, the thread does one pass and then pauses
                        // itself.
                        if(IsExecuteAllBreak)
                        {
                            Pause=true;
                        }
                    }
                    // The loop also sleeps while paused, so a paused thread keeps polling Pause
                    // and isrun.
                    System.Threading.Thread.Sleep(threadsleep);
                }
                catch(Exception ex)
                {
                    // Errors are logged and the loop continues while isrun is true.
                    draribex.Public.Log.AlertLog.setError(ex,"");
                }
            }
        }
    }
}
