/*
 * Builds the parameterized insert for one web-page result row and returns it as a
 * CommandParameterQueueControl for the caller to queue or run. The SQL lists eleven columns, each
 * bound to a named SqlParameter. The values come from the result object, the entity key, the
 * server line key and the current time.
 */
using System;
using draribex.Public.ClientDB;
using System.Data.SqlClient;
using draribex.InternetMonitor.MonitorEntityResults;

namespace draribex.InternetMonitor.MonitorEntityORM
{
    /// <summary>
    /// notes WebPage200结果命令SQL
    /// </summary>
    public class WebPage200ResultSQLCommand : EntityResultSQLCommand
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public WebPage200ResultSQLCommand()
            : base()
        {
            // This is the same table that WebPage200Result maps, so inserted rows can be loaded
            // back through it.
            tableName = "draribex_InternetMonitor_WebPage200Result";
        }

        /// <summary>
        /// 得到插入命令
        /// </summary>
        /// <param name="nMonitorEntityKey">监控实例Key</param>
        /// <param name="nMonitorEntityWebPage200Result">监控WebPageget200结果</param>
        /// <param name="nServerLineKey">服务器线路Key</param>
        /// <returns>插入命令</returns>
        public CommandParameterQueueControl insert(int nMonitorEntityKey, MonitorEntityWebPage200Result nMonitorEntityWebPage200Result, String nServerLineKey)
        {
            CommandParameterQueueControl theCommandParameterQueueControl = new CommandParameterQueueControl();
            // Only tableName is concatenated into the text. Every value goes in as a parameter.
            // MonitorEntityResultKey and ResultType are absent from the column list, so the table
            // supplies them.
            theCommandParameterQueueControl.SQLText = " insert into " + tableName + " (MonitorEntityKey,MonitorResult,Maxtimeout,Mintimeout,AverageTimeout,MonitorTimes,ErrorTimes,isSuccess,Message,creatDate,ServerLineKey) values (@MonitorEntityKey,@MonitorResult,@Maxtimeout,@Mintimeout,@AverageTimeout,@MonitorTimes,@ErrorTimes,@isSuccess,@Message,@creatDate,@ServerLineKey)";
            theCommandParameterQueueControl.addParameter(new SqlParameter("@MonitorEntityKey", nMonitorEntityKey));
            // MonitorResult is stored as the text produced by getResultsToString, not as separate
            // fields.
            theCommandParameterQueueControl.addParameter(new SqlParameter("@MonitorResult", nMonitorEntityWebPage200Result.getResultsToString()));
            theCommandParameterQueueControl.addParameter(new SqlParameter("@Maxtimeout", nMonitorEntityWebPage200Result.Maxtimeout));
            theCommandParameterQueueControl.addParameter(new SqlParameter("@Mintimeout", nMonitorEntityWebPage200Result.Mintimeout));
            theCommandParameterQueueControl.addParameter(new SqlParameter("@AverageTimeout", nMonitorEntityWebPage200Result.AverageTimeout));
            theCommandParameterQueueControl.addParameter(new SqlParameter("@MonitorTimes", nMonitorEntityWebPage200Result.MonitorTimes));
            theCommandParameterQueueControl.addParameter(new SqlParameter("@ErrorTimes", nMonitorEntityWebPage200Result.ErrorTimes));
            theCommandParameterQueueControl.addParameter(new SqlParameter("@isSuccess", nMonitorEntityWebPage200Result.isSuccess));
            theCommandParameterQueueControl.addParameter(new SqlParameter("@Message", nMonitorEntityWebPage200Result.Message));
            // The parameters are added in a different order from the columns, which works because
            // SqlClient binds them by name.
            theCommandParameterQueueControl.addParameter(new SqlParameter("@ServerLineKey", nServerLineKey));
            // creatDate is taken from the local clock when the command is built, not when it
            // executes.
            theCommandParameterQueueControl.addParameter(new SqlParameter("@creatDate", DateTime.Now));
            return theCommandParameterQueueControl;
        }
    }
}
