/*
 * Alert context for the "comparesuccess" template that extends the compare formatting with a
 * success count and is sent to every account.
 */
namespace draribex.InternetMonitor.AlertContexts
{
    using System;
    using draribex.Public.PFW;
    using draribex.InternetMonitor.MonitorObjectTypeClasss;
    using draribex.InternetMonitor.ALertEntity;

    public class AlertContextCompareSuccess : AlertContextCompare
    {
        private int theSuccessCount;
        public int SuccessCount
        {
            get
            {
                return this.theSuccessCount;
            }
            set
            {
                this.theSuccessCount = value;
            }
        }
        public AlertContextCompareSuccess()
        {
            this.thetemplateType = "comparesuccess";
        }
        protected override string PublicFormat(string ntitle)
        {
            // Base placeholders are filled first, then {MAResultSuccessTimes} becomes
            // SuccessCount; for example, a count of 3 puts "3" into the text.
            string Result = base.PublicFormat(ntitle);
            Result = Result.Replace("{MAResultSuccessTimes}", this.theSuccessCount.ToString());
            return Result;
        }

        public override bool isSend(AlertAccountUnit nAlertAccountUnit)
        {
            // Returns true whatever the account, so no account is filtered out for this context.
            return true;
        }
    }
}
