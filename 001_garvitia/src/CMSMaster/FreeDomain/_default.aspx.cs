/*
 * Admin search page for free domains. Each load runs ButtonSelect_Click, which filters by the name
 * text box and the selected status, shows the row count and binds the grid. The grid markup calls
 * the Format methods per row to turn raw columns into text, HTML and Deal.aspx links. FormatUserID
 * and FormatSiteType query theDBAgent, so binding must finish before Page_Load closes that
 * connection.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

using _garvitia.CMSMaster.FreeDomain.Permission;

using _garvitia.CMSResource.SourceCode.Control;

using draribex.Public.ClientDB;
using draribex.Public.Web;
using draribex.FreeDomains;
using draribex.UserActor;

namespace _garvitia.CMSMaster.FreeDomain
{
    public class _default : System.Web.UI.Page
    {
        protected Label LabCount;
        protected TextBox TBDomainName;
        protected DropDownList DropDownListDomainStat;
        protected Button ButtonSelect;
        protected GridView theGridView;

        DBAgent theDBAgent = new DBAgent();
        draribex.FreeDomains.FreeDomain theFreeDomain = new draribex.FreeDomains.FreeDomain();
        User theUser = new User();
        SiteType theSiteType = new SiteType();

        protected void Page_Load(object sender, EventArgs e)
        {
            _garvitia.CMSMaster.FreeDomain.Permission.CMSMasterFreeDomainCheck.Check(this);

            theDBAgent = _garvitia.CMSResource.SourceCode.WebConection.getDBAgent();
            // Calling the click handler here fills the grid on the first visit and on every
            // postback. A real button click then runs the same query again in its own handler.
            ButtonSelect_Click(sender, e);
            theDBAgent.close();
        }

        /// <summary>
        /// Resolves a user ID column to the user name with one database lookup per call, that is,
        /// one per grid row.
        /// </summary>
        protected string FormatUserID(object nvalue)
        {
            theUser.DBAgent = theDBAgent;
            theUser.LoadUserID(Convert.ToInt32(nvalue));
            return theUser.Unit.UserName;
        }

        /// <summary>
        /// Resolves a site type key to its name, also with one lookup per row.
        /// </summary>
        protected string FormatSiteType(object nvalue)
        {
            theSiteType.DBAgent = theDBAgent;
            theSiteType.loadSiteTypeKey(Convert.ToInt32(nvalue));
            return theSiteType.Unit.SiteTypeName;
        }

        /// <summary>
        /// Builds the Deal.aspx link that blacklists this domain prefix; the value is appended
        /// without encoding.
        /// </summary>
        protected string FormatDomainName(object nvalue)
        {
            return "Deal.aspx?dealType=DomainName&DomainName=" + nvalue.ToString();
        }

        protected string FormatDomainToUrlDeal(object nvalue)
        {
            return "Deal.aspx?dealType=DomainToUrlDeal&DomainToUrlDeal=" + nvalue.ToString();
        }

        /// <summary>
        /// Maps status codes to display HTML: 0 unaudited, 1 auto-approved, 2 manually approved, 3
        /// locked, 4 rejected. Any other value gives an empty string.
        /// </summary>
        protected string FormatDomainStat(object nvalue)
        {
            string sReturn = "";
            switch (nvalue.ToString())
            {
                case "0":
                    { sReturn = "<font color=red><b>未审核</b></font>"; break; }
                case "1":
                    { sReturn = "<font color=blue>自动审核开通</b>"; break; }
                case "2":
                    { sReturn = "<font color=blue><b>手工审核开通</b></font>"; break; }
                case "3":
                    { sReturn = "锁定"; break; }
                case "4":
                    { sReturn = "<b>审核不通过</b>"; break; }
            }
            return sReturn;
        }

        /// <summary>
        /// Builds the main action link. Status 0 gives Audit, 1 or 2 give AuditNO, and 3 gives an
        /// empty string. Any other value, including 4, returns the URL ending in "dealType=", which
        /// Deal.aspx ignores. Example: status 0 with key 15 gives
        /// "Deal.aspx?FreeDomainKey=15&amp;dealType=Audit".
        /// </summary>
        protected string FormatDomainStatUrl(object nvalue, object nFreeDomainKey)
        {
            string sResult = "Deal.aspx?FreeDomainKey=" + nFreeDomainKey.ToString() + "&dealType=";
            switch (nvalue.ToString())
            {
                case "0":
                    { sResult += "Audit"; break; }
                case "1":
                    { sResult += "AuditNO"; break; }
                case "2":
                    { sResult += "AuditNO"; break; }
                case "3":
                    { sResult = ""; break; }
            }
            return sResult;
        }

        /// <summary>
        /// Link text that pairs with FormatDomainStatUrl: pass for status 0, fail for 1 and 2, and
        /// empty otherwise.
        /// </summary>
        protected string FormatDomainStatUrlText(object nvalue)
        {
            string sReturn = "";
            switch (nvalue.ToString())
            {
                case "0":
                    { sReturn = "【通过审核】"; break; }
                case "1":
                    { sReturn = "【不通过审核】"; break; }
                case "2":
                    { sReturn = "【不通过审核】"; break; }
            }
            return sReturn;
        }

        /// <summary>
        /// A second link, only for unaudited rows (status 0), so they can be rejected directly. It
        /// is empty for every other status.
        /// </summary>
        protected string FormatDomainStatUrlNoAduit(object nvalue, object nFreeDomainKey)
        {
            if (nvalue.ToString() == "0")
            {
                return "Deal.aspx?FreeDomainKey=" + nFreeDomainKey.ToString() + "&dealType=AuditNO";
            }
            return "";
        }

        protected string FormatDomainStatUrlTextNoAduit(object nvalue)
        {
            if (nvalue.ToString() == "0")
            {
                return "【不通过审核】";
            }
            return "";
        }

        protected void Page_PreInit(object sender, EventArgs e)
        {
            this.Page.Master.Master.MasterPageFile = new _garvitia.CMSResource.SourceCode.Config.MasterConfig().getDefaultMaster();
        }

        protected void theGridView_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            theDBAgent.active();
            theGridView.PageIndex = e.NewPageIndex;
            theGridView.DataBind();
        }

        /// <summary>
        /// The dropdown's selected value goes through Convert.ToInt32, so every option value must
        /// be numeric.
        /// </summary>
        protected void ButtonSelect_Click(object sender, EventArgs e)
        {
            theDBAgent.active();
            theFreeDomain.DBAgent = theDBAgent;
            theFreeDomain.LoadSelect(TBDomainName.Text, Convert.ToInt32(DropDownListDomainStat.SelectedValue));
            LabCount.Text = theFreeDomain.count().ToString();
            theGridView.DataSource = theFreeDomain.DataTable;
            theGridView.DataBind();
        }
    }
}
