/*
 * Records one page view described by the query string and writes the result of PageInData back as
 * the response. When automatic total counting is on and the current hour falls in the configured
 * window, it also runs the totals for that site on the same agent. The agent is closed in finally,
 * whether or not either step throws.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using draribex.Count.Control;
using draribex.Count.Config;

using _garvitia.CMSResource.SourceCode;
using _garvitia.CMSResource.SourceCode.Config;

namespace _garvitia.Count
{
    public class tongji : System.Web.UI.Page
    {
        private CMSConfig theCMSConfig = new CMSConfig();
        private CountConfig theCountConfig = new CountConfig();
        protected void Page_Load(object sender, EventArgs e)
        {
            // Global setup runs before the agent is obtained and before anything is recorded.
            _garvitia.CMSResource.SourceCode.GlobalClass.initGlobal();

            PageInCount thePage = new PageInCount();
            thePage.DBAgent = WebConection.getDBAgent();
            try
            {
            Response.Write(thePage.PageInData(Request.QueryString["op"], Request.QueryString["wid"], Request.QueryString["cid"], Request.QueryString["info"], Request.QueryString["new"], Request.QueryString["currentPageID"], this.getIp()));

            ///////////下面是自动执行前台统计
            if ((theCountConfig.IsAutoCountTotal()) && (
                        (DateTime.Now.Hour >= theCountConfig.getPageinManuCountTotalStarTime())
                            && (DateTime.Now.Hour <= theCountConfig.getPageinManuCountTotalEndTime())
                        )
                    )
            {
                // The window is inclusive by hour: with a start of 2 and an end of 5, requests
                // from 2:00 through 5:59 trigger it. The same hours are passed on to
                // CountTotalWid.
                AutoRun theAutoRun = new AutoRun();
                theAutoRun.DBAgent = thePage.DBAgent;
                theAutoRun.CountTotalWid(theCountConfig.getPageinManuCountTotalStarTime(), theCountConfig.getPageinManuCountTotalEndTime(), Request.QueryString["wid"]);
            }
            }
            finally
            {
                thePage.DBAgent.close();
            }
        }

        /// <summary>
        ///用于获取访客IP
        /// </summary>
        /// <returns></returns>
        private string getIp()
        {
            try
            {
                // REMOTE_ADDR is the address of the direct peer of the connection. Any error while
                // reading it is logged and gives an empty string, so the page view is still
                // recorded.
                return System.Web.HttpContext.Current.Request.ServerVariables["REMOTE_ADDR"].ToString();
            }
            catch (Exception ex)
            {
                draribex.Public.Log.AlertLog.setError(ex, "取当前网页IP地址错误");
                return "";
            }

        }
    }
}
