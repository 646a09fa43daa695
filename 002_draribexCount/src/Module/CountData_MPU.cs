/*
 * Reads per-referrer visit rows for one site and day and turns them into a table-style XML report.
 * CountUrlComeDetail is the list control: loadDate runs the query, firstRecord and nextRecord move
 * its record cursor, and Unit exposes the current row as a CountUrlComeDetailUnit that load()
 * fills from the data row. getDateXML walks the loaded rows twice, first to total them and then to
 * write one entry each, so it must run after loadDate.
 */
using System;
using System.Data;
using System.Text;

using draribex.Public.PFW;
using draribex.Public.ClientDB;


namespace draribex.Count.Module
{
	/// <summary>
	/// CountUrlComeDetail 的摘要说明。
	/// </summary>
	public class CountUrlComeDetail :FullControl
	{
		/// <summary>
		/// singleData is created through newObject, which is what lets the Unit property cast it to
		/// CountUrlComeDetailUnit.
		/// </summary>
		public CountUrlComeDetail()
		{
			PKey="wid+countDate+yearCount+IP+monthCount+dayCount+UrlCome";
			TableName="draribex_Count_UrlComeDetail";
			singleData=newObject();
			haveCacheObject=false;

		}

		#region public


		public void loadDate(DateTime nDealDate,string nwid)
		{
			close();
			SQLText="select * from "+TableName+"   where countDate=#@D"+nDealDate.ToString("d")+"#@D and wid=@wid ORDER BY PV DESC, UV DESC, IP DESC";
			initCommand();
			addParameter(nwid,"@wid");
            refresh();
		}

        /// <summary>
        /// Hides the base Unit with the concrete type; the cast holds only because the constructor
        /// built singleData with newObject.
        /// </summary>
        public new CountUrlComeDetailUnit Unit
		{
			get
			{
                return (CountUrlComeDetailUnit)singleData;
			}
		}
		#endregion

		#region protected override draribex.Public.PFW.UnitClass newObject()
		protected override UnitClass newObject()
		{
			return new CountUrlComeDetailUnit();
		}
		#endregion

		/// <summary>
		/// Returns a CountUrlComeDetail element holding a 合计 totals entry, followed by one data
		/// entry per loaded row in load order. With no rows, only the totals entry appears, and all
		/// its values are zero.
		/// </summary>
		public string getDateXML()
		{
			StringBuilder tempStringBuilder = new StringBuilder();
			StringBuilder tempTotalStringBuilder = new StringBuilder();			
            tempStringBuilder.Append("<CountUrlComeDetail>");
			
			int tPV=0,tUV=0,tIP=0;
			float tpper=0;
			if(!isEmpty())
			{
				firstRecord();
				for(int ii=0; ii<=count()-1;ii++)
				{
					tPV=tPV+Unit.PV;
					tUV=tUV+Unit.UV;
					tIP=tIP+Unit.IP;
					tpper+=Unit.averagePage;
					nextRecord();
				}
				// The total averagePage is the mean of the rows' own ratios, not total PV over
				// total UV: rows with ratios 2 and 4 give 3 whatever their sizes. This line runs
				// only when rows exist, so count() is never 0 here.
				tpper=tpper/count();
			}				
			// The totals entry writes PV, PVper, UV, UVper, IP, IPper in that order and leaves
			// averagePage unformatted. The rows below write all counts first, then all
			// percentages, and format averagePage to two decimals.
			tempStringBuilder.Append("<data><field>合计</field><PV>"+tPV.ToString()+"</PV><PVper>100%</PVper><UV>"+tUV.ToString()+"</UV><UVper>100%</UVper><IP>"+tIP.ToString()+"</IP><IPper>100%</IPper><averagePage>"+tpper.ToString()+"</averagePage></data>");
			if(!isEmpty())
			{
				firstRecord();
				for(int ii=0; ii<=count()-1;ii++)
				{
					tempTotalStringBuilder.Append("<data>");
					StringBuilder tempStringBuilder1 = new StringBuilder();
					StringBuilder tempStringBuilderCount = new StringBuilder();								
					StringBuilder tempStringBuilderPer = new StringBuilder();
					StringBuilder tempStringBuilderUV3 = new StringBuilder();
					StringBuilder tempStringBuilderUV2 = new StringBuilder();
					StringBuilder tempStringBuilderUV = new StringBuilder();					
					StringBuilder tempStringBuilder5 = new StringBuilder();
					StringBuilder tempStringBuilderAP = new StringBuilder();
					// UrlCome is trimmed on read, so a blank or whitespace-only referrer is shown
					// as 直接输入.
					if (Unit.UrlCome =="") 
					{
						tempStringBuilder1.Append("<field>直接输入</field>");
					}
					else
					{
						// Each ]]> in the referrer is split across two CDATA sections, so the text
						// cannot end the section early.
						tempStringBuilder1.Append("<field><![CDATA["+Unit.UrlCome.Replace("]]>", "]]]]><![CDATA[>")+"]]></field>");
					}
					
					tempStringBuilderCount.Append("<PV>"+Unit.PV.ToString()+"</PV>");
					// Shares use double division formatted to two places, so PV 25 of a total of
					// 200 gives 12.50%. A zero total writes 0% instead of dividing.
					if(tPV!=0)
					{
						tempStringBuilderPer.Append("<PVper>"+(Unit.PV*100d/tPV).ToString("0.00")+"%</PVper>");
					}
					else
					{
						tempStringBuilderPer.Append("<PVper>0%</PVper>");
					}

					tempStringBuilderUV3.Append("<UV>"+Unit.UV.ToString()+"</UV>");
					if(tUV!=0)
					{
						tempStringBuilderUV2.Append("<UVper>"+(Unit.UV*100d/tUV).ToString("0.00")+"%</UVper>");
					}
					else
					{
						tempStringBuilderUV2.Append("<UVper>0%</UVper>");
					}
					tempStringBuilderUV.Append("<IP>"+Unit.IP.ToString()+"</IP>");
					if(tIP!=0)
					{
						tempStringBuilder5.Append("<IPper>"+(Unit.IP*100d/tIP).ToString("0.00")+"%</IPper>");
					}
					else
					{
						tempStringBuilder5.Append("<IPper>0%</IPper>");
					}
					tempStringBuilderAP.Append("<averagePage>"+Unit.averagePage.ToString("0.00")+"</averagePage>");

					// The element order inside each entry is set by this append order, not by the
					// order in which the builders were filled.
					tempTotalStringBuilder.Append(tempStringBuilder1.ToString());			
					tempTotalStringBuilder.Append(tempStringBuilderCount.ToString());
					tempTotalStringBuilder.Append(tempStringBuilderUV3.ToString());
					tempTotalStringBuilder.Append(tempStringBuilderUV.ToString());
					tempTotalStringBuilder.Append(tempStringBuilderPer.ToString());
					tempTotalStringBuilder.Append(tempStringBuilderUV2.ToString());
					tempTotalStringBuilder.Append(tempStringBuilder5.ToString());
					tempTotalStringBuilder.Append(tempStringBuilderAP.ToString());
					tempTotalStringBuilder.Append("</data>");

					nextRecord();
				}
			}
			tempStringBuilder.Append(tempTotalStringBuilder.ToString());
            tempStringBuilder.Append("</CountUrlComeDetail>");
			return tempStringBuilder.ToString();
		}
	}

