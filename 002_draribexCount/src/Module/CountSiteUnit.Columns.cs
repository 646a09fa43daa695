/*
 * Holds one site's counter record and derives live figures by merging the stored columns with the
 * current day's CountDate. load copies the row's columns and computes the days since the start
 * date. The max, total and average getters then add or compare today's PV, UV and IP whenever
 * TodayCountDate is set, and fall back to the stored values when it is null. GuessToday
 * extrapolates today's counts to the end of the day and needs TodayCountDate and
 * YesterdayCountDate set first. CountMonthSQLCommand makes sure a month row exists for a site,
 * then has MuiltTableSQLCommand update its totals.
 */
using System;
using System.Data;
using draribex.Public.PFW;
using draribex.UserActor;
using draribex.Public.ClientDB;

namespace draribex.Count.Module
{
    /// <summary>
    /// 功能：类“CountSiteUnit”的操作类 (draribex_Count_Site)
    /// 创建日期：2005-10-26
    /// </summary>
    public partial class CountSiteUnit : UnitClass
    {
        private string thewid="";
        /// <summary>
        /// Cached user object, built on the first read of the User property.
        /// </summary>
        private User theUser;
        private int theUserID=0;
        private int thesiteTypeKey;
        private string thesiteName="";
        private string thesiteUrl="";
        private DateTime thestartData;
        /// <summary>
        /// Whole days from startData to the moment load ran; runDays adds one to this.
        /// </summary>
        private int therunDays=0;
        private int themaxPV=0;
        private DateTime themaxPVData;
        private int themaxUV=0;
        private DateTime themaxUVData;
        private int themaxIP=0;
        private DateTime themaxIPData;
        /// <summary>
        /// Stored totals are long while today's counts are int, so the sums in totalPV and the
        /// averages are computed as long.
        /// </summary>
        private long thetotalPV=0;
        private long thetotalUV=0;
        private long thetotalIP=0;
        /// <summary>
        /// Set only by GuessToday; they stay 0 until it has run with data.
        /// </summary>
        private long theGuessPV=0;
        private long theGuessUV=0;
        private long theGuessIP=0;
        private DateTime theDealDate; 
        private string theisdeal=""; 
        private DateTime thecurrentdealDateTime;
        private long themaxCid=0;

        private CountDate theTodayCountDate;
        private CountDate theYesterdayCountDate;
         
        #region 属性定义

        public string wid 
        {set{ thewid=value.Trim();}
         get{ return thewid.Trim();}}

        public int UserID 
        {set{ theUserID=value;}
         get{ return theUserID;}}    

        /// <summary>
        /// The user is loaded once, with this unit's DBAgent and the UserID current at first
        /// access; a later change to UserID does not reload it.
        /// </summary>
        public User User 
        {
         get 
         {
            if (theUser ==null)
            {
               theUser =new User();
               theUser.DBAgent = DBAgent;
               theUser.LoadUserID(theUserID) ;
            }
            return theUser;
         }} 
         
 
        public string siteName 
        {set{ thesiteName=value.Trim();}
         get{ return thesiteName.Trim();}}  
 
        public string siteUrl 
        {set{ thesiteUrl=value.Trim();}
         get{ return thesiteUrl.Trim();}}       

        public int siteTypeKey 
        {set{ thesiteTypeKey=value;}
         get{ return thesiteTypeKey;}} 

        public DateTime startData 
        {set{ thestartData=value;}
         get{ return thestartData;}}  

        /// <summary>
        /// Read-only and one more than the stored day count, so a site started earlier today gives
        /// 1, not 0. For example, a start 3 days and 5 hours ago gives Days = 3 and runDays = 4.
        /// </summary>
        public int runDays 
        {
         get{ return therunDays+1;}} 
        
        //今天统计量超过日最高量保存日最高量
        public int maxPV
        {set{ themaxPV=value;}
         // Reading maxPV raises the stored maximum to today's PV when today is higher, so the
         // getter itself changes state.
         get
            {
               if ( TodayCountDate != null)
               {
                  if ( TodayCountDate.Unit.PV > themaxPV)
                  {
                     themaxPV = TodayCountDate.Unit.PV ;
                  }
               }
               return themaxPV;
            }
        }  
 
