/*
 * An alert observer that stores the monitor result carried by each alert context through the
 * database agent of its own alert account. Any exception is logged and swallowed, so one failed
 * write does not stop the notifying loop.
 */
using System;
using draribex.InternetMonitor.MonitorEntityORM;
using draribex.InternetMonitor.ALertEntity;
using draribex.Public.Log;

using draribex.InternetMonitor.AlertContexts;
namespace draribex.InternetMonitor.AlertObservers
{
    public  class ResultAlerter : AlertObserver
    {
        public ResultAlerter(AlertAccountUnit nAlertAccountUnit)
        {
            // Keeps its own clone of the account unit rather than the caller's instance.
            theAlertAccountUnit = (AlertAccountUnit)nAlertAccountUnit.Clone();
        }

        /// <summary>
        /// 覆盖 监控述职接受着
        /// </summary>
        /// <param name="nAlertContext">告警上下文</param>
        public override void Alert(AlertContext nAlertContext)
        {
            try
            { //监控结果存储过程
                AlertLog.setDebug(null, "监控结果接受者处理：" + nAlertContext.templateType + " " + theAlertAccountUnit.GetRunLog());

                // The result object writes itself, using this observer's DBAgent.
                nAlertContext.MonitorEntityResult.RecordMonitorEntity(nAlertContext, theAlertAccountUnit.DBAgent);
            }
            catch (Exception ex)
            {
                AlertLog.setError(ex, "");
            }
        }
    }
}
