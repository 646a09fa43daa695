/*
 * Loads one wid's search keyword hits for a date and turns them into XML. loadKeywords and
 * loadOneKeywords fill this object's rows. getOneDateXML walks those rows. getAllDateXML takes
 * per-keyword totals from CountKeywordSQLCommand and splits each total across three fixed SEKey
 * values by querying this object's DataTable, leaving the rest as other. CountKeywordUnit holds
 * one row's values, trims its strings on read and write, and copies only the columns that
 * isCanLoad allows.
 */
using System;
using System.Collections;
using System.Text;
using draribex.Public.PFW;
using draribex.Public.ClientDB;
using System.Data.OleDb; 

namespace draribex.Count.Module
{
	/// <summary>
	/// 关键字计数。
	/// </summary>
	public class CountKeyword : FullControl
	{
		#region 构造
		public CountKeyword() : base( )
		{
			this.PKey = "wid+countDate+countDateTime+yearCount+monthCount+dayCount+keywords+SEKey";
			this.TableName = "draribex_Count_Keyword";
			this.singleData = this.newObject( );
			this.haveCacheObject = false;
		}
		#endregion


		#region 加载数据

		/// <summary>
		/// 加载数据
		/// </summary>
		/// <param name="nDealDate">日期</param>
		/// <param name="nwid">企业id</param>
		public void loadKeywords(DateTime nDealDate  ,string nwid)
		{
			this.close();

			// Selects only rows whose SEKey is one of three fixed values; getAllDateXML looks rows
			// up by those same three values.
			this.SQLText = @"select SEKey, keywords, PV, SEUrl,urlFrom from " + this.TableName
				+@"   where (SEKey = '百度' OR  SEKey = '谷歌' OR SEKey = '雅虎') and countDate=#@D" + nDealDate.ToString("d") + @"#@D and wid=@wid";
			this.initCommand();
			this.addParameter( nwid ,"@wid");
			this.refresh();
		}
		public void loadOneKeywords(DateTime nDealDate ,string nwid ,string nSEKey)
		{
			this.close();

			this.SQLText = @"select SEKey, keywords, PV, SEUrl,urlFrom from " + this.TableName
				+@"   where SEKey =@SEKey and countDate=#@D" + nDealDate.ToString("d") + @"#@D and wid=@wid order by pv desc";
			this.initCommand();
			this.addParameter( nwid ,"@wid");
			this.addParameter( nSEKey ,"@SEKey");
			this.refresh();
		}

		#endregion

		#region 数据单元

		/// <summary>
		/// 数据
		/// </summary>
		public CountKeywordUnit Unit
		{
			get{ return (CountKeywordUnit)this.singleData; }
		}

		/// <summary>
		/// 生产一个类
		/// </summary>
		protected override UnitClass newObject()
		{
			return new CountKeywordUnit();
		}
		#endregion

		#region xml

