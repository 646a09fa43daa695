/*
 * Loads domain records for lookup and listing, and records visits. Every loader closes the
 * previous result, sets SQLText, calls initCommand, binds its parameters and calls refresh, after
 * which the current row is read and edited through Unit. The name and target-URL lookups lowercase
 * their argument, and the public listings show only domains with status 1 or 2 and IsPublic set.
 * RecordCount raises both the daily counter and the stored total for the current domain.
 */
using System;

using draribex.Public.PFW;

namespace draribex.FreeDomains
{
	/// <summary>
	/// FreeDomain 的摘要说明。
	/// </summary>
	public class FreeDomain : FullControl
	{
		/// <summary>
		/// FreeDomain 的构造函数
		/// </summary>
		public FreeDomain()
		{
			PKey = "FreeDomainKey";
			TableName = "draribex_FreeDomain_Domain";
			singleData = newObject();
			haveCacheObject = false; // 是否有集合缓存
		}


		/// <summary>
		/// 读取以域名名称为条件的记录
		/// </summary>
		/// <param name="nDomainName">域名名称</param>
		public void loadDomainName (string nDomainName)
		{
			close();

			SQLText = "select * from  " + TableName
					+ "   where DomainName=@DomainName";
			initCommand();
			// The name is lowercased for this lookup, while LoadSelect below passes its name
			// unchanged.
			addParameter(nDomainName.ToLower(), "@DomainName");
			refresh();
		}


		/// <summary>
		/// 读取以域名名称为条件的公开式域名记录
		/// </summary>
		/// <param name="nDomainName">域名名称</param>
		public void loadDomainNameIsPublic (string nDomainName)
		{
			close();
			SQLText = "select * from  " + TableName
					+ "   where DomainName=@DomainName and IsPublic=@IsPublic";
			initCommand();
			addParameter(nDomainName.ToLower(), "@DomainName");
			// Only rows marked public are returned, so a private domain with the same name gives
			// an empty result.
			addParameter(true, "@IsPublic");
			refresh();
		}


		/// <summary>
		/// 读取以域名编号为条件的记录
		/// </summary>
		/// <param name="nFreeDomainKey">域名编号</param>
		public void loadFreeDomainKey (int nFreeDomainKey)
		{
			close();

			SQLText = "select * from  " + TableName
					+ "   where FreeDomainKey=@FreeDomainKey";
			initCommand();
			addParameter(nFreeDomainKey, "@FreeDomainKey");
			refresh();
		}


		/// <summary>
		/// 读取以域名名称+用户编号为条件的记录
		/// </summary>
		/// <param name="nDomainName">域名名称</param>
		/// <param name="nUserID">用户编号</param>
		public void loadDomainNameUserID (string nDomainName, int nUserID)
		{
			close();

			SQLText = "select * from  " + TableName
					+ "   where DomainName=@DomainName and UserID=@UserID";
			initCommand();
			addParameter(nDomainName.ToLower(), "@DomainName");
			addParameter(nUserID, "@UserID");
			refresh();
		}


		/// <summary>
		/// 读取以用户编号为条件的记录
		/// </summary>
		/// <param name="nUserID">用户编号</param>
		public void loadUserID (int nUserID)
		{
			close();

			SQLText = "select * from  " + TableName
					+ "   where UserID=@UserID";
			initCommand();
			addParameter(nUserID, "@UserID");
			refresh();
		}


		/// <summary>
		/// 读取以域名指向地址为条件的记录
		/// </summary>
		/// <param name="nDomainToUrl">域名指向地址</param>
		public void loadDomainToUrl (string nDomainToUrl)
		{
			close();

			SQLText = "select * from  " + TableName
					+ "   where DomainToUrl=@DomainToUrl";
			initCommand();
			addParameter(nDomainToUrl.ToLower(), "@DomainToUrl");
			refresh();
		}


