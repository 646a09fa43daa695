using System;

using draribex.Public.PFW;

namespace draribex.FreeDomains
{
	/// <summary>
	/// DomainCounts 的摘要说明。
	/// </summary>
	public class DomainCountsUnit : UnitClass
	{
		private	int	theFreeDomainKey	= 0;	// 域名编号 
		private	DateTime	theCountDate;		// 统计日期 
		private	int	theCounts	= 0;			// 总访问量 



		/// <summary>
		/// 获得FreeDomainKey
		/// </summary>
		/// <returns>域名编号属性</returns>
		public int FreeDomainKey
		{
			set { theFreeDomainKey = value;}
			get { return theFreeDomainKey;}
		}

		/// <summary>
		/// 设置CountDate
		/// </summary>
		/// <returns>统计日期属性</returns>
		public DateTime CountDate
		{
			set { theCountDate = value;}
			get { return theCountDate;}
		}

		/// <summary>
		/// 设置Counts
		/// </summary>
		/// <returns>总访问量属性</returns>
		public int Counts
		{
			set { theCounts = value;}
			get { return theCounts;}
		}


		#region 操作
		/// <summary>
		/// 主键初始化
		/// </summary>
		public override void initPriKey()
		{
		}


		/// <summary>
		/// 从当前数据行读取域名访问统计记录
		/// </summary>
		public sealed override void load()
		{
			if (isRowCanLoad())
			{
				if (isCanLoad("FreeDomainKey"))
				{
					// Fields are read only when the column is present, so partial selects such as
					// the daily totals leave the rest at their defaults.
					theFreeDomainKey = (int)DataRow["FreeDomainKey"];
				}
				if (isCanLoad("CountDate"))
				{
					theCountDate = (DateTime)DataRow["CountDate"];
				}
				if (isCanLoad("Counts"))
				{
					// In the daily totals query this column holds SUM(Counts), read back here as
					// an int.
					theCounts = (int)DataRow["Counts"];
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
			}
		}

		#endregion

	}
}
