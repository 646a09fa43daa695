/*
 * Holds a process-wide queue of prepared database commands and runs them one at a time against a
 * given DBAgent. add and Clear act on the static list. commandSQL takes only the head of the queue
 * and tries it up to TryTimes times through Deal. It then always removes that head, whether or not
 * it succeeded, so a command that fails every try is dropped.
 */
using System;
using System.Data.Common;
using draribex.Public.ClientDB;
using System.Collections;
using System.Data.SqlClient;
using draribex.Public.Log;
using System.Threading;
using draribex.InternetMonitor.Config;



namespace draribex.InternetMonitor.Control
{
    public class MonitorSQLUpdate
    {
        public static ArrayList SQLQueue = new ArrayList();
        private static SystemConfig theSystemConfig = new draribex.InternetMonitor.Config.SystemConfig();

        /// <summary>
        /// Static and shared by every instance; with the default of 1, a failing command is tried
        /// only once.
        /// </summary>
        private static int theTryTimes = 1;
        public static int TryTimes {
            get { return MonitorSQLUpdate.theTryTimes; }
            set { MonitorSQLUpdate.theTryTimes = value; }
        }

        public static void add(CommandParameterQueueControl nCommandParameterQueueControl)
        {
            SQLQueue.Add(nCommandParameterQueueControl);
        }

        public static void Clear() {
            SQLQueue = new ArrayList();
        }

        private Boolean Deal(CommandParameterQueueControl nCommandParameterQueueControl,int nTryTimes)
        {
            Boolean Result = false;
            try {
                nCommandParameterQueueControl.ExecuteNonQuery();
                Result = true;
            }
            catch (Exception err)
            {
                AlertLog.setError(err, "更新数据库线程第：" + nTryTimes + " 报错");
                // Each failed try is logged with its 1-based try number and then waits the
                // configured error sleep. Example: with TryTimes 3 and two failures before a
                // success, Deal runs three times and sleeps twice.
                Thread.Sleep(theSystemConfig.getMonitorSQLErrorSleep());
            }
            return Result;
        }

        public Boolean IsEmpty() {
            return SQLQueue.Count == 0;
        }
        public void commandSQL(DBAgent nDBAgent)
        {
            
            if (!IsEmpty()) {
                CommandParameterQueueControl CommandParameterQueueControl = new CommandParameterQueueControl();
                try {

                    // A null head is skipped here, but the finally block still removes it.
                    if (SQLQueue[0] != null)
                    {
                        AlertLog.setDebug(null, "保存数据库更新");
                        CommandParameterQueueControl = (CommandParameterQueueControl)SQLQueue[0];
                        // The command gets its DBAgent here, at execution time, not when it was
                        // queued.
                        CommandParameterQueueControl.DBAgent = nDBAgent;
                        for (int i = 0; i <= theTryTimes - 1; i++)
                        {
                            if (Deal(CommandParameterQueueControl, i + 1))
                            {
                                break;
                            }
                        }
                        
                    }
                }
                catch (Exception err)
                {
                    AlertLog.setError(err,"");
                }
                finally
                {
                    // 关闭数据库
                    SQLQueue.RemoveAt(0);
                    // Closes the queued command after its tries; when the head was null, this
                    // closes the empty control created above instead.
                    CommandParameterQueueControl.Close();
                    CommandParameterQueueControl = null;

                }
            }
        }


    }
}
