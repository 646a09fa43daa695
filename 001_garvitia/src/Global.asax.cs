/*
 * Application class that starts background timers for site-visit counting when the CMS global task
 * setting contains "countautodeal". One timer computes daily totals and starts if CountConfig
 * enables automatic totals; the other handles per-page counting and starts if global auto count is
 * on. Each timer handler disables its timer while working, logs any exception and re-enables the
 * timer in finally, so ticks do not stack while a run is in progress. Application_End repeats the
 * "countautodeal" check before its own step.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Net;
using System.IO;
using System.Threading;
using System.Timers;

namespace _garvitia
{
    public class Global : System.Web.HttpApplication
    {
        private CMSResource.SourceCode.Config.CMSConfig theCMSConfig = new CMSResource.SourceCode.Config.CMSConfig();

        private draribex.Count.Config.CountConfig theCountConfig = new draribex.Count.Config.CountConfig();
        /// <summary>
        /// Kept in fields so the application instance holds a reference to each running timer.
        /// </summary>
        public System.Timers.Timer CountDealDayTimer;
        public System.Timers.Timer CountDealEveryPageTimer;

        protected void Application_Start(object sender, EventArgs e)
        {
            // Global setup and a log line come first, before either timer can fire.
            CMSResource.SourceCode.GlobalClass.initGlobal();
            draribex.Public.Log.AlertLog.setInfo(null, "Global初始化");

            if (this.theCMSConfig.getGlobalTask().IndexOf("countautodeal") >= 0)
            {
                if (this.theCountConfig.IsAutoCountTotal())
                {
                    draribex.Public.Log.AlertLog.setInfo(null, "Global添加CountDealDay");
                    // The interval comes from config, and System.Timers.Timer reads it in
                    // milliseconds; AutoReset true keeps the timer firing after every interval.
                    this.CountDealDayTimer = new System.Timers.Timer(this.theCountConfig.getGlobalManuCountTotalSleep());
                    this.CountDealDayTimer.Elapsed += new System.Timers.ElapsedEventHandler(CountDealDayTimer_Elapsed);
                    this.CountDealDayTimer.Enabled = true;
                    this.CountDealDayTimer.AutoReset = true;
                 }

                if (this.theCountConfig.IsGlobalAutoCount())
                {
                    draribex.Public.Log.AlertLog.setInfo(null, "Global添加CountDealEveryPage");
                    // Interval from config; set up the same way as the daily timer.
                    this.CountDealEveryPageTimer = new System.Timers.Timer(this.theCountConfig.getGlobalAutoCountSleepMinute());
                    this.CountDealEveryPageTimer.Elapsed += new System.Timers.ElapsedEventHandler(CountDealEveryPageTimer_Elapsed);
                    this.CountDealEveryPageTimer.Enabled = true;
                    this.CountDealEveryPageTimer.AutoReset = true;
                }
            }
        }

        protected void Session_Start(object sender, EventArgs e)
        {

        }

        protected void Application_BeginRequest(object sender, EventArgs e)
        {

        }

        protected void Application_AuthenticateRequest(object sender, EventArgs e)
        {

        }

        protected void Application_Error(object sender, EventArgs e)
        {

        }

        protected void Session_End(object sender, EventArgs e)
        {

        }

        protected void Application_End(object sender, EventArgs e)
        {
            if (this.theCMSConfig.getGlobalTask().IndexOf("countautodeal") >= 0)
            {
                try
                {
                    // Waits one second, issues a GET for "/" and drops the response; the empty
                    // catch discards any failure so that shutdown continues.
                    Thread.Sleep(1000);
                    HttpWebRequest Request;
                    HttpWebResponse Response;
                    Request = (HttpWebRequest)WebRequest.Create("/");
                    Response = (HttpWebResponse)Request.GetResponse();
                    Stream ResponseStream = Response.GetResponseStream();
                }
                catch { }
            }
        }

        private void CountDealEveryPageTimer_Elapsed(object source, ElapsedEventArgs e)
        {
            try
            {
                //访问页面统计
                draribex.Count.Control.AutoRun theAutoRun;

                draribex.Public.Log.AlertLog.setInfo(null , "Global计数器模式3自动统计");
                // Disabling the timer first keeps it from firing again mid-run. The static
                // CountPageIsRuning flag also skips the work while a page count is already
                // running, and the counting uses the current time.
                CountDealEveryPageTimer.Enabled = false;

                if (!draribex.Count.Control.AutoRun.CountPageIsRuning)
                {
                    theAutoRun = new draribex.Count.Control.AutoRun();
                    theAutoRun.DBAgent = CMSResource.SourceCode.WebConection.getDBAgent();
                    theAutoRun.CountPageALlWid(System.DateTime.Now);
                    theAutoRun.DBAgent.close();
                }
            }
            catch (Exception ex)
            {
                draribex.Public.Log.AlertLog.setError(ex, "网站访问统计-模式3自动执行任务出错：");
            }
            finally
            {
                CountDealEveryPageTimer.Enabled = true;
            }
        }

        private void CountDealDayTimer_Elapsed(object source, ElapsedEventArgs e)
        {
            try
            {
                draribex.Count.Control.AutoRun theAutoRun;

                // Runs only when the current hour lies between the start hour and the end hour,
                // inclusive: with start 2 and end 5, hours 2 through 5 run and hours 1 or 6 skip.
                // CountTotalALlWid then receives 2 and 4, one less than the end hour.
                if (!(DateTime.Now.Hour < this.theCountConfig.getGlobalManuCountTotalStarTime() || DateTime.Now.Hour > this.theCountConfig.getGlobalManuCountTotalEndTime()))
                {
                    // Outside that window nothing is disabled, but the finally block re-enables
                    // the timer either way.
                    CountDealDayTimer.Enabled = false;
                    theAutoRun = new draribex.Count.Control.AutoRun();
                    theAutoRun.DBAgent = CMSResource.SourceCode.WebConection.getDBAgent();
                    theAutoRun.CountTotalALlWid(this.theCountConfig.getGlobalManuCountTotalStarTime(), this.theCountConfig.getGlobalManuCountTotalEndTime() - 1);
                    theAutoRun.DBAgent.close();
                }

               

            }
            catch (Exception ex)
            {
                draribex.Public.Log.AlertLog.setError(ex, "网站访问统计-自动日期汇总统计自动执行任务出错：");
            }
            finally
            {
                CountDealDayTimer.Enabled = true;
            }

        }

    }
}
