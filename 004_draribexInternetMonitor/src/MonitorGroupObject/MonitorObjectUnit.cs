/*
 * Represents one monitored object as a data row. Its fields mirror the row's columns: load copies
 * the columns into the fields, insert draws a new key from a sequence and writes the fields out,
 * and update writes back only the editable ones. Around that data it lazily builds and caches the
 * objects needed to run the check, such as its type class, server entity, monitor, alert settings
 * and result report, most of them derived from MonitorObjectTypeClass. The type key and DBAgent
 * must therefore be set before the first access.
 */
using System;
using System.Data;

using sLog = draribex.Public.Log;
using Config = draribex.Public.Config;
using Pa = draribex.Public.PFW;
using draribex.InternetMonitor.ALertEntity;
using draribex.InternetMonitor.Monitors;
using draribex.InternetMonitor.MonitorEntitys;
using draribex.InternetMonitor.MonitorEntityResults;
using draribex.InternetMonitor.Reports;
using draribex.InternetMonitor.MonitorObjectTypeClasss;

namespace draribex.InternetMonitor.MonitorGroupObject
{
	/// <summary>
	/// 监控对象
	/// </summary>
	public class MonitorObjectUnit : Pa.UnitClass
	{
		/// <summary>
		/// Primary key; set by initPriKey during insert or by load, and used to load this object's
		/// alerts.
		/// </summary>
		private int theMonitorObjectKey = 0; //监控对象ID
		private string theMonitorObjectTypeKey = ""; //监控对象类型
		private int theMonitorGroupKey = 0; //监控组ID
		private string theMonitorObjectName = ""; //监控对象名称
		private int theMonitorEntityKey = 0; //监控Entity
		private DateTime theCreatDate = DateTime.Now; //创建日期
		private int theMonitorCycle = 0; //监控对象监控周期，单位秒，默认最小间隔为1分钟
		private int theMonitorRunType = 0; //监控执行类型，现在分为自动，连续两种
		private DateTime theMonitorRunOnDate = DateTime.Now; //监控执行具体时间，仅被监控执行类型为自动使用
		private int theMonitorValueRecordCycle = 0; //监控对象结果保存时间,单位:秒 默认为0 此值大于一个时间周期
		private int thecontinueErrorCount = 0; //连续错误次数
		private int theTimes = 0;
		private int theErrrortimes = 0;
		private string theerrorPauseTime = ""; //测试错误次数时的暂停时间
		private string theAlertStats = ""; //告警状态，正常，失败，离线
		private int theAlertContinueErrorCount = 0; //告警连续失败/离线次数

		//监控对象ID
		public int MonitorObjectKey
		{
			set
			{
			   theMonitorObjectKey=value;
			}
			get
			{
				return theMonitorObjectKey;
			}
		}
		//监控对象类型
		public string MonitorObjectTypeKey
		{
			set
			{
			   // Trimmed on both set and get, and also in load, so the key used to resolve the
			   // type class has no surrounding spaces.
			   theMonitorObjectTypeKey=value.Trim();
			}
			get
			{
				return theMonitorObjectTypeKey.Trim();
			}
		}

		MonitorObjectTypeClass theMonitorObjectTypeClass;
		/// <summary>
		/// 监控对象类型类
		/// </summary>
		public MonitorObjectTypeClass MonitorObjectTypeClass
		{
			get
			{
				// Resolved once from the type key and cached; changing MonitorObjectTypeKey
				// afterwards does not replace the cached class, nor the ServerEntity,
				// MonitorEntity and Monitor already built from it.
				if (theMonitorObjectTypeClass == null)
				{
					theMonitorObjectTypeClass = MonitorObjectTypeClass.getMonitorObjectTypeClass(theMonitorObjectTypeKey, this);
				}
				return theMonitorObjectTypeClass;
			}
			set
			{
				// Also rewrites the type key to the class's ClassName so the key and the class
				// agree; assigning null throws here.
				theMonitorObjectTypeClass = value;
				theMonitorObjectTypeKey = theMonitorObjectTypeClass.ClassName;
			}
		}

