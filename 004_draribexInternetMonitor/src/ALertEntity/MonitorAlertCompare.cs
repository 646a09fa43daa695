/*
 * Tracks one alert rule against successive monitor results using a state pattern. The class owns
 * three state objects, each built around itself, and passes every Compare call to whichever state
 * is current, starting with the no-success state. A state decides the outcome by calling back into
 * RunCompare, which asks the result to match itself against the stored alert unit. The state then
 * moves the machine with setAlertCompare, keeps SuccessCount and raises alerts through sendAlert.
 * The group and object units must be assigned through their properties before any alert is sent,
 * because sendAlert copies them into the context that formats the message.
 */
using System;

namespace draribex.InternetMonitor.ALertEntity
{
    public class MonitorAlertCompare
    {
       /// <summary>
       /// The state that Compare forwards to; the state objects replace it through setAlertCompare.
       /// </summary>
       private draribex.InternetMonitor.AlertStats.AlertCompare currentAlertStat;
       private  draribex.InternetMonitor.AlertStats.AlertCompareNoSuccess theAlertCompareNoSuccess;
       private draribex.InternetMonitor.AlertStats.AlertCompareSuccess theAlertCompareSuccess;
       private draribex.InternetMonitor.AlertStats.AlertCompareOffLine theAlertCompareOffLine;

       private MonitorAlertUnit theMonitorAlertUnit;
       public MonitorAlertUnit MonitorAlertUnit
       {
           get
           {
               return this.theMonitorAlertUnit;
           }
       }

        /// <summary>
        /// MonitorGroupUnit
        /// </summary>
        private draribex.InternetMonitor.MonitorGroupObject.MonitorGroupUnit theMonitorGroupUnit;
        public draribex.InternetMonitor.MonitorGroupObject.MonitorGroupUnit MonitorGroupUnit
        {
            get { return theMonitorGroupUnit; }
            set { theMonitorGroupUnit = value; }
        }

        /// <summary>
        /// MonitorObjectUnit
        /// </summary>
        private draribex.InternetMonitor.MonitorGroupObject.MonitorObjectUnit theMonitorObjectUnit;
        public draribex.InternetMonitor.MonitorGroupObject.MonitorObjectUnit MonitorObjectUnit
        {
            get { return theMonitorObjectUnit; }
            set { theMonitorObjectUnit = value; }
        }

        /// <summary>
        /// Consecutive match count kept by the states. AlertCompareSuccess increments it and resets
        /// it to 0 on a mismatch or once it reaches the alert unit's AlertSuccessTimes.
        /// </summary>
        private int theSuccessCount;



        public int SuccessCount
        {
            get { return theSuccessCount; }
            set { theSuccessCount = value; }
        }

        public MonitorAlertCompare(MonitorAlertUnit nMonitorAlertUnit)
		{
            // Keeps the object returned by Clone rather than the caller's argument; a null
            // argument throws here.
            theMonitorAlertUnit = (MonitorAlertUnit)nMonitorAlertUnit.Clone();
           this.theAlertCompareNoSuccess=new AlertStats.AlertCompareNoSuccess(this);
           this.theAlertCompareSuccess=new AlertStats.AlertCompareSuccess(this);
           this.theAlertCompareOffLine=new AlertStats.AlertCompareOffLine(this);

           // A new comparer starts in the no-success state.
           this.currentAlertStat = theAlertCompareNoSuccess;
		}
		///<summary>
		///DealMonitor-判断结果，发送告警
		///</summary>
		public bool Compare(draribex.InternetMonitor.MonitorEntityResults.MonitorEntityResult nMonitorEntityResult)
		{
			bool aCompareResult=false;
			try
			{
				draribex.Public.Log.AlertLog.setDebug(null,"状态类执行的匹配："+this.currentAlertStat.ToString()+" "+ this.theMonitorAlertUnit.GetRunLog());
				// An exception from logging or from the state is logged and reported as false. Any
				// state change made before the throw is kept.
				aCompareResult=this.currentAlertStat.DealMonitor(nMonitorEntityResult);
			}
			catch(Exception e)
			{
                draribex.Public.Log.AlertLog.setError(e,"");
			}
            return aCompareResult;
		}
		///<summary>
		///RunCompare-单独匹配
		///</summary>
        public bool RunCompare(draribex.InternetMonitor.MonitorEntityResults.MonitorEntityResult nMonitorEntityResult)
		{
			bool aCompareResult=false;
			
			draribex.Public.Log.AlertLog.setDebug(null,"状态类反过来调用的匹配："+ this.theMonitorAlertUnit.GetRunLog());
			try
			{
				// An exception from the result's comparison is treated as a mismatch, so in
				// AlertCompareSuccess it sends the machine back to the no-success state.
				aCompareResult=nMonitorEntityResult.Compare(theMonitorAlertUnit);
			}
			catch(Exception e)
			{
				draribex.Public.Log.AlertLog.setError(e,"");
			}
			return aCompareResult;
		}
		///<summary>
		///sendAlert-发送告警
		///</summary>
		public void sendAlert(draribex.InternetMonitor.AlertContexts.AlertContextCompare nAlertContextCompare)
		{
			draribex.Public.Log.AlertLog.setDebug(null,"匹配告警发生告警："+ this.theMonitorAlertUnit.GetRunLog());
			// The context's formatting reads GroupName and members of the object unit, so all
			// three units are stamped here before the account group sends it.
			nAlertContextCompare.MonitorObjectUnit=this.theMonitorObjectUnit;
			nAlertContextCompare.MonitorAlertUnit=this.theMonitorAlertUnit;
			nAlertContextCompare.MonitorGroupUnit=this.theMonitorGroupUnit;
			this.theMonitorAlertUnit.AlertAccountGroup.sendAlert(nAlertContextCompare);
		}
        public void setAlertCompare(draribex.InternetMonitor.AlertStats.AlertCompare nAlertCompare)
		{
			currentAlertStat=nAlertCompare;
		}
        public draribex.InternetMonitor.AlertStats.AlertCompareNoSuccess getAlertCompareNoSuccess()
		{
            return theAlertCompareNoSuccess;
		}
        public draribex.InternetMonitor.AlertStats.AlertCompareSuccess getAlertCompareSuccess()
		{
            return theAlertCompareSuccess;
		}
        public draribex.InternetMonitor.AlertStats.AlertCompareOffLine getAlertCompareOffLine()
		{
            return theAlertCompareOffLine;
		}
    }
}