		/// <summary>
		/// XML
		/// </summary>
		public string getAllDateXML(DateTime nDealDate  ,string nwid)
		{
			// Gets the per-keyword totals through a separate command that shares this object's
			// DBAgent. Each entry is read below as a string array with the keyword at [0] and its
			// count at [1].
			CountKeywordSQLCommand db = new CountKeywordSQLCommand();
			db.DBAgent = this.DBAgent;
			ArrayList al = db.loadKeywords( nDealDate ,nwid);

			StringBuilder xml = new StringBuilder();
			StringBuilder dataXML = new StringBuilder();
			StringBuilder field = new StringBuilder();
			StringBuilder total = new StringBuilder();
			StringBuilder gg = new StringBuilder();
			StringBuilder baidu = new StringBuilder();
			StringBuilder yahoo = new StringBuilder();
			StringBuilder other = new StringBuilder();
			StringBuilder ggurl = new StringBuilder();
			StringBuilder baiduurl = new StringBuilder();
			StringBuilder yahoourl = new StringBuilder();
			StringBuilder per = new StringBuilder();
			xml.Append("<KeywordsCount>");
			
			int totalInt = 0;
			int otherInt = 0;
			int ggInt = 0;
			int baiduInt = 0;
			int yahooInt = 0;
			// The first pass sums every keyword's count into totalInt. The second pass needs it
			// for each share, and the summary row uses it as its total.
			if ( al.Count>=1 )
			{
				for ( int i=0 ;i <= al.Count-1 ; i++ )
				{
					string[] row = (string[])al[i];
					totalInt = totalInt + System.Convert.ToInt32(row[1]);
				}
				for ( int i=0 ;i <= al.Count-1 ; i++ )
				{
					string[] row = (string[])al[i];
					// Single quotes are doubled because the keyword goes inside a DataTable.Select
					// string literal: o'k becomes o''k. A null keyword is treated as empty.
					string keyFilter = (row[0] ?? "").Replace("'", "''");
					// otherInt starts as the keyword's total, and each matched search key's PV is
					// subtracted. Example: a total of 50 with matches of 20 and 10 and no third
					// match leaves other at 20.
					otherInt = System.Convert.ToInt32(row[1]);
					dataXML.Append(@"<data>");
					// Each "]]>" in the keyword is split across two CDATA sections so it cannot
					// end the section early.
					field.Append(@"<field><![CDATA[" + (row[0] ?? "").Replace("]]>", "]]]]><![CDATA[>") + @"]]></field>");
					total.Append(@"<total>" + row[1] + @"</total>");
					System.Data.DataRow[] drA;
					// Needs this.DataTable to already hold SEKey, keywords, PV and SEUrl columns,
					// as loadKeywords selects. Only the first matching row is used; no match
					// writes 0 and an empty URL.
					drA = this.DataTable.Select( "SEKey='谷歌'and keywords='" + keyFilter + "'");
					if ( drA.Length >= 1 )
					{
						otherInt = otherInt - Convert.ToInt32(drA[0]["PV"]);
						ggInt = ggInt + Convert.ToInt32(drA[0]["PV"]);
						gg.Append(@"<gg>" + drA[0]["PV"].ToString() + @"</gg>");
						ggurl.Append(@"<ggurl><![CDATA[" + drA[0]["SEUrl"].ToString() + @"]]></ggurl>");
					}
					else
					{
						gg.Append(@"<gg>0</gg>");
						ggurl.Append(@"<ggurl></ggurl>");
					}
					drA = this.DataTable.Select( "SEKey='百度'and keywords='" + keyFilter + "'");
					if ( drA.Length >= 1 )
					{
						otherInt = otherInt - Convert.ToInt32(drA[0]["PV"]);
						baiduInt = baiduInt + Convert.ToInt32(drA[0]["PV"]);
						baidu.Append(@"<baidu>" + drA[0]["PV"].ToString() + @"</baidu>");
						baiduurl.Append(@"<baiduurl><![CDATA[" + drA[0]["SEUrl"].ToString() + @"]]></baiduurl>");
					}
					else
					{
						baidu.Append(@"<baidu>0</baidu>");
						baiduurl.Append(@"<baiduurl></baiduurl>");
					}
					drA = this.DataTable.Select( "SEKey='雅虎'and keywords='" + keyFilter + "'");
					if ( drA.Length >= 1 )
					{
						otherInt = otherInt - Convert.ToInt32(drA[0]["PV"]);
						yahooInt = yahooInt + Convert.ToInt32(drA[0]["PV"]);
						yahoo.Append(@"<yahoo>" + drA[0]["PV"].ToString() + @"</yahoo>");
						yahoourl.Append(@"<yahoourl><![CDATA[" + drA[0]["SEUrl"].ToString() + @"]]></yahoourl>");
					}
					else
					{
						yahoo.Append(@"<yahoo>0</yahoo>");
						yahoourl.Append(@"<yahoourl></yahoourl>");
					}
					other.Append(@"<other>" + otherInt.ToString() + @"</other>");
					// The keyword's share of the grand total, e.g. 50 of 200 gives 25.00%.
					per.Append(@"<per>" + ((Convert.ToInt32(row[1]) * 100.0) / totalInt).ToString("0.00")  + @"%</per>");

					// Child order inside each data element: field, total, the three counts each
					// followed by its URL, other, then per.
					dataXML.Append(field.ToString());
					dataXML.Append(total.ToString());
					dataXML.Append(gg.ToString());
					dataXML.Append(ggurl.ToString());
					dataXML.Append(baidu.ToString());
					dataXML.Append(baiduurl.ToString());
					dataXML.Append(yahoo.ToString());
					dataXML.Append(yahoourl.ToString());
					dataXML.Append(other.ToString());
					dataXML.Append(per.ToString());
					dataXML.Append(@"</data>");
					// The per-keyword builders are replaced after each data element so no values
					// carry over into the next keyword.
					field = new StringBuilder();
					total = new StringBuilder();
					gg = new StringBuilder();
					baidu = new StringBuilder();
					yahoo = new StringBuilder();
					ggurl = new StringBuilder();
					baiduurl = new StringBuilder();
					yahoourl = new StringBuilder();
					other = new StringBuilder();
					per = new StringBuilder();
				}
			}
			// The summary row is computed after the keyword rows but written before them. Its
			// other value is the grand total minus the three per-search-key sums.
			xml.Append(@"<data><field>合计</field><total>" + totalInt.ToString() + @"</total><gg>" + ggInt.ToString() + @"</gg><ggurl></ggurl><baidu>"
				+ baiduInt.ToString() + @"</baidu><baiduurl></baiduurl><yahoo>" + yahooInt.ToString() + @"</yahoo><yahoourl></yahoourl><other>" + (totalInt-ggInt-baiduInt-yahooInt) + @"</other><per>100%</per></data>");
			xml.Append(dataXML.ToString());
			xml.Append("</KeywordsCount>");

			return xml.ToString();
		}





