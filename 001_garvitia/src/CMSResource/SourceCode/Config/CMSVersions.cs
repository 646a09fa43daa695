/*
 * Fixed version data for the statistics module. Three getters return the version number, date and
 * note strings, and getCountVersionString joins them into one line. The line labels each part in
 * Chinese as version number, version date and version notes.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace _garvitia.CMSResource.SourceCode.Config
{
    /// <summary>
    /// 版本控制
    /// </summary>
    public static class CMSVersions
    {
        static public string getCountVersionNO()
        {

            return "1.01(beta)";
        }
        static public string getCountVersionDate()
        {

            return "2010-09-30";
        }
        static public string getCountVersionNotes()
        {

            return "永久免费";
        }
        static public string getCountVersionString()
        {

            return "版本号(" + getCountVersionNO() + ")  版本日期(" + getCountVersionDate() + ")  版本说明(" + getCountVersionNotes() + ")";
        }




    }
}
