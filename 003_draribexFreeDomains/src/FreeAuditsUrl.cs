/*
 * Holds the list of URL patterns whose domains open without manual review, and tests a target URL
 * against that list. The list must be loaded first (DomainSQLCommand uses loadAll), because
 * IsCanFreeAudits walks the loaded records through Unit.
 */
using System;

using draribex.Public.PFW;

namespace draribex.FreeDomains
{
	/// <summary>
	/// FreeAuditsUrl 的摘要说明。
	/// </summary>
	public class FreeAuditsUrl : FullControl
	{
		/// <summary>
		/// FreeAuditsUrl 的构造函数
		/// </summary>
		public FreeAuditsUrl()
		{
			PKey = "FreeAuditsUrlName";
			TableName = "draribex_FreeDomain_FreeAuditsUrl";
			singleData = newObject();
			haveCacheObject = false; // 是否有集合缓存
		}


		/// <summary>
		/// 按备注信息排序，读取所有免审核网址记录
		/// </summary>
		public void LoadAllOrderBy()
		{
			close();
			SQLText = "select * from  " + TableName
					+ "   order by  UrlNotes";
			initCommand();
			refresh();
		}


		/// <summary>
		/// 是否符合免审核条件
		/// </summary>
		/// <param name="nDomainToUrl">域名指向地址</param>
		/// <returns>符合免审核条件</returns>
		public bool IsCanFreeAudits(string nDomainToUrl)
		{
			bool theIsHave = false;
			if (!isEmpty())
			{
				// Only the target is lowercased; the stored patterns are trimmed but keep their
				// case.
				nDomainToUrl = nDomainToUrl.ToLower();
				firstRecord();
				for (int i = 0; i <= count()-1; i++)
				{
					// Type "1" must match at the start of the URL and type "2" at the end; records
					// of any other type never match.
					if (Unit.UrlType == "1")
					{
						//开头匹配
						if (nDomainToUrl.IndexOf(Unit.FreeAuditsUrlName, 0) == 0)
						{
							theIsHave = true;
							break;
						}
					}
					else if (Unit.UrlType == "2")
					{
						//结尾匹配
						int theStart = nDomainToUrl.Length - Unit.FreeAuditsUrlName.Length;
						if (theStart >= 0)
						{
							// Searching from theStart can only succeed at theStart itself, so this
							// is an ends-with test.
							if (nDomainToUrl.IndexOf(Unit.FreeAuditsUrlName, theStart) >= 0)
							{
								theIsHave = true;
								break;
							}
						}
					}
					// Moving the cursor changes the record that Unit shows, so after the call the
					// current record is wherever the loop stopped.
					nextRecord();
				}
			}
			return theIsHave;
		}


		#region 自定义操作

		/// <summary>
		/// 获得theSingleData
		/// </summary>
		public new FreeAuditsUrlUnit Unit
		{
			get { return (FreeAuditsUrlUnit) this.singleData; }
		}


		/// <summary>
		/// 创建theSingleData
		/// </summary>
		/// <returns>FreeAuditsUrlUnit对象</returns>
		protected override UnitClass newObject()
		{
			return new FreeAuditsUrlUnit();
		}

		#endregion

	}
}
