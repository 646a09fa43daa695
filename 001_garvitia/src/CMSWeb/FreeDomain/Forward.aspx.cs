/*
 * Resolves a free subdomain request to its target address. It loads the domain named by the
 * DomainName request value and sends unknown or unopened domains to the site's message page.
 * Otherwise it records a visit and redirects to the stored address. The database agent comes from
 * the shared web connection and is closed on both paths before redirecting.
 */
namespace _garvitia.CMSWeb.FreeDomain
{
    using System;

    using draribex.Public.ClientDB;

    /// <summary>
    /// 免费域名转发：访问 DomainName.freesite.example 时记录访问量，并转向域名指向地址。
    /// </summary>
    public partial class Forward : System.Web.UI.Page
    {
        DBAgent theDBAgent = new DBAgent();
        draribex.FreeDomains.FreeDomain ForwardDomain = new draribex.FreeDomains.FreeDomain();
        protected void Page_Load(object sender, EventArgs e)
        {
            theDBAgent = _garvitia.CMSResource.SourceCode.WebConection.getDBAgent();
            ForwardDomain.DBAgent = theDBAgent;
            ForwardDomain.loadDomainName(Request["DomainName"]);
            //只转发已开通的域名（1 自动审核开通;2 手工开通）
            if (ForwardDomain.isEmpty() || (ForwardDomain.Unit.DomainStat != 1 && ForwardDomain.Unit.DomainStat != 2))
            {
                ForwardDomain.close();
                theDBAgent.close();
                //转向网站自己的地址，子域名下的任何路径都会回到本页
                Response.Redirect("http://" + new _garvitia.CMSResource.SourceCode.Config.CMSConfig().getWebSite() + "/CMSAdmin/message.aspx?m=找不到免费域名&t=b", true);
            }
            ForwardDomain.RecordCount();
            // The target address is read out before the record and the connection are closed.
            string theDomainToUrl = ForwardDomain.Unit.DomainToUrl;
            ForwardDomain.close();
            theDBAgent.close();
            Response.Redirect(theDomainToUrl, true);
        }
    }
}
