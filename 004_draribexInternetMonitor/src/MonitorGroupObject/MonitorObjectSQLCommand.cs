/*
 * Builds update statements on the monitor object table. UpdateDefaultMonitor runs at once and
 * clears isDefault on every other object of a group. UpdateAlertStat only prepares a
 * CommandParameterQueueControl and returns it without running it; that is the type
 * MonitorSQLUpdate.add accepts, and its commandSQL supplies the DBAgent before execution.
 */
using draribex.Public.PFW;
using draribex.Public.ClientDB;
using draribex.Public.Log;


namespace draribex.InternetMonitor.MonitorGroupObject
{
    public class MonitorObjectSQLCommand : draribex.Public.PFW.ClassSQLCommand
    {
        public MonitorObjectSQLCommand()
            : base()
        {
            this.tableName = "draribex_InternetMonitor_MonitorObject";
        }

        public void UpdateDefaultMonitor(int nMonitorGroupKey, int nMonitorObjectKey)
        {
            ReaderControlParameter ReaderControlParameter = new ReaderControlParameter();
            ReaderControlParameter.DBAgent = DBAgent;
            // The given object is excluded by the <> condition, and its own isDefault value is
            // left unchanged.
            ReaderControlParameter.SQLText = "update " + tableName + " set "
                + "isDefault=@isDefault where "
                + "MonitorGroupKey=@MonitorGroupKey"
                + " and MonitorObjectKey<>@MonitorObjectKey";
            ReaderControlParameter.initCommand();
            ReaderControlParameter.addParameter(false, "@isDefault");
            ReaderControlParameter.addParameter(nMonitorGroupKey, "@MonitorGroupKey");
            ReaderControlParameter.addParameter(nMonitorObjectKey, "@MonitorObjectKey");
            // loadReaderNotRead is what runs the update; the reader is then closed.
            ReaderControlParameter.loadReaderNotRead();
            ReaderControlParameter.closeReader();
            ReaderControlParameter = null;
        }

        public CommandParameterQueueControl UpdateAlertStat(int nMonitorObjectKey, string nAlertStats, int nAlertContinueErrorCount)
        {
            // No DBAgent or initCommand here: the parameters are added as SqlParameter objects,
            // and the command is returned unexecuted.
            CommandParameterQueueControl result = new CommandParameterQueueControl();
            result.SQLText = "update " + tableName
                + " set AlertStats=@AlertStats,AlertContinueErrorCount=@AlertContinueErrorCount where MonitorObjectKey=@MonitorObjectKey ";
            result.addParameter(new System.Data.SqlClient.SqlParameter("@MonitorObjectKey", nMonitorObjectKey));
            result.addParameter(new System.Data.SqlClient.SqlParameter("@AlertStats", nAlertStats));
            result.addParameter(new System.Data.SqlClient.SqlParameter("@AlertContinueErrorCount", nAlertContinueErrorCount));
            return result;
        }
    }
}
