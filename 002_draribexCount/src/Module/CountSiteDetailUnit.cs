/*
 * Holds the fields of one visit record: page ids, in and out times, client ip in numeric and text
 * form, client codes, urls, search key and keyword, two flags, and location. load fills them from
 * the DataRow supplied through UnitClass, one column at a time. A field is set only when isCanLoad
 * allows its column, so a missing column leaves that field at its initial value: 0, false or an
 * empty string.
 */
using System;
using System.Data;

using draribex.Public.PFW;
using draribex.Public.ClientDB;
using draribex.Public.Function;
using draribex.Public.Log;

namespace draribex.Count.Module
{
	/// <summary>
	/// CountSiteDetailUnit 概述。
	/// </summary>
	public class CountSiteDetailUnit : UnitClass
	{
		#region public 属性

		private long thecid = 0;
		public long cid
		{
			get { return thecid; }
			set { thecid = value; }
		}
		private long thecurrentPageID = 0;
		public long currentPageID
		{
			get { return thecurrentPageID; }
			set { thecurrentPageID = value; }
		}
		
		//这两项由程序赋值
		private DateTime thepagein;

		private  DateTime thepageout;

		//用户来源IP
		private ulong  theip;
		public DateTime pagein
		{
			get { return thepagein; }
			set { thepagein = value; }
		}
		public DateTime pageout
		{
			get { return thepageout; }
			set { thepageout = value; }
		}

		//用户来源IP
		public ulong ip
		{
			get { return theip; }
			set { theip = value; }
		}
		//用户来源IP字符串
		private string  theips="";
		/// <summary>
		/// Filled separately from ip, so load does not check the two against each other.
		/// </summary>
		public string ips
		{
			get { return theips; }
			set { theips = value; }
		}
		//浏览器
		private int thebrowser;
		public int browser
		{
			get { return thebrowser; }
			set { thebrowser = value; }
		}
		//浏览器版本
		private string  thebrver="";
		public string brver
		{
			get { return thebrver; }
			set { thebrver = value; }
		}
		//操作系统语言
		private int thelang;
		public int lang
		{
			get { return thelang; }
			set { thelang = value; }
		}
		//操作系统
		private int theos;
		public int os
		{
			get { return theos; }
			set { theos = value; }
		}
		//分辨率
		private int thescreen;
		public int screen
		{
			get { return thescreen; }
			set { thescreen = value; }
		}
		//当前页面url
		private string  theurlCur="";
		public string urlCur
		{
			get { return theurlCur; }
			set { theurlCur = value; }
		}
		//来源页面url
		private string  theurlFrom="";
		public string urlFrom
		{
			get { return theurlFrom; }
			set { theurlFrom = value; }
		}
		//是搜索引擎 填写搜索引擎拼音头字母如：baidu
		private string  thesearch="";
		public string search
		{
			get { return thesearch; }
			set { thesearch = value; }
		}
		//搜索关键字
		private string  thekeyword="";
		public string keyword
		{
			get { return thekeyword; }
			set { thekeyword = value; }
		}
		//是否已经统计处理
		private bool theisdeal;
		public bool isdeal
		{
			get { return theisdeal; }
			set { theisdeal = value; }
		}

		//是否新用户
		private bool thenewFlg=false ;
		public bool newFlg
		{
			get { return thenewFlg; }
			set { thenewFlg = value; }
		}


		private string  thecountry="";
		public string country
		{
			get { return thecountry; }
			set { thecountry = value; }
		}

		private string  thecity="";
		public string city
		{
			get { return thecity; }
			set { thecity = value; }
		}


		#endregion public 属性

		#region public 函数

		public override void initPriKey()
		{

		}
		
		/// <summary>
		/// Nothing changes unless isRowCanLoad passes. The method is sealed, so subclasses cannot
		/// change how the row is read.
		/// </summary>
		public sealed override void  load() 
		{
			if (isRowCanLoad())
			{

				// Numeric columns go through Convert, which accepts any numeric column type. The
				// DateTime, string and bool columns below are unboxed with a direct cast, so each
				// must already hold exactly that type.
				if (isCanLoad("cid") )  
				{    
					this.thecid = System.Convert.ToInt64(DataRow["cid"]); 
				}
                if (isCanLoad("currentPageID") )  
				{    
					this.thecurrentPageID = System.Convert.ToInt64(DataRow["currentPageID"]); 
				}
				// pagein and pageout have no initializer, so an unloaded time stays
				// DateTime.MinValue.
				if (isCanLoad("pagein") )  
				{    
					this.thepagein = (System.DateTime)(DataRow["pagein"]); 
				}
				if (isCanLoad("pageout") )  
				{    
					this.thepageout = (System.DateTime)(DataRow["pageout"]); 
				}
			
				if (isCanLoad("browser") )  
				{    
					this.thebrowser = System.Convert.ToInt32(DataRow["browser"]); 
				}
				// The field is a ulong, but the value is converted with ToUInt32. A stored ip
				// outside the 32-bit unsigned range therefore throws here instead of loading.
				if (isCanLoad("ip") )  
				{    
					this.theip = System.Convert.ToUInt32(DataRow["ip"]); 
				}
				if (isCanLoad("ips") )  
				{    
					this.theips = (string)(DataRow["ips"]); 
				}
				if (isCanLoad("brver") )  
				{    
					this.thebrver = (string)(DataRow["brver"]); 
				}
				if (isCanLoad("lang") )  
				{    
					this.thelang = System.Convert.ToInt32(DataRow["lang"]); 
				}
				if (isCanLoad("os") )  
				{    
					this.theos = System.Convert.ToInt32(DataRow["os"]); 
				}
				if (isCanLoad("screen") )  
				{    
					this.thescreen = System.Convert.ToInt32(DataRow["screen"]); 
				}
				if (isCanLoad("urlCur") )  
				{    
					this.theurlCur = (string)(DataRow["urlCur"]); 
				}
				if (isCanLoad("urlFrom") )  
				{    
					this.theurlFrom = (string)(DataRow["urlFrom"]); 
				}
				if (isCanLoad("search") )  
				{    
					this.thesearch = (string)(DataRow["search"]); 
				}
				if (isCanLoad("keyword") )  
				{    
					this.thekeyword = (string)(DataRow["keyword"]); 
				}
				if (isCanLoad("isdeal") )  
				{    
					// Cast straight to bool, so the column must come back as a boolean, such as a
					// bit column read through ADO.NET, not as an integer 0 or 1.
					this.theisdeal = (bool)(DataRow["isdeal"]); 
				}
				if (isCanLoad("newFlg") )  
				{    
					this.thenewFlg = (bool)(DataRow["newFlg"] ); 
				}
				if (isCanLoad("country") )  
				{    
					this.thecountry = (string)(DataRow["country"] ); 
				}
				if (isCanLoad("city") )  
				{    
					this.thecity = (string)(DataRow["city"] ); 
				}
					
			}
		}


	

		public sealed override void insert()
		{
			if(isRowCanInsert())
			{
			}
		}

		public sealed override void  update()
		{
			if(isRowCanUpdate())
			{
			}
		}
		#endregion public 函数

	}
}
