/*
 * Background loop that applies pending monitor-group changes to the running monitor commands. On
 * each pass it walks every MonitorCommandInvoker, keyed by group type, and loads the pending
 * change rows for that type and the current server line. For each row it adds, removes or updates
 * the invoker's command for that group key, then removes and saves the processed rows. Errors for
 * one group type are logged and do not stop the others, and an outer catch keeps the loop alive.
 * The thread sleeps threadsleep between passes, also while paused.
 */
using System;
using draribex.InternetMonitor.MonitorObjectUpdate;
using System.Collections;
using draribex.InternetMonitor.Monitors;
using draribex.Public.Log;
using System.Threading;
using draribex.InternetMonitor.MonitorCommands;
using draribex.InternetMonitor.Config;
using draribex.InternetMonitor.Lines;

namespace draribex.InternetMonitor.Threads
{
    public class MonitorGroupUpdateThread : InternetMonitorThread
    {
        /// <summary>
        /// Must be set before run starts, since run enumerates it on every pass.
        /// </summary>
        private MonitorCommandInvokerList theMonitorCommandInvokerList;
        public MonitorCommandInvokerList MonitorCommandInvokerList {
            get { return theMonitorCommandInvokerList; }
            set { theMonitorCommandInvokerList = value;
            }
        }

        public override void run()
        {
            while (isrun)
            {
                try
                {
                    if (!Pause)
                    {
                        // 作用是，以每一个监控组类型为单位，查找是否有被更改过的,采用批量查询及赋值的方法

                        // 以监控组类型(也即监控命令类型)循环
                        foreach (DictionaryEntry item in theMonitorCommandInvokerList.getMonitorCommandInvokers())
                        {

                            // 检查是否有被更改过的监控组。有的话
                            MonitorGroupUpdate MonitorGroupUpdate = new MonitorGroupUpdate();
                            try
                            {

                                MonitorGroupUpdate.DBAgent = this.DBAgent;
                                // Loads only rows for this invoker's group type and the current
                                // server line, so each server line consumes its own changes.
                                MonitorGroupUpdate.loadGroupTypeKey(item.Key.ToString(), MonitorServerLine.getServerLineKey());

                                if (!MonitorGroupUpdate.isEmpty())
                                {
                                    // 真正的监控命令
                                    MonitorCommandInvoker MonitorCommandInvoker = (MonitorCommandInvoker)item.Value;

                                    // 循环是因为MonitorObjectUpdate中所记录的仅是指某一个Key,更改的是当前监控周期中的哪些监控类型的监控命令
                                    for (int i = 0; i <= MonitorGroupUpdate.count() - 1; i++)
                                    {
                                        if (MonitorGroupUpdate.Unit.updateStat == "add")
                                        {
                                            AlertLog.setDebug(null, "更新监控组-监控组添加：" + MonitorGroupUpdate.Unit.GetRunLog());
                                            // 返回该数据对应的主键
                                            if (MonitorGroupUpdate.Unit.MonitorGroup != null)
                                            {
                                                GroupMonitor groupMonitor = MonitorGroupUpdate.Unit.MonitorGroup.Unit.GroupMonitor;
                                                // The new group's monitor takes the invoker's sleep
                                                // interval; the GroupMonitor is taken from the
                                                // entity before the entity is closed.
                                                groupMonitor.threadSleep = MonitorCommandInvoker.threadsleep;
                                                MonitorGroupUpdate.Unit.MonitorGroup.close();

                                                MonitorGroupCommand MonitorGroupCommand = new MonitorGroupCommand(groupMonitor);
                                                // Registered under the group key, the same key that
                                                // DelCommand and findCommand use for later changes.
                                                MonitorCommandInvoker.addMonitorCommand(groupMonitor.getMobitorGroupKey().ToString(), MonitorGroupCommand);
                                            }
                                        }
                                        else if (MonitorGroupUpdate.Unit.updateStat == "del")
                                        {
                                            AlertLog.setDebug(null, "更新监控组-监控组删除：" + MonitorGroupUpdate.Unit.GetRunLog());
                                            // A delete needs only the key, so no group entity is
                                            // loaded.
                                            MonitorCommandInvoker.DelCommand(MonitorGroupUpdate.Unit.MonitorGroupKey.ToString());
                                        }
                                        else
                                        {
                                            AlertLog.setDebug(null, "更新监控组-监控组更新：" + MonitorGroupUpdate.Unit.GetRunLog());

                                            // 如果已找到激活的监控组，则更新
                                            // 根据监控类型和监控组的主键来获得该监控命令做一个更新。如果不为空也更新
                                            MonitorCommand RealMonitorCommand = MonitorCommandInvoker.findCommand(MonitorGroupUpdate.Unit.MonitorGroupKey.ToString());
                                            if (RealMonitorCommand != null)
                                            {
                                                // An existing command updates itself from the state
                                                // string, which in this branch is any state other
                                                // than add or del.
                                                RealMonitorCommand.updateCommand(MonitorGroupUpdate.Unit.updateStat);
                                            }
                                            else
                                            {

                                                // 如果未使用激活的监控组中找到该监控命令，则将该监控命令添加到其中而不是当成一个更新。只不过更新标记为update
                                                if (MonitorGroupUpdate.Unit.MonitorGroup != null)
                                                {
                                                    AlertLog.setDebug(null, "更新监控组-监控组更新（激活后重新添加到监控命令）：" + MonitorGroupUpdate.Unit.GetRunLog());
                                                    GroupMonitor groupMonitor = MonitorGroupUpdate.Unit.MonitorGroup.Unit.GroupMonitor;
                                                    groupMonitor.threadSleep = MonitorCommandInvoker.threadsleep;
                                                    MonitorGroupUpdate.Unit.MonitorGroup.close();

                                                    MonitorGroupCommand MonitorGroupCommand = new MonitorGroupCommand(groupMonitor);
                                                    MonitorCommandInvoker.addMonitorCommand(groupMonitor.getMobitorGroupKey().ToString(), MonitorGroupCommand);
                                                }
                                            }
                                        }
                                        MonitorGroupUpdate.nextRecord();
                                    }

                                    // After the loop, all loaded rows are deleted and saved, so
                                    // each change is applied once; an exception before this point
                                    // leaves the rows for the next pass.
                                    MonitorGroupUpdate.removeAllRecord();
                                    MonitorGroupUpdate.save();
                                }
                                else
                                {
                                    AlertLog.setDebug(null, "无监控组更新");
                                }
                            }
                            catch (Exception err)
                            {
                                AlertLog.setError(err, "");
                            }
                            finally
                            {
                                // Closed in every case, including after an error.
                                MonitorGroupUpdate.close();
                                MonitorGroupUpdate = null;
                            }
                        }

                        // With IsExecuteAllBreak set, the loop does one full pass and then pauses
                        // itself; it keeps sleeping until Pause is cleared or isrun becomes false.
                        if (IsExecuteAllBreak)
                        {
                            // 暂停线程的工作
                            Pause = true;
                        }
                    }

                    // 线程运行间隔时间
                    Thread.Sleep(threadsleep);

                }
                catch (Exception err)
                {
                    AlertLog.setError(err, "");
                }
            }
        }

    }
}
