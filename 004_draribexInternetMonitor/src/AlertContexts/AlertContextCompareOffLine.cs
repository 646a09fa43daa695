/*
 * Alert context for the "compareoffline" template; it adds the success count to the base compare
 * formatting and is sent for every account.
 */
using System;
using draribex.InternetMonitor.ALertEntity;

namespace draribex.InternetMonitor.AlertContexts
{
    public class AlertContextCompareOffLine : AlertContextCompare
    {
        private int theSuccessCount;

        public AlertContextCompareOffLine()
            : base()
        {
            this.thetemplateType = "compareoffline";
        }

        public int SuccessCount
        {
            get { return theSuccessCount; }
            set { theSuccessCount = value; }
        }

        protected override string PublicFormat(string ntitle)
        {
            string Result = base.PublicFormat(ntitle);
            // Runs after the base formatting, so {MAResultSuccessTimes} is replaced in the already
            // formatted text; SuccessCount must be set before formatting.
            Result = Result.Replace("{MAResultSuccessTimes}", theSuccessCount.ToString());
            return Result;
        }
        public override bool isSend(AlertAccountUnit nAlertAccountUnit)
        {
            // Ignores the account's flags, so every account receives this alert.
            return true;
        }
    }
}
