/*
 * Loads one site's per-day screen statistics through the FullControl base and renders them as XML
 * with totals and percentage shares. loadDate issues the query, and the base class then exposes
 * one current record at a time through Unit, a CountScreenUnit whose load copies that row's
 * columns into typed fields. getDateXML walks the loaded records twice: first to sum PV, UV and
 * IP, then to write one data element per record with its share of each sum. It only reports what
 * the last loadDate call loaded.
 */
using System;
using System.Data;
using System.Text;
using draribex.Public.PFW;

namespace draribex.Count.Module
{
    /// <summary>
    /// 功能：类“CountScreen”的操作类 
    /// 创建日期：2006-2-5
    /// </summary>
    public class CountScreen : FullControl
    {
        #region 构造
        public CountScreen()
        {
             // The key is given as the column names joined by '+'.
             PKey = "wid+countDate+yearCount+IP+monthCount+dayCount+screen";
             TableName = "draribex_Count_Screen";
             singleData  = newObject();
             haveCacheObject = false;

        }
        #endregion

        #region 载入某天
        public void loadDate (DateTime nDealDate,string nwid )

        {
            close();
            // Joins to draribex_WebBrowser_Screen so each screen key carries its readable label in
            // comment. Rows whose key has no match there are dropped.
            SQLText = "select a.wid,a.countDate,a.yearCount,a.monthCount,a.dayCount,a.screen,a.PV,a.UV,a.IP,b.comment from " + TableName + " a ,"+
                      "draribex_WebBrowser_Screen b "+
                      " where a.screen=b.pk and countDate=#@D" + nDealDate.ToString ("d") + "#@D and wid=@wid ORDER BY PV DESC, UV DESC, IP DESC" ;
            initCommand();
            addParameter(nwid,"@wid");
           refresh() ;

        }
        #endregion

        #region 自定义属性
 		/// <summary>
 		/// Unit is the base class's current-record object cast to its concrete type, so its values
 		/// change each time firstRecord or nextRecord moves the cursor.
 		/// </summary>
 		public CountScreenUnit Unit
		 {
			 get {return (CountScreenUnit)singleData ;}
		 }
		#endregion

        #region 底层方法
		/// <summary>
		/// Supplies the unit type that the constructor stores in singleData and that the base class
		/// fills for each record.
		/// </summary>
		protected override UnitClass newObject()
		 {
		   return new CountScreenUnit();  
		  }
		#endregion
        #region XML功能
        /// <summary>
        /// The first pass sums and the second writes rows. firstRecord is called before each pass
        /// because the first pass has already moved the cursor through every record. On an empty
        /// result the output holds only the 合计 row with zeros.
        /// </summary>
        public string getDateXML()
        {
            StringBuilder myBuilder = new StringBuilder();
           
            myBuilder.Append("<CountScreen>");
            
            int TotalPV= 0 ;
            int TotalUV= 0 ;
            int TotalIP =0;

            //计算总计
            firstRecord();
            if ( ! this.isEmpty ()  )
            { 
                for (int i=0 ; !(i>this.count()-1) ; i++) 
                {
                   TotalPV +=this.Unit.PV;
                   TotalUV +=this.Unit.UV;
                   TotalIP +=this.Unit.IP;
                   nextRecord () ;
                }
            }

            // The 合计 row is always written first with 100% shares, even when every sum is zero.
            myBuilder.Append ("<data field='合计' PV='"+TotalPV.ToString ()+"' PVper='100%' "+
                              "UV='"+TotalUV.ToString ()+"'  UVper='100%' "+
                              "IP='"+TotalIP.ToString ()+"' IPper='100%'/>");


            firstRecord();
            if ( ! this.isEmpty ()  )
            { 
                for (int i=0 ; !(i>this.count()-1) ; i++) 
                {
                     myBuilder.Append("<data field='"+Unit.comment+"' ");
                     myBuilder.Append(" PV='"+Unit.PV.ToString ()+"' ");
                     // The guard avoids dividing by zero when all PV is zero; such rows get 0%.
                     // Example: PV 25 of a total 200 gives 25*100/200 = 12.50%. UV and IP follow
                     // the same rule.
                     if ( TotalPV !=0)
                     {
                        myBuilder.Append(" PVper='" +((double)Unit.PV*100/TotalPV).ToString ("0.00")+"%'" );
                     }
                     else
                     {
                        myBuilder.Append(" PVper='0%' " );
                     }
                     
                     myBuilder.Append(" UV='"+Unit.UV.ToString ()+"' ");
                     if ( TotalUV !=0)
                     {
                        myBuilder.Append(" UVper='" +((double)Unit.UV*100/TotalUV).ToString ("0.00")+"%'");
                     }
                     else
                     {
                        myBuilder.Append(" UVper='0%' " );
                     }
                     
                     myBuilder.Append(" IP='"+Unit.IP.ToString ()+"' ");
                     if ( TotalIP !=0)
                     {
                        myBuilder.Append(" IPper='" +((double)Unit.IP*100/TotalIP).ToString ("0.00")+"%'");
                     }
                     else
                     {
                        myBuilder.Append(" IPper='0%' " );
                     }
                     
                     myBuilder.Append("/>");
                     nextRecord () ;
                }
            }
            
            myBuilder.Append("</CountScreen>");
            return myBuilder.ToString() ;

        }
        #endregion
    }
    /// <summary>
    /// 功能：类“CountScreenUnit”的操作类
    /// 创建日期：2006-1-24
    /// </summary>
    public class CountScreenUnit:UnitClass
    {
        /// <summary>
        /// Holds one record's columns; any field that load does not copy keeps these defaults.
        /// </summary>
        private string thewid="";
        private DateTime thecountDate;
        private int theyearCount =0;
        private int themonthCount =0;
        private int thedayCount =0 ;
        private string thescreen="";
        private int thePV=0;
        private int theUV=0;
        private int theIP=0;
        private string thecomment="";

