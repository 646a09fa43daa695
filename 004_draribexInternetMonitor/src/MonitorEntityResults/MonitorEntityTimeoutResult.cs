/*
 * Adds run statistics to a monitoring result. CalculateValue accumulates per-run times into a
 * total, a maximum and a minimum, while MonitorTimes and ErrorTimes are set from outside and drive
 * the derived success count, average and success rate. formatContext fills a template's
 * {Result...} placeholders from these values, and Compare checks one public property, chosen by
 * name, against an alert unit's limits.
 */
using System;
using System.Data;

using Pa = draribex.Public.PFW;
using draribex.InternetMonitor.ALertEntity;
using sLog = draribex.Public.Log;

namespace draribex.InternetMonitor.MonitorEntityResults
{
	/// <summary>
	/// T时间类型
	/// </summary>
	public abstract class MonitorEntityTimeoutResult : MonitorEntityResult
	{
		double theTotalTimeout = 0; //总的花费时间
		double theMaxtimeout = 0; //最长时间
		double theMintimeout = 0; //最小时间
		/// <summary>
		/// Lets the first value become the minimum even though theMintimeout starts at 0.
		/// </summary>
		bool theHasTimeout = false; //是否已有计算值
		int theMonitorTimes = 0; //总的监控次数
		int theErrorTimes = 0; //出错的次数

		#region 外部读取属性
		//总的花费时间
		public double TotalTimeout
		{
			set
			{
				theTotalTimeout = value;
			}
			get
			{
				return theTotalTimeout;
			}
		}
		//最长时间
		public double Maxtimeout
		{
			get
			{
				return theMaxtimeout;
			}
		}
		//最小时间
		public double Mintimeout
		{
			get
			{
				return theMintimeout;
			}
		}
		//平均时间
		public double AverageTimeout
		{
			get
			{
				// The total is divided by successful runs only: total 8 with MonitorTimes 3 and
				// ErrorTimes 1 gives 8 / 2 = 4. With no successes the result is 0 instead of a
				// division by zero.
				if (SuccessTimes >= 1)
				{
					return theTotalTimeout / ((double)SuccessTimes);
				}
				else
				{
					return 0;
				}
			}
		}
		//总的监控次数
		public int MonitorTimes
		{
			set
			{
				theMonitorTimes = value;
			}
			get
			{
				return theMonitorTimes;
			}
		}
		//成功次数
		public int SuccessTimes
		{
			get
			{
				return theMonitorTimes - theErrorTimes;
			}
		}
		//出错的次数
		public int ErrorTimes
		{
			set
			{
				theErrorTimes = value;
			}
			get
			{
				return theErrorTimes;
			}
		}
		//成功比率
		public double SuccessPer
		{
			get
			{
				if (theMonitorTimes >= 1)
				{
					return (double)SuccessTimes / (double)theMonitorTimes;
				}
				else
				{
					return 0;
				}
			}
		}
		public string SuccessPerMessage
		{
			get
			{
				// Percent rounded to two places, for example 2 of 3 successes gives 66.67%; the
				// number is formatted with the current culture.
				return Math.Round(SuccessPer * 100, 2).ToString() + "%";
			}
		}
		#endregion

		/// <summary>
		/// CalculateValue 后台计算累计值
		/// </summary>
		/// <param name="nValue"></param>
		public void CalculateValue(double nValue)
		{
			// Values 3 then 5 leave a total of 8, a maximum of 5 and a minimum of 3.
			theTotalTimeout = theTotalTimeout + nValue;
			if (theMaxtimeout < nValue)
			{
				theMaxtimeout = nValue;
			}
			if (!theHasTimeout || theMintimeout > nValue)
			{
				theMintimeout = nValue;
			}
			theHasTimeout = true;
		}

		/// <summary>
		/// formatEveryResult 格式化每次失败信息
		/// </summary>
		/// <returns></returns>
		protected string FormatEveryResult()
		{
			string tResult = "";
			if (MonitorResult.Count >= 1)
			{
				for (int i = 0; i <= MonitorResult.Count - 1; i++)
				{
					tResult = tResult +
						((MultiResultRecord)MonitorResult[i]).KeyValueString + "\r\n";
					// Replacing inside the loop rewrites all the text built so far each time; a
					// record "Value#=#200##END##" ends up as "返回值=200 ".
					tResult = tResult.Replace("Value#=#", "返回值=");
					tResult = tResult.Replace("##END##", " ");
					tResult = tResult.Replace("Message#=#", "返回信息=");
				}
			}
			return tResult;
		}

		/// <summary>
		/// timeout 格式化内容
		/// </summary>
		/// <param name="ncontext"></param>
		/// <returns></returns>
		public override string formatContext(string ncontext)
		{
			string tContext = ncontext;
			tContext = tContext.Replace("{ResultMaxtimeout}", Maxtimeout.ToString());
			tContext = tContext.Replace("{ResultMintimeout}", Mintimeout.ToString());
			tContext = tContext.Replace("{ResultAverageTimeout}", AverageTimeout.ToString());
			tContext = tContext.Replace("{ResultMonitorTimes}", MonitorTimes.ToString());
			tContext = tContext.Replace("{ResultSuccessTimes}", SuccessTimes.ToString());
			tContext = tContext.Replace("{ResultErrorTimes}", ErrorTimes.ToString());
			tContext = tContext.Replace("{ResultSuccessPer}", SuccessPerMessage);
			tContext = tContext.Replace("{ResultEvery}", FormatEveryResult());

			return tContext;
		}

		public override bool Compare(MonitorAlertUnit nMonitorAlertUnit)
		{
			bool rReault = false;
			try
			{
				// The property is looked up by name on the runtime type, so any public property of
				// the subclass can be named. An unknown name gives null, and the resulting
				// exception is logged and the result stays false.
				Object tObject = GetType().GetProperty(nMonitorAlertUnit.Property).GetValue(this, null);
				switch (nMonitorAlertUnit.PropertyType)
				{
					case "string":
						if (nMonitorAlertUnit.Operatore == "=")
						{
							rReault = tObject.ToString() == nMonitorAlertUnit.AlertValueMin.ToString();
						}
						else
						{
							rReault = tObject.ToString() != nMonitorAlertUnit.AlertValueMin.ToString();
						}
						break;
					case "bool":
						rReault = Convert.ToBoolean(tObject) == Convert.ToBoolean(nMonitorAlertUnit.AlertValueMin);
						break;
					case "int":
						// Int and double give true only when the value lies within AlertValueMin
						// to AlertValueMax inclusive; for example an average of 4 with limits 0
						// and 5 gives true. For double, a NaN value gives false, and an unknown
						// PropertyType leaves the result false.
						if (Convert.ToInt32(tObject) < Convert.ToInt32(nMonitorAlertUnit.AlertValueMin) ||
							Convert.ToInt32(tObject) > Convert.ToInt32(nMonitorAlertUnit.AlertValueMax))
						{
							rReault = false;
						}
						else
						{
							rReault = true;
						}
						break;
					case "double":
						if (!(Convert.ToDouble(tObject) >= Convert.ToDouble(nMonitorAlertUnit.AlertValueMin)) ||
							!(Convert.ToDouble(tObject) <= Convert.ToDouble(nMonitorAlertUnit.AlertValueMax)))
						{
							rReault = false;
						}
						else
						{
							rReault = true;
						}
						break;
					default:
						break;
				}
				tObject = null;

			}
			catch (Exception e)
			{
				sLog.AlertLog.setError(e, "");
			}
			return rReault;
		}
	}
}
