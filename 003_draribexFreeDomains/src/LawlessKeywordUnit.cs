/*
 * Holds one disallowed word and its type, and keeps the word trimmed on load, set and get. Unlike
 * the other unit classes here, insert writes both fields into the new row.
 */
using System;

using draribex.Public.PFW;

namespace draribex.FreeDomains
{
	/// <summary>
	/// LawlessKeyword 的摘要说明。
	/// </summary>
	public class LawlessKeywordUnit : UnitClass
	{
		private	int	theLawlessKeyWordType	= 0;	// 无效类型 
		private	string	theLawlessKeyWordName	= "";	// 无效词名称 



		/// <summary>
		/// 获得LawlessKeyWordType
		/// </summary>
		/// <returns>无效类型属性</returns>
		public int LawlessKeyWordType
		{
			set { theLawlessKeyWordType = value;}
			get { return theLawlessKeyWordType;}
		}


		/// <summary>
		/// 获得LawlessKeyWordName
		/// </summary>
		/// <returns>无效词名称属性</returns>
		public string LawlessKeyWordName
		{
			set {theLawlessKeyWordName = value.Trim();}
			get { return theLawlessKeyWordName.Trim();}
		}


		#region 操作
		/// <summary>
		/// 主键初始化
		/// </summary>
		public override void initPriKey()
		{
		}


		/// <summary>
		/// 从当前数据行读取无效词记录
		/// </summary>
		public sealed override void load()
		{
			if (isRowCanLoad())
			{
				if (isCanLoad("LawlessKeyWordName"))
				{
					// The name and the type are each copied only when isCanLoad allows that
					// column.
					theLawlessKeyWordName = ((string)DataRow["LawlessKeyWordName"]).Trim();
				}
				if (isCanLoad("LawlessKeyWordType"))
				{
					theLawlessKeyWordType = (int)DataRow["LawlessKeyWordType"];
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
				// Both columns are written only when isRowCanInsert allows the insert and the
				// per-column isCanEdit checks pass, after initPriKey has run.
				if (isCanEdit("LawlessKeyWordName", theLawlessKeyWordName))
				{
					DataRow["LawlessKeyWordName"]=theLawlessKeyWordName;
				}
				if (isCanEdit("LawlessKeyWordType", theLawlessKeyWordType))
				{
					DataRow["LawlessKeyWordType"]=theLawlessKeyWordType;
				}
			}
		}


		/// <summary>
		/// 更新当前无效词名称的记录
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
