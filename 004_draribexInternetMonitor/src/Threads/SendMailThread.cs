/*
 * A worker loop that, while isrun holds, processes pending mail through SendMailObserver with the
 * thread's DBAgent and then sleeps for threadsleep. Exceptions are logged and the loop continues.
 */
using System;
using draribex.InternetMonitor.Emails;
using System.Runtime.CompilerServices;
using System.Threading;
using draribex.Public.Log;

namespace draribex.InternetMonitor.Threads
{
    /// <summary>
    /// 告警线程 [独立邮件发送线程,重点处理都] [SendMailThread.cs]
    /// </summary>
    public class SendMailThread : InternetMonitorThread
    {
        /// <summary>
        /// 所有动作类
        /// </summary>
        private SendMailObserver theSendMailObserver = new SendMailObserver();

        /// <summary>
        /// 运行
        /// </summary>
        public override void run()
        {
            while (isrun)
            {
                try
                {
                    if (!Pause)
                    {

                        theSendMailObserver.dealSendMail(DBAgent);

                        // In run-once mode the thread pauses itself only after the observer
                        // reports nothing left to send.
                        if (IsExecuteAllBreak && theSendMailObserver.IsEmpty())
                        {
                            Pause = true;
                        }
                    }
                    // The sleep also happens while paused, so a paused thread polls the Pause flag
                    // at the same interval.
                    Thread.Sleep(threadsleep);
                }
                catch (Exception ex)
                {
                    AlertLog.setError(ex, "");
                }
            }
        }
    }
}