        public DateTime maxPVData 
        {set{ themaxPVData=value;}
         // Compares today against the stored maximum as it stands at the moment of the read. If
         // this is read before maxPV, a new peak stamps DateTime.Now. If maxPV has already raised
         // themaxPV, the comparison fails and the old date is kept. The UV and IP pairs behave the
         // same way.
         get
            {
               if ( TodayCountDate != null)
               {
                  if ( TodayCountDate.Unit.PV > themaxPV)
                  {
                     themaxPVData = DateTime.Now ;
                  }
               }
               return themaxPVData;
            }}   
        //今天统计量超过日最高量保存日最高量
        public int maxUV 
        {set{ themaxUV=value;}
         get
            {
               if ( TodayCountDate != null)
               {
                  if ( TodayCountDate.Unit.UV > themaxUV)
                  {
                     themaxUV = TodayCountDate.Unit.UV ;
                  }
               }
               return themaxUV;
            }
        }  

        public DateTime maxUVData 
        {set{ themaxUVData=value;}
         get
            {
               if ( TodayCountDate != null)
               {
                  if ( TodayCountDate.Unit.UV > themaxUV)
                  {
                     themaxUVData = DateTime.Now ;
                  }
               }
               return themaxUVData;
            }}   
 
        //今天统计量超过日最高量保存日最高量
        public int maxIP 
        {set{ themaxIP=value;}
         get
            {
               if ( TodayCountDate != null)
               {
                  if ( TodayCountDate.Unit.IP > themaxIP)
                  {
                     themaxIP = TodayCountDate.Unit.IP ;
                  }
               }
               return themaxIP;
            }
        }  
 
        public DateTime maxIPData 
        {set{ themaxIPData=value;}
         get
            {
               if ( TodayCountDate != null)
               {
                  if ( TodayCountDate.Unit.IP > themaxIP)
                  {
                     themaxIPData = DateTime.Now ;
                  }
               }
               return themaxIPData;
            }}   
        //统计量加今日统计值
        public long totalPV 
        {set{ thetotalPV=value;}
         // Returns the stored total plus today's PV; for example, 1200 stored and 80 today gives
         // 1280. The setter stores its value as given, so assigning this getter's result back
         // through the setter would count today twice.
         get
            {
               if ( TodayCountDate != null)
               {
                  return thetotalPV+TodayCountDate.Unit.PV;
               }
               else
               {
                  return thetotalPV;
               }
            }
        }   

        //统计量加今日统计值
        public long totalUV 
        {set{ thetotalUV=value;}
         get
            {
               if ( TodayCountDate != null)
               {
                  return thetotalUV+TodayCountDate.Unit.UV;
               }
               else
               {
                  return thetotalUV;
               }
            }
        }   

        //统计量加今日统计值
        public long totalIP 
        {set{ thetotalIP=value;}
         get
            {
               if ( TodayCountDate != null)
               {
                  return thetotalIP+TodayCountDate.Unit.IP;
               }
               else
               {
                  return thetotalIP;
               }
            }
        }   

        public long GuessPV 
        {
         get{ return theGuessPV;}}  
 
        public long GuessUV 
        {
         get{ return theGuessUV;}}
        
        public long GuessIP 
        {
         get{ return theGuessIP;}}   

        public DateTime DealDate 
        {set{ theDealDate=value;}
         get{ return theDealDate;}}           

        public string isdeal 
        {set{ theisdeal =value.Trim();}
         get{ return theisdeal.Trim();}}    


        public DateTime currentdealDateTime 
        {set{ thecurrentdealDateTime=value;}
         get{ return thecurrentdealDateTime;}}  
       
        /// <summary>
        /// Integer division of the running total by runDays. For example, 900 stored plus 100 today
        /// over 4 days gives 1000/4 = 250, and 1003/4 also gives 250. With no today record, totalPV
        /// already equals the stored total.
        /// </summary>
        public long averagePV 
        {
         get
            {
               if ( TodayCountDate != null)
               {
                  return (thetotalPV+TodayCountDate.Unit.PV)/runDays;
               }
               else
               {
                  return (totalPV)/runDays;
               }
            }
        }    

        public long averageUV 
        {
         get
            {
               if ( TodayCountDate != null)
               {
                  return (thetotalUV+TodayCountDate.Unit.UV)/runDays;
               }
               else
               {
                  return (totalUV)/runDays;
               }
            }
        }  

        public long averageIP 
        {
         get
            {
               if ( TodayCountDate != null)
               {
                  return (thetotalIP+TodayCountDate.Unit.IP)/runDays;
               }
               else
               {
                  return (totalIP)/runDays;
               }
            }
        }  

