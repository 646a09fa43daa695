/*
 * A compare state used while a monitor has not yet reached its success target. Each call runs the
 * comparison on a result. A failed comparison changes nothing and returns false. A pass moves the
 * owning MonitorAlertCompare either to the offline state or to the success state, and sends the
 * matching alert context. The running SuccessCount lives on the owner and is shared by all of its
 * compare states.
 */
using draribex.InternetMonitor.MonitorEntityResults;
using draribex.InternetMonitor.ALertEntity;
using draribex.InternetMonitor.AlertContexts;
using System.Runtime.CompilerServices;
using draribex.Public.Log;

namespace draribex.InternetMonitor.AlertStats
{
    public class AlertCompareNoSuccess : AlertCompare
    {
        private MonitorAlertCompare theMonitorAlertCompare;
        public AlertCompareNoSuccess(MonitorAlertCompare nMonitorAlertCompare)
        {
            theMonitorAlertCompare = nMonitorAlertCompare;
        }

        /// <summary>
        /// On a compare pass, increments SuccessCount; once it reaches AlertSuccessTimes (1 or 0:
        /// the first pass) it goes offline with a compare-offline alert, else it switches to the
        /// success state and sends a compare-success alert.
        /// </summary>
        public bool DealMonitor(MonitorEntityResult nResult)
        {
            bool isok = false;
                AlertLog.setDebug(null, "执行匹配状态运行：" + this.ToString() + " " + theMonitorAlertCompare.MonitorObjectUnit.GetRunLog());

                isok = theMonitorAlertCompare.RunCompare(nResult);//比较是否通过
                // The current pass is counted before the check. With AlertSuccessTimes 3 and
                // SuccessCount 2, 2+1>=3 goes offline. With SuccessCount 0, 1<3 takes the success
                // branch and the count becomes 1.
                if (isok && theMonitorAlertCompare.SuccessCount + 1 >= theMonitorAlertCompare.MonitorAlertUnit.AlertSuccessTimes)
                {//比较通过 已达连续次数 进入离线状态
                    theMonitorAlertCompare.setAlertCompare(theMonitorAlertCompare.getAlertCompareOffLine());
                    AlertContextCompareOffLine nAlertContextCompareOffLine = new AlertContextCompareOffLine();
                    // The context carries the count including this pass. The owner's counter is
                    // reset to 0 only after the alert is sent.
                    nAlertContextCompareOffLine.SuccessCount = theMonitorAlertCompare.SuccessCount + 1;
                    nAlertContextCompareOffLine.MonitorEntityResult = nResult;
                    theMonitorAlertCompare.sendAlert(nAlertContextCompareOffLine);
                    theMonitorAlertCompare.SuccessCount = 0;
                    AlertLog.setDebug(null, "匹配成功离线状态：" + theMonitorAlertCompare.MonitorObjectUnit.GetRunLog());
                }
                else if (isok)
                {//比较通过
                    //更新状态 进入成功状态
                    theMonitorAlertCompare.setAlertCompare(theMonitorAlertCompare.getAlertCompareSuccess());
                    //成功加1
                    theMonitorAlertCompare.SuccessCount = theMonitorAlertCompare.SuccessCount + 1;
                    AlertContextCompareSuccess nAlertContextCompareSuccess = new AlertContextCompareSuccess();
                    // Read after the increment, so the first pass reports 1.
                    nAlertContextCompareSuccess.SuccessCount = theMonitorAlertCompare.SuccessCount;
                    nAlertContextCompareSuccess.MonitorEntityResult = nResult;
                    theMonitorAlertCompare.sendAlert(nAlertContextCompareSuccess);
                    AlertLog.setDebug(null, "比较值匹配成功状态：" + theMonitorAlertCompare.MonitorObjectUnit.GetRunLog());
                }
            
            return isok;
        }

    }


}
