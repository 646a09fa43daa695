/*
 * Reads per-IP visit rows for one site and day and writes them as attribute-style XML in the shape
 * CreatIPChart reads: a 合计 row holding the total, then one row per IP. CountIP loads the rows in
 * PV or UV order, and its Unit property exposes the current row as a CountIPUnit filled by load().
 * getDateXML walks the loaded rows with firstRecord and nextRecord, so it must follow one of the
 * loaders.
 */
using System;
using System.Data;
using System.Text;

using draribex.Public.PFW;
using draribex.Public.ClientDB;


namespace draribex.Count.Module
{
	/// <summary>
	/// CountIP 的摘要说明。
	/// </summary>
	public class CountIP :FullControl
	{
		public CountIP()
		{
			PKey="wid+countDate+countDateTime+IP+yearCount+monthCount+dayCount";
			TableName="draribex_Count_IP";
			singleData=newObject();
			haveCacheObject=false;

		}

		#region public


		public void loadDate(DateTime nDealDate,string nwid)
		{
			close();
			SQLText="select * from "+TableName+"   where countDate=#@D"+nDealDate.ToString("d")+"#@D and wid=@wid order by PV desc,UV desc";
			initCommand();
			addParameter(nwid,"@wid");
            refresh();
		}

        public void loadDateUV(DateTime nDealDate, string nwid)
        {
            close();
            SQLText = "select * from " + TableName + "   where countDate=#@D" + nDealDate.ToString("d") + "#@D and wid=@wid order by UV desc,PV desc";
            initCommand();
            addParameter(nwid, "@wid");
            refresh();
        }

        /// <summary>
        /// The cast holds because the constructor built singleData with newObject.
        /// </summary>
        public new CountIPUnit Unit
		{
			get
			{
                return (CountIPUnit)singleData;
			}
		}
		#endregion

		#region protected override draribex.Public.PFW.UnitClass newObject()
		protected override UnitClass newObject()
		{
			return new CountIPUnit();
		}
		#endregion

		/// <summary>
		/// ntotal comes from the caller and is written as is; nothing checks that the rows add up
		/// to it. An ntype of "PV" selects PV for V and for the share, and any other value selects
		/// UV.
		/// </summary>
		public string getDateXML(string ntype,int ntotal)
		{
			StringBuilder tempStringBuilder = new StringBuilder();		
            tempStringBuilder.Append("<CountIP>");
			tempStringBuilder.Append("<data field='合计' V='"+ntotal.ToString()+"' per='100%'/>");
			firstRecord();
			// With no rows, only the 合计 row is written.
			if(!isEmpty())
			{
				for(int ii=0; ii<=count()-1;ii++)
				{
					tempStringBuilder.Append("<data field='"+Unit.IP+"' V='");
					if(ntype=="PV")
					{
						tempStringBuilder.Append(Unit.PV.ToString());
					}
					else
					{
                        tempStringBuilder.Append(Unit.UV.ToString());
					}
					tempStringBuilder.Append("' per='");
					if(ntotal!=0)
					{
						if(ntype=="PV")
						{
							// Shares use integer division and truncate, so 1 of 3 gives 33% and 2
							// of 3 gives 66%. A zero total writes 0%.
							tempStringBuilder.Append((Unit.PV*100/ntotal).ToString()+"%'");
						}
						else
						{
							tempStringBuilder.Append((Unit.UV*100/ntotal).ToString()+"%'");
						}
					}
					else
					{
						tempStringBuilder.Append("0%'");
					}
					tempStringBuilder.Append("/>");
					nextRecord();
				}
			}


            tempStringBuilder.Append("</CountIP>");
			return tempStringBuilder.ToString();
		}
	}

	/// <summary>
	/// CountIP 的摘要说明。
	/// </summary>
	public class CountIPUnit : UnitClass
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
		/// countDateTime属性
		/// </summary>
		private DateTime thecountDateTime;
		/// <summary>
		/// countDateTime属性
		/// </summary>
		public DateTime countDateTime	
		{
			get { return thecountDateTime; }
			set { thecountDateTime = value;}
		}
		/// <summary>
		/// IP属性
		/// </summary>
		private string theIP="";
		/// <summary>
		/// IP属性
		/// </summary>
		public string IP	
		{
			// IP is a string here, unlike the integer IP counters in the other units, and it is
			// trimmed both on set and on read.
			get { return theIP.Trim(); }
			set { theIP = value.Trim();}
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
		#endregion data property

		#region public  override void initPriKey()
		public override void initPriKey()
		{
			
		}
		#endregion public  override void initPriKey()

		#region public  sealed override void load()
		public sealed override void load()
		{
			// countDateTime is loaded alongside countDate and is part of PKey. The casts unbox, so
			// a DBNull value or a column of another type throws.
			if(isRowCanLoad())
			{
			       	if(isCanLoad("wid")){thewid  =((string)DataRow["wid"]).Trim();}
	       	if(isCanLoad("countDate")){thecountDate  =((DateTime)DataRow["countDate"]);}
	       	if(isCanLoad("countDateTime")){thecountDateTime  =((DateTime)DataRow["countDateTime"]);}
	       	if(isCanLoad("IP")){theIP  =((string)DataRow["IP"]).Trim();}
	       	if(isCanLoad("PV")){thePV  =((int)DataRow["PV"]);}
	       	if(isCanLoad("UV")){theUV  =((int)DataRow["UV"]);}
			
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
