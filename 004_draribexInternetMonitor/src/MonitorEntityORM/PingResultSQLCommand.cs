/*
 * Builds a parameterized insert of one ping result into the ping result table and returns it as a
 * command parameter queue without running it. Every measured value is read from the
 * MonitorEntityPingResult, while the entity key and server line key come from the caller.
 */
using System;
using draribex.Public.PFW;
using System.Data.SqlClient;
using draribex.Public.ClientDB;

using draribex.InternetMonitor.MonitorEntityResults;




namespace draribex.InternetMonitor.MonitorEntityORM
{
    public class PingResultSQLCommand : EntityResultSQLCommand
    {
        public PingResultSQLCommand()
        {
            // tableName is inherited and is concatenated into the insert text built below.
            tableName = "draribex_InternetMonitor_PingResult";
        }
        /// <summary>
        /// Parameters are matched to the values list by name, so the order of addParameter calls
        /// need not follow the column list, as ServerLineKey and creatDate show. MonitorResult
        /// stores the result's getResultsToString text rather than a structured value.
        /// </summary>
        public CommandParameterQueueControl InsertMonitorEntityPingResult(int nMonitorEntityKey, MonitorEntityPingResult nMonitorEntityPingResult, String nServerLineKey)
        {
            CommandParameterQueueControl theCommandParameterQueueControl = new CommandParameterQueueControl();
            theCommandParameterQueueControl.SQLText
                = " insert into " + tableName
                + " (MonitorEntityKey,MonitorResult,Maxtimeout,Mintimeout,AverageTimeout,MonitorTimes,ErrorTimes,isSuccess,Message,creatDate,ServerLineKey,IP,Buffer,TTL) "
                + " values (@MonitorEntityKey,@MonitorResult,@Maxtimeout,@Mintimeout,@AverageTimeout,@MonitorTimes,@ErrorTimes,@isSuccess,@Message,@creatDate,@ServerLineKey,@IP,@Buffer,@TTL)";
            theCommandParameterQueueControl.addParameter(new SqlParameter("@MonitorEntityKey", nMonitorEntityKey));
            theCommandParameterQueueControl.addParameter(new SqlParameter("@MonitorResult", nMonitorEntityPingResult.getResultsToString()));
            theCommandParameterQueueControl.addParameter(new SqlParameter("@Maxtimeout", nMonitorEntityPingResult.Maxtimeout));
            theCommandParameterQueueControl.addParameter(new SqlParameter("@Mintimeout", nMonitorEntityPingResult.Mintimeout));
            theCommandParameterQueueControl.addParameter(new SqlParameter("@AverageTimeout", nMonitorEntityPingResult.AverageTimeout));
            theCommandParameterQueueControl.addParameter(new SqlParameter("@MonitorTimes", nMonitorEntityPingResult.MonitorTimes));
            theCommandParameterQueueControl.addParameter(new SqlParameter("@ErrorTimes", nMonitorEntityPingResult.ErrorTimes));
            theCommandParameterQueueControl.addParameter(new SqlParameter("@isSuccess", nMonitorEntityPingResult.isSuccess));
            theCommandParameterQueueControl.addParameter(new SqlParameter("@Message", nMonitorEntityPingResult.Message));
            theCommandParameterQueueControl.addParameter(new SqlParameter("@ServerLineKey", nServerLineKey));
            // The timestamp comes from the clock when this method builds the command, so any delay
            // before the queue is run is not reflected in creatDate.
            theCommandParameterQueueControl.addParameter(new SqlParameter("@creatDate", DateTime.Now));
            theCommandParameterQueueControl.addParameter(new SqlParameter("@IP", nMonitorEntityPingResult.IP));
            theCommandParameterQueueControl.addParameter(new SqlParameter("@Buffer", nMonitorEntityPingResult.Buffer));
            theCommandParameterQueueControl.addParameter(new SqlParameter("@TTL", nMonitorEntityPingResult.TTL));
            return theCommandParameterQueueControl;
        }
    }
}
