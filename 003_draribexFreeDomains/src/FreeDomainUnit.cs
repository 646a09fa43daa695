/*
 * Holds one domain record in memory: its key, user ID, name, title, target URL, site type, notes,
 * DomainUnion text, registration date and IP, review status, visibility and visit total. load
 * copies the current DataRow into the fields and update copies the editable ones back, so a change
 * goes through the setters, then update, then the owning control's save. The related site type,
 * user and daily counts are fetched on first access and then kept.
 */
using System;
using System.Data;

using draribex.Public.ClientDB;
using draribex.Public.PFW;
using draribex.Public.Web;
using draribex.UserActor;

namespace draribex.FreeDomains
{
	/// <summary>
	/// FreeDomain 的摘要说明。
	/// </summary>
	public class FreeDomainUnit : UnitClass
	{
		private	int	theFreeDomainKey;		// 域名编号 
		private	int	theUserID;				// 用户编号 
		private	string	theDomainName	= "";	// 域名名称 
		private	string	theDomainTitle	= "";	// 域名标题 
		private	string	theDomainToUrl	= "";	// 域名指向地址 
		private	int	theSiteTypeKey	= 0;		// 网址类别 
		private	string	theDomainNotes	= "";	// 域名备注 
		private	string	theDomainUnion	= "";	// 域名合作情况 
		private	DateTime	theDomainRegDate;	// 域名注册日期 
		private	string	theDomainRegIP	= "";	// 域名注册IP 
		/// <summary>
		/// DomainSQLCommand writes 0 or 1 on insert and edit, 3 on Lock, and any value through
		/// Audit.
		/// </summary>
		private	int	theDomainStat	= 0;			// 审核状态:0 未审核;1 自动审核开通;2 手工开通;3 被锁定;未通过审核
		/// <summary>
		/// Stays public until a row that has an IsPublic column is loaded.
		/// </summary>
		private bool theIsPublic = true;			// 公开式域名

		/// <summary>
		/// The running visit total, which FreeDomain.RecordCount raises by one for each visit.
		/// </summary>
		private	int	theDomainAccess	= 0;			// 域名访问量
		#region 子对象引用
		private SiteType theSiteType;			// SiteType类对象
		private	User theUser;					// User类对象

		private	DomainCounts theDomainCounts;	// DomainCounts类对象
		#endregion
	


		/// <summary>
		/// 获得FreeDomainKey
		/// </summary>
		/// <returns>域名编号属性</returns>
		public int FreeDomainKey
		{
			set { theFreeDomainKey = value; }
			get { return theFreeDomainKey; }
		}


		/// <summary>
		/// 设置UserID
		/// </summary>
		/// <returns>用户编号属性</returns>
		public int UserID
		{
			set { theUserID = value; }
			get { return theUserID; }
		}


		/// <summary>
		/// 设置DomainName
		/// </summary>
		/// <returns>域名名称属性</returns>
		public string DomainName
		{
			set { theDomainName = value.Trim();}
			// Trimmed on both set and get, so surrounding spaces never reach callers or the row.
			get { return theDomainName.Trim();}
		}


		/// <summary>
		/// 设置DomainTitle
		/// </summary>
		/// <returns>域名标题属性</returns>
		public string DomainTitle
		{
			set { theDomainTitle = value.Trim();}
			get { return theDomainTitle.Trim();}
		}


		/// <summary>
		/// 设置DomainToUrl
		/// </summary>
		/// <returns>域名指向地址属性</returns>
		public string DomainToUrl
		{
			set { theDomainToUrl = value.Trim();}
			get { return theDomainToUrl.Trim();}
		}


		/// <summary>
		/// 设置SiteTypeKey
		/// </summary>
		/// <returns>网址类别属性</returns>
		public int SiteTypeKey
		{
			set { theSiteTypeKey = value; }
			get { return theSiteTypeKey; }
		}


