/*
 * A ping-based timeout check. It keeps its own clone of the monitor object unit and its
 * PingEntity, and pings the configured server on each run. A successful ping fills the
 * MonitorEntityPingResult with buffer, TTL, IP and the round-trip time. Every run, successful or
 * not, adds the value and message to the result, and the ping time is returned to the caller.
 */
using System;
using draribex.InternetMonitor.MonitorGroupObject;
using draribex.InternetMonitor.MonitorEntityORM;
using draribex.InternetMonitor.MonitorEntityResults;
using draribex.InternetMonitor.ServerCommand;

namespace draribex.InternetMonitor.MonitorEntitys
{   /// 监控实体 Ping实体

    public class MonitorEntityPing : MonitorEntityTimeout
    {
        private PingEntity thePingEntity;
        private PingServer thePingServer;
        public MonitorEntityPing(MonitorObjectUnit nMonitorObjectUnit)
        {   //单元拷贝
            theMonitorObjectUnit = (MonitorObjectUnit)nMonitorObjectUnit.Clone();
            // The cast throws if the unit's ServerEntity is not a PingEntity.
            thePingEntity = ((PingEntity)(theMonitorObjectUnit.ServerEntity));
        }

        /// <summary>
        /// 覆盖 获得监控结果实例
        /// </summary>
        /// <returns>Ping监控结果实例</returns>
        override protected MonitorEntityTimeoutResult NewMonitorEntityTimeoutResult()
        {
            return new MonitorEntityPingResult();
        }

        /// <summary>
        /// 覆盖 运行超时检查
        /// </summary>
        /// <param name="nMonitorEntityTimeoutResult">监控结果</param>
        override protected double RunTest(MonitorEntityTimeoutResult nMonitorEntityTimeoutResult)
        {
            // A new PingServer is made each run and dropped at the end, so no ping state carries
            // over between runs.
            thePingServer = new PingServer();
            thePingServer.Ping(thePingEntity.Unit.Server);

            if (thePingServer.isSuccess)
            {//成功
                ((MonitorEntityPingResult)nMonitorEntityTimeoutResult).Buffer = thePingServer.Buffer;
                ((MonitorEntityPingResult)nMonitorEntityTimeoutResult).TTL = thePingServer.TTL;
                ((MonitorEntityPingResult)nMonitorEntityTimeoutResult).IP = thePingServer.IP;
                // Only successful pings feed CalculateValue. A failed ping still returns whatever
                // timeout PingServer reports.
                nMonitorEntityTimeoutResult.CalculateValue(thePingServer.timeout);
            }
            //增加结果到消息体
            nMonitorEntityTimeoutResult.Message = thePingServer.valueMessage;
            // Each new record is built with the previous one, forming a Value-then-Message chain
            // that is added as one entry.
            MultiResultRecord theMHead = new MultiResultRecord(null, "Value", thePingServer.timeout.ToString());
            theMHead = new MultiResultRecord(theMHead, "Message", thePingServer.valueMessage);
            nMonitorEntityTimeoutResult.AddToMonitorResult(theMHead);
            //返回值
            double backTimeout = (double)thePingServer.timeout;
            thePingServer = null;
            return backTimeout;
        }
    }
}
