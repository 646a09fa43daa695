/*
 * Error alert context: it uses the error template, adds the consecutive error count to formatting,
 * and is sent to every account.
 */
using System;
using draribex.InternetMonitor.AlertContexts;
using draribex.InternetMonitor.ALertEntity;
using draribex.InternetMonitor.MonitorEntityResults;


namespace draribex.InternetMonitor.AlertContexts
{
    public class AlertContextError : AlertContext
    {
        /// <summary>
        /// Set by callers and read only when formatting.
        /// </summary>
        private int thecontinueErrorCount;
        /// <summary>
        /// 连续错误次数
        /// </summary>
        public int continueErrorCount
        {
            get { return thecontinueErrorCount; }
            set { thecontinueErrorCount = value; }
        }

        public AlertContextError()
        {
            thetemplateType =  "error";


        }

        /// <summary>
        /// Runs base formatting first, then replaces {ResultCurrentErrorCount}; for example, 3
        /// consecutive errors turn that placeholder into 3.
        /// </summary>
        protected override string PublicFormat(string nValue)
        {
            string format = base.PublicFormat(nValue);
            format = format.Replace("{ResultCurrentErrorCount}", thecontinueErrorCount.ToString());
            return format;
        }


		public override bool isSend(ALertEntity.AlertAccountUnit nAlertAccountUnit)
		{
			return true;	
		}
	}
}
