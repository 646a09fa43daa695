/*
 * Drop-down menu for one monitor object that turns the chosen entry into a redirect. The hosting
 * page sets MonitorObjectKey. When the selection changes, the handler maps the index to the edit
 * page, the alert-group page or one of four chart views, appends the key and redirects.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace _garvitia.CMSAdmin.InternetMonitor.ownControl
{
    public class DropDownListMonitotObjectMenu : System.Web.UI.UserControl
    {
        protected System.Web.UI.WebControls.DropDownList DDLMonitotObjectMenu;

        /// <summary>
        /// Stays 0 unless the hosting page assigns it, in which case every link carries
        /// MonitorObjectKey=0.
        /// </summary>
        public int MonitorObjectKey = 0;

        protected void Page_Load(object sender, EventArgs e)
        {
           
        }

        protected void DropDownListMonitotObjectMenu_SelectedIndexChanged(object sender, EventArgs e)
        {
            string forwardUrl = "/CMSAdmin/InternetMonitor/";

            // Example: index 4 with key 12 gives
            // /CMSAdmin/InternetMonitor/MonitorObjectChar.aspx?CharType=timeout&MonitorObjectKey=12;
            // index 0 or any index above 6 keeps the bare folder path.
            switch (this.DDLMonitotObjectMenu.SelectedIndex)
            { 
                case 1:
                    forwardUrl = forwardUrl + "EditMonitorObject.aspx?m=u&MonitorObjectKey=" + MonitorObjectKey;
                    break;
                case 2:
                    forwardUrl = forwardUrl + "EditMonitorAlertGroup.aspx?MonitorObjectKey=" + MonitorObjectKey;
                    break;
                case 3:
                    forwardUrl = forwardUrl + "MonitorObjectChar.aspx?MonitorObjectKey=" + MonitorObjectKey;
                    break;
                case 4:
                    forwardUrl = forwardUrl + "MonitorObjectChar.aspx?CharType=timeout&MonitorObjectKey=" + MonitorObjectKey;
                    break;
                 case 5:
                    forwardUrl = forwardUrl + "MonitorObjectChar.aspx?CharType=record&MonitorObjectKey=" + MonitorObjectKey;
                    break;
                 case 6:
                    forwardUrl = forwardUrl + "MonitorObjectChar.aspx?CharType=send&MonitorObjectKey=" + MonitorObjectKey;
                    break;
            }

            this.Page.Response.Redirect(forwardUrl);
        }
}
}
