/*
 * Ping flavour of MonitorObjectTypeClass. Built from one monitor object, it hands out the
 * ping-specific pieces for that object: its target row, entity store, monitor and result report.
 * It also deletes the object's stored results and records its run state. Each piece receives the
 * object's DBAgent and MonitorEntityKey, so the object passed to the constructor must already
 * carry both.
 */
using System.Timers;
using draribex.InternetMonitor.MonitorEntitys;
using draribex.InternetMonitor.MonitorGroupObject;
using draribex.InternetMonitor.Monitors;
using draribex.Public.PFW;
using draribex.Public.Log;
using draribex.InternetMonitor.Control;
using draribex.InternetMonitor.Emails;
using draribex.InternetMonitor.Config;
using draribex.Public.ClientDB;
using draribex.InternetMonitor.MonitorEntityORM;
using draribex.InternetMonitor.Reports;

namespace draribex.InternetMonitor.MonitorObjectTypeClasss
{
    public class MonitorObjectTypeClassPing : MonitorObjectTypeClass
    {
        public MonitorObjectTypeClassPing(MonitorObjectUnit nMonitorObjectUnit)
        {
            // Works on a clone of the object passed in rather than on that object itself.
            MonitorObjectUnit = (MonitorObjectUnit)nMonitorObjectUnit.Clone();
            //监视的类型
            ClassName = "ping";
        }
        /// <summary>
        /// 监视对象实体
        /// </summary>
        public override FullControl ServerEntity()
        {
            PingEntity nPingEntity = new PingEntity();
            nPingEntity.DBAgent = MonitorObjectUnit.DBAgent;
            nPingEntity.loadMonitorEntityKey(MonitorObjectUnit.MonitorEntityKey);
            // Returned already loaded and still open; closing it is left to the caller.
            return nPingEntity;
        }
        /// <summary>
        /// 取得对应的"监视对象实体"数据存储实体
        /// </summary>
        /// <returns></returns>
        public override MonitorEntity MonitorEntity()
        {
            return new MonitorEntityPing(MonitorObjectUnit);
        }
        /// <summary>
        /// 取得带相应的监视器
        /// </summary>
        /// <returns></returns>
        public override Monitor Monitor()
        {
            return new MonitorPing(MonitorObjectUnit);
        }

        /// <summary>
        /// 删除对应的"监视对象结果"
        /// </summary>
        public override void ServerEntityResultDel()
        {
            PingResultSQLCommand theSQLCommand=new PingResultSQLCommand();
            theSQLCommand.DBAgent=MonitorObjectUnit.DBAgent;
            theSQLCommand.DelAllResult(MonitorObjectUnit.MonitorEntityKey);
            // The command is closed right after the delete.
            theSQLCommand.close();
            theSQLCommand=null;
        }
        //更新对象存储-除去昨日数据
        public override void IsRunUpdateToResult(string nServerLineKey)
        {
            PingResultSQLCommand theSQLCommand = new PingResultSQLCommand();
            theSQLCommand.DBAgent = MonitorObjectUnit.DBAgent;
            // Passes the entity key, the server line key and the object's current isRun flag.
            theSQLCommand.InsertMonitorEntityPingResultRunStat(MonitorObjectUnit.MonitorEntityKey, nServerLineKey, MonitorObjectUnit.isRun);
            theSQLCommand.close();
            theSQLCommand = null;


        }
        //取得对象分析类
        public override EntityResultReport EntityResultReport(string  nServerLineKey)
        {
            PingResultReport nPingResultReport = new PingResultReport();
            // The report is only configured here, with entity key, DBAgent and server line; it is
            // not run.
            nPingResultReport.MonitorEntityKey = MonitorObjectUnit.MonitorEntityKey;
            nPingResultReport.DBAgent = MonitorObjectUnit.DBAgent;
            nPingResultReport.ServerLineKey = nServerLineKey;
            return nPingResultReport;
        }
    }
}