		/// <summary>
		/// XML
		/// </summary>
		public string getOneDateXML(DateTime nDealDate ,string nwid, string nkeywords )
		{
			// Reads the rows already loaded in this object, for example by loadOneKeywords. It
			// sums PV first, then writes one data element per row with that row's share of the
			// sum.
			StringBuilder xml = new StringBuilder();
			StringBuilder dataXML = new StringBuilder();
			xml.Append("<KeywordsCount>");
			
			int totalInt = 0;
			if ( ! this.isEmpty( ) )
			{
				// firstRecord is called before each loop so both passes start from the first
				// loaded row.
				this.firstRecord( );
				for ( int i=0;i <= this.count() -1 ;i++ )
				{
					totalInt =totalInt + this.Unit.PV;
					this.nextRecord( );
				}
			}
			xml.Append(@"<data><field>合计</field><SEUrl></SEUrl><urlFrom></urlFrom><PV>" + totalInt.ToString() + @"</PV><per>100%</per></data>");
			if ( ! this.isEmpty( ) )
			{
				this.firstRecord( );
				for ( int i=0;i <= this.count() -1 ;i++ )
				{
					dataXML.Append(@"<data>");
					StringBuilder field = new StringBuilder();
					StringBuilder SEUrl = new StringBuilder();
					StringBuilder urlFrom = new StringBuilder();
					StringBuilder PV = new StringBuilder();
					StringBuilder per = new StringBuilder();
					// The keyword goes in as escaped text, unlike the URL fields, which use CDATA.
					field.Append(@"<field>" + System.Security.SecurityElement.Escape(this.Unit.keywords) + @"</field>");
					SEUrl.Append(@"<SEUrl><![CDATA[" + this.Unit.SEUrl + @"]]></SEUrl>");
					// urlFrom gets the same CDATA splitting that getAllDateXML applies to
					// keywords.
					urlFrom.Append(@"<urlFrom><![CDATA[" + this.Unit.urlFrom.Replace("]]>", "]]]]><![CDATA[>") + @"]]></urlFrom>");
					PV.Append(@"<PV>" + this.Unit.PV.ToString() + @"</PV>");
					// Share = PV * 100 / totalInt, so PV 30 of a total of 120 gives 25.00%.
					per.Append(@"<per>" + ((this.Unit.PV * 100.0) / totalInt).ToString("0.00")  + @"%</per>");

					dataXML.Append(field.ToString());
					dataXML.Append(SEUrl.ToString());
					dataXML.Append(urlFrom.ToString());
					dataXML.Append(PV.ToString());
					dataXML.Append(per.ToString());
					dataXML.Append(@"</data>");
					this.nextRecord( );
				}
			}

			xml.Append(dataXML.ToString());
			xml.Append("</KeywordsCount>");

			return xml.ToString();
		}


