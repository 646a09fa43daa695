/*
 * Runs a background loop that calls MonitorSQLUpdate.commandSQL with the thread's DBAgent,
 * sleeping threadsleep between passes, until isrun turns false.
 */
using System;

using System.Net.NetworkInformation;
using System.Threading;

using draribex.InternetMonitor.Config;
using draribex.InternetMonitor.Control;
using draribex.InternetMonitor.Lines;

using draribex.InternetMonitor.MonitorEntitys;
using draribex.InternetMonitor.MonitorEntityResults;
using draribex.InternetMonitor.MonitorEntityORM;
using draribex.InternetMonitor.MonitorGroupObject;
using draribex.InternetMonitor.MonitorObjectUpdate;

using draribex.Public.Log;
using draribex.Public.PFW;
using draribex.InternetMonitor;

namespace draribex.InternetMonitor.Threads
{
    public class MonitorSQLUpdateThread : InternetMonitorThread
    {
        MonitorSQLUpdate theMonitorSQLUpdate = new MonitorSQLUpdate();
        public override void run()
        {
            while(isrun)
            {
                try
                {
                    if (!Pause)
                    {
                        theMonitorSQLUpdate.commandSQL(DBAgent);
                        // When IsExecuteAllBreak is set, the thread pauses itself once
                        // MonitorSQLUpdate reports empty. While paused it keeps looping and
                        // sleeping until Pause is set false again.
                        if (IsExecuteAllBreak)
                        {
                            if (theMonitorSQLUpdate.IsEmpty())
                            {
                                Pause = true;
                            }
                        }
                    }
                    Thread.Sleep(threadsleep);
                }
                catch (Exception erro)
                {
                    // Exceptions are logged and the loop continues, so one failed pass does not
                    // end the thread.
                    AlertLog.setError(erro, "");
                }
            }
        }
    }
}
