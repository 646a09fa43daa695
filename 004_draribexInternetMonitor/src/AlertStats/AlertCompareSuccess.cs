/*
 * Handles a monitor result while the comparer is in its success state, counting consecutive
 * matches and choosing the alert to send. Each call asks the owning comparer to match. A match
 * raises a success alert, or, once the count reaches the rule's AlertSuccessTimes, moves to the
 * offline state and raises an offline alert. A mismatch moves back to the no-success state and
 * raises an AlertContextCompareEveryReNOSuccess alert.
 */
namespace draribex.InternetMonitor.AlertStats
{
    public class AlertCompareSuccess : AlertCompare
    {
        private draribex.InternetMonitor.ALertEntity.MonitorAlertCompare theMonitorAlertCompare;
        public AlertCompareSuccess(draribex.InternetMonitor.ALertEntity.MonitorAlertCompare nMonitorAlertCompare)
        {
            this.theMonitorAlertCompare = nMonitorAlertCompare;
        }
        ///<summary>
        ///DealMonitor-判断结果，发送告警
        ///</summary>
        public bool DealMonitor(draribex.InternetMonitor.MonitorEntityResults.MonitorEntityResult nResult)
		{
			bool aCompareResult=false;
            draribex.Public.Log.AlertLog.setDebug(null, "执行匹配状态运行：" + ToString() + " " + this.theMonitorAlertCompare.MonitorObjectUnit.GetRunLog());
            aCompareResult=theMonitorAlertCompare.RunCompare(nResult);
            if (aCompareResult)
            {
                theMonitorAlertCompare.SuccessCount = theMonitorAlertCompare.SuccessCount + 1;
                // With AlertSuccessTimes 3 and a count of 1 on entry, one match gives 2 and a
                // success alert. The next match gives 3, meeting the threshold, so the offline
                // alert goes out carrying 3. A threshold of 1 or less switches on the first match.
                if (theMonitorAlertCompare.SuccessCount >= theMonitorAlertCompare.MonitorAlertUnit.AlertSuccessTimes)
                {
                    // The state switches before the alert is sent and the count is cleared only
                    // afterwards, so the offline context is filled with the count that was
                    // reached.
                    theMonitorAlertCompare.setAlertCompare(theMonitorAlertCompare.getAlertCompareOffLine());
                    AlertContexts.AlertContextCompareOffLine anAlertContextCompareOffLine = new AlertContexts.AlertContextCompareOffLine();
                    anAlertContextCompareOffLine.SuccessCount = theMonitorAlertCompare.SuccessCount;
                    anAlertContextCompareOffLine.MonitorEntityResult = nResult;
                    theMonitorAlertCompare.sendAlert(anAlertContextCompareOffLine);
                    theMonitorAlertCompare.SuccessCount = 0;
                    draribex.Public.Log.AlertLog.setDebug(null, "匹配成功离线状态：" + this.theMonitorAlertCompare.MonitorObjectUnit.GetRunLog());
                }
                else
                {
                    AlertContexts.AlertContextCompareSuccess anAlertCompareSuccess = new AlertContexts.AlertContextCompareSuccess();
                    anAlertCompareSuccess.SuccessCount = theMonitorAlertCompare.SuccessCount;
                    anAlertCompareSuccess.MonitorEntityResult = nResult;
                    theMonitorAlertCompare.sendAlert(anAlertCompareSuccess);
                    draribex.Public.Log.AlertLog.setDebug(null, "连续匹配成功状态：" + this.theMonitorAlertCompare.MonitorObjectUnit.GetRunLog());
                }
            }
            else
            {
                // A single mismatch ends the run: the count resets to 0 however close it was to
                // the threshold.
                theMonitorAlertCompare.setAlertCompare(theMonitorAlertCompare.getAlertCompareNoSuccess());
                theMonitorAlertCompare.SuccessCount = 0;

                AlertContexts.AlertContextCompareEveryReNOSuccess anAlertContextCompareEveryReNOSuccess = new AlertContexts.AlertContextCompareEveryReNOSuccess();
                anAlertContextCompareEveryReNOSuccess.MonitorEntityResult = nResult;
                theMonitorAlertCompare.sendAlert(anAlertContextCompareEveryReNOSuccess);
                draribex.Public.Log.AlertLog.setDebug(null, "恢复不匹配状态：" + this.theMonitorAlertCompare.MonitorObjectUnit.GetRunLog());
            }

			return aCompareResult;
		}
    }
}
