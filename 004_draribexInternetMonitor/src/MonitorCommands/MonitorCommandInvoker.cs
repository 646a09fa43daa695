/*
 * Keyed registry of monitor commands that hands them out in round-robin order. Commands are stored
 * twice: in an ArrayList that fixes the rotation order and in a Hashtable for lookup and removal
 * by key. getCommand walks the list with a shared cursor and wraps to the start. A duplicate key
 * on add is ignored, so the first command registered under a key stays.
 */
using System;
using System.Collections;
using draribex.Public;
using draribex.Public.Log;

namespace draribex.InternetMonitor.MonitorCommands
{
    public class MonitorCommandInvoker
    {
        /// <summary>
        /// The list is kept in insertion order and the table is keyed by nkey. Both hold the same
        /// command objects, and add and delete update them together.
        /// </summary>
        private ArrayList MonitorCommands = new ArrayList();
        private Hashtable MonitorCommandHashtable = new Hashtable();
        /// <summary>
        /// Cursor into MonitorCommands for the next getCommand call. It may point past the end
        /// after deletions, and getCommand wraps it.
        /// </summary>
        private int currentIndex=0;
        private string thegrouyTypeKey = "";
        private int thethreadsleep = 0;

        /// <summary>
        /// 组类别标记
        /// </summary>
        public string grouyTypeKey
        {
            get{
                return thegrouyTypeKey.Trim();
            }
            set{
                thegrouyTypeKey = value.Trim();
            }
        }

        /// <summary>
        /// 线程睡眠时间
        /// </summary>
        public int threadsleep
        {
            get {
                return thethreadsleep;
            }
            set {
                thethreadsleep = value;
            }
        }

        /// <summary>
        /// 触发器添加一条任务
        /// </summary>
        /// <param name="nkey">标记</param>
        /// <param name="nMonitorCommand">任务</param>
        /// <returns></returns>
        public void addMonitorCommand(string nkey,MonitorCommand nMonitorCommand)
        {
            // A key already present leaves both collections unchanged. If the table Add throws
            // after the list Add, the method returns quietly with the command in the list only.
            if(!MonitorCommandHashtable.Contains(nkey))
            {
                try
                {
                    MonitorCommands.Add(nMonitorCommand);
                    MonitorCommandHashtable.Add(nkey,nMonitorCommand);
                }catch
                {
                    return;
                }
            }
        }
        /// <summary>
        /// 是否为空
        /// </summary>
        /// <returns></returns>
        public bool IsEmpty()
        {
            return MonitorCommands.Count==0;
        }
        /// <summary>
        /// 获得当前任务数
        /// </summary>
        /// <returns></returns>
        public int getCommandCount()
        {
            return MonitorCommands.Count;
        }
        /// <summary>
        /// 通过标记获得指定的任务
        /// </summary>
        /// <param name="nkey">标记</param>
        /// <returns></returns>
        public MonitorCommand findCommand(string nkey)
        {
            try
            {
                if(MonitorCommandHashtable.Contains(nkey))
                {
                    return (MonitorCommand)MonitorCommandHashtable[nkey];
                } else
                {
                    // An unknown key yields null instead of an exception, and so does any failure
                    // in the lookup.
                    return null;
                }
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// 删除一条任务
        /// </summary>
        /// <param name="nkey">标记</param>
        public void DelCommand(string nkey)
        {
            try
            {
                if(MonitorCommandHashtable.Contains(nkey))
                {
                    try
                    {
                        // The list entry is removed by the object the table holds for the key.
                        // Each removal has its own try, so a failure in one still lets the other
                        // run.
                        MonitorCommands.Remove(MonitorCommandHashtable[nkey]);
                    }catch(Exception ex)
                    {
                        AlertLog.setInfo(ex,"删除监控命令MonitorCommands出错");
                    }
                    try
                    {
                        MonitorCommandHashtable.Remove(nkey);
                    }catch(Exception ex)
                    {
                        AlertLog.setInfo(ex,"删除监控命令MonitorCommandHashtable出错");
                    }
                }
            }
            catch(Exception ex){
                AlertLog.setInfo(ex,"");
                return;
            }
        }
        /// <summary>
        /// 获得当前任务
        /// </summary>
        /// <returns></returns>
        public MonitorCommand getCommand()
        {
            int ntemp;
            try{
                // The lock makes the read and advance of currentIndex one step for callers that
                // share this invoker through getCommand.
                lock(this)
                {
                    if(IsEmpty())
                    {
                        return null;
                    } else
                    {
                        // Wrap example with 3 commands: currentIndex 3 fails the bound check and
                        // becomes 0. Command 0 is returned and the cursor moves to 1. A null slot
                        // also restarts at 0.
                        if(currentIndex>MonitorCommands.Count-1||MonitorCommands[currentIndex]==null)
                        {
                            currentIndex = 0;
                        }
                        // The current index is saved before the increment, so the command returned
                        // is the one at the old position.
                        ntemp = currentIndex;
                        currentIndex++;
                        return (MonitorCommand)MonitorCommands[ntemp];
                    }
                }
            } catch(Exception ex)
            {
                AlertLog.setInfo(ex,"");
                return null;
            }
        }
    }
}
