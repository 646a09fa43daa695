/*
 * Writes the domain table directly with parameterised SQL: registering, editing, deleting, locking
 * and setting the review status of a domain, plus a total count. Insert and Update both load the
 * whole free-review URL list, set DomainStat to 1 when the target URL matches it and to 0
 * otherwise, and return that value as a string. This tells the caller whether the domain opened
 * without review. Each method creates its own CommandParameterControl on the shared DBAgent, binds
 * its parameters after initCommand, executes once and closes it.
 */
using System;

using draribex.Public.PFW;
using draribex.Public.ClientDB;
using draribex.Public.Function;

namespace draribex.FreeDomains
{
	public class DomainSQLCommand : ClassSQLCommand
	{
		/// <summary>
		/// DomainSQLCommand 的构造函数
		/// </summary>
		public DomainSQLCommand()
		{
			tableName = "draribex_FreeDomain_Domain"; //域名表
		}



		/// <summary>
		/// 添加域名
		/// </summary>
		/// <param name="nUserID">用户标识</param>
		/// <param name="nDomainName">域名名称</param>
		/// <param name="nDomainTitle">域名标题</param>
		/// <param name="nDomainToUrl">域名指向地址</param>
		/// <param name="nSiteTypeKey">网址类别</param>
		/// <param name="nDomainNotes">域名备注</param>
		/// <param name="nIsPublic">公开式域名</param>
		/// <returns>审核自动通过标识:1 自动通过</returns>
		public string Insert(int nUserID, string nDomainName, string nDomainTitle, string nDomainToUrl, 
			string nSiteTypeKey, string nDomainNotes, bool nIsPublic)
		{
			// Holds "1" or "0" once the free-review check below has run; the starting value is
			// always replaced.
			string theDomainStat = "";  //审核标识

			CommandParameterControl theCommandParameterControl = new CommandParameterControl(); //执行器
			theCommandParameterControl.DBAgent = DBAgent; //数据库代理

			//获取域名标识
			SequenceNO theSequenceNO = SequenceNO.getInstance(DBAgent); //顺序号接口
			// The new key is taken from the named sequence "FreeDomainKey" before the row is
			// written, so it is known before the insert.
			int theFreeDomainKey = Convert.ToInt32(theSequenceNO.getSequenceNO("FreeDomainKey"));

			//组合SQL语句
			theCommandParameterControl.SQLText = " insert into " + tableName
				+ " (FreeDomainKey,UserID,DomainName,DomainTitle,DomainToUrl,SiteTypeKey,"
				+ "DomainNotes,DomainRegDate,DomainRegIP,DomainStat,DomainUnion,IsPublic) values (@FreeDomainKey,"
				+ "@UserID,@DomainName,@DomainTitle,@DomainToUrl,@SiteTypeKey,@DomainNotes,"
				+ "@DomainRegDate,@DomainRegIP,@DomainStat,@DomainUnion,@IsPublic)";

			//参数赋值
			theCommandParameterControl.initCommand();
			theCommandParameterControl.addParameter(theFreeDomainKey, "@FreeDomainKey");
			theCommandParameterControl.addParameter(nUserID, "@UserID");
			theCommandParameterControl.addParameter(nDomainName, "@DomainName");
			theCommandParameterControl.addParameter(nDomainTitle, "@DomainTitle");
			theCommandParameterControl.addParameter(nDomainToUrl, "@DomainToUrl");
			theCommandParameterControl.addParameter(nDomainNotes, "@DomainNotes");
			// The registration time is read from the server clock at the moment of the insert.
			theCommandParameterControl.addParameter(DateTime.Now, "@DomainRegDate");
			// DomainUnion starts empty, and DomainAccess is not in the column list, so the table
			// decides its first value.
			theCommandParameterControl.addParameter("", "@DomainUnion");
			theCommandParameterControl.addParameter(nIsPublic, "@IsPublic");


			CFunction theCFunction = new CFunction();
			// Stores the IP that CFunction reports as current at insert time.
			theCommandParameterControl.addParameter(theCFunction.getCurrentIP(), "@DomainRegIP");
			// A non-numeric site type falls back to type 1; for example, "7" binds 7 while "abc"
			// binds 1.
			if (theCFunction.isNumber(nSiteTypeKey))
			{
				theCommandParameterControl.addParameter(Convert.ToInt32(nSiteTypeKey), "@SiteTypeKey");
			}
			else
			{
				theCommandParameterControl.addParameter(1, "@SiteTypeKey");
			}

			//免审核网址检测
			FreeAuditsUrl theFreeAuditsUrl = new FreeAuditsUrl(); //免审核网址类
			theFreeAuditsUrl.DBAgent = DBAgent;
			// The full list is read again on every insert and then scanned in memory by
			// IsCanFreeAudits.
			theFreeAuditsUrl.loadAll(); //读取免审核网址列表
			// Example: if a prefix entry in the list matches the start of nDomainToUrl, the domain
			// is stored with DomainStat 1 and "1" is returned; otherwise it waits at 0.
			if (theFreeAuditsUrl.IsCanFreeAudits(nDomainToUrl))
			{
				//符合免审核条件
				theDomainStat = "1";
			}
			else
			{
				//不符合免审核条件
				theDomainStat = "0";
			}
			theCommandParameterControl.addParameter(theDomainStat, "@DomainStat");

			theCommandParameterControl.ExecuteNonQuery(); //执行
			theCommandParameterControl.Close(); //关闭
			// The returned string equals the stored DomainStat, where "1" means the free-review
			// check opened the domain.
			return theDomainStat;
		}



