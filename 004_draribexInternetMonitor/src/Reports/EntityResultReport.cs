/*
 * Builds a one-day status timeline for a single monitored entity on one server line, and also
 * loads timeout and last-record results. OnlineReport first gets the status in effect at the
 * requested moment from the subclass's getResultReportStat. It then walks the entity's result
 * records from NewEntityResult, turning pause, resume and data records into dated entries. Last,
 * it adds a closing entry at the current time for today, or at 23:59:59 of the last entry's day.
 * DBAgent, MonitorEntityKey and ServerLineKey are shared state that the report methods read, so
 * they must be set before any report call. The Socket and Ping subclasses differ only in their SQL
 * command object and result type.
 */
using System;
using draribex.Public.PFW;
using draribex.Public.ClientDB;
using draribex.InternetMonitor.MonitorEntityORM;

namespace draribex.InternetMonitor.Reports
{
    #region  实体结果报告类
    /// <summary>
    /// 实体结果报告类
    /// </summary>
    public abstract class EntityResultReport
    {
       /// <summary>
        /// 执行某天报表的操作类
       /// </summary>
        private DBAgent theDBAgent = null;
        
        /// <summary>
        /// 不同报表执行的操作类
        /// </summary>
        /// <param name="nDateTime">获取此时间的状态</param>
        /// <param name="nMonitorEntityKey">获取此监测实体在此时刻的状态</param>
        /// <returns></returns>
        public abstract ResultReportStat getResultReportStat(DateTime nDateTime, int nMonitorEntityKey, string nServerLineKey);

        /// <summary>
        /// 执行某天报表的操作类
        /// </summary>
        public draribex.Public.ClientDB.DBAgent DBAgent
        {
            // Returned as-is and null until assigned; OnlineReport, the timeout loaders and both
            // subclasses' getResultReportStat hand this same agent to the objects that run
            // queries.
            get { return theDBAgent; }
            set { theDBAgent = value; }
        }


        /// <summary>
        /// 监测实体主键
        /// </summary>
        private int theMonitorEntityKey = 0;
        /// <summary>
        /// 监测实体主键
        /// </summary>
        public int MonitorEntityKey
        {
            // Defaults to 0 until set; the report methods read this key rather than taking it as
            // an argument.
            get { return theMonitorEntityKey; }
            set { theMonitorEntityKey = value; }
        }




        /// <summary>
        /// 服务器线路主键
        /// </summary>
        private string theServerLineKey = "";
        /// <summary>
        /// 服务器线路主键
        /// </summary>
        public string ServerLineKey
        {
            get { return theServerLineKey.Trim(); }
            // Trimmed when stored and again when read, so " A1 " is kept and returned as "A1";
            // assigning null throws NullReferenceException from Trim.
            set { theServerLineKey = value.Trim(); }
        }