		//监控组ID
		public int MonitorGroupKey
		{
			set
			{
			   theMonitorGroupKey=value;
			}
			get
			{
				return theMonitorGroupKey;
			}
		}
		//监控对象名称
		public string MonitorObjectName
		{
			set
			{
			   theMonitorObjectName=value.Trim();
			}
			get
			{
				return theMonitorObjectName.Trim();
			}
		}
		bool theisRun = false;
		//是否执行中
		public bool isRun
		{
			set
			{
			   theisRun=value;
			}
			get
			{
				return theisRun;
			}
		}

		public string isRunMessage
		{
			get
			{
				// Both message properties turn a flag into a display label: isRun true shows 运行
				// and false shows 暂停, and isDefault works the same way with 默认 and 非默认.
				if (theisRun)
				{
					return "运行";
				}
				else
				{
					return "暂停";
				}
			}
		}
		bool theisDefault = false;
		//是否默认
		public bool isDefault
		{
			set
			{
			   theisDefault=value;
			}
			get
			{
				return theisDefault;
			}
		}

		public string isDefaultMessage
		{
			get
			{
				if (theisDefault)
				{
					return "默认";
				}
				else
				{
					return "非默认";
				}
			}
		}
		//监控Entity
		public int MonitorEntityKey
		{
			set
			{
			   theMonitorEntityKey=value;
			}
			get
			{
				return theMonitorEntityKey;
			}
		}
		//创建日期
		public DateTime CreatDate
		{
			set
			{
			   theCreatDate=value;
			}
			get
			{
				return theCreatDate;
			}
		}
		//监控对象监控周期，单位秒，默认最小间隔为1分钟
		public int MonitorCycle
		{
			set
			{
			   theMonitorCycle=value;
			}
			get
			{
				return theMonitorCycle;
			}
		}
		//监控执行类型，现在分为自动，连续两种
		public int MonitorRunType
		{
			set
			{
			   theMonitorRunType=value;
			}
			get
			{
				return theMonitorRunType;
			}
		}
		//监控执行具体时间，仅被监控执行类型为自动使用
		public DateTime MonitorRunOnDate
		{
			set
			{
			   theMonitorRunOnDate=value;
			}
			get
			{
				return theMonitorRunOnDate;
			}
		}
		//监控对象结果保存时间,单位:秒 默认为0 此值大于一个时间周期
		public int MonitorValueRecordCycle
		{
			set
			{
			   theMonitorValueRecordCycle=value;
			}
			get
			{
				return theMonitorValueRecordCycle;
			}
		}
		//连续错误次数
		public int continueErrorCount
		{
			set
			{
			   thecontinueErrorCount=value;
			}
			get
			{
				return thecontinueErrorCount;
			}
		}
		//循环计数
		public int Times
		{
			set
			{
			   theTimes=value;
			}
			get
			{
				return theTimes;
			}
		}
		//错误计数
		public int Errrortimes
		{
			set
			{
			   theErrrortimes=value;
			}
			get
			{
				return theErrrortimes;
			}
		}
		//测试错误次数时的暂停时间
		public string errorPauseTime
		{
			set
			{
			   theerrorPauseTime=value.Trim();
			}
			get
			{
				return theerrorPauseTime.Trim();
			}
		}
		//告警状态，正常，失败，离线
		public string AlertStats
		{
			set
			{
				theAlertStats = value.Trim();
			}
			get
			{
				return theAlertStats.Trim();
			}
		}

		public string AlertStatsMessage
		{
			get
			{
				// Matches the stored code: "error" and "offline" map to their labels, and any
				// other value, including an empty one, reads as 正常.
				switch (theAlertStats)
				{
					case "error":
						return "失败";
					case "offline":
						return "离线";
					default:
						return "正常";
				}

			}
		}
		//告警连续失败/离线次数
		public int AlertContinueErrorCount
		{
			set
			{
			   theAlertContinueErrorCount = value;
			}
			get
			{
				return theAlertContinueErrorCount;
			}
		}

		/// <summary>
		/// 监控对情景log
		/// </summary>
		/// <returns></returns>
		public string GetRunLog()
		{
			// One-line description of the object's identity and run flags for log messages; it
			// reads the fields directly.
			return "MonitorGroupKey="+theMonitorGroupKey+
				" MonitorObjectKey="+theMonitorObjectKey+
				" MonitorObjectTypeKey="+theMonitorObjectTypeKey+
				" MonitorObjectName="+theMonitorObjectName+
				" isRun="+theisRun.ToString()+
				" isDefault="+theisDefault.ToString();

		}

