/*
 * Runs one monitor group. The group is one optional default monitor plus a list of normal
 * monitors, built from the group's monitor object records. Each runMonitor call first applies any
 * pending updateState command, then, if the group is running, runs the default monitor when its
 * cycle is due. A default failure is recorded in isDefaultNOSuccess. The normal monitors are run
 * after that. Their state objects read that flag through GroupMonitor and skip their own check
 * while it is set. A normal monitor can also raise the flag mid-loop, and the monitors after it
 * then skip their checks.
 */
using System;
using draribex.Public;
using draribex.InternetMonitor.MonitorGroupObject;
using draribex.Public.Log;
using System.Collections;

namespace draribex.InternetMonitor.Monitors
{
    /// <summary>
    /// 监控组
    /// </summary>
    public class GroupMonitor
    {
        private MonitorGroupUnit theMonitorGroupUnit;
        public MonitorGroupUnit MonitorGroupUnit{
            get{
                return theMonitorGroupUnit;
            }
        }
        /// <summary>
        /// Normal monitors are rebuilt by thisinit. defaultMonitor stays null when no record is
        /// marked default.
        /// </summary>
        private ArrayList normalMonitor = new ArrayList();
        private Monitor defaultMonitor;
        /// <summary>
        /// One-shot command ("run", "update", "pause", "del") set from outside and consumed by the
        /// next runMonitor call.
        /// </summary>
        private string theupdateState = "";
        /// <summary>
        /// Milliseconds to sleep after each monitor that ran and once more after the normal loop.
        /// </summary>
        private int thethreadSleep = 200;
        private bool theisDefaultNOSuccess = false;
        