		/// <summary>
		/// 读取所有的记录，排序按域名注册日期
		/// </summary>
		/// <param name="ncount">记录数</param>
		public void LoadAllOrderDomainRegDate(int ncount)
		{
			close();
			// ncount is an int placed straight into the SQL text; for example, 10 gives "select
			// top 10 *".
			SQLText = "select top " + ncount + " * from  " + TableName
					+ "   where (DomainStat=1 or DomainStat=2) and IsPublic=@IsPublic order by DomainRegDate desc";
			initCommand();
			addParameter(true, "@IsPublic");
			refresh();
		}



		/// <summary>
		/// 读取所有的记录，排序按域名访问量
		/// </summary>
		/// <param name="ncount">记录数</param>
		public void LoadAllOrderDomainAccess(int ncount)
		{
			close();
			// Uses the same filter as above but orders by the stored visit total, giving the most
			// visited public domains.
			SQLText = "select top " + ncount + " * from  " + TableName
					+ "   where (DomainStat=1 or DomainStat=2) and IsPublic=@IsPublic order by DomainAccess desc";
			initCommand();
			addParameter(true, "@IsPublic");
			refresh();
		}


		/// <summary>
		/// 读取以网址类别为条件的记录
		/// </summary>
		/// <param name="nSiteTypeKey">网址类别标识</param>
		public void LoadSiteType (int nSiteTypeKey)
		{
			close();

			SQLText = "select  * from  " + TableName
					+  "   where SiteTypeKey=@SiteTypeKey and (DomainStat=1 or DomainStat=2) "
					+ " and IsPublic=@IsPublic order by DomainName";
			initCommand();
			addParameter(nSiteTypeKey, "@SiteTypeKey");
			addParameter(true, "@IsPublic");
			refresh();
		}

		/// <summary>
		/// 读取维护记录
		/// </summary>
		/// <param name="nDomainName">域名名称</param>
		/// <param name="nDomainStat">审核状态</param>
		public void LoadSelect (string nDomainName, int nDomainStat)
		{
			close();

			SQLText = "select  * from  " + TableName
					+ "   where 1=1 ";

			// "where 1=1" lets each optional filter be appended with a leading "and". An empty
			// name drops the name filter and -1 drops the status filter; for example, ("", 0)
			// lists all unreviewed domains, newest first.
			if (nDomainName != "")
			{
				SQLText += " and DomainName=@DomainName" ;
			}

			if (nDomainStat != -1)
			{
				SQLText += " and DomainStat=@DomainStat" ;
			}

			SQLText += " order by DomainRegDate desc";

			initCommand();

			// Parameters are bound under the same tests as the clauses above, so every placeholder
			// present has a value and no extra one is added.
			if (nDomainName != "")
			{
				addParameter(nDomainName, "@DomainName");
			}

			if (nDomainStat != -1)
			{
				addParameter(nDomainStat, "@DomainStat");
			}
			refresh();
		}



		/// <summary>
		/// 记录访问量
		/// </summary>
		public void RecordCount()
		{
			//记录日统计
			DomainCountsSQLCommand theDomainCountsSQLCommand = new DomainCountsSQLCommand();
			theDomainCountsSQLCommand.DBAgent = DBAgent;
			// The daily counter uses the key of the current record and today's date in the current
			// culture's short date format.
			theDomainCountsSQLCommand.Insert(Unit.FreeDomainKey, System.DateTime.Now.ToString("d"));
			theDomainCountsSQLCommand.close();


			// Only the running total depends on a loaded record; the daily counter above is
			// written before this check, whatever its result.
			if (!isEmpty())
			{
				//记录域名访问总量
				Unit.DomainAccess = Unit.DomainAccess + 1;
				// update copies the raised DomainAccess into the DataRow, and save must follow to
				// store the change.
				Unit.update();
				//保存
				this.save();
			}
		}


		#region 自定义操作

		/// <summary>
		/// 获得theSingleData
		/// </summary>
		public new FreeDomainUnit Unit
		{
			get { return (FreeDomainUnit) this.singleData; }
		}


		/// <summary>
		/// 创建theSingleData
		/// </summary>
		/// <returns>FreeDomainUnit对象</returns>
		protected override UnitClass newObject()
		{
			return new FreeDomainUnit();
		}

		#endregion

	}

}
