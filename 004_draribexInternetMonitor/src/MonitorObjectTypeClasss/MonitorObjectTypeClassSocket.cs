/*
 * Socket monitor type. From one cloned monitor object it builds everything the rest of the program
 * needs for socket checks: the loaded SocketEntity, the MonitorEntitySocket and MonitorSocket
 * pair, a result report bound to a server line, and SQL commands that clear stored results or
 * write the run flag. All of them take the object's DBAgent and MonitorEntityKey, so they read and
 * write the same entity's rows.
 */
using draribex.InternetMonitor.Monitors;
using draribex.InternetMonitor.MonitorGroupObject;
using draribex.InternetMonitor.MonitorEntitys;
using draribex.InternetMonitor.MonitorEntityORM;
using draribex.InternetMonitor.Reports;
using draribex.Public.PFW;

namespace draribex.InternetMonitor.MonitorObjectTypeClasss
{
    /// <summary>
    /// Socket对象
    /// </summary>
    public class MonitorObjectTypeClassSocket: MonitorObjectTypeClass
    {
        public MonitorObjectTypeClassSocket(MonitorObjectUnit nMonitorObjectUnit)
        {
            // Factories below read this clone, not the caller's unit.
            this.MonitorObjectUnit = (MonitorObjectUnit)nMonitorObjectUnit.Clone();
            this.ClassName = "socket";
        }
        public override FullControl ServerEntity()
        {
            SocketEntity nSocketEntity = new SocketEntity();
            nSocketEntity.DBAgent = MonitorObjectUnit.DBAgent;
            // The entity is loaded by key and returned without closing it, so the caller gets the
            // loaded rows.
            nSocketEntity.loadMonitorEntityKey(MonitorObjectUnit.MonitorEntityKey);
            return nSocketEntity;
        }
        public override void ServerEntityResultDel()
        {
            SocketResultSQLCommand nSocketResultSQLCommand = new SocketResultSQLCommand();
            nSocketResultSQLCommand.DBAgent = MonitorObjectUnit.DBAgent;
            nSocketResultSQLCommand.DelAllResult(MonitorObjectUnit.MonitorEntityKey);
            // Each SQL command is closed right after its single call. The same pattern appears in
            // IsRunUpdateToResult.
            nSocketResultSQLCommand.close();
            nSocketResultSQLCommand = null;
        }

        public override MonitorEntity MonitorEntity()
        {
            return new MonitorEntitySocket(MonitorObjectUnit);
        }

        public override Monitor Monitor()
        {
            return new MonitorSocket(MonitorObjectUnit);
        }
        public override void IsRunUpdateToResult(string nServerLineKey)
        {
            SocketResultSQLCommand nSocketResultSQLCommand = new SocketResultSQLCommand();
            nSocketResultSQLCommand.DBAgent = MonitorObjectUnit.DBAgent;
            // Stores the object's current isRun value for this entity and server line through the
            // command's InsertMonitorEntityPingResultRunStat.
            nSocketResultSQLCommand.InsertMonitorEntityPingResultRunStat(MonitorObjectUnit.MonitorEntityKey,nServerLineKey,MonitorObjectUnit.isRun);
            nSocketResultSQLCommand.close();
            nSocketResultSQLCommand = null;
            return;
        }
        public override EntityResultReport EntityResultReport(string nServerLineKey)
        {
            // Only a configured report is built here; it is keyed by entity and server line and
            // has not run any query yet.
            SocketResultReport nSocketResultReport = new SocketResultReport();
            nSocketResultReport.MonitorEntityKey = MonitorObjectUnit.MonitorEntityKey;
            nSocketResultReport.DBAgent = this.MonitorObjectUnit.DBAgent;
            nSocketResultReport.ServerLineKey = nServerLineKey;
            return nSocketResultReport;
        }
    }
}
