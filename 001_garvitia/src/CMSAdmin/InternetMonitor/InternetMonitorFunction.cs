/*
 * Maps status text from the internet monitor to icon image paths under /CMSAdmin/Images/Icon. Each
 * static method switches on the exact string it receives, so the caller's text must match a case
 * label character for character. Every method except MonitorStat returns an empty string for an
 * unmatched or null value.
 */
namespace _garvitia.CMSAdmin.InternetMonitor
{
    #region using
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    #endregion

    public class InternetMonitorFunction
    {
        public static string RunStat(string nMessage)
        {
            string tReturnString = "";
            // Only "运行" (running) and "暂停" (paused) are recognised; any other status returns "",
            // so a new status needs its own case here.
            switch (nMessage)
            {
                case "运行":
                    tReturnString = "/CMSAdmin/Images/Icon/run.gif";
                    break;
                case "暂停":
                    tReturnString = "/CMSAdmin/Images/Icon/pause.gif";
                    break;
            }
            return tReturnString;
        }

        public static string DefaultStat(string nMessage)
        {
            string tReturnString = "";
            switch (nMessage)
            {
                case "默认":
                    tReturnString = "/CMSAdmin/Images/Icon/default.gif";
                    break;
                case "非默认":
                    tReturnString = "/CMSAdmin/Images/Icon/normal.gif";
                    break;
            }
            return tReturnString;
        }

        public static string MonitorStat(string nMessage)
        {
            string tReturnString = "";
            // Unlike the other methods, this one falls back to the success icon. Any value other
            // than "失败" or "离线", including null or an empty string, is shown as success.gif.
            switch (nMessage)
            {
                case "失败":
                    tReturnString = "/CMSAdmin/Images/Icon/error.gif";
                    break;
                case "离线":
                    tReturnString = "/CMSAdmin/Images/Icon/offline.gif";
                    break;
                default:
                    tReturnString = "/CMSAdmin/Images/Icon/success.gif";
                    break;
            }
            return tReturnString;
        }

        public static string MonitorRecordResultStat(string nMessage)
        {
            string tReturnString = "";
            // Here success needs the exact text "成功"; unlike MonitorStat, an unknown result gets
            // no icon path at all.
            switch (nMessage)
            {
                case "失败":
                    tReturnString = "/CMSAdmin/Images/Icon/error.gif";
                    break;
                case "成功":
                    tReturnString = "/CMSAdmin/Images/Icon/success.gif";
                    break;
            }
            return tReturnString;
        }

        public static string MonitorGroupActive(string nMessage)
        {
            string tReturnString = "";
            switch (nMessage)
            {
                case "已激活":
                    tReturnString = "/CMSAdmin/Images/Icon/active.gif";
                    break;
                case "未激活":
                    tReturnString = "/CMSAdmin/Images/Icon/noactive.gif";
                    break;
            }
            return tReturnString;
        }
    }
}
