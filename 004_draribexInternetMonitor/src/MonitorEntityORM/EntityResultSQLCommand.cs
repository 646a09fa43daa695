/*
 * Base for the result-table commands. Subclasses set tableName, and these methods write and read
 * rows keyed by monitor entity and server line in that table. Run-state rows are inserted at once
 * through a CommandParameterControl, while error rows are only built as a
 * CommandParameterQueueControl that the caller must queue for later execution.
 * GetDateTimeBeforeIsOnline reads back the last row before a day starts and turns its ResultType
 * and isSuccess into a ResultReportStat, so the codes written here and the ones it tests must stay
 * in step.
 */
using System;
using System.Data.SqlClient;

namespace draribex.InternetMonitor.MonitorEntityORM
{
    /// <summary>
    /// <H3>ResultSQLCommand</H3> 监视对像执行状态记录
    /// 
    /// </summary>
    public class EntityResultSQLCommand : draribex.Public.PFW.ClassSQLCommand
    {
        /// <summary>
        /// 插入监视对象的运行统计
        /// </summary>
        /// <param name="nMonitorEntityKey"></param>
        /// <param name="nServerLineKey"></param>
        /// <param name="nIsRun"></param>
        public void InsertMonitorEntityPingResultRunStat(int nMonitorEntityKey, string nServerLineKey, bool nIsRun)
        {
            draribex.Public.ClientDB.CommandParameterControl aCommandParameterControl = new Public.ClientDB.CommandParameterControl();
            aCommandParameterControl.DBAgent = DBAgent;
 
            // The table name is concatenated into the SQL and comes from the subclass; the values
            // themselves go through parameters.
            aCommandParameterControl.SQLText =  " insert into " + this.tableName + " (MonitorEntityKey,ServerLineKey,ResultType,creatDate) values (@MonitorEntityKey,@ServerLineKey,@ResultType,@creatDate)";
	
            // initCommand runs after SQLText is set and before any addParameter call, the order
            // used throughout this file.
            aCommandParameterControl.initCommand();

            aCommandParameterControl.addParameter(nMonitorEntityKey, "@MonitorEntityKey");
            // ResultType 2 is written for a run (resume), 1 for a stop (pause), as
            // GetDateTimeBeforeIsOnline and EntityResultUnit read them.
            if (nIsRun)
                aCommandParameterControl.addParameter(2, "@ResultType");
            else
                aCommandParameterControl.addParameter(1, "@ResultType");
            aCommandParameterControl.addParameter(nServerLineKey, "@ServerLineKey");

            // The row time comes from the monitor machine's clock at insert, not from the
            // database.
            aCommandParameterControl.addParameter(System.DateTime.Now, "@creatDate");
            aCommandParameterControl.ExecuteNonQuery();
            aCommandParameterControl.Close();
            aCommandParameterControl = null;
        }
   	     public void DelAllResult(int nMonitorEntityKey){
	       draribex.Public.ClientDB.CommandParameterControl aCommandParameterControl=new draribex.Public.ClientDB.CommandParameterControl ();
			aCommandParameterControl.DBAgent=DBAgent;
			// Removes every row for the entity on all server lines, since ServerLineKey is not in
			// the filter.
			aCommandParameterControl.SQLText=" delete from "+this.tableName+" where MonitorEntityKey=@MonitorEntityKey";
			aCommandParameterControl.initCommand();
			aCommandParameterControl.addParameter(nMonitorEntityKey,"@MonitorEntityKey");
			aCommandParameterControl.ExecuteNonQuery();
			aCommandParameterControl.Close();
			aCommandParameterControl=null;
	    }
        /// <summary>
        /// InsertError  插入错误结果
        /// </summary>
        ///<param name="nMonitorEntityKey">MonitorEntityKey</param>
        ///<param name="nServerLineKey">ServerLineKey</param>
        ///<returns></returns>
        public draribex.Public.ClientDB.CommandParameterQueueControl InsertError(int nMonitorEntityKey,String nServerLineKey)
        {
            // Nothing runs here: the returned queue control holds the SQL and parameters, and its
            // creatDate is fixed now, when it is built, rather than when it is executed.
            draribex.Public.ClientDB.CommandParameterQueueControl aCommandParameterQueueControl = new Public.ClientDB.CommandParameterQueueControl();

            aCommandParameterQueueControl.SQLText = " insert into " + this.tableName + " (MonitorEntityKey,ResultType,isSuccess,creatDate,ServerLineKey) values (@MonitorEntityKey,@ResultType,@isSuccess,@creatDate,@ServerLineKey)";
            aCommandParameterQueueControl.addParameter(new SqlParameter("@MonitorEntityKey", nMonitorEntityKey));
            // ResultType 0 marks an ordinary check result; with isSuccess false,
            // GetDateTimeBeforeIsOnline reads it back as an error.
            aCommandParameterQueueControl.addParameter(new SqlParameter("@ResultType", "0"));
            aCommandParameterQueueControl.addParameter(new SqlParameter("@isSuccess", false));
            aCommandParameterQueueControl.addParameter(new SqlParameter("@ServerLineKey", nServerLineKey));
            aCommandParameterQueueControl.addParameter(new SqlParameter("@creatDate", DateTime.Now));
            return aCommandParameterQueueControl;
        }
		/// <summary>
        /// 获取上时间之前最免近的一次监控情况
		/// </summary>
		/// <param name="nDateTime"></param>
		/// <param name="nMonitorEntityKey"></param>
		/// <param name="nServerLineKey"></param>
		/// <returns></returns>
        public draribex.InternetMonitor.Reports.ResultReportStat GetDateTimeBeforeIsOnline(DateTime nDateTime, int nMonitorEntityKey, string nServerLineKey)
        {
            // Truncates to midnight by printing the short date in the current culture and parsing
            // it back with a time appended, so the lookup ends at the start of the given day.
            nDateTime = Convert.ToDateTime(nDateTime.ToString("d") + " 00:00:00");
            // Starts as nodata, which is what comes back if no earlier row exists or if the last
            // row has a ResultType other than 0, 1 or 2.
            draribex.InternetMonitor.Reports.ResultReportStat aResultReportStat = draribex.InternetMonitor.Reports.ResultReportStat.SetModifyNoData(nDateTime);
            draribex.Public.ClientDB.ReaderControlParameter aReaderControlParameter = new Public.ClientDB.ReaderControlParameter();
            aReaderControlParameter.DBAgent = DBAgent;
            // Picks the newest row strictly before that midnight for this entity and line, which
            // is the state in effect when the day began.
            aReaderControlParameter.SQLText = "SELECT TOP 1 ResultType,isSuccess FROM " + this.tableName + " where  creatDate<@creatDate and  MonitorEntityKey=@MonitorEntityKey and ServerLineKey=@ServerLineKey order by creatDate desc";
            aReaderControlParameter.initCommand();
            aReaderControlParameter.addParameter(nMonitorEntityKey, "@MonitorEntityKey");
            aReaderControlParameter.addParameter(nDateTime, "@creatDate");
            aReaderControlParameter.addParameter(nServerLineKey, "@ServerLineKey");
            aReaderControlParameter.loadReader();
            if (aReaderControlParameter.isReaderEmpty()) //如果读出空表将出错
            {
            }
            else
            {
                // Codes map as follows: 1 to pause (Stat 2), 2 to replay (Stat 3), and 0 to
                // modifysuccess (Stat 0) or modifyerror (Stat 1) depending on isSuccess. The
                // returned stat is dated at the midnight, not at the row's own time.
                if (aReaderControlParameter.DataReader["ResultType"].ToString() == "1")
                {
                    aResultReportStat = draribex.InternetMonitor.Reports.ResultReportStat.SetModifyPause(nDateTime);
                }
                else if (aReaderControlParameter.DataReader["ResultType"].ToString() == "2")
                {
                    aResultReportStat = draribex.InternetMonitor.Reports.ResultReportStat.SetModifyRePlay(nDateTime);
                }
                else if (aReaderControlParameter.DataReader["ResultType"].ToString() == "0")
                {
                    // A bit column prints as True or False, hence the lower-case comparison.
                    if (aReaderControlParameter.DataReader["isSuccess"].ToString().ToLower() == "true")
                    {
                        aResultReportStat = draribex.InternetMonitor.Reports.ResultReportStat.SetModifySuccess(nDateTime);
                    }
                    else
                    {
                        aResultReportStat = draribex.InternetMonitor.Reports.ResultReportStat.SetModifyError(nDateTime);
                    }
                }

            }
            aReaderControlParameter.closeReader();
            aReaderControlParameter = null;
            return aResultReportStat;
        }
    
    }
}
