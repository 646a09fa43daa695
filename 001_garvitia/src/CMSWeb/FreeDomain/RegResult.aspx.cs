/*
 * Second step of free-domain registration, showing the result of the domain check. After the admin
 * check, a "DomainStat" of "1" shows the first view and any other value shows the second. It
 * copies DomainName and DomainToUrl from the request and builds an edit link back to
 * RegDomain.aspx in modify mode.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using _garvitia.CMSAdmin.Permission;
using _garvitia.CMSResource.SourceCode;
using _garvitia.CMSResource.SourceCode.Config;
namespace _garvitia.CMSWeb.FreeDomain
{
    /// <summary>
    /// 免费域名注册 第2步检查域名结果
    /// </summary>
    public class RegResult : System.Web.UI.Page
    {
        protected MultiView theMultiView;
        protected View View1;
        protected View View2;
        public string DomainName ="";
        public string DomainToUrl ="";
        public string Modify = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            AdminCheck.Check(this);

            if (Request["DomainStat"] == "1")
            {
                this.theMultiView.ActiveViewIndex = 0;

            }
            else
            {
                this.theMultiView.ActiveViewIndex = 1;
            }
            DomainName = Request["DomainName"];
            DomainToUrl = Request["DomainToUrl"];
            // A null name becomes "" first. The name is then URL-encoded for the query string and
            // attribute-encoded for the single-quoted href; for example "my site" becomes
            // "my+site".
            Modify = "<a href='RegDomain.aspx?t=m&DomainName="+HttpUtility.HtmlAttributeEncode(HttpUtility.UrlEncode(DomainName ?? "")) +"'>修改</a>";
        }
        protected void Page_PreInit(Object sender, EventArgs e)
        {
            this.Page.Master.MasterPageFile = new MasterConfig().getDefaultMaster();
        }
    }
}