		/// <summary>
		/// 修改域名
		/// </summary>
		/// <param name="nFreeDomainKey">域名标识</param>
		/// <param name="nDomainName">域名名称</param>
		/// <param name="nDomainTitle">域名标题</param>
		/// <param name="nDomainToUrl">域名指向地址</param>
		/// <param name="nSiteTypeKey">网址类别</param>
		/// <param name="nDomainNotes">域名备注</param>
		/// <param name="nIsPublic">公开式域名</param>
		/// <returns>审核自动通过标识:1 自动通过</returns>
		public string Update(int nFreeDomainKey, string nDomainName, string nDomainTitle, string nDomainToUrl, 
			string nSiteTypeKey, string nDomainNotes, bool nIsPublic)
		{
			string theDomainStat = "";  //审核标识

			CommandParameterControl theCommandParameterControl = new CommandParameterControl(); //执行器
			theCommandParameterControl.DBAgent = DBAgent; //数据库代理

			//组合SQL语句
			theCommandParameterControl.SQLText = " update " + tableName
				+ " set DomainName=@DomainName,DomainTitle=@DomainTitle,DomainToUrl=@DomainToUrl,"
				+ "SiteTypeKey=@SiteTypeKey,DomainNotes=@DomainNotes,DomainStat=@DomainStat,IsPublic=@IsPublic "
				+ "where FreeDomainKey=@FreeDomainKey";

			//参数赋值
			theCommandParameterControl.initCommand();
			// FreeDomainKey only selects the row; an edit does not touch UserID, DomainRegDate or
			// DomainRegIP.
			theCommandParameterControl.addParameter(nFreeDomainKey, "@FreeDomainKey");
			theCommandParameterControl.addParameter(nDomainName, "@DomainName");
			theCommandParameterControl.addParameter(nDomainTitle, "@DomainTitle");
			theCommandParameterControl.addParameter(nDomainToUrl, "@DomainToUrl");
			theCommandParameterControl.addParameter(nDomainNotes, "@DomainNotes");
			theCommandParameterControl.addParameter(nIsPublic, "@IsPublic");

			//检验网址类别
			CFunction theCFunction = new CFunction();
			if (theCFunction.isNumber(nSiteTypeKey))
			{
				theCommandParameterControl.addParameter(Convert.ToInt32(nSiteTypeKey), "@SiteTypeKey");
			}
			else
			{
				theCommandParameterControl.addParameter(1, "@SiteTypeKey");
			}

			//免审核网址检测
			FreeAuditsUrl theFreeAuditsUrl = new FreeAuditsUrl(); //免审核网址类
			theFreeAuditsUrl.DBAgent = DBAgent;
			theFreeAuditsUrl.loadAll(); //读取免审核网址列表
			// DomainStat is worked out again on every edit, so a domain at 2 (opened by hand) or 3
			// (locked) goes back to 1 or 0, depending only on the current URL.
			if (theFreeAuditsUrl.IsCanFreeAudits(nDomainToUrl))
			{
				//符合免审核条件
				theDomainStat = "1";
			}
			else
			{
				//不符合免审核条件
				theDomainStat = "0";
			}
			theCommandParameterControl.addParameter(theDomainStat, "@DomainStat");

			theCommandParameterControl.ExecuteNonQuery(); //执行
			theCommandParameterControl.Close(); //关闭
			// Returns the same "1" or "0" value as Insert.
			return theDomainStat;
		}



