/*
 * Binds the entity result commands to the socket result table and adds a builder for a full socket
 * check row. insert copies the check's timing figures, counts, success flag, message and IP into
 * parameters and returns an unexecuted queue control. The inherited run-state, delete, error and
 * lookup methods act on the same table.
 */
using System;
using System.Data.SqlClient;

namespace draribex.InternetMonitor.MonitorEntityORM
{
    /// <summary>
    /// SocketResultSQLCommand 的摘要说明。
    /// </summary>
    public class SocketResultSQLCommand : EntityResultSQLCommand
    {
        public SocketResultSQLCommand()
        {
            // Each inherited method builds its SQL from this name, so it has to be set before any
            // of them runs; the constructor does that.
            this.tableName = "draribex_InternetMonitor_SocketResult";
        }

        /// <summary>
        /// insert
        /// </summary>
        ///<param name="nMonitorEntityKey">MonitorEntityKey</param>
        ///<param name="nMonitorEntitySocketResult">MonitorEntitySocketResult</param>
        ///<param name="nServerLineKey">ServerLineKey</param>
        ///<returns></returns>
        public draribex.Public.ClientDB.CommandParameterQueueControl insert(int nMonitorEntityKey, draribex.InternetMonitor.MonitorEntityResults.MonitorEntitySocketResult nMonitorEntitySocketResult, string nServerLineKey)
        {
            draribex.Public.ClientDB.CommandParameterQueueControl aCommandParameterQueueControl = new Public.ClientDB.CommandParameterQueueControl();
            aCommandParameterQueueControl.SQLText = " insert into " + this.tableName + " (MonitorEntityKey,MonitorResult,Maxtimeout,Mintimeout,AverageTimeout,MonitorTimes,ErrorTimes,isSuccess,Message,creatDate,ServerLineKey,IP) values (@MonitorEntityKey,@MonitorResult,@Maxtimeout,@Mintimeout,@AverageTimeout,@MonitorTimes,@ErrorTimes,@isSuccess,@Message,@creatDate,@ServerLineKey,@IP)";
            aCommandParameterQueueControl.addParameter(new SqlParameter("@MonitorEntityKey", nMonitorEntityKey));
            // The per-attempt results are stored as the single string that getResultsToString
            // produces.
            aCommandParameterQueueControl.addParameter(new SqlParameter("@MonitorResult", nMonitorEntitySocketResult.getResultsToString()));
            aCommandParameterQueueControl.addParameter(new SqlParameter("@Maxtimeout", nMonitorEntitySocketResult.Maxtimeout));
            aCommandParameterQueueControl.addParameter(new SqlParameter("@Mintimeout", nMonitorEntitySocketResult.Mintimeout));
            aCommandParameterQueueControl.addParameter(new SqlParameter("@AverageTimeout", nMonitorEntitySocketResult.AverageTimeout));
            aCommandParameterQueueControl.addParameter(new SqlParameter("@MonitorTimes", nMonitorEntitySocketResult.MonitorTimes));
            aCommandParameterQueueControl.addParameter(new SqlParameter("@ErrorTimes", nMonitorEntitySocketResult.ErrorTimes));
            aCommandParameterQueueControl.addParameter(new SqlParameter("@isSuccess", nMonitorEntitySocketResult.isSuccess));
            aCommandParameterQueueControl.addParameter(new SqlParameter("@Message", nMonitorEntitySocketResult.Message));
            aCommandParameterQueueControl.addParameter(new SqlParameter("@ServerLineKey", nServerLineKey));
            // The timestamp is fixed when the command is built, so a queued command keeps this
            // time however late it runs.
            aCommandParameterQueueControl.addParameter(new SqlParameter("@creatDate", DateTime.Now));
            aCommandParameterQueueControl.addParameter(new SqlParameter("@IP", nMonitorEntitySocketResult.IP));
            return aCommandParameterQueueControl;
        }


    }
}