		#region 扩充结构
		Pa.FullControl theServerEntity;
		/// <summary>
		/// 服务器实例 服务器级对象
		/// </summary>
		public Pa.FullControl ServerEntity
		{
			get
			{
				if (theServerEntity == null)
				{
					// Cached after the first call; the type class resolved at that moment decides
					// which server entity is created.
					theServerEntity = MonitorObjectTypeClass.ServerEntity();
				}
				return theServerEntity;
			}
		}
		/// <summary>
		/// 删除以前监控数值 ，仅仅服务开始启动的时候使用
		/// </summary>
		public void ServerEntityResultDel()
		{
			// Not cached: each call goes straight to the type class.
			MonitorObjectTypeClass.ServerEntityResultDel();
		}
		MonitorEntity theMonitorEntity;
		/// <summary>
		/// 监控实例
		/// </summary>
		public MonitorEntity MonitorEntity
		{
			get
			{
				// MonitorEntity and Monitor follow the same pattern: each is produced by the type
				// class on first access and then reused for the life of this object.
				if (theMonitorEntity == null)
				{
					theMonitorEntity = MonitorObjectTypeClass.MonitorEntity();
				}
				return theMonitorEntity;
			}
		}
		Monitor theMonitor;
		/// <summary>
		/// 监控对象
		/// </summary>
		public Monitor Monitor
		{
			get
			{
				if (theMonitor == null)
				{
					theMonitor = MonitorObjectTypeClass.Monitor();
				}
				return theMonitor;
			}
		}

		MonitorAlertGroup theMonitorAlertGroup;
		//监控告警组
		public MonitorAlertGroup MonitorAlertGroup
		{
			get
			{
				if (theMonitorAlertGroup == null)
				{
					// Created from this object on first access and then cached; unlike
					// MonitorAlert, it copies no DBAgent here.
					theMonitorAlertGroup = new MonitorAlertGroup(this);
				}
				return theMonitorAlertGroup;
			}
		}

		MonitorAlert theMonitorAlert;
		//监控告警
		public MonitorAlert MonitorAlert
		{
			get
			{
				if (theMonitorAlert == null)
				{
					// DBAgent is copied when the alert is first created, and the alerts are loaded
					// by the current MonitorObjectKey, so both must be set before the first
					// access; later changes to either are not picked up.
					theMonitorAlert = new MonitorAlert();

					theMonitorAlert.DBAgent = DBAgent;
					theMonitorAlert.LoadMonitorObjectKey(theMonitorObjectKey);
				}
				return theMonitorAlert;
			}
		}

		MonitorObjectType theMonitorObjectType;
		/// <summary>
		/// 监控对象类型
		/// </summary>
		public MonitorObjectType MonitorObjectType
		{
			get
			{
				if (theMonitorObjectType == null)
				{
					// Loaded once by the type key current at first access, using the DBAgent set
					// at that time.
					theMonitorObjectType = new MonitorObjectType();
					theMonitorObjectType.DBAgent = DBAgent;
					theMonitorObjectType.loadMonitorObjectTypeKey(theMonitorObjectTypeKey);
				}
				return theMonitorObjectType;
			}
		}
		EntityResultReport theEntityResultReport;
		//结果报告
		public EntityResultReport EntityResultReport(string nServerLineKey)
		{
			// Only the first call's nServerLineKey is used; later calls return the same report
			// whatever key they pass.
			if (theEntityResultReport == null)
			{
				theEntityResultReport = MonitorObjectTypeClass.EntityResultReport(nServerLineKey);
			}
			return theEntityResultReport;
		}
		#endregion



		#region 初始化主键恶方法
		/// <summary>
		/// 初始化主键
		/// </summary>
		public override void initPriKey()
		{
			// Takes the next number named MonitorObjectKey from Pa.SequenceNO and stores it as the
			// object's key.
			Pa.SequenceNO tSeq = Pa.SequenceNO.getInstance(this.DBAgent);
			theMonitorObjectKey = Convert.ToInt32(tSeq.getSequenceNO("MonitorObjectKey"));
		}

