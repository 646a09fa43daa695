/*
 * Queues database log commands for alert emails and alert notices, and writes them out one at a
 * time. The Insert methods build a command through SystemLogSQLCommand and append it to the static
 * SysLogQueue. A worker then calls DealSaveSysLog with a DBAgent; it takes the head of the queue,
 * runs it up to TryTimes times, and removes it whatever the outcome. Because the queue and the
 * retry count are static, every SysLogControl instance reads and drains the same queue.
 */
using System;
using System.Collections;
using sLog = draribex.Public.Log;
using sPa = draribex.Public.PFW;
using draribex.Public.ClientDB;
using draribex.InternetMonitor.Config;
using System.Threading;
using draribex.InternetMonitor.AlertContexts;

namespace draribex.InternetMonitor.Control
{
    /// <summary>
    /// 系统日志控制
    /// </summary>
    public class SysLogControl
    {
        /// <summary>
        /// Shared by all instances; items are appended at the end and consumed from index 0, so
        /// commands are written in the order they were queued.
        /// </summary>
        public static ArrayList SysLogQueue = new ArrayList();
        static SystemConfig theSystemConfig = new SystemConfig();

        /// <summary>
        /// 插入告警邮件日志
        /// </summary>
        /// <param name="nUsertID"></param>
        /// <param name="nLogContext"></param>
        /// <param name="nLogTitle"></param>
        /// <param name="nEventID"></param>
        /// <param name="nMessageType"></param>
        public static void InsertSendAlertEmailLog(int nUsertID, string nLogContext, string nLogTitle, string nEventID, int nMessageType)
        {
            // Differs from InsertSendAlertSysLog only in the numeric first argument and the two
            // label strings given to Insert; the title is passed before the context, the reverse
            // of this method's parameter order.
            sLog.SystemLogSQLCommand tSysLogCommand = new sLog.SystemLogSQLCommand();
            CommandParameterQueueControl cItem =
                tSysLogCommand.Insert(5, 
                nUsertID, nLogTitle, nLogContext, nMessageType, "网络监控告警邮件", false, "邮件发送", nEventID);
            sLog.AlertLog.setDebug(null, "加入系统日志队列");
            SysLogControl.Add(cItem);
        }
        /// <summary>
        /// 插入告警系统日志
        /// </summary>
        /// <param name="nUsertID"></param>
        /// <param name="nLogContext"></param>
        /// <param name="nLogTitle"></param>
        /// <param name="nEventID"></param>
        /// <param name="nMessageType"></param>
        public static void InsertSendAlertSysLog(int nUsertID, string nLogContext, string nLogTitle, string nEventID, int nMessageType)
        {
            sLog.SystemLogSQLCommand tSysLogCommand = new sLog.SystemLogSQLCommand();
            CommandParameterQueueControl cItem =
                tSysLogCommand.Insert(3, 
                nUsertID, nLogTitle, nLogContext, nMessageType, "网络监控告警", false, "网络监控", nEventID);
            sLog.AlertLog.setDebug(null, "加入系统日志队列");
            SysLogControl.Add(cItem);
        }

        /// <summary>
        /// Number of attempts per queued command: with the default 1 a failing command is tried
        /// once, and with 0 or less DealSaveSysLog makes no attempt but still removes the item.
        /// </summary>
        static int theTryTimes = 1;
        public static int TryTimes
        {
            set
            {
                theTryTimes = value;
            }
            get
            {
                return theTryTimes;
            }
        }


        /// <summary>
        /// 加入系统更新日志队列
        /// </summary>
        /// <param name="nCommandParameterQueueControl"></param>
        public static void Add(CommandParameterQueueControl nCommandParameterQueueControl)
        {
            SysLogControl.SysLogQueue.Add(nCommandParameterQueueControl);
        }

        /// <summary>
        /// 清空系统更新队列
        /// </summary>
        public static void Clear()
        {
            // Replaces the list rather than emptying it, so a reference taken earlier to the old
            // SysLogQueue keeps its items.
            SysLogQueue = new ArrayList();
        }
        /// <summary>
        /// 是否队列为空
        /// </summary>
        /// <returns></returns>
        public bool IsEmpty()
        {
            return SysLogQueue.Count == 0;
        }
        /// <summary>
        /// 处理
        /// </summary>
        /// <param name="nCommandParameterQueueControl"></param>
        /// <param name="nTryTimes"></param>
        /// <returns></returns>
        private bool Deal(CommandParameterQueueControl nCommandParameterQueueControl, int nTryTimes)
        {
            // Returns true only when ExecuteNonQuery throws nothing; on failure it logs the
            // attempt number and sleeps for the configured error pause before the caller's next
            // try.
            bool rResult = false;
            try
            {
                nCommandParameterQueueControl.ExecuteNonQuery();
                rResult = true;
            }
            catch (Exception e)
            {
                sLog.AlertLog.setError(e, "更新数据库线程第：" + nTryTimes + " 报错");
                Thread.Sleep(theSystemConfig.getSysLogErrorSleep());
            }
            return rResult;
        }
        /// <summary>
        /// 处理保存系统日志 
        /// </summary>
        /// <param name="nDBAgent"></param>
        public void DealSaveSysLog(DBAgent nDBAgent)
        {
            if (!IsEmpty())
            {
                CommandParameterQueueControl cItem = new CommandParameterQueueControl();
                try
                {
                    if (SysLogControl.SysLogQueue[0] != null)
                    {
                        sLog.AlertLog.setDebug(null, "保存系统日志");
                        cItem = (CommandParameterQueueControl)SysLogControl.SysLogQueue[0];
                        cItem.DBAgent = nDBAgent;
                        // With TryTimes 3, attempts are numbered 1, 2 and 3, and the loop stops at
                        // the first success.
                        for (int i = 0; i <= theTryTimes - 1; i++)
                        {
                            if (Deal(cItem, i + 1))
                            {
                                break;
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    sLog.AlertLog.setError(e, "");
                }
                finally
                {
                    // Runs even when every attempt failed or an exception was caught, so a command
                    // is never retried on a later call; when the head was null, the freshly
                    // created cItem is the one closed.
                    SysLogQueue.RemoveAt(0);
                    cItem.Close();
                    cItem = null;
                }
            }
        }
    }
}