        /// <summary>
        /// 监测实体生成的链接状态报告
        /// </summary>
        /// <param name="nDateTime"></param>
        /// <returns></returns>
        public ResultReportStatCollection OnlineReport(DateTime nDateTime)
        {
            // The collection is tied to the report day, and its first entry is always the status
            // in effect at nDateTime.
            ResultReportStatCollection theResult = new ResultReportStatCollection(nDateTime);
            ResultReportStat theResultReportStat = getResultReportStat(nDateTime, theMonitorEntityKey, theServerLineKey);
            theResult.Add(theResultReportStat);
            EntityResult theEntityResult = NewEntityResult();
            theEntityResult.DBAgent = theDBAgent;
            // Loads this entity's result records for the day and line; the loop below reads them
            // one at a time through Unit.
            theEntityResult.LoadMonitorEntityKey(theMonitorEntityKey, nDateTime, theServerLineKey);

            if (!theEntityResult.isEmpty())
            {
                ResultReportStat theListenResultReportStat = null;
                // If the day opens paused, pause tracking starts at once, so records before the
                // first resume record are reported as pause.
                if (theResultReportStat.IsPause())
                {
                    theListenResultReportStat = theResultReportStat;
                }
                // Unit refers to the current record and nextRecord at the end of each pass moves
                // it on, so records are handled in loaded order; count() bounds the walk.
                for (int n = 0; n <= theEntityResult.count() - 1; n++)
                {
                    // While paused, a resume record (IsReRlay) ends the pause without adding an
                    // entry, and any other record adds a pause entry at its creatDate instead of
                    // its own result.
                    if (theListenResultReportStat != null)
                    {
                        if (theEntityResult.Unit.IsReRlay())
                        {
                            theListenResultReportStat = null;
                        }
                        else
                        {

                            theResult.Add(ResultReportStat.SetModifyPause(theEntityResult.Unit.creatDate));
                        }
                    }
                    else if (theEntityResult.Unit.IsPause())
                    {
                        // A pause record starts tracking and adds a pause entry; the tracked value
                        // is only ever tested against null.
                        theListenResultReportStat = (ResultReportStat.SetModifyPause(theEntityResult.Unit.creatDate));
                        theResult.Add(ResultReportStat.SetModifyPause(theEntityResult.Unit.creatDate));
                    }
                    else if (theEntityResult.Unit.IsModifyData())
                    {
                        // Data records become a success or an error entry at their creatDate,
                        // chosen by isSuccess; a record that is none of pause, resume or data adds
                        // nothing.
                        if (theEntityResult.Unit.isSuccess)
                        {
                            theResult.Add(ResultReportStat.SetModifySuccess(theEntityResult.Unit.creatDate));
                        }
                        else
                        {
                            theResult.Add(ResultReportStat.SetModifyError(theEntityResult.Unit.creatDate));
                        }
                    }
                    theEntityResult.nextRecord();
                }
            }
            else
            {
                // With no records the day gets one more entry at nDateTime that echoes the opening
                // status. "replay" and "nodata" both become no-data. A message not listed here
                // adds nothing, and the match is exact and case-sensitive.
                switch (theResultReportStat.StatMessage)
                {
                    case "modifysuccess":
                        {
                            theResult.Add(ResultReportStat.SetModifySuccess(nDateTime));
                            break;
                        }

                    case "modifyerror":
                        {
                            theResult.Add(ResultReportStat.SetModifyError(nDateTime));
                            break;
                        }

                    case "pasue":
                        {
                            theResult.Add(ResultReportStat.SetModifyPause(nDateTime));
                            break;
                        }

                    case "replay":
                        {
                            theResult.Add(ResultReportStat.SetModifyNoData(nDateTime));
                            break;
                        }

                    case "nodata":
                        {
                            theResult.Add(ResultReportStat.SetModifyNoData(nDateTime));
                            break;
                        }
                }
            }
            // The last entry decides how the timeline is closed off.
            ResultReportStat theLastResultReportStat = theResult.getLastResultReportStat();
            // Both sides use the current culture's short date pattern, so this is true exactly
            // when nDateTime falls on today; the closing entry is then built from the last entry
            // and stamped with the current time.
            if ((nDateTime.ToString("d") == DateTime.Now.ToString("d")))
            {
                if (theLastResultReportStat.StatDate < DateTime.Now)
                {
                   theResult.Add(ResultReportStat.AddResultReportStat(theLastResultReportStat, DateTime.Now));
                }
            }
            else
            {
                if (theLastResultReportStat.StatDate < DateTime.Now)
                {
                   // For a past day the closing time is 23:59:59 on the last entry's own day; a
                   // last entry at 18:20 gets a closing entry at 23:59:59, while one already at
                   // 23:59:59 gets none.
                   DateTime theTempDateTime = new DateTime(theLastResultReportStat.StatDate.Year, theLastResultReportStat.StatDate.Month, theLastResultReportStat.StatDate.Day, 23, 59, 59);
                   if ((theLastResultReportStat.StatDate < theTempDateTime))
                   {
                       theResult.Add(ResultReportStat.AddResultReportStat(theLastResultReportStat, theTempDateTime));
                   }
                }
            }
            // Closed only after the collection is complete; if an earlier step throws, this line
            // is not reached.
            theEntityResult.close();
            return theResult;
        }
       



        /// <summary>
        /// 生成一个监测实体结果类
        /// </summary>
        /// <returns></returns>
        public abstract EntityResult NewEntityResult();
    }
    #endregion

    #region  实体超时结果报告类
    /// <summary>
    /// 实体超时结果报告类
    /// </summary>
    public abstract class EntityTimeoutResultReport : EntityResultReport
    {
        /// <summary>
        /// 监测实体的超时结果
        /// </summary>
        /// <param name="nDateTime">获取此时间的状态</param>
        /// <returns></returns>
        public string TimeoutReport(DateTime nDateTime)
        {
            // The cast requires NewEntityResult to return an EntityTimeoutResult, otherwise it
            // throws InvalidCastException; the XML string is built from the success records loaded
            // for nDateTime.
            EntityTimeoutResult theEntityResult = (EntityTimeoutResult)this.NewEntityResult();
            theEntityResult.DBAgent = this.DBAgent;
            theEntityResult.LoadSuccessMonitorEntity(MonitorEntityKey, nDateTime, this.ServerLineKey);
            return theEntityResult.getTimeoutXML();
        }


