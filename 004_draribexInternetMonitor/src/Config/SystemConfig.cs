/*
 * Reads the monitor service's settings from a System.config file under the application's
 * configuration folder, exposing each named key through its own getter. String getters return the
 * stored text as is. Numeric getters pass it through Convert.ToInt32, which throws FormatException
 * for non-integer text and returns 0 for a null string. Values come from whatever NormalConfig
 * last loaded, and refresh reloads the file.
 */
using System;

namespace draribex.InternetMonitor.Config
{
	public class SystemConfig
	{
		/// <summary>
		/// Static, so every SystemConfig instance reads the same loaded configuration, and each
		/// constructor call replaces it for all of them.
		/// </summary>
		private static draribex.Public.Config.NormalConfig theNormalConfig;


		public SystemConfig()
		{
			theNormalConfig=new draribex.Public.Config.NormalConfig ();
			// Built by plain concatenation: no separator is inserted between the current path and
			// ConfigFilePath, and a backslash precedes the file name.
			theNormalConfig.confile=draribex.Public.Config.ServerMapPath.getCurrentPath()+draribex.Public.Config.ServerMapPath.ConfigFilePath+ "\\System.config";
		}

		public void refresh()
		{
			// Callers that kept a getter's earlier result keep the old value; only later getter
			// calls see the reloaded settings.
			theNormalConfig.refreshConfig();
		}

		public string getmssql()
		{
			// Connection text for the SQL Server database, returned without parsing.
			return theNormalConfig.getValue("mssql");
		}
		public int getConnectionPool()
		{
			return System.Convert.ToInt32(theNormalConfig.getValue("connectionpool"));
		}
		public string getgrouptype()
		{
			return theNormalConfig.getValue("grouptype");
		}
		public int getDBAgentActiveSleep()
		{
			return System.Convert.ToInt32(theNormalConfig.getValue("dbagentactivesleep"));
		}
		public string getline()
		{
			return theNormalConfig.getValue("line");
		}
		public int getresultThreadCount()
		{
			return System.Convert.ToInt32(theNormalConfig.getValue("resultthreadcount"));
		}
		public int getMonitorSQLUpdateThreadSleep()
		{
			return System.Convert.ToInt32(theNormalConfig.getValue("monitorsqlupdatethreadsleep"));
		}
		public int getSendMailSleep()
		{
			return System.Convert.ToInt32(theNormalConfig.getValue("sendmailsleep"));
		}
		public int getSaveSysLog()
		{
			// Reads the key savesyslogsleep, which differs from the getter's shorter name.
			return System.Convert.ToInt32(theNormalConfig.getValue("savesyslogsleep"));
		}
		///<summary>
		///获取警告组同步程序间隔
		///</summary>
		public int getAlertGroupUpdateSleep()
		{
			return System.Convert.ToInt32(theNormalConfig.getValue("alertgroupupdatesleep"));
		}
		///<summary>
		///getUpdateConfigSleep-监视系统配置同步程序间隔
		///</summary>
		public int getUpdateConfigSleep()
		{
			return System.Convert.ToInt32(theNormalConfig.getValue("updateconfigsleep"));
		}
		///<summary>
		///getMonitorGroupUpdateSleep-监视组同步程序间隔
		///</summary>
		public int getMonitorGroupUpdateSleep()
		{
			return System.Convert.ToInt32(theNormalConfig.getValue("monitorgroupupdatesleep"));
		}
		///<summary>
		///getExecuteAllBreakSleep-程序等待硬盘释放的时间
		///</summary>
		public int getExecuteAllBreakSleep()
		{
			// InternetMonitorThread.ExecuteAllBreak takes a pair of this shape: a polling sleep in
			// milliseconds and a limit in minutes.
			return System.Convert.ToInt32(theNormalConfig.getValue("executeallbreaksleep"));
		}
		///<summary>
		///getExecuteAllBreakMaxMinuite-程序等待硬盘释放最大的时间分
		///</summary>
		public int getExecuteAllBreakMaxMinuite()
		{
			return System.Convert.ToInt32(theNormalConfig.getValue("executeallbreakmaxminuite"));
		}
		///<summary>
		///getSystemEmail-系统主要邮箱
		///</summary>
		public string getSystemEmail()
		{
			return theNormalConfig.getValue("systememail");
		}
		///<summary>
		///getSystemEmailUser-系统邮箱账户
		///</summary>
		public string getSystemEmailUser()
		{
			return theNormalConfig.getValue("systememailuser");
		}
		///<summary>
		///getSystemEmailPassword-系统邮箱密码
		///</summary>
		public string getSystemEmailPassword()
		{
			// Returned as plain text, like the other string settings.
			return theNormalConfig.getValue("systememailpassword");
		}
		///<summary>
		///getSystemEmailSMTP-系统SMTP
		///</summary>
		public string getSystemEmailSMTP()
		{
			return theNormalConfig.getValue("systememailsmtp");
		}
		///<summary>
		///getEmailTimeout-发送信息超时
		///</summary>
		public int getEmailTimeout()
		{
			return System.Convert.ToInt32(theNormalConfig.getValue("emailtimeout"));
		}
		///<summary>
		///getEmailTryTimes-发送信息失败尝试次数
		///</summary>
		public int getEmailTryTimes()
		{
			return System.Convert.ToInt32(theNormalConfig.getValue("emailtrytimes"));
		}
		///<summary>
		///getMonitorSQLUpdateTryTimes-写库失败次数
		///</summary>
		public int getMonitorSQLUpdateTryTimes()
		{
			// The key monitorsqltrytimes differs from the getter's name.
			return System.Convert.ToInt32(theNormalConfig.getValue("monitorsqltrytimes"));
		}
		///<summary>
		///getSysLogTryTimes-写系统日志失败信息尝试次数
		///</summary>
		public int getSysLogTryTimes()
		{
			return System.Convert.ToInt32(theNormalConfig.getValue("syslogtrytimes"));
		}
		///<summary>
		///getTcpServerTimeout-DNS和TCP测试超时
		///</summary>
		public int getTcpServerTimeout()
		{
			return System.Convert.ToInt32(theNormalConfig.getValue("tcpservertimeout"));
		}
		///<summary>
		///getWeburlServerTimeout-http超时
		///</summary>
		public int getWeburlServerTimeout()
		{
			return System.Convert.ToInt32(theNormalConfig.getValue("weburlservertimeout"));
		}
		///<summary>
		///getMonitorSQLErrorSleep-发送sql错误睡眠
		///</summary>
		public int getMonitorSQLErrorSleep()
		{
			// This getter and the one below differ only in the key they read.
			return System.Convert.ToInt32(theNormalConfig.getValue("monitorsqlerrorsleep"));
		}
		///<summary>
		///getSysLogErrorSleep-发送sql错误睡眠
		///</summary>
		public int getSysLogErrorSleep()
		{
			return System.Convert.ToInt32(theNormalConfig.getValue("syslogerrorsleep"));
		}
    }
}
