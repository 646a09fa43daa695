using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace _garvitia.CMSAdmin.Count
{
    public class ShowScript : System.Web.UI.UserControl
    {

        private draribex.Count.Config.CountConfig theCountConfig = new draribex.Count.Config.CountConfig();
        public string wid = "";
        protected void Page_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Builds the script tag that loads the count script for the current wid.
        /// </summary>
        public string getscript()
        {
            if (theCountConfig.getIsAdd() == "1")
            {
                return "<script language=\"javascript\" type=\"text/javascript\" src=\"" +theCountConfig.getJsFile(wid) + "\"></script>";
            }
            else
            {
                // Any value other than "1" declares draribexjsdomain in a first script tag, so it
                // is set before the count file loads from the site domain.
                return "<script type=\"text/javascript\">var draribexjsdomain=\"http://" + draribex.Public.Config.ServerMapPath.getWebSiteDomain() + "\";</script><script language=\"javascript\" type=\"text/javascript\" src=\"http://" + draribex.Public.Config.ServerMapPath.getWebSiteDomain() + theCountConfig.getJsFile(wid) + "\"></script>";
            }
        }
    }
}
