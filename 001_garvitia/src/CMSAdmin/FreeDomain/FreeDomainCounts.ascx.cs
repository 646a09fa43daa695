/*
 * User control that shows access counts for one free domain. The host sets theFreeDomain, already
 * loaded, and theDBAgent before Page_Load. Page_Load shows the domain name with a fixed suffix and
 * the access total, and binds the daily counts to a grid; row binding reformats the date column.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;

using draribex.FreeDomains;
using _garvitia.CMSResource.SourceCode;

namespace _garvitia.CMSAdmin.FreeDomain
{
    public partial class FreeDomainCounts : System.Web.UI.UserControl
    {
        public draribex.FreeDomains.FreeDomain theFreeDomain = new draribex.FreeDomains.FreeDomain();
        public draribex.Public.ClientDB.DBAgent theDBAgent = new draribex.Public.ClientDB.DBAgent();
        protected void Page_Load(object sender, EventArgs e)
        {
            theDBAgent.active();

            LabFreeDomainName.Text = theFreeDomain.Unit.DomainName + ".freedomain.example";
            LabDomainAccess.Text = theFreeDomain.Unit.DomainAccess.ToString();

            draribex.FreeDomains.DomainCounts theDomainCounts = theFreeDomain.Unit.DomainCounts;

            theGridView.DataSource = theDomainCounts.DataTable;
            theGridView.DataBind();


            // The count set and domain are closed after binding; the grid keeps the bound table.
            theDomainCounts.close();
            theFreeDomain.close();
        }



        /// <summary>
        /// Page_Load runs earlier in the same request and has already set DataSource, so rebinding
        /// here shows the same table at the new page index.
        /// </summary>
        protected void theGridView_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            theDBAgent.active();
            theGridView.PageIndex = e.NewPageIndex;
            theGridView.DataBind();
            
        }

        protected void theGridView_RowDataBound(object sender, GridViewRowEventArgs e)
        {

            if (e.Row.RowType == DataControlRowType.DataRow)
            {

                // Replaces the first cell with CountDate in the current culture's short date
                // format.
                e.Row.Cells[0].Text =  Convert.ToDateTime(DataBinder.Eval(e.Row.DataItem, "CountDate").ToString()).ToString("d");
            }



        }
    }
}