		/// <summary>
		/// 设置DomainNotes
		/// </summary>
		/// <returns>域名备注属性</returns>
		public string DomainNotes
		{
			set { theDomainNotes = value.Trim();}
			get { return theDomainNotes.Trim();}
		}


		/// <summary>
		/// 设置DomainUnion
		/// </summary>
		/// <returns>域名合作情况属性</returns>
		public string DomainUnion
		{
			set { theDomainUnion = value.Trim();}
			get { return theDomainUnion.Trim();}
		}


		/// <summary>
		/// 设置DomainRegDate
		/// </summary>
		/// <returns>域名注册日期属性</returns>
		public DateTime DomainRegDate
		{
			set { theDomainRegDate = value; }
			get { return theDomainRegDate; }
		}


		/// <summary>
		/// 设置DomainRegIP
		/// </summary>
		/// <returns>域名注册IP属性</returns>
		public string DomainRegIP
		{
			set { theDomainRegIP = value.Trim();}
			get { return theDomainRegIP.Trim();}
		}


		/// <summary>
		/// 设置DomainStat
		/// </summary>
		/// <returns>审核状态属性</returns>
		public int DomainStat
		{
			set { theDomainStat = value; }
			get { return theDomainStat; }
		}


		/// <summary>
		/// 获得DomainStatMessage
		/// </summary>
		/// <returns>审核状态说明</returns>
		public string DomainStatMessage
		{
			get
			{
				// Example: 1 gives the auto-opened text, while 4 or -1 fall to the default, which
				// is failed review.
				switch (theDomainStat)
				{
					case 0:
						return "未审核";
					case 1:
						return "自动审核开通";
					case 2:
						return "手工审核开通 ";
					case 3:
						return "锁定";
					default:
						return "未通过审核";
				}
			}
		}


		/// <summary>
		/// 设置IsPublic
		/// </summary>
		public bool IsPublic
		{
			set { theIsPublic = value; }
			get { return theIsPublic; }
		}


		/// <summary>
		/// 设置DomainAccess
		/// </summary>
		/// <returns>域名访问量属性</returns>
		public int DomainAccess
		{
			set { theDomainAccess = value;}
			get { return theDomainAccess;}
		}



		/// <summary>
		/// 获得SiteType引用
		/// </summary>
		/// <returns>SiteType</returns>
		public SiteType SiteType
		{
			get
			{
				// Built and loaded once, using theSiteTypeKey at the time of first access; load
				// does not clear it, so a later key change does not refresh it.
				if (theSiteType == null)
				{
					theSiteType = new SiteType();
					theSiteType.DBAgent = DBAgent;
					theSiteType.loadSiteTypeKey(theSiteTypeKey);
				}
				return theSiteType;
			}
		}


		/// <summary>
		/// 获得User引用
		/// </summary>
		/// <returns>User</returns>
		public User User
		{
			get
			{
				// Uses the same one-time loading, keyed by theUserID.
				if (theUser == null)
				{
					theUser = new User();
					theUser.DBAgent = DBAgent;
					theUser.LoadUserID(theUserID);
				}
				return theUser;
			}
		}


		/// <summary>
		/// 获得DomainCounts引用(属性方式)
		/// </summary>
		public DomainCounts DomainCounts
		{
			get
			{
				// Loads this domain's daily rows, newest date first, once on first access.
				if (theDomainCounts == null)
				{
					theDomainCounts = new DomainCounts();
					theDomainCounts.DBAgent = DBAgent;
					theDomainCounts.LoadFreeDomainKey(theFreeDomainKey);
				}
				return theDomainCounts;
			}
		}


		#region 操作
		/// <summary>
		/// 主键初始化
		/// </summary>
		public override void initPriKey()
		{
		}


