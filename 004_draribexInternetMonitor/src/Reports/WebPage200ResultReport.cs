/*
 * Report hooks for web-page results. It asks WebPage200ResultSQLCommand whether an entity was
 * online before a given time on a server line, and names WebPage200Result as the entity type to
 * create.
 */
using System;
using draribex.InternetMonitor.MonitorEntityORM;

namespace draribex.InternetMonitor.Reports
{
    public class WebPage200ResultReport : EntityTimeoutResultReport
    {
        /// <summary>
        ///  SQL命令处理模块
        /// </summary>
        private WebPage200ResultSQLCommand theWebPage200ResultSQLCommand = new WebPage200ResultSQLCommand();

        /// <summary>
        /// notes 覆盖 得到监控结果报告状态
        /// </summary>
        /// <param name="nDateTime">时间</param>
        /// <param name="nMonitorEntityKey">MonitorEntityKey</param>
        /// <param name="nServerLineKey">服务器线路Key</param>
        /// <returns>结果报告状态</returns>
        public override ResultReportStat getResultReportStat(DateTime nDateTime, int nMonitorEntityKey, string nServerLineKey)
        {
            // The report's current DBAgent is copied on each call, so a changed agent is picked up
            // by the next query.
            theWebPage200ResultSQLCommand.DBAgent = DBAgent;
            return theWebPage200ResultSQLCommand.GetDateTimeBeforeIsOnline(nDateTime, nMonitorEntityKey, nServerLineKey);
        }

        /// <summary>
        /// 覆盖 得到一个监控结果实例
        /// </summary>
        public override EntityResult NewEntityResult()
        {
            return new WebPage200Result();
        }
    }
}
