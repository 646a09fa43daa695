/*
 * Loads the monthly visit totals for one site and month and exposes the current row through Unit
 * as a CountMonthUnit holding PV, UV and IP. It works like the other modules: the constructor ties
 * singleData to newObject, loadDate replaces the rows, and load() copies each allowed column into
 * the unit.
 */
using System;
using System.Data;

using draribex.Public.PFW;
using draribex.Public.ClientDB;


namespace draribex.Count.Module
{
	/// <summary>
	/// CountMonth 的摘要说明。
	/// </summary>
	public class CountMonth :FullControl
	{
		public CountMonth()
		{
			// The key extends wid and countDate with yearCount and monthCount, joined by + as in
			// the other modules.
			PKey="wid+countDate+yearCount+monthCount";
			TableName="draribex_Count_Month";
			singleData=newObject();
			haveCacheObject=false;

		}

		#region public


		public void loadDate(DateTime nDealDate,string nwid)
		{
			close();
			// Any day of a month is moved to day 1 before the query, so a month's row must be
			// stored under its first day. A date late in the month and one early in it select the
			// same row.
			nDealDate=new DateTime(nDealDate.Year,nDealDate.Month,1);
			// Only wid is bound as a parameter; the date is written into the text between the #@D
			// markers in short date format, and no ORDER BY is given.
			SQLText="select * from "+TableName+" where wid=@wid and countDate=#@D"+nDealDate.ToString("d")+"#@D ";
			initCommand();
			addParameter(nwid,"@wid");
            refresh();
		}

        public new CountMonthUnit Unit
		{
			get
			{
                // The cast holds because singleData was built by newObject in the constructor.
                return (CountMonthUnit)singleData;
			}
		}
		#endregion

		#region protected override draribex.Public.PFW.UnitClass newObject()
		protected override UnitClass newObject()
		{
			return new CountMonthUnit();
		}
		#endregion
	}

	/// <summary>
	/// CountMonth 的摘要说明。
	/// </summary>
	public class CountMonthUnit : UnitClass
	{
		#region data property
		/// <summary>
		/// WID属性
		/// </summary>
		private string thewid="";
		/// <summary>
		/// WID属性
		/// </summary>
		public string wid	
		{
			get { return thewid.Trim(); }
			set { thewid = value.Trim();}
		}
		/// <summary>
		/// countDate属性
		/// </summary>
		private DateTime thecountDate;
		/// <summary>
		/// countDate属性
		/// </summary>
		public DateTime countDate	
		{
			get { return thecountDate; }
			set { thecountDate = value;}
		}
		/// <summary>
		/// yearCount属性
		/// </summary>
		private int theyearCount=0;
		/// <summary>
		/// yearCount属性
		/// </summary>
		public int yearCount	
		{
			get { return theyearCount; }
			set { theyearCount = value;}
		}

		/// <summary>
		/// monthCount属性
		/// </summary>
		private int themonthCount=0;
		/// <summary>
		/// monthCount属性
		/// </summary>
		public int monthCount	
		{
			get { return themonthCount; }
			set { themonthCount = value;}
		}

		/// <summary>
		/// PV属性
		/// </summary>
		private int thePV=0;
		/// <summary>
		/// PV属性
		/// </summary>
		public int PV	
		{
			get { return thePV; }
			set { thePV = value;}
		}
		/// <summary>
		/// UV属性
		/// </summary>
		private int theUV=0;
		/// <summary>
		/// UV属性
		/// </summary>
		public int UV	
		{
			get { return theUV; }
			set { theUV = value;}
		}
		/// <summary>
		/// IP属性
		/// </summary>
		private int theIP=0;
		/// <summary>
		/// IP属性
		/// </summary>
		public int IP	
		{
			get { return theIP; }
			set { theIP = value;}
		}

		#endregion data property

		#region public  override void initPriKey()
		public override void initPriKey()
		{
			
		}
		#endregion public  override void initPriKey()

		#region public  sealed override void load()
		public sealed override void load()
		{
			// Each field is copied only if isCanLoad allows its column; the unboxing casts throw
			// on DBNull or on a column of another numeric type.
			if(isRowCanLoad())
			{
			       	if(isCanLoad("wid")){thewid  =((string)DataRow["wid"]).Trim();}
	       	if(isCanLoad("countDate")){thecountDate  =((DateTime)DataRow["countDate"]);}
	       	if(isCanLoad("yearCount")){theyearCount  =((int)DataRow["yearCount"]);}
	       	if(isCanLoad("monthCount")){themonthCount  =((int)DataRow["monthCount"]);}
	       	if(isCanLoad("PV")){thePV  =((int)DataRow["PV"]);}
	       	if(isCanLoad("UV")){theUV  =((int)DataRow["UV"]);}
	       	if(isCanLoad("IP")){theIP  =((int)DataRow["IP"]);}
			
			}
		}
		#endregion public  sealed override void load()

		#region public  sealed override void insert()
		public sealed override void insert()
		{
			if(isRowCanInsert())
			{
				

			}
			
		}
		#endregion public  sealed override void insert()

		#region public  sealed override void update()
		public sealed override void update()
		{
			if(isRowCanUpdate())
			{
				
				

			}
			
		}
		#endregion public  sealed override void update()


	}

	
}
