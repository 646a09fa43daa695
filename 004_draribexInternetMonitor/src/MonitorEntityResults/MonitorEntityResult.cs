/*
 * Abstract base for the outcome of one monitoring run: it holds a list of result records, a
 * message and success flags, and leaves formatting and recording to subclasses. Subclasses set
 * thetemplateType and override Compare, formatContext and RecordMonitorEntity.
 */
using System;
using System.Collections;
using Pa = draribex.Public.PFW;
using draribex.InternetMonitor.ALertEntity;
using sLog = draribex.Public.Log;

namespace draribex.InternetMonitor.MonitorEntityResults
{
	/// <summary>
	/// 监控对象监控结果
	/// </summary>
	public abstract class MonitorEntityResult
	{
		/// <summary>
		/// 监控对象特别结果
		/// </summary>
		ArrayList theMonitorResult = new ArrayList();
		/// <summary>
		/// Every item is cast to MultiResultRecord when the list is turned into text, so adding any
		/// other type makes ResultsToString and the subclass formatters throw.
		/// </summary>
		public ArrayList MonitorResult
		{
			set
			{
				theMonitorResult = value;
			}
			get
			{
				return theMonitorResult;
			}
		}
		string theMessage = "";
		public string Message
		{
			set
			{
				theMessage = value;
			}
			get
			{
				return theMessage;
			}
		}
		bool theisSuccess = false;
		public bool isSuccess
		{
			set
			{
				theisSuccess = value;
			}
			get
			{
				return theisSuccess;
			}
		}
		bool theisDefaultNOSuccess = false;
		/// <summary>
		/// 监控默认失败，是不成功，默认成功是指，是成功
		/// </summary>
		public bool isDefaultNOSuccess
		{
			set
			{
				theisDefaultNOSuccess = value;
			}
			get
			{
				return theisDefaultNOSuccess;
			}
		}
		protected string thetemplateType = "";
		public string templateType
		{
			get
			{
				return thetemplateType.Trim();
			}
		}

		public void AddToMonitorResult(object nObject)
		{
			theMonitorResult.Add(nObject);
		}
		/// <summary>
		/// 显示MonitorResult 异常结果
		/// </summary>
		/// <param name="nResults"></param>
		/// <returns></returns>
		protected string ResultsToString(ArrayList nResults)
		{
			// Each record's KeyValueString is followed by #LEND#, so records "a" and "b" give
			// "a#LEND#b#LEND#", and an empty list gives an empty string.
			string tResult = "";
			if (nResults.Count >= 1)
			{
				for (int i = 0; i <= nResults.Count - 1; i++)
				{
					tResult = tResult + ((MultiResultRecord)nResults[i]).KeyValueString + "#LEND#";
				}
			}
			return tResult;
		}
		public string getResultsToString()
		{
			return ResultsToString(theMonitorResult);
		}

		/// <summary>
		/// Returns false for every alert unit unless a subclass overrides it.
		/// </summary>
		public virtual bool Compare(MonitorAlertUnit nMonitorAlertUnit)
		{
			bool rReault = false;
			return rReault;
		}

		/// <summary>
		/// FormatContext 格式监控结果
		/// </summary>
		/// <param name="ncontext"></param>
		/// <returns></returns>
		public abstract string formatContext(string ncontext);

		/// <summary>
		/// 记录此次监控记录
		/// </summary>
		/// <param name="nAlertContext"></param>
		public abstract void RecordMonitorEntity(AlertContexts.AlertContext nAlertContext, draribex.Public.ClientDB.DBAgent nDBAgent);

		protected MonitorEntityResult()
		{
		}
	}
}
