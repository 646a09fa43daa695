/*
 * Builds and runs SQL against the web page result table. insert only prepares a parameterised
 * command and returns it for the caller to execute and close. The run-state insert and the delete
 * execute and close their own commands.
 */
using System;
using draribex.Public.PFW;
using draribex.Public.ClientDB;

namespace draribex.InternetMonitor.MonitorEntityORM
{
    public class WebPageResultSQLCommand : ClassSQLCommand
    {
        public WebPageResultSQLCommand()
        {
            this.tableName = "draribex_InternetMonitor_WebPageResult";
        }

        /// <summary>
        /// 监视结果插入语句
        /// </summary>
        /// <param name="nMonitorEntityKey"></param>
        /// <param name="nMonitorValue"></param>
        /// <param name="nisOnline"></param>
        /// <param name="nValueMessage"></param>
        /// <param name="nlineKey"></param>
        public CommandParameterControl insert(int nMonitorEntityKey, double nMonitorValue, bool nisOnline, string nValueMessage, string nlineKey)
        {
            // The command is not executed here; creatDate is taken from DateTime.Now when the
            // command is built, so a later execution still records the build time.
            CommandParameterControl cmd=new CommandParameterControl();
            cmd.DBAgent = this.DBAgent;
            // Values go through named parameters, so the message text is not spliced into the SQL.
            cmd.SQLText = @" insert into " + this.tableName + @" (MonitorEntityKey,MonitorValue,isOnline,ValueMessage,ServerLineKey,creatDate) values (@MonitorEntityKey,@MonitorValue,@isOnline,@ValueMessage,@lineKey,@creatDate)";
            cmd.initCommand();
            cmd.addParameter(nMonitorEntityKey, "@MonitorEntityKey");
            cmd.addParameter(nMonitorValue, "@MonitorValue");
            cmd.addParameter(nisOnline, "@isOnline");
            cmd.addParameter(nValueMessage, "@ValueMessage");
            cmd.addParameter(nlineKey, "@lineKey");
            cmd.addParameter(System.DateTime.Now, "@creatDate");
            return cmd;
        }

        /// <summary>
        /// 写监视结果运行结果状态
        /// </summary>
        /// <param name="nMonitorEntityKey"></param>
        /// <param name="nServerLineKey"></param>
        /// <param name="nIsRun">
        /// true 已经运行结束
        /// false 已经开始运行但未结束
        /// </param>
        public void InsertMonitorEntityPingResultRunStat(int nMonitorEntityKey, string nServerLineKey, bool nIsRun)
        {
            // Writes a row with only the entity key, line key, ResultType and time; the value
            // columns are not named in this insert.
            CommandParameterControl cmd = new CommandParameterControl();
            cmd.DBAgent = this.DBAgent;
            cmd.SQLText = @" insert into " + this.tableName + @" (MonitorEntityKey,ServerLineKey,ResultType,creatDate) values (@MonitorEntityKey,@ServerLineKey,@ResultType,@creatDate)";
            cmd.initCommand();
            cmd.addParameter(nMonitorEntityKey, "@MonitorEntityKey");
            // ResultType is 2 when nIsRun is true (the run has finished) and 1 when it is false
            // (the run has started but not finished).
            if (nIsRun == true)
            {
                cmd.addParameter(2, "@ResultType");  
            }
            else{
                cmd.addParameter(1, "@ResultType"); 
            }
              
            cmd.addParameter(nServerLineKey, "@ServerLineKey");
            cmd.addParameter(System.DateTime.Now, "@creatDate");
            cmd.ExecuteNonQuery();
            cmd.Close();
            cmd = null;
        }

        /// <summary>
        /// 删除监视结果
        /// </summary>
        /// <param name="nMonitorEntityKey"></param>
        public void DelAllResult(int nMonitorEntityKey)
        {
            // Removes every result row for the entity, whatever its line or ResultType.
            CommandParameterControl cmd = new CommandParameterControl();
            cmd.DBAgent = this.DBAgent;
            cmd.SQLText = " delete from " + this.tableName + " where MonitorEntityKey=@MonitorEntityKey";
            cmd.initCommand();
            cmd.addParameter(nMonitorEntityKey, "@MonitorEntityKey");
            // The command is closed right after execution, and the local reference is cleared.
            cmd.ExecuteNonQuery();
            cmd.Close();
            cmd = null;
        }
    }
}