		/// <summary>
		/// 从当前数据行读取域名记录
		/// </summary>
		public sealed override void load()
		{
			// Each column is copied only when isCanLoad allows it, and the casts expect int,
			// string, DateTime and bool values.
			if (isRowCanLoad())
			{
				if (isCanLoad("FreeDomainKey"))
				{
					theFreeDomainKey = (int)DataRow["FreeDomainKey"];
				}
				if (isCanLoad("UserID"))
				{
					theUserID = (int)DataRow["UserID"];
				}
				if (isCanLoad("DomainName"))
				{
					theDomainName = ((string)DataRow["DomainName"]).Trim();
				}
				if (isCanLoad("DomainTitle"))
				{
					theDomainTitle = ((string)DataRow["DomainTitle"]).Trim();
				}
				if (isCanLoad("DomainToUrl"))
				{
					theDomainToUrl = ((string)DataRow["DomainToUrl"]).Trim();
				}
				if (isCanLoad("SiteTypeKey"))
				{
					theSiteTypeKey = (int)DataRow["SiteTypeKey"];
				}
				if (isCanLoad("DomainNotes"))
				{
					theDomainNotes = ((string)DataRow["DomainNotes"]).Trim();
				}
				if (isCanLoad("DomainUnion"))
				{
					theDomainUnion = ((string)DataRow["DomainUnion"]).Trim();
				}
				if (isCanLoad("DomainRegDate"))
				{
					theDomainRegDate = (DateTime)DataRow["DomainRegDate"];
				}
				if (isCanLoad("DomainRegIP"))
				{
					theDomainRegIP = ((string)DataRow["DomainRegIP"]).Trim();
				}
				if (isCanLoad("DomainStat"))
				{
					theDomainStat = (int)DataRow["DomainStat"];
				}
				if (isCanLoad("DomainAccess"))
				{
					theDomainAccess = (int)DataRow["DomainAccess"];
				}
				if (isCanLoad("IsPublic"))
				{
					theIsPublic = (bool)DataRow["IsPublic"];
				}
			}
		}


		/// <summary>
		/// 在dataset加入新行
		/// </summary>
		public sealed override void insert()
		{
			if (isRowCanInsert())
			{
				initPriKey();
			}
		}


		/// <summary>
		/// 更新当前域名编号的记录
		/// </summary>
		public sealed override void update()
		{
			if (isRowCanUpdate())
			{
				// BeginEdit and EndEdit group all the column writes below into one edit of the
				// row, and each write is guarded by isCanEdit with its new value.
				DataRow.BeginEdit();
				if (isCanEdit("DomainName", theDomainName))
				{
					DataRow["DomainName"]=theDomainName;
				}
				if (isCanEdit("DomainTitle", theDomainTitle))
				{
					DataRow["DomainTitle"]=theDomainTitle;
				}
				if (isCanEdit("DomainToUrl", theDomainToUrl))
				{
					DataRow["DomainToUrl"]=theDomainToUrl;
				}
				if (isCanEdit("SiteTypeKey", theSiteTypeKey))
				{
					DataRow["SiteTypeKey"]=theSiteTypeKey;
				}
				if (isCanEdit("DomainNotes", theDomainNotes))
				{
					DataRow["DomainNotes"]=theDomainNotes;
				}
				if (isCanEdit("DomainUnion", theDomainUnion))
				{
					DataRow["DomainUnion"]=theDomainUnion;
				}
				if (isCanEdit("DomainStat", theDomainStat))
				{
					DataRow["DomainStat"]=theDomainStat;
				}
				// DomainAccess is among the columns written back, and RecordCount depends on this
				// to store the raised total.
				if (isCanEdit("DomainAccess", theDomainAccess))
				{
					DataRow["DomainAccess"]=theDomainAccess;
				}
				if (isCanEdit("IsPublic", theIsPublic))
				{
					DataRow["IsPublic"]=theIsPublic;
				}
				// FreeDomainKey, UserID, DomainRegDate and DomainRegIP are not written back, so
				// update cannot change them.
				DataRow.EndEdit();
			}
		}

		#endregion

	}

}
