/*
 * Loads one site's per-day referrer statistics through the FullControl base and renders them as
 * XML in which each record is an element with child elements. loadDate queries a day, and the
 * current record is exposed through Unit, a CountUrlFromDetailUnit filled by load. getDateXML
 * makes two passes over the records: one sums PV, UV, IP and pages per visitor, the other writes
 * each record with its shares. The output starts with a 合计 total and carries field and PV child
 * elements, matching what CreatSEChart reads: a first row that is the total, then field and PV
 * columns.
 */
using System;
using System.Data;
using System.Text;
using draribex.Public.PFW;

namespace draribex.Count.Module
{
    /// <summary>
    /// 功能：类“CountUrlFromDetail”的操作类 
    /// 创建日期：2006-1-24
    /// </summary>
    public class CountUrlFromDetail : FullControl
    {
        #region 构造
        public CountUrlFromDetail()
        {
             PKey = "wid+countDate+yearCount+IP+monthCount+dayCount+UrlFrom";
             TableName = "draribex_Count_UrlFromDetail";
             singleData  = newObject();
             haveCacheObject = false;

        }
        #endregion

        #region 载入某天
        public void loadDate (DateTime nDealDate,string nwid )

        {
            close();
            // select * brings every column, so load can fill all unit fields. Rows come highest PV
            // first, with ties broken by UV and then IP.
            SQLText = "select * from " + TableName + "   where countDate=#@D"
                + nDealDate.ToString ("d") + "#@D and wid=@wid ORDER BY PV DESC, UV DESC, IP DESC" ;
            initCommand();
            addParameter(nwid,"@wid");
            refresh() ;

        }
        #endregion

        #region 自定义属性
 		/// <summary>
 		/// The base class's current-record object cast to its concrete type; its values follow
 		/// firstRecord and nextRecord.
 		/// </summary>
 		public CountUrlFromDetailUnit Unit
		 {
			 get {return (CountUrlFromDetailUnit)singleData ;}
		 }
		#endregion

