/*
 * Public catalogue of free domains. It first loads every site type into a menu of links. It then
 * reads "key": when that value is a number, the matching site type is loaded and view 0 lists that
 * type's domains. Otherwise view 1 shows two lists, requested with a limit of 20, ordered by
 * visits and by registration date. One connection serves every record set and is closed at the
 * end, and the page title depends on the branch taken.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using draribex.Public.Function;

using draribex.Public.ClientDB;
using draribex.Public.Web;
using draribex.FreeDomains;
using draribex.Public.PFW;
using _garvitia.CMSResource.SourceCode;
using _garvitia.CMSResource.SourceCode.Config;
namespace _garvitia.CMSWeb.FreeDomain
{
    /// <summary>
    /// 免费域名标识
    /// </summary>
    public class Mark : System.Web.UI.Page
    {
        protected MultiView theMultiView;
        protected View ViewDetail;
        protected View ViewDefault;
        protected SEOConfig theSEOConfig = new SEOConfig();
         /// <summary>
         /// Starts with the home link, so each site-type link is appended after it.
         /// </summary>
         public string SiteTypeString="<li><a href='/CMSWeb/FreeDomain/Mark.aspx'>首页</a></li>";
        public string DataList="";
        public string AccessList="";
        public string SelectSiteType="";
        public string SelectSiteTypeList="";
         /// <summary>
         /// Replaced in Page_Load by the agent from WebConection.getDBAgent.
         /// </summary>
         private DBAgent theDBAgent = new DBAgent();
         private SiteType theSiteType = new SiteType();
         private draribex.FreeDomains.FreeDomain listDomain = new draribex.FreeDomains.FreeDomain();
        private CFunction theCFunction = new CFunction();
        protected void Page_Load(object sender, EventArgs e)
        {
            theDBAgent = WebConection.getDBAgent();
            theSiteType.DBAgent = theDBAgent;
            theSiteType.loadAll();
            // Cursor walk: Unit is the current site type and nextRecord moves on, giving one menu
            // link per type, keyed by SiteTypeKey.
            for (int i = 0; i <= theSiteType.count() - 1; i++)
            {
                 SiteTypeString=SiteTypeString+ "<li><a href=/FreeDomainMark_"+theSiteType.Unit.SiteTypeKey+".html>"+theSiteType.Unit.SiteTypeName+"</a></li>";
                theSiteType.nextRecord();
            }
            // The same SiteType object is reused below to load the selected type.
            theSiteType.close();
           

            //显示某个分类
            string nSiteTypeKey = Request["key"];
            // "key" must be non-null, non-empty and pass isNumber before Convert.ToInt32 is tried.
            // For example, "3" loads type 3, while "abc" or no key calls loadNull. In either case
            // the isEmpty check below picks the view.
            if (nSiteTypeKey != null && nSiteTypeKey != "" && theCFunction.isNumber(nSiteTypeKey))
            {
                theSiteType.loadSiteTypeKey(Convert.ToInt32(nSiteTypeKey));
            }
            else
            {
                theSiteType.loadNull();
            }

            // A load that leaves the set empty falls through to the default view 1.
            if (theSiteType.isEmpty() == false)
            {


                // View 0 is the listing for one type; its name is also shown in each row.
                this.theMultiView.ActiveViewIndex = 0;
                this.SelectSiteType = theSiteType.Unit.SiteTypeName;

                listDomain.DBAgent = theDBAgent;
                listDomain.LoadSiteType(theSiteType.Unit.SiteTypeKey);
                if (listDomain.isEmpty() == false)
                {
                    for (int i = 0; i <= listDomain.count() - 1; i++)
                    {
                        // Each row holds the title, cut to 50 by StringLength and HTML-encoded,
                        // linking to the domain page. The link's title attribute is the full title
                        // plus host name. The row also has a link to the host itself, the visit
                        // count, the selected type name and the registration date in short date
                        // format.
                        this.SelectSiteTypeList=SelectSiteTypeList +"<tr><td><a href=/FreeDomain_"+listDomain.Unit.DomainName +".html title=\""+HttpUtility.HtmlAttributeEncode(listDomain.Unit.DomainTitle +"-"+listDomain.Unit.DomainName+".freesite.example")+"\" target=_blank>"+HttpUtility.HtmlEncode(theCFunction.StringLength (listDomain.Unit.DomainTitle,50))+"</a></td><td><a href=http://"+ listDomain.Unit.DomainName +".freesite.example target=_blank>"+listDomain.Unit.DomainName +".freesite.example</a></td><td>"+listDomain.Unit.DomainAccess  +"</td><td>"+        this.SelectSiteType+"</td><td>"+listDomain.Unit.DomainRegDate.ToString("d") +"</td></tr>";

                        listDomain.nextRecord();
                    }
                }


                // The title puts the type name before the SEO value for "FreeDomain_Mark".
                this.Page.Title = theSiteType.Unit.SiteTypeName + "|" + theSEOConfig.getSEOValue("FreeDomain_Mark", true);
                listDomain.close();
            }
            else
            {
                this.theMultiView.ActiveViewIndex = 1;

                listDomain.DBAgent = theDBAgent;
                // The first list, built into AccessList, is ordered by visit count.
                listDomain.LoadAllOrderDomainAccess(20);
                if (listDomain.isEmpty() == false)
                {
                    for (int i = 0; i <= listDomain.count() - 1; i++)
                    {
                        // With no single type selected, each row takes the type name from its own
                        // domain's SiteType.
                        this.AccessList = this.AccessList + "<tr><td><a href=/FreeDomain_" + listDomain.Unit.DomainName + ".html title=\"" + HttpUtility.HtmlAttributeEncode(listDomain.Unit.DomainTitle + "-" + listDomain.Unit.DomainName + ".freesite.example") + "\" target=_blank>" + HttpUtility.HtmlEncode(theCFunction.StringLength(listDomain.Unit.DomainTitle, 50)) + "</a></td><td><a href=http://" + listDomain.Unit.DomainName + ".freesite.example target=_blank>" + listDomain.Unit.DomainName + ".freesite.example</a></td><td>" + listDomain.Unit.DomainAccess + "</td><td>" + listDomain.Unit.SiteType.Unit.SiteTypeName + "</td><td>" + listDomain.Unit.DomainRegDate.ToString("d") + "</td></tr>";
                        listDomain.nextRecord();
                    }
                }

                // The same listDomain object is reloaded for the second list; AccessList is
                // already built by then, so reusing it does not affect that list.
                listDomain.LoadAllOrderDomainRegDate(20);
                if (listDomain.isEmpty() == false)
                {
                    for (int i = 0; i <= listDomain.count() - 1; i++)
                    {
                        this.DataList = this.DataList + "<tr><td><a href=/FreeDomain_" + listDomain.Unit.DomainName + ".html  title=\"" + HttpUtility.HtmlAttributeEncode(listDomain.Unit.DomainTitle + "-" + listDomain.Unit.DomainName + ".freesite.example") + "\" target=_blank>" + HttpUtility.HtmlEncode(theCFunction.StringLength(listDomain.Unit.DomainTitle, 50)) + "</a></td><td><a href=http://" + listDomain.Unit.DomainName + ".freesite.example target=_blank>" + listDomain.Unit.DomainName + ".freesite.example</a></td><td>" + listDomain.Unit.DomainAccess + "</td><td>" + listDomain.Unit.SiteType.Unit.SiteTypeName + "</td><td>" + listDomain.Unit.DomainRegDate.ToString("d") + "</td></tr>";
                        listDomain.nextRecord();
                    }
                }
                listDomain.close();

                this.Page.Title = theSEOConfig.getSEOValue("FreeDomain_Mark", true);

            }
            // Both the site-type set and the connection are closed after either branch.
            theSiteType.close();
            theDBAgent.close();
        }
        protected void Page_PreInit(Object sender, EventArgs e)
        {
            // Must run in PreInit, because master page files can only be set before the page
            // initialises.
            this.Page.Master.MasterPageFile = new MasterConfig().getDefaultMaster();
        }
    }
}
