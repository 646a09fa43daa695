/*
 * Alert context for the "offline" template that carries the number of consecutive errors and adds
 * it to the base text formatting. It accepts every alert account.
 */
namespace draribex.InternetMonitor.AlertContexts
{
    using System;
    using draribex.Public.PFW;
    using draribex.InternetMonitor.ALertEntity;
    using draribex.InternetMonitor.MonitorEntityResults;
    using draribex.InternetMonitor.MonitorObjectTypeClasss;
    using draribex.InternetMonitor.Control;

    public class AlertContextOffLine : AlertContext
    {
        private int thecontinueErrorCount;
        public AlertContextOffLine()
        {
            this.thetemplateType="offline";
        }

        public int continueErrorCount
        {
            get
            {
                return this.thecontinueErrorCount;
            }
            set
            {
                this.thecontinueErrorCount=value;
            }
        }

        protected override string PublicFormat(string nValue)
        {
            string Result = base.PublicFormat(nValue);
            // Runs after the base replacements, so {ResultCurrentErrorCount} is filled with
            // continueErrorCount; a value of 5 puts "5" in the title or body.
            Result = Result.Replace("{ResultCurrentErrorCount}", this.thecontinueErrorCount.ToString());
            return Result;
        }

        public override bool isSend(AlertAccountUnit nAlertAccountUnit)
        {
            // Returns true for every account, so an offline alert is never skipped by account.
            return true;
        }
    }
}
