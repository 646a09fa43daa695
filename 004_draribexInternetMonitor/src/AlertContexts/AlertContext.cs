/*
 * Base for alert messages. It carries the monitor result and the group, object and alert units
 * that the sender fills in, records its creation time, and expands {Name} placeholders in a title
 * or body template. FormatTtitle applies only the shared placeholders, while FormatContext applies
 * them and then lets the monitor result substitute its own, so MonitorEntityResult must be set
 * before a body is formatted.
 */
using System;

namespace draribex.InternetMonitor.AlertContexts
{
    public abstract class AlertContext
    {
        private draribex.InternetMonitor.MonitorEntityResults.MonitorEntityResult theMonitorEntityResult;
		public draribex.InternetMonitor.MonitorEntityResults.MonitorEntityResult MonitorEntityResult
		{
			get{return theMonitorEntityResult;}
			set{theMonitorEntityResult=value;}
		}

        /// <summary>
        /// Captured when the context object is created, not when it is sent, and used for both date
        /// placeholders.
        /// </summary>
        private System.DateTime theCreatDate = DateTime.Now;
		public System.DateTime creatDate
		{
			get{return theCreatDate;}
		}
 
		
		private draribex.InternetMonitor.MonitorGroupObject.MonitorObjectUnit theMonitorObjectUnit;
        public draribex.InternetMonitor.MonitorGroupObject.MonitorObjectUnit MonitorObjectUnit
		{
			get{return theMonitorObjectUnit;}
			set{theMonitorObjectUnit=value;}
		}

		private draribex.InternetMonitor.MonitorGroupObject.MonitorGroupUnit theMonitorGroupUnit;
        public draribex.InternetMonitor.MonitorGroupObject.MonitorGroupUnit MonitorGroupUnit
		{
			get{return theMonitorGroupUnit;}
			set{theMonitorGroupUnit=value;}
		}

        private draribex.InternetMonitor.ALertEntity.MonitorAlertUnit theMonitorAlertUnit;
        public draribex.InternetMonitor.ALertEntity.MonitorAlertUnit MonitorAlertUnit
		{
			get{return theMonitorAlertUnit;}
			set{theMonitorAlertUnit=value;}
		}
        /// <summary>
        /// Subclasses assign the raw value; the property returns it trimmed, so surrounding spaces
        /// never reach callers.
        /// </summary>
        protected string thetemplateType = "";
        public string templateType
        {
            get
            {
                return thetemplateType.Trim();
            }
        }
		/// <summary>
		/// Replacements run in order on the running string. Each one needs MonitorGroupUnit and
		/// MonitorObjectUnit assigned, and under String.Replace a null replacement value removes
		/// the placeholder.
		/// </summary>
		protected virtual string PublicFormat(string nValue)
		{
			string aValue=nValue;
			aValue=aValue.Replace("{GroupName}",MonitorGroupUnit.GroupName);
			aValue=aValue.Replace("{ServerLine}",draribex.InternetMonitor.Lines.MonitorServerLine.getServerLineKey());
			aValue=aValue.Replace("{MonitorObjectName}",MonitorObjectUnit.MonitorObjectName);
			aValue=aValue.Replace("{MOisDefault}",MonitorObjectUnit.isDefaultMessage);
			aValue=aValue.Replace("{MOTimes}",MonitorObjectUnit.Times.ToString());
			aValue=aValue.Replace("{MOErrrortimes}",MonitorObjectUnit.Errrortimes.ToString());
			aValue=aValue.Replace("{MOContinuErrrorCount}",MonitorObjectUnit.continueErrorCount.ToString());
			aValue=aValue.Replace("{AlertDateTime}",theCreatDate.ToString());
			// Month-day and 24-hour time, so a context created at 2:05 pm renders its time part as
			// 14:05; {AlertDateTime} above uses the current culture's full format.
			aValue=aValue.Replace("{AlertShortDateTime}",theCreatDate.ToString("MM-dd HH:mm"));
			return aValue;
		}
		public virtual string FormatTtitle(string ntitle)
		{
			return  PublicFormat(ntitle);
		}
		public virtual string FormatContext(string ncontext)
		{
			string acontext=PublicFormat(ncontext);
            // Result-specific placeholders are substituted after the shared ones, and only for
            // bodies.
            acontext = theMonitorEntityResult.formatContext(acontext);
			return acontext;
		}


		///<summary>
		///<b>判断邮件内容是否已发送,显示相应的错误信息</b>
		///</summary>
        public abstract bool isSend(draribex.InternetMonitor.ALertEntity.AlertAccountUnit nAlertAccountUnit);

		protected AlertContext()
		{
		}
    }
}