        #region 属性定义
        /// <summary>
        /// The string properties trim on both set and get, so a value read back never carries
        /// surrounding spaces.
        /// </summary>
        public string wid
        {
			set{thewid=value.Trim();}
			get{return thewid.Trim();}
		}

        public DateTime countDate
        {
			set{thecountDate=value;}
			get{return thecountDate;}
		}

        public int yearCount
        {
			set{theyearCount=value;}
			get{return theyearCount;}
		}

        public int monthCount
        {
			set{themonthCount=value;}
			get{return themonthCount;}
		}

        public int dayCount
        {
			set{thedayCount=value;}
			get{return thedayCount;}
		}

        public string screen
        {
			set{thescreen=value.Trim();}
			get{return thescreen.Trim();}
		}

        public int PV
        {
			set{thePV=value;}
			get{return thePV;}
		}

        public int UV
        {
			set{theUV=value;}
			get{return theUV;}
		}

        public int IP
        {
			set{theIP=value;}
			get{return theIP;}
		}
        
        public string comment
        {
			set {thecomment=value.Trim();}
			get{return thecomment.Trim();}
		}
		#endregion

        #region 初始化主键属性 
        public override void initPriKey()
		{
		
		}
		#endregion

        #region 加载数据
        /// <summary>
        /// Each column is copied only when isCanLoad accepts it, so a query without that column
        /// leaves the field unchanged. The int and DateTime casts are direct, so those columns must
        /// already have exactly those types in the row. comment is filled only because loadDate
        /// joins it in.
        /// </summary>
        public sealed override void load()
		{
             if ( isRowCanLoad() )
            {
                if ( isCanLoad ("wid") )
                {
				     thewid=((string)DataRow["wid"]).Trim();
                }
                if ( isCanLoad ("countDate") )
                {
				     thecountDate=(DateTime)DataRow["countDate"];
                }
                if ( isCanLoad ("yearCount") )
                {
				     theyearCount=(int)DataRow["yearCount"];
                }
                if ( isCanLoad ("monthCount") )
                {
				     themonthCount=(int)DataRow["monthCount"];
                }
                if ( isCanLoad ("dayCount") )
                {
				     thedayCount=(int)DataRow["dayCount"];
                }
                if ( isCanLoad ("screen") )
                {
				     thescreen=((string)DataRow["screen"]).Trim();
                }
                if ( isCanLoad ("PV") )
                {
				     thePV=(int)DataRow["PV"];
                }
                if ( isCanLoad ("UV") )
                {
				     theUV=(int)DataRow["UV"];
                }
                if ( isCanLoad ("IP") )
                {
				     theIP=(int)DataRow["IP"];
                }
                
                if ( isCanLoad ("comment") )
                {
				     thecomment=((string)DataRow["comment"]).Trim() ;
                }
            }
		}

		#endregion

        #region 添加数据库操作
        public sealed override void insert()
		{
            if ( isRowCanInsert() )
            {
            }        
		}

		#endregion

        #region 更新操作
        public sealed override void  update()
		{
            if ( isRowCanUpdate() )
            {
            }
                
		}
		#endregion		
    }
}