        /// <summary>
        /// When null, the max, total and average getters use only the stored columns, and
        /// GuessToday does nothing.
        /// </summary>
        public CountDate TodayCountDate 
        {set{ theTodayCountDate=value;}
         get{ return theTodayCountDate;}}  

        public CountDate YesterdayCountDate 
        {set{theYesterdayCountDate=value;}
         get{ return theYesterdayCountDate;}} 

        public long  maxCid
        {
         get{ return themaxCid;}} 

        #endregion

        #region 初始化主键属性
 		public override void initPriKey()
		 {
		  
		  		  
		  }
		#endregion

        #region 加载数据
		 /// <summary>
		 /// Each column is read only when isCanLoad allows it. The totals and maxcid go through
		 /// Convert.ToInt64, which accepts any numeric column type. The other numbers use a direct
		 /// int cast, so those columns must be int in the row.
		 /// </summary>
		 public sealed override void load() 
		 {
            if ( isRowCanLoad() )
            {
               if ( isCanLoad ( "wid" ) )
               {
                 thewid=((string)DataRow["wid"]).Trim();
               }

               if ( isCanLoad ( "UserID" ) )
               {
                 theUserID=(int)DataRow["UserID"];
               }

               if ( isCanLoad ( "siteName" ) )
               {
                 thesiteName=((string)DataRow["siteName"]).Trim();
               }
               
               if ( isCanLoad ( "siteUrl" ) )
               {
                 thesiteUrl=((string)DataRow["siteUrl"]).Trim();
               }

               if ( isCanLoad ( "siteTypeKey" ) )
               {
                 thesiteTypeKey=(int)DataRow["siteTypeKey"];
               }

               if ( isCanLoad ( "startData" ) )
               {
                 thestartData=(DateTime)DataRow["startData"];
               }

               if ( isCanLoad ( "maxPV" ) )
               {
                 themaxPV=(int)DataRow["maxPV"];
               }

               if ( isCanLoad ( "maxPVData" ) )
               {
                 themaxPVData=(DateTime)DataRow["maxPVData"];
               }

               if ( isCanLoad ( "maxUV" ) )
               {
                 themaxUV=(int)DataRow["maxUV"];
               }

               if ( isCanLoad ( "maxUVData" ) )
               {
                 themaxUVData=(DateTime)DataRow["maxUVData"];
               }

               if ( isCanLoad ( "maxIP" ) )
               {
                 themaxIP=(int)DataRow["maxIP"];
               }

               if ( isCanLoad ( "maxIPData" ) )
               {
                 themaxIPData=(DateTime)DataRow["maxIPData"];
               }

               if ( isCanLoad ( "totalPV" ) )
               {
                 thetotalPV = Convert.ToInt64(DataRow["totalPV"]);
               }


               if ( isCanLoad ( "totalUV" ) )
               {
                thetotalUV = Convert.ToInt64(DataRow["totalUV"]);
               }

               if ( isCanLoad ( "totalIP" ) )
               {
                 thetotalIP = Convert.ToInt64(DataRow["totalIP"]);
               }

               if ( isCanLoad ( "DealDate" ) )
               {
                 theDealDate=(DateTime)DataRow["DealDate"];
               }

               if ( isCanLoad ( "isdeal" ) )
               {
                 theisdeal=((string)DataRow["isdeal"]).Trim();
               }

               if ( isCanLoad ( "currentdealDateTime" ) )
               {
                 thecurrentdealDateTime=(DateTime)DataRow["currentdealDateTime"];
               }

               if( isCanLoad ("maxcid") )
               {
                 themaxCid = Convert.ToInt64(DataRow["maxcid"]);
               }

               //计算运行天数
               therunDays= (DateTime.Now- thestartData ).Days;
            }
		 }
 		#endregion
        #region 插入实际数据库操作
		public sealed override  void insert()
		 {  
             if ( isRowCanInsert() )
            {
			
            }                      
		 }
		#endregion 