	/// <summary>
	/// CountUrlComeDetail 的摘要说明。
	/// </summary>
	public class CountUrlComeDetailUnit : UnitClass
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
			// wid and UrlCome are trimmed both when set and when read; setting null throws,
			// because Trim is called on the value.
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
		/// dayCount属性
		/// </summary>
		private int thedayCount=0;
		/// <summary>
		/// dayCount属性
		/// </summary>
		public int dayCount	
		{
			get { return thedayCount; }
			set { thedayCount = value;}
		}
		/// <summary>
		/// UrlCome属性
		/// </summary>
		private string theUrlCome="";
		/// <summary>
		/// UrlCome属性
		/// </summary>
		public string UrlCome	
		{
			get { return theUrlCome.Trim(); }
			set { theUrlCome = value.Trim();}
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


		public float averagePage
		{
            get
            {
                if (theUV != 0)
                {
                    // Pages per visitor, as PV divided by UV in floats: PV 9 and UV 4 give 2.25. A
                    // UV of 0 returns 0 instead of dividing. The value has no setter and is not
                    // loaded, so it always follows the current PV and UV.
                    return (float)thePV / (float)theUV;
                }
                else
                {
                    return 0;
                }
            }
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
			// Each column is copied only when isCanLoad allows it, so a skipped column leaves its
			// field as it was. The casts unbox, so a DBNull value or a column stored as another
			// numeric type throws InvalidCastException.
			if(isRowCanLoad())
			{
			       	if(isCanLoad("wid")){thewid  =((string)DataRow["wid"]).Trim();}
	       	if(isCanLoad("countDate")){thecountDate  =((DateTime)DataRow["countDate"]);}
	       	if(isCanLoad("yearCount")){theyearCount  =((int)DataRow["yearCount"]);}
	       	if(isCanLoad("monthCount")){themonthCount  =((int)DataRow["monthCount"]);}
	       	if(isCanLoad("dayCount")){thedayCount  =((int)DataRow["dayCount"]);}
	       	if(isCanLoad("UrlCome")){theUrlCome  =((string)DataRow["UrlCome"]).Trim();}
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