		/// <summary>
		/// 装载
		/// </summary>
		public sealed override void load()
		{
			// Each column is copied only when the row may be loaded and isCanLoad allows that
			// column; a column it rejects leaves the field at its current value.
			if (isRowCanLoad())
			{
				if (isCanLoad("MonitorObjectKey"))
				{
					// The unboxing casts need the stored value to be exactly int, string, bool or
					// DateTime; a DBNull or a different numeric type throws InvalidCastException.
					theMonitorObjectKey = (int)this.DataRow["MonitorObjectKey"];
				}
				if (isCanLoad("MonitorObjectTypeKey"))
				{
					// Strings are trimmed on load, as in the setters, so values compared later,
					// such as AlertStats in AlertStatsMessage, carry no surrounding spaces.
					theMonitorObjectTypeKey =  ((string)this.DataRow["MonitorObjectTypeKey"]).Trim();
				}
				if (isCanLoad("MonitorGroupKey"))
				{
					theMonitorGroupKey = (int)this.DataRow["MonitorGroupKey"];
				}
				if (isCanLoad("MonitorObjectName"))
				{
					theMonitorObjectName =  ((string)this.DataRow["MonitorObjectName"]).Trim();
				}
				if (isCanLoad("MonitorEntityKey"))
				{
					theMonitorEntityKey = (int)this.DataRow["MonitorEntityKey"];
				}
				if (isCanLoad("CreatDate"))
				{
					theCreatDate = (DateTime)this.DataRow["CreatDate"];
				}
				if (isCanLoad("MonitorCycle"))
				{
					theMonitorCycle = (int)this.DataRow["MonitorCycle"];
				}
				if (isCanLoad("MonitorRunType"))
				{
					theMonitorRunType = (int)this.DataRow["MonitorRunType"];
				}
				if (isCanLoad("MonitorRunOnDate"))
				{
					theMonitorRunOnDate = (DateTime)this.DataRow["MonitorRunOnDate"];
				}
				if (isCanLoad("MonitorValueRecordCycle"))
				{
					theMonitorValueRecordCycle = (int)this.DataRow["MonitorValueRecordCycle"];
				}
				if (isCanLoad("isRun"))
				{
					theisRun = (bool)this.DataRow["isRun"];
				}
				if (isCanLoad("isDefault"))
				{
					theisDefault = (bool)this.DataRow["isDefault"];
				}
				// The column name Continuerrrorcount differs from the field and property names, so
				// it must be kept as spelled in load, insert and update.
				if (isCanLoad("Continuerrrorcount"))
				{
					thecontinueErrorCount = (int)this.DataRow["Continuerrrorcount"];
				}
				if (isCanLoad("Times"))
				{
					theTimes = (int)this.DataRow["Times"];
				}
				if (isCanLoad("Errrortimes"))
				{
					theErrrortimes = (int)this.DataRow["Errrortimes"];
				}
				if (isCanLoad("errorPauseTime"))
				{
					theerrorPauseTime =  ((string)this.DataRow["errorPauseTime"]).Trim();
				}
				// AlertStats and AlertContinueErrorCount are read here but written by neither
				// insert nor update.
				if (isCanLoad("AlertStats"))
				{
					theAlertStats = ((string)this.DataRow["AlertStats"]).Trim();
				}
				if (isCanLoad("AlertContinueErrorCount"))
				{
					theAlertContinueErrorCount = (int)this.DataRow["AlertContinueErrorCount"];
				}
			}
		}
		/// <summary>
		/// 插入
		/// </summary>
		public sealed override void insert()
		{
			// Nothing is written unless the row may be inserted; within that, each column is set
			// only when isCanEdit accepts the name and value.
			if (isRowCanInsert())
			{
				// Runs before any column is written, so a key set beforehand is replaced by a new
				// sequence number, and that number goes into the row.
				initPriKey();
				if (isCanEdit("MonitorObjectKey", theMonitorObjectKey))
				{
					this.DataRow["MonitorObjectKey"] = theMonitorObjectKey;
				}
				if (isCanEdit("MonitorObjectTypeKey", theMonitorObjectTypeKey))
				{
					this.DataRow["MonitorObjectTypeKey"] = theMonitorObjectTypeKey;
				}
				if (isCanEdit("MonitorGroupKey", theMonitorGroupKey))
				{
					this.DataRow["MonitorGroupKey"] = theMonitorGroupKey;
				}
				if (isCanEdit("MonitorObjectName", theMonitorObjectName))
				{
					this.DataRow["MonitorObjectName"] = theMonitorObjectName;
				}
				if (isCanEdit("isRun", theisRun))
				{
					this.DataRow["isRun"] = theisRun;
				}
				if (isCanEdit("isDefault", theisDefault))
				{
					this.DataRow["isDefault"] = theisDefault;
				}
				if (isCanEdit("MonitorEntityKey", theMonitorEntityKey))
				{
					this.DataRow["MonitorEntityKey"] = theMonitorEntityKey;
				}
				if (isCanEdit("CreatDate", theCreatDate))
				{
					this.DataRow["CreatDate"] = theCreatDate;
				}
				if (isCanEdit("MonitorCycle", theMonitorCycle))
				{
					this.DataRow["MonitorCycle"] = theMonitorCycle;
				}
				if (isCanEdit("MonitorRunType", theMonitorRunType))
				{
					this.DataRow["MonitorRunType"] = theMonitorRunType;
				}
				if (isCanEdit("MonitorRunOnDate", theMonitorRunOnDate))
				{
					this.DataRow["MonitorRunOnDate"] = theMonitorRunOnDate;
				}
				if (isCanEdit("MonitorValueRecordCycle", theMonitorValueRecordCycle))
				{
					this.DataRow["MonitorValueRecordCycle"] = theMonitorValueRecordCycle;
				}
				if (isCanEdit("Continuerrrorcount", thecontinueErrorCount))
				{
					this.DataRow["Continuerrrorcount"] = thecontinueErrorCount;
				}
				if (isCanEdit("Times", theTimes))
				{
					this.DataRow["Times"] = theTimes;
				}
				if (isCanEdit("Errrortimes", theErrrortimes))
				{
					this.DataRow["Errrortimes"] = theErrrortimes;
				}
				if (isCanEdit("errorPauseTime", theerrorPauseTime))
				{
					this.DataRow["errorPauseTime"] = theerrorPauseTime;
				}
			}
		}
		/// <summary>
		/// 更新
		/// </summary>
		public sealed override void update()
		{
			if (isRowCanUpdate())
			{
				// Nothing is written unless the row may be updated. BeginEdit and EndEdit group
				// the changes into one edit of the row; the key, type, group, entity and creation
				// date are left out, so update never changes them.
				this.DataRow.BeginEdit();
				if (isCanEdit("MonitorObjectName", theMonitorObjectName))
				{
					this.DataRow["MonitorObjectName"] = theMonitorObjectName;
				}
				if (isCanEdit("isRun", theisRun))
				{
					this.DataRow["isRun"] = theisRun;
				}
				if (isCanEdit("isDefault", theisDefault))
				{
					this.DataRow["isDefault"] = theisDefault;
				}
				if (isCanEdit("MonitorCycle", theMonitorCycle))
				{
					this.DataRow["MonitorCycle"] = theMonitorCycle;
				}
				if (isCanEdit("MonitorRunType", theMonitorRunType))
				{
					this.DataRow["MonitorRunType"] = theMonitorRunType;
				}
				if (isCanEdit("MonitorRunOnDate", theMonitorRunOnDate))
				{
					this.DataRow["MonitorRunOnDate"] = theMonitorRunOnDate;
				}
				if (isCanEdit("MonitorValueRecordCycle", theMonitorValueRecordCycle))
				{
					this.DataRow["MonitorValueRecordCycle"] = theMonitorValueRecordCycle;
				}
				if (isCanEdit("Continuerrrorcount", thecontinueErrorCount))
				{
					this.DataRow["Continuerrrorcount"] = thecontinueErrorCount;
				}
				if (isCanEdit("Times", theTimes))
				{
					this.DataRow["Times"] = theTimes;
				}
				if (isCanEdit("Errrortimes", theErrrortimes))
				{
					this.DataRow["Errrortimes"] = theErrrortimes;
				}
				if (isCanEdit("errorPauseTime", theerrorPauseTime))
				{
					this.DataRow["errorPauseTime"] = theerrorPauseTime;
				}
				this.DataRow.EndEdit();
			}
		}
		#endregion
	}
}
