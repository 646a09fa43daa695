/*
 * Shows the "m" request value HTML-encoded as a message. The "t" value sets the link target: "b"
 * goes back in browser history, and "r" goes to the "url" value only when IsLocalUrl accepts it.
 * Any other or missing type leaves the link as the markup defined it.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;


namespace _garvitia.CMSAdmin
{
    public class Message : System.Web.UI.Page
    {
        protected Label LabMessage;
        protected HyperLink HyperLink;

        protected void Page_Load(object sender, EventArgs e)
        {
            LabMessage.Text = HttpUtility.HtmlEncode(Request["m"]);
            string sType = Request["t"];
            switch (sType)
            {
                case "b":
                    HyperLink.NavigateUrl = "javascript:history.back()";
                    break;

                case "r":
                    string sUrl = Request["url"];
                    if (IsLocalUrl(sUrl))
                    {
                        HyperLink.NavigateUrl = sUrl;
                    }
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// ASP.NET only accepts a master page assignment during PreInit, so it cannot be moved to
        /// Page_Load.
        /// </summary>
        protected void Page_PreInit(object sender, EventArgs e)
        {
            this.Page.MasterPageFile = new _garvitia.CMSResource.SourceCode.Config.MasterConfig().getDefaultMaster();
        }

        private static bool IsLocalUrl(string nUrl)
        {
            if (String.IsNullOrEmpty(nUrl))
            {
                return false;
            }
            foreach (char c in nUrl)
            {
                if (Char.IsControl(c) || Char.IsWhiteSpace(c))
                {
                    return false;
                }
            }
            if (nUrl.Length > 1 && (nUrl[0] == '/' || nUrl[0] == '\\') && (nUrl[1] == '/' || nUrl[1] == '\\'))
            {
                return false;
            }
            int iColon = nUrl.IndexOf(':');
            int iSeparator = nUrl.IndexOfAny(new char[] { '/', '\\', '?', '#' });
            if (iColon >= 0 && (iSeparator < 0 || iColon < iSeparator))
            {
                return false;
            }
            return true;
        }
    }
}