        public GroupMonitor(MonitorGroupUnit nMonitorGroupUnit)
        {
            try
            {
                // Works on a clone of the group unit. Exceptions from building are logged, so
                // construction does not throw.
                theMonitorGroupUnit = (MonitorGroupUnit)nMonitorGroupUnit.Clone();
                thisinit();
            }
            catch(Exception ex)
            {
                AlertLog.setError(ex,theMonitorGroupUnit.MonitorGroupKey.ToString());
            }
        }
        public string updateState
        {
            get {
                return theupdateState;
            }
            set {
                theupdateState = value;
            }
        }
        public int threadSleep
        {
            get {
                return thethreadSleep;
            }
            set{
                thethreadSleep = value;
            }
        }
        /// <summary>
        /// 是否默认监控不成功 通知下一次循环不进行监控
        /// </summary>
        public bool isDefaultNOSuccess
        {
            get {
                return theisDefaultNOSuccess;
            }
            set
            {
                theisDefaultNOSuccess = value;
            }
        }
        /// <summary>
        /// 获得监控组标志
        /// </summary>
        /// <returns></returns>
        public int getMobitorGroupKey()
        {
            return theMonitorGroupUnit.MonitorGroupKey;
        }
        private void Update()
        {
            // "run", "pause" and "del" only set isRun, with "del" treated the same as "pause".
            // "update" reloads the group and rebuilds all monitors. Any other value does nothing.
            switch(theupdateState)
            {
                case "run":
                    theMonitorGroupUnit.isRun = true;
                    break;
                case "update":
                    MonitorGroup nMonitorGroup = new MonitorGroup();
                    nMonitorGroup.DBAgent = theMonitorGroupUnit.DBAgent;
                    nMonitorGroup.loadMonitorGroupKey(theMonitorGroupUnit.MonitorGroupKey);
                    // The old unit is replaced by a clone of the freshly loaded row, and thisinit
                    // then rebuilds monitors from the new unit's records.
                    theMonitorGroupUnit = null;
                    theMonitorGroupUnit = (MonitorGroupUnit)nMonitorGroup.Unit.Clone();
                    nMonitorGroup.close();
                    nMonitorGroup = null;
                    thisinit();
                    break;
                case "pause":
                    theMonitorGroupUnit.isRun = false;
                    break;
                case "del":
                    theMonitorGroupUnit.isRun = false;
                    break;
                default:
                    break;
            }
            // The command is cleared whatever it was, so each command is applied once.
            theupdateState = "";
        }
        private void thisinit()
        {
            try
            {
                // Resets both collections first so a rebuild does not keep monitors from the
                // previous configuration.
                defaultMonitor = null;
                normalMonitor = new ArrayList();
                MonitorObject nMonitorObject = theMonitorGroupUnit.MonitorObject;
                if(!nMonitorObject.isEmpty())
                {
                    for(int i=0;i<=nMonitorObject.count()-1;i++)
                    {
                        try
                        {
                            Monitor nMonitor = nMonitorObject.Unit.Monitor;
                            nMonitor.MonitorGroupUnit = this.MonitorGroupUnit;
                            nMonitor.MonitorObjectUnit = (MonitorObjectUnit)nMonitorObject.Unit.Clone();
                            nMonitor.GroupMonitor = this;
                            if(nMonitorObject.Unit.isDefault)
                            {
                                nMonitor.isDefault = true;
                                defaultMonitor = nMonitor;
                            } else
                            {
                                // Linking depends on record order. For rows [A, D(default), B], A
                                // gets no defaultMonitor and B gets D. If several rows are
                                // default, the last one becomes defaultMonitor.
                                if(defaultMonitor != null)
                                {
                                    nMonitor.defaultMonitor = defaultMonitor;
                                }
                                nMonitor.isDefault = false;
                                this.normalMonitor.Add(nMonitor);
                            }
                            AlertLog.setInfo(null,"添加运行监控对象：" + nMonitorObject.Unit.GetRunLog());
                        }
                        catch(Exception ex)
                        {
                            AlertLog.setError(ex,theMonitorGroupUnit.MonitorGroupKey.ToString());
                        }
                        // nextRecord sits outside the inner try, so a failing record is logged and
                        // skipped instead of stopping the loop.
                        nMonitorObject.nextRecord();
                    }
                }
            }
            catch(Exception ex)
            {
                AlertLog.setError(ex,theMonitorGroupUnit.MonitorGroupKey.ToString());
            }
        }
        /// <summary>
        /// 监控组运行
        /// </summary>
        public void runMonitor()
        {
            // The pending command is applied even while the group is paused, which is how a "run"
            // command resumes it.
            Update();
            try
            {
                if(theMonitorGroupUnit.isRun)
                {
                    // The flag is cleared each cycle. If the default monitor is missing, stopped
                    // or not due, it stays false for the normal monitors.
                    theisDefaultNOSuccess = false;
                    AlertLog.setWarn(null,"运行监控组：" + theMonitorGroupUnit.GetRunLog());
                    if(defaultMonitor != null)
                    {
                        if(defaultMonitor.MonitorObjectUnit.isRun)
                        {
                            if(defaultMonitor.isMonitorCycleRun())
                            {
                                AlertLog.setInfo(null,"运行默认监控对象：" + defaultMonitor.MonitorObjectUnit.GetRunLog());
                                // monitor() returning false means the default check failed, which
                                // sets the group flag for the normal monitors below.
                                theisDefaultNOSuccess = !defaultMonitor.monitor();
                                AlertLog.setDebug(null,"结果："+defaultMonitor.MonitorObjectUnit.GetRunLog()+" result="+theisDefaultNOSuccess.ToString());
                                System.Threading.Thread.Sleep(this.threadSleep);
                            }
                        }
                    }
                    if(normalMonitor.Count>=1)
                    {
                        for(int i=0;i<=normalMonitor.Count-1;i++)
                        {
                            try
                            {
                                draribex.InternetMonitor.Monitors.Monitor nMonitor;
                                nMonitor = (draribex.InternetMonitor.Monitors.Monitor)normalMonitor[i];
                                if(nMonitor.isMonitorCycleRun() && nMonitor.MonitorObjectUnit.isRun)
                                {
                                    AlertLog.setInfo(null,"运行第："+i+"个监控对象："+ nMonitor.MonitorObjectUnit.GetRunLog());
                                    //运行监控进程
                                    if(!nMonitor.monitor())
                                    {
                                        // A normal monitor that failed because of the default
                                        // monitor raises the group flag. Later monitors in this
                                        // same loop then skip their checks.
                                        if(nMonitor.isDefaultNOSuccess)
                                        {
                                            AlertLog.setDebug(null,"结果出错由于是默认的监控对象引起："+ nMonitor.MonitorObjectUnit.GetRunLog());
                                            theisDefaultNOSuccess = true;
                                        } else
                                        {
                                            AlertLog.setDebug(null,"结果："+nMonitor.MonitorObjectUnit.GetRunLog()+" result=false");
                                        }
                                    } else
                                    {
                                        AlertLog.setDebug(null,"结果："+nMonitor.MonitorObjectUnit.GetRunLog()+" result=true");
                                    }
                                    System.Threading.Thread.Sleep(this.threadSleep);
                                }
                            }
                            catch(Exception ex)
                            {
                                AlertLog.setError(ex,"");
                            }
                        }
                        // Extra pause after the whole normal list, on top of the per-monitor
                        // sleeps.
                        System.Threading.Thread.Sleep(this.threadSleep);
                    }
                    AlertLog.setInfo(null,"监控组运行结束："+theMonitorGroupUnit.GetRunLog());
                }
            }
            catch(Exception ex)
            {
                AlertLog.setError(ex,"");
            }
        }
    }
}