		/// <summary>
		/// 删除域名
		/// </summary>
		/// <param name="nFreeDomainKey">域名标识</param>
		public void Del(int nFreeDomainKey)
		{
			CommandParameterControl theCommandParameterControl = new CommandParameterControl(); //执行器

			theCommandParameterControl.DBAgent = DBAgent; //数据库代理

			//组合SQL语句
			theCommandParameterControl.SQLText = " delete " + tableName 
				+ " where FreeDomainKey=@FreeDomainKey";

			//参数赋值
			theCommandParameterControl.initCommand();
			theCommandParameterControl.addParameter(nFreeDomainKey, "@FreeDomainKey");

			// Removes only the domain row; this does not touch the daily count rows keyed by the
			// same domain.
			theCommandParameterControl.ExecuteNonQuery(); //执行
			theCommandParameterControl.Close(); //关闭
		}



		/// <summary>
		/// 锁定域名
		/// </summary>
		/// <param name="nFreeDomainKey">域名标识</param>
		public void Lock(int nFreeDomainKey)
		{
			// Lock sets DomainStat to 3. DomainStatMessage shows this as locked, and the public
			// listings in FreeDomain leave it out because they filter on 1 or 2.
			CommandParameterControl theCommandParameterControl = new CommandParameterControl(); //执行器

			theCommandParameterControl.DBAgent = DBAgent; //数据库代理

			//组合SQL语句
			theCommandParameterControl.SQLText = " update " + tableName
				+ " set DomainStat=3 where FreeDomainKey=@FreeDomainKey";

			//参数赋值
			theCommandParameterControl.initCommand();
			theCommandParameterControl.addParameter(nFreeDomainKey, "@FreeDomainKey");

			theCommandParameterControl.ExecuteNonQuery(); //执行
			theCommandParameterControl.Close(); //关闭
		}



		/// <summary>
		/// 审核域名
		/// </summary>
		/// <param name="nFreeDomainKey">域名标识</param>
		/// <param name="nDomainStat">域名状态</param>
		public void Audit(int nFreeDomainKey, int nDomainStat)
		{
			// Writes any status value without checking it; values 0 to 3 have the meanings given
			// on FreeDomainUnit, and any other value reads as failed review.
			CommandParameterControl theCommandParameterControl = new CommandParameterControl(); //执行器

			theCommandParameterControl.DBAgent = DBAgent; //数据库代理

			//组合SQL语句
			theCommandParameterControl.SQLText = " update " + tableName
				+ " set DomainStat=@DomainStat where FreeDomainKey=@FreeDomainKey";
	
			//参数赋值
			theCommandParameterControl.initCommand();
			theCommandParameterControl.addParameter(nFreeDomainKey, "@FreeDomainKey");
			theCommandParameterControl.addParameter(nDomainStat, "@DomainStat");

			theCommandParameterControl.ExecuteNonQuery(); //执行
			theCommandParameterControl.Close(); //关闭
		}


		/// <summary>
		/// 统计域名总数
		/// </summary>
		/// <returns>域名统计数组</returns>
		public string[] TotalDomainCounts()
		{
			// Both slots start as "0" but are overwritten from the first row that the reader
			// returns.
			string[] theCount = new string[2]{"0","0"};
			theReaderControl = new ReaderControl();
			theReaderControl.DBAgent = DBAgent;
			// Yields one row: column 0 is the number of domains and column 1 is the sum of their
			// visit totals, and both are returned as strings.
			theReaderControl.SQLText = "SELECT COUNT(*) , SUM(DomainAccess)  FROM " + tableName;
			theReaderControl.loadReader();
			theCount[0] = theReaderControl.DataReader[0].ToString();
			theCount[1] = theReaderControl.DataReader[1].ToString();
			theReaderControl.closeReader(); //关闭
			return theCount;
		}


	}
}
