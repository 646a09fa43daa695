/*
 * Holds one row of per-language counts: site id, count date with its year, month and day parts,
 * language key and name, and the PV, UV and IP numbers. load copies each column from the current
 * DataRow only when the base class reports the row and that column as loadable, so skipped columns
 * keep their defaults. String fields are trimmed both when loaded and when read or set through the
 * properties.
 */
using System;
using System.Data;
using draribex.Public.PFW;

namespace draribex.Count.Module
{
	/// <summary>
	/// CountLangUnit
	/// </summary>
	public class CountLangUnit:UnitClass
	{
		//数据层变量
		private string	thewid				= "";
		/// <summary>
		/// This field has no initializer, so it stays DateTime.MinValue until load reads a
		/// countDate column.
		/// </summary>
		private DateTime thecountDate;
		private int theyearCount				= 0;
		private int themonthCount				= 0;
		private int thedayCount				= 0;
		private string thelang				= "";
		private int thePV					= 0;
		private int theUV					= 0;
		private int theIP					= 0;
		private string thecomment				= "";

		#region 基本类变量
		/// <summary>
		/// 机构ID
		/// </summary>
		public string wid 
		{
			// Trimming on both get and set keeps padded database text from leaking out. Setting
			// null throws NullReferenceException from Trim.
			get{return this.thewid.Trim();}
			set{this.thewid = value.Trim();}
		}

		/// <summary>
		/// 统计日期
		/// </summary>
		public DateTime countDate 
		{
			get{return this.thecountDate;}
			set{this.thecountDate = value;}
		}

		/// <summary>
		/// 年
		/// </summary>
		public int yearCount 
		{
			get{return this.theyearCount;}
			set{this.theyearCount = value;}
		}

		/// <summary>
		/// 月
		/// </summary>
		public int monthCount 
		{
			get{return this.themonthCount;}
			set{this.themonthCount = value;}
		}

		/// <summary>
		/// 日
		/// </summary>
		public int dayCount 
		{
			get{return this.thedayCount;}
			set{this.thedayCount = value;}
		}

		/// <summary>
		/// 语言
		/// </summary>
		public string lang 
		{
			get{return this.thelang.Trim();}
			set{this.thelang = value.Trim();}
		}

		/// <summary>
		/// PV
		/// </summary>
		public int PV 
		{
			get{return this.thePV;}
			set{this.thePV = value;}
		}

		/// <summary>
		/// UV
		/// </summary>
		public int UV 
		{
			get{return this.theUV;}
			set{this.theUV = value;}
		}

		/// <summary>
		/// IP
		/// </summary>
		public int IP 
		{
			get{return this.theIP;}
			set{this.theIP = value;}
		}

		/// <summary>
		/// 语言名称
		/// </summary>
		public string comment 
		{
			get{ return this.thecomment.Trim();}
			set{this.thecomment = value.Trim();}
		}
		#endregion

		#region 抽象方法
		/// <summary>
		/// 初始化主键
		/// </summary>
		public override void initPriKey()
		{
		}

		/// <summary>
		/// =！增加！=
		/// 装载数据适配器中的数据，该方法自动判断数据是否有效。
		/// </summary>
		public override sealed void load()
		{
			// When the row check fails, nothing is copied and every field keeps its previous
			// value.
			if (this.isRowCanLoad())
			{
				if(this.isCanLoad("wid"))
					this.thewid = ((string)this.DataRow["wid"]).Trim();
				if(this.isCanLoad("countDate"))
					this.thecountDate = (DateTime)this.DataRow["countDate"];
				if(this.isCanLoad("yearCount"))
					this.theyearCount = (int)this.DataRow["yearCount"];
				if(this.isCanLoad("monthCount"))
					this.themonthCount = (int)this.DataRow["monthCount"];
				if(this.isCanLoad("dayCount"))
					this.thedayCount = (int)this.DataRow["dayCount"];
				if(this.isCanLoad("lang"))
					this.thelang = ((string)this.DataRow["lang"]).Trim();
				if(this.isCanLoad("PV"))
					this.thePV = (int)this.DataRow["PV"];
				if(this.isCanLoad("UV"))
					this.theUV = (int)this.DataRow["UV"];
				if(this.isCanLoad("IP"))
					this.theIP = (int)this.DataRow["IP"];
				if(this.isCanLoad("comment"))
					this.thecomment = ((string)this.DataRow["comment"]).Trim();
			}
		}
		/// <summary>
		/// 插入数据
		/// </summary>
		public override sealed void insert()
		{
			if (this.isRowCanInsert())
			{
			}
		}

		/// <summary>
		/// 更新数据
		/// </summary>
		public override sealed void update()
		{
			if (this.isRowCanUpdate())
			{
			}
		}
		#endregion

	}
}