        #region 更新实际数据库操作
		public sealed override void update()
		{
          if ( isRowCanUpdate() )
            {
            }
		}	
		#endregion 
        #region 预估今日数据
        /// <summary>
        /// Estimates end-of-day counts by extending today's per-minute rate over the minutes left:
        /// guess = today + today / elapsed * remaining. It does nothing unless both day records are
        /// set and at least one has PV. It writes the guesses only when today's PV is not zero,
        /// otherwise keeping the earlier values.
        /// </summary>
        public void GuessToday ()
        {
           if ( YesterdayCountDate!=null && TodayCountDate !=null)
           {         
              if ( YesterdayCountDate.Unit.PV !=0 || theTodayCountDate.Unit.PV!=0 )       
              {
                 //预估今日
                 int myTotalTimeOfDay = Math.Max(1, Convert.ToInt32((DateTime.Now - 
                             new DateTime(DateTime.Now.Year,DateTime.Now.Month,DateTime.Now.Day,0,0,0)).TotalMinutes ) ) ;
                 // Example at noon: elapsed is 720 and remaining 719.98 rounds to 720, so a PV of
                 // 300 today gives 300 + 300/720*720 = 600.
                 int myOutOfTime = Convert.ToInt32((new DateTime(DateTime.Now.Year,DateTime.Now.Month,DateTime.Now.Day,23,59,59) 
                             -DateTime.Now  ).TotalMinutes ) ;
                 if ( theTodayCountDate.Unit.PV != 0   )
                 {
                      if (YesterdayCountDate.Unit.PV ==0)
                      {
                          theGuessPV  =Convert.ToInt64 (theTodayCountDate.Unit.PV + theTodayCountDate.Unit.PV*1.0/myTotalTimeOfDay* myOutOfTime);
                          theGuessUV  =Convert.ToInt64 (theTodayCountDate.Unit.UV + theTodayCountDate.Unit.UV*1.0/myTotalTimeOfDay*myOutOfTime);
                          theGuessIP  =Convert.ToInt64(theTodayCountDate.Unit.IP + theTodayCountDate.Unit.IP*1.0/myTotalTimeOfDay*myOutOfTime);
                      }
                      else
                      {
                          theGuessPV  =Convert.ToInt64(theTodayCountDate.Unit.PV + theTodayCountDate.Unit.PV*1.0/myTotalTimeOfDay* myOutOfTime);
                          theGuessUV  =Convert.ToInt64(theTodayCountDate.Unit.UV + theTodayCountDate.Unit.UV*1.0/myTotalTimeOfDay*myOutOfTime);
                          theGuessIP  =Convert.ToInt64(theTodayCountDate.Unit.IP + theTodayCountDate.Unit.IP*1.0/myTotalTimeOfDay*myOutOfTime);
                      }
                 }                 
              } 
           }
        }
        #endregion
    }

    /// <summary>
    /// 功能：类“CountMonthSQLCommand”的操作类 (draribex_Count_Month)
    /// 创建日期：2005-10-25
    /// </summary>
    public class CountMonthSQLCommand : ClassSQLCommand
    {
         #region 构造
        public CountMonthSQLCommand ()
        {
            tableName ="draribex_Count_Month";
        }
		#endregion	
        #region 加载某月统计数
        public void update (DateTime nDealDate , string nwid )
        {
 
            ReaderControlParameter myControl = new ReaderControlParameter();
            myControl.DBAgent = DBAgent ;
            myControl.SQLText = "select wid from " +  tableName +" where countDate=#@D" + nDealDate.Year.ToString()+"-"+nDealDate.Month +"-1#@D and wid=@wid"  ;
            myControl.initCommand () ;
            myControl.addParameter (nwid , "@wid");
            myControl.loadReader();
            //记录集为空
            if ( myControl.isReaderEmpty () )
            {
                //关闭记录集
                myControl.closeReader () ;
                myControl =null ;

                //插入月统计记录
                CommandParameterControl aCommand = new CommandParameterControl();
                aCommand.DBAgent = DBAgent ;
                aCommand.SQLText = "INSERT INTO " + tableName+ "  (countDate, wid,PV, UV ,IP,yearCount,monthCount) " +
                             "VALUES ( #@D" + nDealDate.Year.ToString()+"-"+nDealDate.Month +"-1#@D,"+
                             "@wid,0,0,0,"+nDealDate.Year.ToString()+","+ nDealDate.Month.ToString ()+") " ; 
                aCommand.initCommand ();
                aCommand.addParameter (nwid , "@wid");
                aCommand.ExecuteNonQuery ();
                aCommand.Close ();
                aCommand =null ;
            }
            else
            {
                //关闭记录集
                myControl.closeReader () ;
                myControl =null ;
            }
            // Runs in both branches, after the reader is closed, so the month row exists when its
            // totals are updated.
            MuiltTableSQLCommand myMain = new MuiltTableSQLCommand();
            myMain.DBAgent = DBAgent;
            myMain.UpdateCountMonthTotalCount(nDealDate,nwid);
        }
        #endregion  
    }

}
