/*
 * Web page monitoring entity built on the timeout-based entity. RunTest makes one request through
 * a WebPage200Server, using the configured web URL timeout, against the server address of the
 * entity read from the cloned monitor object. It records value and message into the result, and
 * the base class receives a WebPage200 result object through NewMonitorEntityTimeoutResult.
 */
using draribex.InternetMonitor.MonitorGroupObject;
using draribex.InternetMonitor.MonitorEntityORM;
using draribex.InternetMonitor.MonitorEntityResults;
using draribex.InternetMonitor.ServerCommand;

namespace draribex.InternetMonitor.MonitorEntitys
{
    /// <summary>
    /// WebPage200监控实体
    /// </summary>
    public class MonitorEntityWebPage200: MonitorEntityTimeout
    {
        private WebPage200Entity theWebPage200Entity;
        private WebPage200Server theWebPage200Server;

        public MonitorEntityWebPage200(MonitorObjectUnit nMonitorObjectUnit)
        {
            theMonitorObjectUnit = (MonitorObjectUnit)nMonitorObjectUnit.Clone();
            // The cast requires the object's ServerEntity to be a WebPage200Entity; any other type
            // throws InvalidCastException here.
            theWebPage200Entity = (WebPage200Entity)theMonitorObjectUnit.ServerEntity;
        }

        protected override MonitorEntityTimeoutResult NewMonitorEntityTimeoutResult()
        {
            return new MonitorEntityWebPage200Result();
        }

        protected override double RunTest(MonitorEntityTimeoutResult nMonitorEntityTimeoutResult)
        {
            theWebPage200Server = new WebPage200Server();
            theWebPage200Server.DealTimeout = theSystemConfig.getWeburlServerTimeout();
            theWebPage200Server.Test(theWebPage200Entity.Unit.Server);
            // A measured value is fed into the result only when the request succeeded. The message
            // is stored either way.
            if (theWebPage200Server.isSuccess)
            {
                nMonitorEntityTimeoutResult.CalculateValue(theWebPage200Server.timeout);
            }
            nMonitorEntityTimeoutResult.Message = theWebPage200Server.valueMessage;
            MultiResultRecord mtesrecord = new MultiResultRecord(null,"Value",theWebPage200Server.timeout.ToString());
            // Records are chained: "Message" is built on top of the "Value" record, and the
            // combined chain goes to the result in one call.
            mtesrecord = new MultiResultRecord(mtesrecord,"Message",theWebPage200Server.valueMessage);
            nMonitorEntityTimeoutResult.AddToMonitorResult(mtesrecord);
            // The raw measured time is returned whether or not the test succeeded, so the caller
            // must check success separately. The server object is dropped, and each run creates a
            // new one.
            double ntimeout = theWebPage200Server.timeout;
            theWebPage200Server = null;
            return ntimeout;
        }
    }
}
