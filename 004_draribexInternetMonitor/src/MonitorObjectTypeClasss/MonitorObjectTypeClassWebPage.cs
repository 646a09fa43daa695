/*
 * Web page variant of MonitorObjectTypeClass. It keeps a clone of the monitor object unit and uses
 * that unit's DBAgent and MonitorEntityKey to build the web page entity, monitor entity and
 * monitor. It uses the same two values to delete or record results and to set up a report. Each
 * SQL command it creates is closed before the method returns.
 */
namespace draribex.InternetMonitor.MonitorObjectTypeClasss
{
    using draribex.Public.PFW;
    using draribex.Public.ClientDB;
    using draribex.InternetMonitor.Monitors;
    using draribex.InternetMonitor.MonitorEntitys;
    using draribex.InternetMonitor.MonitorGroupObject;
    using draribex.InternetMonitor.Reports;
    using draribex.InternetMonitor.MonitorEntityORM;

    public class MonitorObjectTypeClassWebPage : MonitorObjectTypeClass 
    {
        public MonitorObjectTypeClassWebPage(MonitorObjectUnit nMonitorObjectUnit) 
        {
           // "webpage" is the class name this type reports.
           this.MonitorObjectUnit=(MonitorObjectUnit)nMonitorObjectUnit.Clone();
           this.ClassName="webpage";
            
        }
        public override draribex.Public.PFW.FullControl ServerEntity()
        {
            // The entity uses the unit's DBAgent and is loaded by MonitorEntityKey before being
            // returned.
            WebPageEntity tempEntity = new WebPageEntity();
            tempEntity.DBAgent = MonitorObjectUnit.DBAgent;
            tempEntity.loadMonitorEntityKey(MonitorObjectUnit.MonitorEntityKey);
            return tempEntity ;
        }
        public override void ServerEntityResultDel()
        {
            // Deletes every stored result for this entity key, then closes the command.
            WebPageResultSQLCommand tempWebPageResultSQLCommand = new WebPageResultSQLCommand();
            tempWebPageResultSQLCommand.DBAgent = MonitorObjectUnit.DBAgent;
            tempWebPageResultSQLCommand.DelAllResult(MonitorObjectUnit.MonitorEntityKey); 
            tempWebPageResultSQLCommand.close(); 
            tempWebPageResultSQLCommand=null;
        }
        public override draribex.InternetMonitor.MonitorEntitys.MonitorEntity MonitorEntity()
        {
            return new MonitorEntityWebPage(MonitorObjectUnit);
        }
        public override draribex.InternetMonitor.Monitors.Monitor Monitor()
        {
            return new MonitorWebPage(MonitorObjectUnit);
        }
        public override void IsRunUpdateToResult(string nServerLineKey)
        {
            WebPageResultSQLCommand tempWebPageResultSQLCommand = new WebPageResultSQLCommand();
            tempWebPageResultSQLCommand.DBAgent = MonitorObjectUnit.DBAgent;
            // Records the unit's isRun flag for this entity key and server line.
            tempWebPageResultSQLCommand.InsertMonitorEntityPingResultRunStat(MonitorObjectUnit.MonitorEntityKey, nServerLineKey, MonitorObjectUnit.isRun);
            tempWebPageResultSQLCommand.close(); 
            tempWebPageResultSQLCommand=null;
        }
        public override draribex.InternetMonitor.Reports.EntityResultReport EntityResultReport(string nServerLineKey)
        {
            // The returned report is a PingResultReport set to this entity key, the unit's DBAgent
            // and the given server line; no data is loaded here.
            PingResultReport tempResult = new PingResultReport();
            tempResult.MonitorEntityKey = MonitorObjectUnit.MonitorEntityKey;
            tempResult.DBAgent = MonitorObjectUnit.DBAgent;
            tempResult.ServerLineKey = nServerLineKey;
            return tempResult;
        }




    }
}