        /// <summary>
        /// 监测实体生成的结果
        /// </summary>
        /// <param name="nDateTime"></param>
        /// <param name="nResultType"></param>
        /// <returns></returns>
        public EntityTimeoutResult RecordEntityResult(DateTime nDateTime, string nResultType)
        {
            EntityTimeoutResult theEntityResult = (EntityTimeoutResult)this.NewEntityResult();
            theEntityResult.DBAgent = this.DBAgent;
            // The loaded container is returned without calling close, unlike OnlineReport, so
            // closing it is left to the caller.
            theEntityResult.LoadMonitorEntityKey(MonitorEntityKey, nDateTime, this.ServerLineKey, nResultType);
            return theEntityResult;
        } 


       /// <summary>
        /// 监测实体生成的结果
       /// </summary>
       /// <param name="nCount"></param>
       /// <returns></returns>
        public EntityTimeoutResult RecordEntityLastRecordOneResult(int nCount)
        {
            EntityTimeoutResult theEntityResult = (EntityTimeoutResult)this.NewEntityResult();
            theEntityResult.DBAgent = this.DBAgent;
            // Loads by nCount for this entity on the current ServerLineKey; as above, the
            // container is returned without calling close.
            theEntityResult.LoadLastRecord(nCount,MonitorEntityKey, this.ServerLineKey);
            return theEntityResult;
        }


        /// <summary>
        /// 监测实体生成的结果
        /// </summary>
        /// <param name="nCount"></param>
        /// <returns></returns>
        public EntityTimeoutResult RecordEntityLastRecordOneResultAllServerLine(int nCount)
        {
            EntityTimeoutResult theEntityResult = (EntityTimeoutResult)this.NewEntityResult();
            theEntityResult.DBAgent = this.DBAgent;
            // Same as the single-line loader, except that an empty string is passed as the server
            // line key in place of ServerLineKey.
            theEntityResult.LoadLastRecord(nCount, MonitorEntityKey, "");
            return theEntityResult;
        }
    }
    #endregion


    #region Socket的具体实现

    /// <summary>
    /// Socket的实体结果报告
    /// </summary>
    public class SocketResultReport : EntityTimeoutResultReport
    {
        /// <summary>
        /// 根据时刻返回参与报表的状态记录类
        /// </summary>
        /// <param name="nDateTime">根据时刻</param>
        /// <param name="nMonitorEntityKey">获取该实体主键</param>
        /// <returns></returns>
        public override ResultReportStat getResultReportStat(DateTime nDateTime, int nMonitorEntityKey, string nServerLineKey)
        {
            // The agent is copied to the command on every call, so a DBAgent assigned after
            // construction still reaches the query.
            theSocketResultSQLCommand.DBAgent = this.DBAgent;
            return theSocketResultSQLCommand.GetDateTimeBeforeIsOnline(nDateTime, nMonitorEntityKey, nServerLineKey);
        }

        /// <summary>
        /// 监测实体生成的链接状态类
        /// </summary>
        /// <returns></returns>
        public override EntityResult NewEntityResult()
        {
            // The base class's loaders cast this object to EntityTimeoutResult.
            return new SocketResult();
        }


        /// <summary>
        ///  对监测实体SQL的操作类
        /// </summary>
        private SocketResultSQLCommand theSocketResultSQLCommand = new SocketResultSQLCommand();

    }
    #endregion


    #region Ping的具体实现
    /// <summary>
    /// Ping的实体结果报告
    /// </summary>
    public class PingResultReport : EntityTimeoutResultReport
    {
        /// <summary>
        /// 根据时刻返回参与报表的状态记录类
        /// </summary>
        /// <param name="nDateTime">根据时刻</param>
        /// <param name="nMonitorEntityKey">获取该实体主键</param>
        /// <returns></returns>
        public override ResultReportStat getResultReportStat(DateTime nDateTime, int nMonitorEntityKey, string nServerLineKey)
        {
            // As in the socket report, the agent is handed to the ping command on each call before
            // the lookup.
            thePingResultSQLCommand.DBAgent = this.DBAgent;
            return thePingResultSQLCommand.GetDateTimeBeforeIsOnline(nDateTime, nMonitorEntityKey, nServerLineKey);
        }

        /// <summary>
        /// 监测实体生成的链接状态类
        /// </summary>
        /// <returns></returns>
        public override EntityResult NewEntityResult()
        {
            // Supplies the ping result container that OnlineReport and the timeout loaders fill.
            return new PingResult();
        }


        /// <summary>
        ///  对监测实体SQL的操作类
        /// </summary>
        private PingResultSQLCommand thePingResultSQLCommand = new PingResultSQLCommand();

    } 
    #endregion
}
