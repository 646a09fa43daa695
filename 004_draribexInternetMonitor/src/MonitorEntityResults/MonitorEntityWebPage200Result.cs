/*
 * Timeout-style result for web page checks, tagged with template type "weburl". Its formatting is
 * the base class's, and recording queues an insert of this result for later execution instead of
 * writing it directly.
 */
using Pa = draribex.Public.PFW;
using sLog = draribex.Public.Log;
using draribex.InternetMonitor.MonitorEntityORM;
using draribex.InternetMonitor.AlertContexts;
using draribex.InternetMonitor.Lines;
using draribex.InternetMonitor.Control;

namespace draribex.InternetMonitor.MonitorEntityResults
{
	/// <summary>
	///WebPage200FormatContext  
	/// </summary>
	public class MonitorEntityWebPage200Result : MonitorEntityTimeoutResult
	{
		WebPage200ResultSQLCommand theWebPage200ResultSQLCommand = new WebPage200ResultSQLCommand();

		public MonitorEntityWebPage200Result()
			: base()
		{
			thetemplateType = "weburl";
		}

		/// <summary>
		/// FormatContext 格式监控结果
		/// </summary>
		/// <param name="ncontext"></param>
		/// <returns></returns>
		public override string formatContext(string ncontext)
		{
			string tString = ncontext;
			tString = base.formatContext(tString);
			return tString;
		}

		public override void RecordMonitorEntity(AlertContext nAlertContext, draribex.Public.ClientDB.DBAgent nDBAgent)
		{
			theWebPage200ResultSQLCommand.DBAgent = nDBAgent;
			// The command is built from the entity key, this result and the current server line
			// key, then handed to MonitorSQLUpdate.
			MonitorSQLUpdate.add(theWebPage200ResultSQLCommand.insert(
				nAlertContext.MonitorObjectUnit.MonitorEntityKey,
				this,
				MonitorServerLine.getServerLineKey()
				)
			);

		}
	}
}
