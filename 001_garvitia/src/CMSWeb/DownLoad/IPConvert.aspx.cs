/*
 * A content page whose look comes entirely from configuration. PreInit picks the default master
 * page from MasterConfig, and Page_Load sets the title from the SEO settings.
 */
namespace _garvitia.CMSWeb.DownLoad
{
    #region using
    using System;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using _garvitia.CMSResource.SourceCode.Config;
    using draribex.InternetMonitor.Control;
    using draribex.InternetMonitor.Views;
    using draribex.Public.Config;
    #endregion

    public partial class IPConvert : System.Web.UI.Page
    {

        /// <summary>
        /// SEO配置增加
        /// </summary>
        protected SEOConfig theSEOConfig = new SEOConfig();
        /// <summary>
        /// 页面载入
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // The title is looked up under the key "DownLoad_IPConvert"; renaming that key in the
            // SEO configuration requires changing it here too.
            this.Page.Title = theSEOConfig.getSEOValue("DownLoad_IPConvert", true);
        }

        #region 页面预处理
        /// <summary>
        /// 页面预处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_PreInit(object sender, EventArgs e)
        {
            MasterConfig tMasterConfig = new MasterConfig();
            // This must happen in PreInit, because ASP.NET rejects changes to MasterPageFile after
            // that stage.
            this.Page.MasterPageFile = tMasterConfig.getDefaultMaster();
        }
        #endregion
    }
}
