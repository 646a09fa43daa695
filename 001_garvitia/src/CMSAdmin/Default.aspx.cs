/*
 * Default admin home page: it initialises global state such as database connections, runs the
 * install check, then applies the stricter admin check when a master admin is logged in and the
 * re-signing check otherwise, and titles the page with the site name.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using draribex.UserActor;

using _garvitia.CMSResource.SourceCode;
using _garvitia.CMSAdmin.Permission;
using _garvitia.CMSResource.SourceCode.Config;


namespace _garvitia.CMSAdmin
{
    /// <summary>
    /// 最高管理员后台默认首页
    /// </summary>
    public class _default : System.Web.UI.Page
    {
        protected SEOConfig theSEOConfig = new SEOConfig();
        protected void Page_Load(object sender, EventArgs e)
        {

            // This runs before any check, so the set-up it performs is already in place when the
            // checks below run.
            GlobalClass.initGlobal();//总初始化 数据库连接等
            AdminCheck.CheckIsInstall(this);
             // The CMSConfig instance is created only for what its constructor does; the object is
             // not kept.
             new CMSConfig();
            DBWebUserLogin nuserlogin = new DBWebUserLogin(this);
            if (nuserlogin.isMasterAdminLogin())//如果是下前台，查询一次比较严格的信息
            {
                AdminCheck.Check(this);
            }
            else
            {
                AdminCheck.CheckAndReSetSign(this);
            }


            this.Page.Title = "用户管理后台-" + this.theSEOConfig.getWebSite();
   


        }

        protected void Page_PreInit(Object sender, EventArgs e)
        {
            this.Page.Master.MasterPageFile = new MasterConfig().getDefaultMaster();
        }
    }
}
