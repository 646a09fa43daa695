/*
 * A monitor for socket checks. It works on a clone of the monitor object unit and its
 * MonitorEntitySocket. Each normal or error result becomes an insert command for the socket result
 * table, which is handed to MonitorSQLUpdate rather than run here. Exceptions while building a
 * command are logged and swallowed, so the monitor's run carries on.
 */
using System;
using draribex.InternetMonitor.MonitorGroupObject;
using draribex.InternetMonitor.MonitorEntitys;
using draribex.InternetMonitor.ALertEntity;
using draribex.InternetMonitor.MonitorEntityORM;
using draribex.InternetMonitor.MonitorEntityResults;
using draribex.InternetMonitor.Control;
using draribex.InternetMonitor.Lines;
using draribex.Public.Log;

namespace draribex.InternetMonitor.Monitors
{
    /// <summary>
    /// 监控状态类，处理一个监控信息 [MonitorSocket.cs]
    /// </summary>
    public class MonitorSocket : Monitor
    {
        /// <summary>
        /// SQL命令处理模块
        /// </summary>
        private SocketResultSQLCommand theSocketResultSQLCommand = new SocketResultSQLCommand();

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="nMonitorObjectUnit">监控单元</param>
        public MonitorSocket(MonitorObjectUnit nMonitorObjectUnit)
        {   //拷贝监控单元
            MonitorObjectUnit = (MonitorObjectUnit)nMonitorObjectUnit.Clone();
            // The cast throws if the unit's MonitorEntity is not a MonitorEntitySocket.
            MonitorEntity = (MonitorEntitySocket)MonitorObjectUnit.MonitorEntity;
            // The DBAgent is taken from the unit passed in, not from the clone.
            theSocketResultSQLCommand.DBAgent = nMonitorObjectUnit.DBAgent;
            // init runs last, after MonitorObjectUnit, MonitorEntity and the command's DBAgent are
            // set.
            init();
        }

        /// <summary>
        /// 覆盖 记录监控结果
        /// </summary>
        /// <param name="nMonitorEntityResult">监控结果</param>
        protected override void recordMonitorEntity(MonitorEntityResult nMonitorEntityResult)
        {
            try
            {
                // The server line key is read when each row is built, so a changed line applies to
                // rows recorded after the change.
                MonitorSQLUpdate.add(theSocketResultSQLCommand.insert(MonitorObjectUnit.MonitorEntityKey, (MonitorEntitySocketResult)nMonitorEntityResult, MonitorServerLine.getServerLineKey()));
            }
            catch (Exception ex)
            {
                AlertLog.setError(ex, "");
            }
        }
        /// <summary>
        /// 覆盖 记录异常时候的监控结果信息
        /// </summary>
        public override void RecordErrorResult()
        {
            try
            {
                // An error row needs only the entity key and the current server line key.
                MonitorSQLUpdate.add(theSocketResultSQLCommand.InsertError(MonitorObjectUnit.MonitorEntityKey, MonitorServerLine.getServerLineKey()));
            }
            catch (Exception ex)
            {
                AlertLog.setError(ex, "");
            }
        }
    }
}
