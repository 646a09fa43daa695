/*
 * Alert context using the everyresuccess template, sent only to accounts whose
 * isSendEveryReSuccess flag is set.
 */
using draribex.InternetMonitor.AlertContexts;
using draribex.InternetMonitor.ALertEntity;


namespace draribex.InternetMonitor.AlertContexts
{
    public class AlertContextEveryReSuccess : AlertContext
    {
       

        public AlertContextEveryReSuccess()
        {
            thetemplateType ="everyresuccess";         
        }

		public override bool isSend(AlertAccountUnit nAlertAccountUnit)
		{
			 return nAlertAccountUnit.isSendEveryReSuccess;
			
		 }
    }
}
