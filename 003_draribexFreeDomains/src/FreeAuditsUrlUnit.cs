/*
 * Holds one free-review URL pattern: its text, its match type and its notes, all kept trimmed on
 * load, set and get. getRealFreeAuditsUrlName turns the pattern into a display form in which
 * asterisks mark the part of the URL that the pattern leaves open.
 */
using System;

using draribex.Public.PFW;

namespace draribex.FreeDomains
{
	/// <summary>
	/// FreeAuditsUrl 的摘要说明。
	/// </summary>
	public class FreeAuditsUrlUnit : UnitClass
	{
		private	string	theFreeAuditsUrlName	= "";	// 免审核网址名称 
		/// <summary>
		/// "1" means the pattern must start the target URL and "2" means it must end it, as
		/// IsCanFreeAudits applies them.
		/// </summary>
		private	string	theUrlType	= "";				// 网址类别 
		private	string	theUrlNotes	= "";				// 备注信息 



		/// <summary>
		/// 获得FreeAuditsUrlName
		/// </summary>
		/// <returns>免审核网址名称属性</returns>
		public string FreeAuditsUrlName
		{
			set {theFreeAuditsUrlName = value.Trim();}
			get { return theFreeAuditsUrlName.Trim();}
		}


		/// <summary>
		/// 获得UrlType
		/// </summary>
		/// <returns>网址类别属性</returns>
		public string UrlType
		{
			set {theUrlType = value.Trim();}
			get { return theUrlType.Trim();}
		}


		/// <summary>
		/// 获得UrlNotes
		/// </summary>
		/// <returns>备注信息属性</returns>
		public string UrlNotes
		{
			set {theUrlNotes = value.Trim();}
			get { return theUrlNotes.Trim();}
		}


		/// <summary>
		/// 获得真实域名地址
		/// </summary>
		/// <returns>真实域名地址</returns>
		public string getRealFreeAuditsUrlName()
		{
			string theRealUrl = "";
			if (theUrlType == "1")
			{
				// Prefix pattern: "abc" becomes "abc*****", where the stars stand for whatever
				// follows.
				theRealUrl = theFreeAuditsUrlName + "*****";
			}
			else if (theUrlType == "2")
			{
				// Suffix pattern: here the stars stand for the part before the pattern and are
				// shown after the http scheme.
				theRealUrl = "http://*****" + theFreeAuditsUrlName;
			}
			return theRealUrl;
		}


		#region 操作
		/// <summary>
		/// 主键初始化
		/// </summary>
		public override void initPriKey()
		{
		}


		/// <summary>
		/// 从当前数据行读取免审核网址记录
		/// </summary>
		public sealed override void load()
		{
			if (isRowCanLoad())
			{
				if (isCanLoad("FreeAuditsUrlName"))
				{
					// Values are trimmed as they are read, so trailing spaces from the database
					// never reach the prefix and suffix tests.
					theFreeAuditsUrlName = ((string)DataRow["FreeAuditsUrlName"]).Trim();
				}
				if (isCanLoad("UrlType"))
				{
					theUrlType = ((string)DataRow["UrlType"]).Trim();
				}
				if (isCanLoad("UrlNotes"))
				{
					theUrlNotes = ((string)DataRow["UrlNotes"]).Trim();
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
		/// 更新当前免审核网址的记录
		/// </summary>
		public sealed override void update()
		{
			if (isRowCanUpdate())
			{
			}
		}

		#endregion

	}
}