		#endregion


    }//Class_end

	/// <summary>
	/// 数据单元
	/// </summary>
	public class CountKeywordUnit : UnitClass
	{
		#region 定义变量
		/// <summary>
		/// String fields start empty and every string property trims on both get and set, so
		/// assigning null through a setter throws.
		/// </summary>
		private string thewid = "";
		private DateTime thecountDate;
		private int theyearCount = 0;
		private int themonthCount = 0;
		private int thedayCount = 0;
		private string thekeywords = "";
		private string theSEKey = "";
		private string theSEUrl = "";
		private string theurlFrom = "";
		private int thePV = 0;
		#endregion //定义变量-end.


		#region Field
		
		public string wid
		{
			get{ return thewid.Trim(); }
			set{ thewid =value.Trim(); }
		}
		public DateTime countDate
		{
			get{ return thecountDate; }
			set{ thecountDate =value; }
		}
		public int yearCount
		{
			get{ return theyearCount; }
			set{ theyearCount =value; }
		}
		public int monthCount
		{
			get{ return themonthCount; }
			set{ themonthCount =value; }
		}
		public int dayCount
		{
			get{ return thedayCount; }
			set{ thedayCount =value; }
		}
		public string keywords
		{
			get{ return thekeywords.Trim(); }
			set{ thekeywords =value.Trim(); }
		}
		public string SEKey
		{
			get{ return theSEKey.Trim(); }
			set{ theSEKey =value.Trim(); }
		}
		public string SEUrl
		{
			get{ return theSEUrl.Trim(); }
			set{ theSEUrl =value.Trim(); }
		}
		public string urlFrom
		{
			get{ return theurlFrom.Trim(); }
			set{ theurlFrom =value.Trim(); }
		}
		public int PV
		{
			get{ return thePV; }
			set{ thePV =value; }
		}
		#endregion


		#region Method
		#endregion

		#region 基本函数
		
		/// <summary>
		/// 初始化   
		/// </summary>
		public override void initPriKey()
		{
		}


		/// <summary>
		/// 取
		/// </summary>
		public sealed override void load()
		{
			// Copies values only when the row can be loaded and each column passes isCanLoad;
			// columns absent from the query keep their previous values. The casts expect string,
			// DateTime and int column types.
			if ( this.isRowCanLoad( ) )
			{
				if ( this.isCanLoad("wid") ){ thewid = ((string)this.DataRow["wid"]).Trim(); }
				if ( this.isCanLoad("countDate") ){ thecountDate = (DateTime)this.DataRow["countDate"]; }
				if ( this.isCanLoad("yearCount") ){ theyearCount = (int)this.DataRow["yearCount"]; }
				if ( this.isCanLoad("monthCount") ){ themonthCount = (int)this.DataRow["monthCount"]; }
				if ( this.isCanLoad("dayCount") ){ thedayCount = (int)this.DataRow["dayCount"]; }
				if ( this.isCanLoad("keywords") ){ thekeywords = ((string)this.DataRow["keywords"]).Trim(); }
				if ( this.isCanLoad("SEKey") ){ theSEKey = ((string)this.DataRow["SEKey"]).Trim(); }
				if ( this.isCanLoad("SEUrl") ){ theSEUrl = ((string)this.DataRow["SEUrl"]).Trim(); }
				if ( this.isCanLoad("urlFrom") ){ theurlFrom = ((string)this.DataRow["urlFrom"]).Trim(); }
				if ( this.isCanLoad("PV") ){ thePV = (int)this.DataRow["PV"]; }
			}
		}


		/// <summary>
		/// 存
		/// </summary>
		public sealed override void insert()
		{
			if( this.isRowCanInsert( ) )
			{
			}
		}


		/// <summary>
		/// 更新
		/// </summary>
		public sealed override void update()
		{
			if( this.isRowCanUpdate( ) )
			{
			}
		}

		#endregion


	}//UnitClass_end

}