        #region 底层方法
		protected override UnitClass newObject()
		 {
		   return new CountUrlFromDetailUnit();  
		  }
		#endregion
        #region XML功能
        /// <summary>
        /// Both passes start from firstRecord and are both skipped on an empty result, which then
        /// yields only a 合计 element of zeros.
        /// </summary>
        public string getDateXML()
        {
            StringBuilder myBuilder = new StringBuilder();
            StringBuilder dataNodeBuilder = new StringBuilder();

            myBuilder.Append("<CountUrlFromDetail>");
            
            int TotalPV= 0 ;
            int TotalUV= 0 ;
            int TotalIP =0;
            // Becomes the mean of the rows' own averages, not total PV over total UV. For example,
            // rows with 3.0 and 1.0 pages per visitor give 2.0 whatever their sizes.
            float Totalage=0;

            if ( ! this.isEmpty ()  )
            {
                firstRecord();
                for (int i=0 ; !(i>this.count()-1) ; i++) 
                {
                   TotalPV +=this.Unit.PV;
                   TotalUV +=this.Unit.UV;
                   TotalIP +=this.Unit.IP;

                   Totalage += this.Unit.averagePage;
                   nextRecord () ;
                }
                // Only reached when there is at least one record, so count() is not zero here.
                Totalage = Totalage /this.count ( );
            }

            myBuilder.Append ("<data><field>合计</field><PV>"+TotalPV.ToString ()+"</PV><PVper>100%</PVper>"+
                              "<UV>"+TotalUV.ToString ()+"</UV><UVper>100%</UVper>"+
                              "<IP>"+TotalIP.ToString ()+"</IP><IPper>100%</IPper>"+
                              "<averagePage>"+Totalage.ToString ()+"</averagePage>"+
                              "</data>");

            if ( ! this.isEmpty ()  )
            {
               
                firstRecord();
                for (int i=0 ; !(i>this.count()-1) ; i++) 
                {
                     dataNodeBuilder.Append("<data>");

                     StringBuilder temp11 =new StringBuilder ();
                     StringBuilder temp1 =new StringBuilder ();
                     StringBuilder temp2 =new StringBuilder ();
                     StringBuilder temp3 =new StringBuilder ();
                     StringBuilder temp4 =new StringBuilder ();
                     StringBuilder temp5 =new StringBuilder ();
                     StringBuilder temp6 =new StringBuilder ();
                     StringBuilder temp7 =new StringBuilder ();

                     // An empty referrer is shown as direct entry; because UrlFrom is trimmed, a
                     // whitespace-only value counts as empty too.
                     if ( Unit.UrlFrom =="")
                     {
                        temp11.Append ("<field>直接输入</field>");
                     }
                     else
                     {
                        // The URL is wrapped in CDATA because it may contain characters that are
                        // not allowed in XML text; any "]]>" in the URL is split across two
                        // sections so it cannot end the section early.
                        temp11.Append ("<field><![CDATA["+ Unit.UrlFrom.Replace ("]]>", "]]]]><![CDATA[>")+"]]></field>");
                     }

                     temp1.Append ("<PV>"+Unit.PV.ToString ()+"</PV>");
                     
                     if ( TotalPV !=0)
                     {
                        // Same share rule for PV, UV and IP: 25 of 200 gives 12.50%, and a zero
                        // total gives 0% instead of dividing.
                        temp4.Append ("<PVper>" +((double)Unit.PV*100/TotalPV).ToString ("0.00")+"%"+"</PVper>");
                     }
                     else
                     {
                        temp4.Append ("<PVper>0%"+"</PVper>");
                     }
                     
                     temp2.Append ("<UV>"+Unit.UV.ToString ()+"</UV>");
                     if ( TotalUV !=0)
                     {
                        temp5.Append ("<UVper>" +((double)Unit.UV*100/TotalUV).ToString ("0.00")+"%"+"</UVper>");
                     }
                     else
                     {
                        temp5.Append ("<UVper>0%</UVper>");
                     }
                     
                     temp3.Append ("<IP>"+Unit.IP.ToString ()+"</IP>");
                     if ( TotalIP !=0)
                     {
                        temp6.Append ("<IPper>" +((double)Unit.IP*100/TotalIP).ToString ("0.00")+"%"+"</IPper>");
                     }
                     else
                     {
                        temp6.Append ("<IPper>0%</IPper>");
                     }

                     temp7.Append("<averagePage>" +Unit.averagePage.ToString ("0.00") + "</averagePage>") ;
                     
                     // The pieces are appended in the order field, PV, UV, IP, PVper, UVper,
                     // IPper, averagePage, not the order they were built in.
                     dataNodeBuilder.Append (temp11.ToString ());
                     dataNodeBuilder.Append (temp1.ToString ());
                     dataNodeBuilder.Append (temp2.ToString ());
                     dataNodeBuilder.Append (temp3.ToString ());
                     dataNodeBuilder.Append (temp4.ToString ());
                     dataNodeBuilder.Append (temp5.ToString ());
                     dataNodeBuilder.Append (temp6.ToString ());
                     
                     dataNodeBuilder.Append (temp7.ToString ());

                     dataNodeBuilder.Append("</data>");
                     
                     nextRecord () ;
                }
            }
            
            // The record rows follow the 合计 element inside the root.
            myBuilder.Append(dataNodeBuilder.ToString());
            myBuilder.Append("</CountUrlFromDetail>");
            return myBuilder.ToString() ;

        }
        #endregion
    }
    /// <summary>
    /// 功能：类“CountUrlFromDetailUnit”的操作类
    /// 创建日期：2006-1-24
    /// </summary>
    public class CountUrlFromDetailUnit:UnitClass
    {
        /// <summary>
        /// Any column that load does not copy keeps these defaults.
        /// </summary>
        private string thewid="";
        private DateTime thecountDate;
        private int theyearCount =0;
        private int themonthCount =0;
        private int thedayCount =0 ;
        private string theUrlFrom="";
        private int thePV=0;
        private int theUV=0;
        private int theIP=0;

        #region 属性定义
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

        public string UrlFrom
        {
			set{theUrlFrom=value.Trim();}
			get{return theUrlFrom.Trim();}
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
        /// <summary>
        /// Pages per visitor as a float; for example, PV 7 and UV 2 give 3.5. A zero UV gives 0
        /// instead of dividing.
        /// </summary>
        public float averagePage
        {
            get 
            {
                if ( theUV !=0) 
                {
                   return (float)thePV / theUV ;      
                }
                else
                {
                   return 0 ;
                }
            }
        }


		#endregion

        #region 初始化主键属性 
        public override void initPriKey()
		{
		
		}
		#endregion

        #region 加载数据
        /// <summary>
        /// Columns are copied only when isCanLoad allows it. The int and DateTime columns use
        /// direct casts, so they must have exactly those types in the row.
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
                if ( isCanLoad ("UrlFrom") )
                {
				     theUrlFrom=((string)DataRow["UrlFrom"]).Trim();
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
