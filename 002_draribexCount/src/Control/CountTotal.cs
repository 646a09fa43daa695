/*
 * Brings one site's daily statistics up to date, from its last processed date through yesterday.
 * EveryDayDeal reads that date and stops when a day or less has passed or when isCanDeal refuses
 * the site. Otherwise, for each pending day it counts page visits, updates the month figures and
 * records that day as done. It then refreshes the site's running total and peak PV, UV and IP
 * values, and deletes older detail rows when the config asks. Every SQL command object gets the
 * one DBAgent held here, and each is closed after its calls.
 */
using System;
using draribex.Public;
using System.Data.SqlClient;
using draribex.Count;
using draribex.Count.Module;
using draribex.Count.Config;
using draribex.Public.Log;

namespace draribex.Count.Control
{
    public class CountTotal
    {
        /// <summary>
        /// Shared by every command object that EveryDayDeal creates, so all statistics steps for a
        /// site run through this one agent.
        /// </summary>
        draribex.Public.ClientDB.DBAgent theDBAgent = new draribex.Public.ClientDB.DBAgent();

        public draribex.Public.ClientDB.DBAgent DBAgent
        {
            get { return theDBAgent; }
            set { theDBAgent = value; }
        }

        private string thec_widtableNameKey = "10000";
        public string c_widtableNameKey
        {
            set { thec_widtableNameKey = value; }
            get { return thec_widtableNameKey; }
        }
        //统计每天记录
        public void EveryDayDeal(string nwid)
        {
            //获取处理日期
            CountSiteSQLCommand theCountSiteSQLCommand = new CountSiteSQLCommand();
            theCountSiteSQLCommand.DBAgent = theDBAgent;
            // The last date recorded as processed for this site; the span from it to now decides
            // how many days are counted.
            DateTime nDealDate = theCountSiteSQLCommand.getdealDate(nwid);

            MuiltTableSQLCommand theMuiltTableSQLCommand = new MuiltTableSQLCommand();

            theMuiltTableSQLCommand.DBAgent = theDBAgent;

            //Read IniFile
            CountConfig theConfig = new CountConfig();



            //获取天数并统计
            TimeSpan AllTimesp = DateTime.Now - nDealDate;
            // AllTimesp.Days counts only whole elapsed days, so a gap of one day and twenty-three
            // hours still returns here.
            if (AllTimesp.Days <= 1)
            {
                //处理时间相差不大于1天，退出
                return;
            }

            // isCanDeal gates the whole run. When it is false nothing is counted and the finally
            // block below does not run, so the last processing date is not touched.
            if (theCountSiteSQLCommand.isCanDeal(nwid))
            {
                try
                {
                    DateTime dealDate = DateTime.Now;
                    CountPage theCountPage = new CountPage();
                    theCountPage.DBAgent = theDBAgent;


                    CountMonthSQLCommand theCountMonthSQLCommand = new CountMonthSQLCommand();

                    theCountMonthSQLCommand.DBAgent = theDBAgent;


                    CountDateSQLCommand theCountDateSQLCommand = new CountDateSQLCommand();
                    theCountDateSQLCommand.DBAgent = theDBAgent;
                        


                        //获取默认统计天数
                        int iewidtotalday = 0;
                        //获取配置文件中设置的默认统计天数
                        int widtotalDay = theConfig.getMaxdealday();
                        //如果大于零，就是使用配置文件中的数据，如果是0初始化为设置的天数（没有设置配置文件中的日期时为空直接赋值给int类型为0）
                        if (widtotalDay > 0)
                        {
                            //如果当前的记录的已经统计的天数大于设置的最大统计天数为just记录开始统计的时间
                            if ((AllTimesp.Days - 1) > widtotalDay)
                            {
                                //已经统计的天数大于设置的统计天数
                                iewidtotalday = (AllTimesp.Days - widtotalDay) - 1;
                            }
                        }
                        //获取当前统计的天数
                        for (int i = iewidtotalday; i <= AllTimesp.Days - 2; i++)
                        {
                            //一次减1，使用当前日期减去i天得到要处理的日期也就是从少到多
                            dealDate = DateTime.Now.AddDays(-(AllTimesp.Days - 1 - i));

                            // Days run oldest first and end at yesterday: with AllTimesp.Days = 5
                            // and no limit, i goes 0..3 and dealDate is now minus 4, 3, 2 and 1
                            // days. When the config limit is positive and smaller than Days - 1,
                            // the start is raised so only the latest limit days are done: a limit
                            // of 2 gives a start of 5 - 2 - 1 = 2, so only now minus 2 and now
                            // minus 1. dealDate keeps the current time of day.
                            AlertLog.setInfo(null, "统计汇总：" + dealDate + "//wid=" + nwid);       
                            //统计全站访问记录
                            try
                            {
                                // Each step below has its own try/catch, so a failure is logged
                                // and the later steps and days still run.
                                theCountPage.Count(dealDate, nwid);
                            }
                            catch (Exception ex)
                            {
                                AlertLog.setError(ex, "统计没进行汇总的数据出错,日期：" + dealDate.ToString() + "//wid=" + nwid);
                            }
                            //统计月度日志
                            try
                            {
                                theCountMonthSQLCommand.update(dealDate, nwid);
                                theCountMonthSQLCommand.close();
                            }
                            catch (Exception ex)
                            {
                                AlertLog.setError(ex, "更新当月统计出错,日期：" + dealDate.ToString() + "//wid=" + nwid);
                            }
                            //统计成功更新统计日期
                            try
                            {
                                // Records dealDate as processed; this runs even when the count or
                                // the month update for that day failed.
                                theCountSiteSQLCommand.successDeal(dealDate, nwid);
                                theCountSiteSQLCommand.close();
                            }
                            catch (Exception ex)
                            {
                                AlertLog.setError(ex, "设置以及处理了的当前日期汇总出错,日期：" + dealDate.ToString() + "//wid=" + nwid);
                            }
                        }
                        //更新站点统计结果表
                        try
                        {
                            // Passed Days - 1, the number of days from the last processed date to
                            // yesterday; for example, 4 when Days is 5.
                            theMuiltTableSQLCommand.UpdateCountSiteTotalCount((AllTimesp.Days - 1), nwid);
                            theMuiltTableSQLCommand.close();
                        }
                        catch (Exception ex)
                        {
                            AlertLog.setError(ex, "统计到昨天为止的总流量汇总出错,日期：" + (AllTimesp.Days - 1).ToString() + "//wid=" + nwid);
                        }
                        //统计高峰流量
                        try
                        {
                            // The three peak values are read first from the per-date command, then
                            // written to the site record in one call.
                            theCountSiteSQLCommand.updateMax(nwid, theCountDateSQLCommand.getMaxPV(nwid), theCountDateSQLCommand.getMaxUV(nwid), theCountDateSQLCommand.getMaxIP(nwid));
                            theCountSiteSQLCommand.close();
                        }
                        catch (Exception ex)
                        {
                            AlertLog.setError(ex, "更新高流量出错 wid=" + nwid);
                        }


                        //自动删除过期统计数据,删除两天前的数据
                        try
                        {
                            string sIsDel = theConfig.getDel2DayData();
                            // Only the exact config string "1" turns deletion on; any other value,
                            // including an empty one, keeps the rows.
                            if (sIsDel == "1")
                            {
                                //创建一个SQLCommand，用于删除按日统计的访问明细表
                                CountSiteDetailSQLCommand theCountSiteDetailSQLCommand = new CountSiteDetailSQLCommand();
                                theCountSiteDetailSQLCommand.DBAgent = theDBAgent;
                                // Points the detail command at this site's key before deleting.
                                theCountSiteDetailSQLCommand.c_widtableNameKey = nwid;
                                theCountSiteDetailSQLCommand.delete2DayBefault();
                                theCountSiteDetailSQLCommand.close();
                                theCountSiteDetailSQLCommand = null;

                            }
                        }
                        catch (Exception ex)
                        {
                            AlertLog.setError(ex, "统计完毕，删除2天前数据出错 wid=" + nwid);
                        }
                        theCountMonthSQLCommand = null;
                        theCountDateSQLCommand = null;
                }
                catch (Exception ex)
                {
                    AlertLog.setError(ex, "统计日期汇总出错 wid=" + nwid);
                    // Rethrows after logging so the caller sees the failure; the finally block
                    // still updates the last processing date before the exception leaves.
                    throw;
                }
                finally
                {
                    //更新最后处理日期
                    theCountSiteSQLCommand.successDeal(nwid);
                    theCountSiteSQLCommand.close();
                }
            }
            theCountSiteSQLCommand = null;
            theMuiltTableSQLCommand = null;
        }
    }
}
