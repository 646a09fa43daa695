/*
 * Background loop that saves queued system log entries until isrun becomes false, sleeping
 * threadsleep between passes.
 */
using System;

namespace draribex.InternetMonitor.Threads
{
    public class SysLogSaveThread : InternetMonitorThread
    {
        private draribex.InternetMonitor.Control.SysLogControl theSysLogControl = new draribex.InternetMonitor.Control.SysLogControl();


        /// <summary>
        /// 线程实际运行的程序
        /// </summary>
        public override void run()
        {
            while (isrun)
            {
                try
                {

                    if (Pause == false)
                    {

                        // Saving runs only while the thread is not paused.
                        theSysLogControl.DealSaveSysLog(this.DBAgent);

                        // When IsExecuteAllBreak is set, the thread pauses itself as soon as the
                        // log queue is found empty after a save.
                        if (IsExecuteAllBreak == true)
                        {
                            if (theSysLogControl.IsEmpty() == true)
                            {
                                Pause = true;
                            }
                        }



                    }


                    // The sleep still runs while paused. When an exception is thrown it is
                    // skipped, so the next pass begins at once after the error is logged.
                    System.Threading.Thread.Sleep(threadsleep);


                }
                catch (Exception ex)
                {
                    draribex.Public.Log.AlertLog.setError(ex, "");
                }
            }
        }

    }









}
