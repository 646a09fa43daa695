/*
 * Collects ResultReportStat entries for one day in the order they are added and turns them into
 * per-minute status messages and daily totals. Add links each entry to the one added after it, so
 * the entries must arrive in rising minute order. GetStatEveryMinute walks minutes from midnight
 * and picks, for each minute, the entry in force at that time, using a cursor kept between
 * lookups. CalculateRecodeMinute sums the minutes of entries that are successes or errors into the
 * totals that SuccessPer reads.
 */
namespace draribex.InternetMonitor.Reports
{
    using System;
    using System.Collections;

    public class ResultReportStatCollection
    {
        private System.DateTime theReportStatDate;
        #region

        private System.Collections.ArrayList ResultReportStats = new ArrayList();
        private System.Collections.ArrayList StatMinute = new ArrayList();
        /// <summary>
        /// Index where GetStat starts searching. It only moves forward, so lookups must ask for
        /// minutes in rising order.
        /// </summary>
        private int ResultReportStatLastCount = 0;               

        private int theTotalOnLineReportMinute=0;       //记录的总条数
        private int theTotalSuccessReportMinute=0;      //完整正常记录的条数
        private int theTotalErrorReportMinute=0;        //完整异常记录的条数
        #endregion
        #region 构造

        public ResultReportStatCollection(System.DateTime nDateTime)
        {
            this.theReportStatDate = nDateTime;
        }

        #endregion
        #region 属性


        public System.DateTime ReportStatDate
        {
            get
            {
                return theReportStatDate;
            }
            set
            {
                theReportStatDate = value;
            }
        }
        public int TotalOnLineReportMinute
        {
            get
            {
                return theTotalOnLineReportMinute;
            }
        }
        public int TotalSuccessReportMinute
        {
            get
            {
                return theTotalSuccessReportMinute;
            }
        }
        public int TotalErrorReportMinute
        {
            get
            {
                return theTotalErrorReportMinute;
            }
        }
        /// <summary>
        /// 成功比率
        /// </summary>
        public double SuccessPer
        {
            get
            {
                // Guards against division by zero; for example, 90 success minutes out of 120
                // online minutes gives 0.75.
                if (theTotalOnLineReportMinute > 0)
                {
                    return (theTotalSuccessReportMinute * 1.0 / theTotalOnLineReportMinute);
                }
                else
                {
                    return 0;
                }
            }
        }
        #endregion

        #region 事件

        public void Add(ResultReportStat nResultReportStat)
        {
            // Before appending, the previous last entry gets SetTotalRecordMinute with the new
            // entry. The entry added last has no successor and is never given this value here.
            if (ResultReportStats.Count >= 1)
            {

                ResultReportStat tempResultReportStat = (ResultReportStat)ResultReportStats[ResultReportStats.Count - 1];

                tempResultReportStat.SetTotalRecordMinute(nResultReportStat);
            }
            ResultReportStats.Add(nResultReportStat);
        }
        public ResultReportStat getLastResultReportStat()
        {
            if (ResultReportStats.Count >= 1)
            {
                return (ResultReportStat)ResultReportStats[ResultReportStats.Count - 1];
            }
            else
            {
                return null;
            }
        }

       

        #endregion
        private string GetStat(int nMinute)
        {
            string Result = "";
            // Finds the entry whose GetMinute is at most nMinute while the next entry's is
            // greater. For example, with entries at minutes 0, 30 and 90, minute 45 returns the
            // message of the entry at 30 and moves the cursor to 1. The last entry matches any
            // minute at or after its own.
            for (int count = ResultReportStatLastCount; count <= ResultReportStats.Count - 1; count++)
            {
                if (count < ResultReportStats.Count - 1)
                {
                    if (((ResultReportStat)ResultReportStats[count]).GetMinute <= nMinute && ((ResultReportStat)ResultReportStats[count + 1]).GetMinute > nMinute)
                    {
                        Result = ((ResultReportStat)ResultReportStats[count]).StatMessage;
                        ResultReportStatLastCount = count;
                        break;
                    }
                }
                else if (((ResultReportStat)ResultReportStats[count]).GetMinute <= nMinute)
                {
                    Result = ((ResultReportStat)ResultReportStats[count]).StatMessage;
                    ResultReportStatLastCount = count;
                    break;
                }
            }
            // If no entry matched, for example a minute before the first entry, the last entry's
            // message is used. With an empty list this index is -1 and throws
            // ArgumentOutOfRangeException.
            if (Result == "")
            {
                Result = ((ResultReportStat)ResultReportStats[ResultReportStats.Count-1]).StatMessage;
            }
            return Result;
        }
        /// <summary>
        /// 分析统计每分钟的显示颜色
        /// </summary>
        public ArrayList GetStatEveryMinute()
        {
            ArrayList result = new ArrayList();
            int maxMinute = 0;
            //先要判断是不是当天
            if ((theReportStatDate.ToString("d") != System.DateTime.Now.ToString("d")))
            {
                //如果不是今天，
                maxMinute = 60 * 24;
            }
            else
            {
                //如果是今天
                maxMinute = System.DateTime.Now.Hour * 60 + System.DateTime.Now.Minute;
            }
            for (int countMinute = 0; countMinute <= maxMinute - 1; countMinute++)
            {
                result.Add(GetStat(countMinute));
            }
            return result;
        }
        /// <summary>
        /// 计算统计信息
        /// </summary>
        public void CalculateRecodeMinute()
        {
            // Totals are added onto the running fields, which start at zero.
            if (ResultReportStats.Count>=1)
            {
                for (int i = 0; i <= ResultReportStats.Count - 1;i++) 
                {
                    ResultReportStat tempResultReportStat=(ResultReportStat)ResultReportStats[i];
                    // Only entries that are errors or successes count toward online time; other
                    // entries add nothing to the three totals.
                    if (tempResultReportStat.IsError() || tempResultReportStat.IsSuccess()) 
                    {
                        theTotalOnLineReportMinute+=tempResultReportStat.TotalRecordMinute;
                        theTotalSuccessReportMinute+=tempResultReportStat.GetSuccessMinute();
                        theTotalErrorReportMinute+=tempResultReportStat.GetErrorMinute();
                    }
                }
            }

        }
    }
}
