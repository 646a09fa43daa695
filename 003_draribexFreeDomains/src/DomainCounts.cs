/*
 * Reads the daily visit rows of the daily count table, keyed by domain key plus date, and exposes
 * the current row through a DomainCountsUnit. Each loader follows the same order: it closes the
 * previous result, sets the SQL text, builds the command, binds the parameters and then refreshes.
 */
using draribex.Public.PFW;

namespace draribex.FreeDomains
{
	/// <summary>
	/// DomainCounts 的摘要说明。
	/// </summary>
	public class DomainCounts : FullControl
	{
		/// <summary>
		/// DomainCounts 的构造函数
		/// </summary>
		public DomainCounts()
		{
			PKey = "FreeDomainKey+CountDate";
			TableName = "draribex_FreeDomain_DomainCount";
			singleData = newObject();
			haveCacheObject = false; // 是否有集合缓存
		}


		/// <summary>
		/// 读取以域名编号为条件的记录
		/// </summary>
		/// <param name="nFreeDomainKey">域名编号</param>
		public void LoadFreeDomainKey (int nFreeDomainKey)
		{
			close();
			// Newest dates come first, so the first record is the most recent day for that domain.
			SQLText = "select * from  " + TableName
					+ "   where FreeDomainKey=@FreeDomainKey order by CountDate desc";
			initCommand();
			addParameter(nFreeDomainKey, "@FreeDomainKey");
			refresh();
		}


		/// <summary>
		/// 按日期统计域名访问总量
		/// </summary>
		public void LoadAllCountTotal()
		{
			close();
			// Sums Counts over all domains for each date, so the result rows carry only the Counts
			// and CountDate columns and no FreeDomainKey.
			SQLText = "select SUM(Counts) AS Counts, CountDate  from  " + TableName
					+ "   GROUP BY CountDate ORDER BY CountDate DESC";
			initCommand();
			refresh();
		}


		#region 自定义操作

		/// <summary>
		/// 获得theSingleData
		/// </summary>
		public new DomainCountsUnit Unit
		{
			get { return (DomainCountsUnit) this.singleData; }
		}


		/// <summary>
		/// 创建theSingleData
		/// </summary>
		/// <returns>DomainCountsUnit对象</returns>
		protected override UnitClass newObject()
		{
			return new DomainCountsUnit();
		}

		#endregion

	}
}
