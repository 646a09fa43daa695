/*
 * Holds one ping check's extra details (target IP, buffer size, TTL) on top of the timeout result
 * it extends, and records itself to the ping result table. Its template type is ping, and
 * formatContext adds nothing of its own, leaving placeholder substitution to the base result.
 */
using System;

namespace draribex.InternetMonitor.MonitorEntityResults
{
    public class MonitorEntityPingResult : MonitorEntityTimeoutResult
    {
        /// <summary>
        /// One command object per result, reused by each RecordMonitorEntity call.
        /// </summary>
        private draribex.InternetMonitor.MonitorEntityORM.PingResultSQLCommand thePingResultSQLCommand = new MonitorEntityORM.PingResultSQLCommand();


        /// <summary>
        /// Ping对像构造器
        /// </summary>
        public MonitorEntityPingResult()
        {
            thetemplateType = "ping";
        }
        /// <summary>
        /// IP ping对象的IP
        /// </summary>
        private string theIP = "";
        /// <summary>
        /// IP ping对象的IP
        /// </summary>
        public string IP
        {
            get
            {
                return theIP;
            }
            set
            {
                theIP = value;
            }
        }
        /// <summary>
        /// theBuffer ping所用的缓冲
        /// </summary>
        private int theBuffer = 0;
        /// <summary>
        /// theBuffer ping所用的缓冲
        /// </summary>
        public int Buffer
        {
            get
            {
                return theBuffer;
            }
            set
            {
                theBuffer = value;
            }
        }
        /// <summary>
        /// theTTL ping到达对方的跳数
        /// </summary>
        private int theTTL = 0;
        /// <summary>
        /// theTTL ping到达对方的跳数
        /// </summary>
        public int TTL
        {
            get
            {
                return theTTL;
            }
            set
            {
                theTTL = value;
            }
        }
        ///<summary>
        ///<b>格式化结果</b>
        ///</summary>
        public override String formatContext(string ncontext)
        {
            String aValue = ncontext;
            aValue = base.formatContext(aValue);
            return aValue;
        }

        public override void RecordMonitorEntity(draribex.InternetMonitor.AlertContexts.AlertContext nAlertContext,draribex.Public.ClientDB.DBAgent nDBAgent)
        {
            // The agent is reassigned on each call, so the command uses whatever agent the caller
            // passes.
            thePingResultSQLCommand.DBAgent = nDBAgent;
            // The row is built from this result, the context's entity key and the current server
            // line key, then handed to MonitorSQLUpdate.add instead of being executed here. The
            // context must carry a MonitorObjectUnit.
            draribex.InternetMonitor.Control.MonitorSQLUpdate.add(thePingResultSQLCommand.InsertMonitorEntityPingResult(nAlertContext.MonitorObjectUnit.MonitorEntityKey, this, Lines.MonitorServerLine.getServerLineKey()));
        }
    }
}
