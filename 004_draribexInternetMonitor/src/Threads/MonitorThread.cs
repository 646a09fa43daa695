/*
 * Polls a shared command queue in a worker loop, running at most one command per pass and sleeping
 * between passes until isrun turns false.
 */
using System;
using System.Threading;

namespace draribex.InternetMonitor.Threads
{
    public class MonitorThread : InternetMonitorThread
    {
        public MonitorThread(draribex.InternetMonitor.MonitorCommands.MonitorCommandInvoker nMonitorCommandInvoker, string nthreadName)
        {
            this.theMonitorCommandInvoker = nMonitorCommandInvoker;
            this.threadName = nthreadName;
        }
        private draribex.InternetMonitor.MonitorCommands.MonitorCommandInvoker theMonitorCommandInvoker = null;
        private draribex.InternetMonitor.MonitorCommands.MonitorCommand theMonitorCommand = null;

        private string threadName = null;
        //重写虚拟方法run
        public override void run()
        {
            while (this.isrun)
            {
                try
                {
                    //暂停线程
                    if (this.Pause == false)
                    {
                        //获取队列中的命令
                        if (theMonitorCommandInvoker.IsEmpty() != true)
                        {
                            theMonitorCommand = theMonitorCommandInvoker.getCommand();
                            // A command already marked as running is skipped rather than started a
                            // second time.
                            if (theMonitorCommand.IsRuning != true)
                            {
                                theMonitorCommand.runCommand();
                            }
                        }

                        //每次执行完成
                        if (this.IsExecuteAllBreak == true)
                        {
                            // With IsExecuteAllBreak set, the thread pauses itself after one pass
                            // and resumes only when something clears Pause.
                            this.Pause = true;
                        }
                    }
                    // Sleeps on every pass, paused or not, so a paused thread keeps polling at
                    // threadsleep intervals; an exception thrown earlier in the pass skips this
                    // sleep.
                    Thread.Sleep(this.threadsleep);
                }
                catch (Exception err)
                {
                    // Errors are logged with the thread name, and the loop continues.
                    draribex.Public.Log.AlertLog.setError(err, "线程名：" + this.threadName);
                }
            }
        }


    }
}
