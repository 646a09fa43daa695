/*
 * Maps a monitor-object type name to a strategy subclass that knows how to build that type's
 * entity, monitor, result report and result maintenance. Callers obtain an instance through the
 * static factory and then use only the abstract members, each of which the subclass implements for
 * its own result storage. Every instance carries the MonitorObjectUnit it was made for.
 */
using System;
using draribex.InternetMonitor.MonitorGroupObject;
using draribex.Public.PFW;
using draribex.InternetMonitor.MonitorEntitys;
using draribex.InternetMonitor.Monitors;
using draribex.InternetMonitor.Reports;

namespace draribex.InternetMonitor.MonitorObjectTypeClasss
{
	public abstract class MonitorObjectTypeClass
	{
		private MonitorObjectUnit theMonitorObjectUnit;
		private String theClassName;

		public MonitorObjectUnit MonitorObjectUnit
		{
			get { return theMonitorObjectUnit; }
			set { theMonitorObjectUnit = value; }
		}
		public String ClassName
		{
			get { return theClassName; }
			set { theClassName = value; }
		}
		/// <summary>
		/// 不同的对象类型用不同的类
		/// </summary>
		/// <param name="nClassName"></param>
		/// <returns></returns>
		public static MonitorObjectTypeClass getMonitorObjectTypeClass(String nClassName, MonitorObjectUnit nMonitorObjectUnit)
		{
			// Names match exactly and case-sensitively; an unknown or null name returns null, so
			// "Ping" yields no instance and callers must check.
			switch (nClassName)
			{
				case "ping":
					return new MonitorObjectTypeClassPing(nMonitorObjectUnit);

				case "socket":
					return new MonitorObjectTypeClassSocket(nMonitorObjectUnit);

				case "webpage":
					return new MonitorObjectTypeClassWebPage(nMonitorObjectUnit);

				case "weburl":
					return new MonitorObjectTypeClassWebUrl(nMonitorObjectUnit);

				default:
					return null;
			}
		}

		public abstract FullControl ServerEntity();
		public abstract void ServerEntityResultDel();
		public abstract MonitorEntity MonitorEntity();
		public abstract Monitor Monitor();
		public abstract void IsRunUpdateToResult(String nServerLineKey);
		public abstract EntityResultReport EntityResultReport(String nServerLineKey);
	}
}
