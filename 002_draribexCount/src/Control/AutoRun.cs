/*
 * Runs two periodic statistics jobs, either over every site or over one site id (wid). The page
 * job calls CountPage.CountMaxCount for a given date. The daily total job calls
 * CountTotal.EveryDayDeal, but only inside an hour window. Both walk the sites through a CountSite
 * cursor loaded with loadAllwid or loadwid, using the DBAgent set on this object. Static flags and
 * tables, shared by all instances, stop a job from starting while the same job is already running.
 * The total job also remembers which wids it has finished in the current window.
 */
using System;
using System.Web;

using draribex.Public.PFW;
using draribex.Public.ClientDB;
using draribex.Public.Function;
using draribex.Public.Log;

using draribex.Count.Config;
using draribex.Count.Module;
using draribex.Count.Control;

using System.Collections;
namespace draribex.Count.Control
{
	/// <summary>
	/// 后台未用。
	/// </summary>
	public class AutoRun
	{
		/// <summary>
		/// Handed on to every CountPage, CountTotal and CountSite this class creates, so it must be
		/// set before any job runs.
		/// </summary>
		private DBAgent theDBAgent;

		public DBAgent DBAgent
		{
			get{return theDBAgent;}
			set{theDBAgent=value;}
		}

        /// <summary>
        /// Static, so it is shared by every AutoRun instance. It guards only the all-sites page
        /// job, so a single-site page job tracked in widPageIsRuning can run alongside it.
        /// </summary>
        public static bool CountPageIsRuning = false;

        /// <summary>
        /// A call made while another all-sites run is in progress returns at once and does nothing.
        /// The flag is cleared in finally even if the run throws.
        /// </summary>
        public void CountPageALlWid(DateTime nDealDate)
        {
            if (CountPageIsRuning == false)
            {
                try
                {
                    CountPageIsRuning = true;
                    CountPage(nDealDate, "");
                }
                catch (System.Exception e)
                {
                    AlertLog.setError(e, "CountPage自动执行任务出错");
                }
                finally
                {
                    CountPageIsRuning = false;
                }
            }
        }

        /// <summary>
        /// Holds the wids whose page job is in progress. A key is removed when its run ends,
        /// whether the run succeeded or failed.
        /// </summary>
        static Hashtable widPageIsRuning = new Hashtable();

        public static bool getwidPageIsRuning(string nwid)
        {
            return widPageIsRuning.ContainsKey(nwid);
            
        }

        public void CountPageWid(DateTime nDealDate, string nwid)
        {
            if (getwidPageIsRuning(nwid) == false)
            {
                try
                {
                    widPageIsRuning.Add(nwid, nwid);
                    CountPage(nDealDate, nwid);
                }
                catch (System.Exception e)
                {
                    AlertLog.setError(e, "CountPage自动执行任务出错 wid=" + nwid);
                }
                finally
                {
                    widPageIsRuning.Remove(nwid);
                }
            }
        }


        private void CountPage(DateTime nDealDate,string nwid)
        {
           
            #region 统计全部站点
            try
            {
                CountPage nCountPage = new CountPage();
                nCountPage.DBAgent = theDBAgent;
                CountSite nCountSite = new CountSite();
                nCountSite.DBAgent = theDBAgent;
                // An empty wid means every site. Any other value loads just that site, and a wid
                // that matches no site does nothing.
                if (nwid == "")
                {
                    nCountSite.loadAllwid();
                    if ((nCountSite.isEmpty() == false))
                    {
                        // The cursor moves on with nextRecord after each site, so Unit always
                        // refers to the site being counted.
                        for (int i = 0; i <= nCountSite.count() - 1; i++)
                        {
                           AlertLog.setDebug(null,"CountPage自动统计全部站点中的：" +nCountSite.Unit.wid);
                           
                            nCountPage.CountMaxCount(nDealDate, nCountSite.Unit.wid);
                            nCountSite.nextRecord();
                        }
                    }
                }
                else
                {
                    nCountSite.loadwid(nwid);
                    if ((nCountSite.isEmpty() == false))
                    {
						AlertLog.setDebug(null,"CountPage自动统计单个站点："+nCountSite.Unit.wid);
                       
						nCountPage.CountMaxCount(nDealDate, nCountSite.Unit.wid);

                    }
                }
                nCountSite.close();
            }
            catch (Exception myEx)
            {
                AlertLog.setError(myEx, "CountPage自动执行任务出错：");
            }
            #endregion
        }
        public void CountTotalALlWid(int nstarHour, int nendHour)
        {
            CountTotal(nstarHour, nendHour, "");
        }
        /// <summary>
        /// A null or empty wid is ignored here, so this entry point cannot start the all-sites run.
        /// </summary>
        public void CountTotalWid(int nstarHour, int nendHour, string nwid)
        {
            if (nwid != null && nwid != "")
            {
                CountTotal(nstarHour, nendHour, nwid);
            }
        }

		//统计昨天日期正常范围是（00点-10点30分）
        private static bool CountTotalIsRuning = false;
        private static Hashtable CountTotalIsAlreadyDeal = new Hashtable();
        /// <summary>
        /// Hours are compared inclusively against DateTime.Now.Hour: with bounds 0 and 10 the job
        /// may run from 00:00 until 10:59. Passing 0 for both bounds removes the window, and the
        /// job may then run at any hour.
        /// </summary>
        private void CountTotal(int nstarHour, int nendHour, string nwid)
        {
            if (((System.DateTime.Now.Hour >= nstarHour) && (System.DateTime.Now.Hour <= nendHour))||
				(nstarHour==0 && nendHour==0) )
            {
				#region 统计日期为昨天的站点

                // CountTotalIsAlreadyDeal, keyed by wid ("" for all sites), stops a second run for
                // the same site inside the same window. It is set only after a run succeeds, so a
                // failed run is tried again on the next call.
                if (CountTotalIsRuning == false && !CountTotalIsAlreadyDeal.ContainsKey(nwid))
                {
                    try
                    {

                        // One static flag covers every wid, so while any total run is in progress,
                        // a call for another wid is skipped rather than queued.
                        CountTotalIsRuning = true;
                        CountTotal nCountTotal = new CountTotal();
                        nCountTotal.DBAgent = theDBAgent;
                        CountSite nCountSite = new CountSite();
                        nCountSite.DBAgent = theDBAgent;
                        if (nwid == "")
                        {
                           
                            nCountSite.loadAllwid();

                            if ((nCountSite.isEmpty() == false))
                            {

                                for (int i = 0; i <= nCountSite.count() - 1; i++)
                                {

                                    nCountTotal.EveryDayDeal(nCountSite.Unit.wid);
                                    nCountSite.nextRecord();
                                }

                            }
                        }
                        else
                        {
                            nCountSite.loadwid(nwid);
                            if ((nCountSite.isEmpty() == false))
                            {
                                nCountTotal.EveryDayDeal(nCountSite.Unit.wid);

                            }
                            
                        }
                        nCountSite.close();
                        CountTotalIsAlreadyDeal[nwid]=true;
                    }
                    catch (Exception myEx)
                    {
                        AlertLog.setError(myEx, "CountTotal自动执行任务出错：");
                    }
                    finally
                    {
                        CountTotalIsRuning = false;
                           
                    }
                }
				#endregion
            }
            else
            {
                // Leaving the window clears the done flags, so the next window runs again.
                CountTotalIsAlreadyDeal.Clear();
            }
        }



    }
}
