/*
 * Loads rows from the table of disallowed words, each with a type and a name: either one word by
 * its name, or all words sorted by type and then by name. The current row is read through Unit,
 * and each call closes the previous result before it builds and runs the new query.
 */
using System;

using draribex.Public.ClientDB;
using draribex.Public.PFW;

namespace draribex.FreeDomains
{
	/// <summary>
	/// LawlessKeyword 的摘要说明。
	/// </summary>
	public class LawlessKeyword : FullControl
	{
		/// <summary>
		/// LawlessKeyword 的构造函数
		/// </summary>
		public LawlessKeyword()
		{
			PKey = "SiteTypeKey";
			TableName = "draribex_FreeDomain_LawlessKeyword";
			singleData = newObject();
			haveCacheObject = false; // 是否有集合缓存
		}


		/// <summary>
		/// 读取以无效词名称为条件的记录
		/// </summary>
		/// <param name="nLawlessKeyWordName">无效词名称</param>
		public void loadLawlessKeyWordName (string nLawlessKeyWordName)
		{
			close();
			SQLText = "select * from  " + TableName
					+ "   where LawlessKeyWordName=@LawlessKeyWordName ";
			initCommand();
			addParameter(nLawlessKeyWordName.ToLower(), "@LawlessKeyWordName");
			refresh();
		}


		/// <summary>
		/// 按无效类型和无效词名称排序，读取所有无效词记录
		/// </summary>
		public void loadAllOrder ()
		{
			close();
			SQLText = "select * from  " + TableName
					+ "  order by LawlessKeyWordType, LawlessKeyWordName";
			initCommand();
			refresh();
		}


		#region 自定义操作

		/// <summary>
		/// 获得theSingleData
		/// </summary>
		public new LawlessKeywordUnit Unit
		{
			get { return (LawlessKeywordUnit) this.singleData; }
		}


		/// <summary>
		/// 创建theSingleData
		/// </summary>
		/// <returns>LawlessKeywordUnit对象</returns>
		protected override UnitClass newObject()
		{
			return new LawlessKeywordUnit();
		}

		#endregion

	}
}
