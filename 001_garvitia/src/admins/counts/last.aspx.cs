/*
 * Shows an admin the current visit records for one counted site. Page_Load checks permission,
 * loads the detail rows for the current time into a DataSet and binds them to the grid.
 * GridVC_wid_RowDataBound rewrites each data row's referrer, current URL and IP cells, using
 * formatstring to turn http or https URLs into shortened links and the shared IP command to look
 * up a location. Page_PreInit picks the outer master page before the page is built.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using draribex.Public.ClientDB;
using _garvitia.CMSResource.SourceCode;
using _garvitia.CMSResource.SourceCode.Config;
using draribex.Count.Module;
using draribex.Public.IPAddress;


namespace _garvitia.admins.counts
{
    public class last : System.Web.UI.Page
    {
        protected GridView GridVC_wid;
        private DBAgent theDBAgent = new DBAgent();
        private IPAddressSQLCommand theIPAddressSQLCommand = new IPAddressSQLCommand();
        protected void Page_Load(object sender, EventArgs e)
        {
           // The permission check runs before any database connection is opened.
           CMSAdmin.counts.Permission.AdminCheckCount.Check(this);
             
           
            theDBAgent = WebConection.getDBAgent();

            theIPAddressSQLCommand .DBAgent =theDBAgent ;

            CountSiteDetail nCountSiteDetail = new CountSiteDetail();
            nCountSiteDetail.DBAgent = theDBAgent;
            // The table key comes from the same admin permission helper, so the rows shown belong
            // to that admin's site.
            nCountSiteDetail.c_widtableNameKey = CMSAdmin.counts.Permission.AdminCheckCount.getWid(this);
            // Loads the records relative to the request's current time; DataSet is read only after
            // this call.
            nCountSiteDetail.loadNowAll(DateTime.Now);
            this.GridVC_wid.DataSource =nCountSiteDetail.DataSet ;
            this.GridVC_wid.DataBind();
            
            //关闭数据库资源
            nCountSiteDetail.close();
            theDBAgent.close();
        }

      

        protected void GridVC_wid_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            this.GridVC_wid.PageIndex = e.NewPageIndex;//e.NewPageIndex用来获取点击的新页的索引，把它赋给GridView1的属性PageIndex
            this.GridVC_wid.DataBind();;
        }

        
        protected void GridVC_wid_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            string zhen = "";


          
            // Header, footer and pager rows are left untouched.
            if (e.Row.RowType == DataControlRowType.DataRow)//如果是数据行
            {
                zhen = formatstring(Convert.ToString(DataBinder.Eval(e.Row.DataItem, "urlFrom")));
                // A blank or whitespace-only referrer is shown as "直接输入" (direct entry).
                if (zhen == "")
                {
                    e.Row.Cells[2].Text = "直接输入";
                }
                else
                {
                    e.Row.Cells[2].Text = zhen;
                }

                // The stored ip must fit in UInt32 or Convert throws an OverflowException; the
                // value is then widened to UInt64 for the lookup.
                e.Row.Cells[4].Text = this.theIPAddressSQLCommand.getCountryCity((UInt64)Convert.ToUInt32(DataBinder.Eval(e.Row.DataItem, "ip")));

                e.Row.Cells[3].Text = formatstring(DataBinder.Eval(e.Row.DataItem, "urlCur").ToString());
            }
        }

        /// <summary>
        /// Blank input returns "". Any text that is not an http or https URL is HTML-encoded and
        /// cut to 34 characters. A 50-character URL becomes a link whose text is its first 34
        /// characters, while href and title keep the full attribute-encoded URL.
        /// </summary>
        private string formatstring(string nvalue)
        {

            if (nvalue.Trim() == "") { return nvalue.Trim(); }           
            string nurl = nvalue.Trim();
            string ntext = nurl.Length >= 35 ? nurl.Substring(0, 34) : nurl;
            if (!isWebUrl(nurl))
            {
                return HttpUtility.HtmlEncode(ntext);
            }
            string nattr = HttpUtility.HtmlAttributeEncode(nurl);
            if (nurl.Length >= 35)
            {
                return "<a href='" + nattr + "' target='_blank' title='" + nattr + "'>" + HttpUtility.HtmlEncode(ntext) + "</a>";
            }
            else
            {
                return "<a href='"+nattr+"' target='_blank' title='"+nattr+"'>"+HttpUtility.HtmlEncode(ntext)+"</a>";
            }
        }

        /// <summary>
        /// Only absolute URIs with an http or https scheme pass, so relative paths and other
        /// schemes are shown as plain text.
        /// </summary>
        private static bool isWebUrl(string nvalue)
        {
            Uri nuri;
            return Uri.TryCreate(nvalue, UriKind.Absolute, out nuri)
                && (nuri.Scheme == Uri.UriSchemeHttp || nuri.Scheme == Uri.UriSchemeHttps);
        }

        /// <summary>
        /// Runs in PreInit so the master page file is set before the master page hierarchy is
        /// applied.
        /// </summary>
        protected void Page_PreInit(Object sender, EventArgs e)
        {
            this.Page.Master.Master.MasterPageFile = new MasterConfig().getDefaultMaster();
        }
     
    }
}
