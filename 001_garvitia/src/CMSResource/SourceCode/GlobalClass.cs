/*
 * Sets up process-wide logging and configuration paths. When isInit is false, initGlobal
 * initialises AlertLog, calls ServerMapPath.getServerPath, and then sets
 * ServerMapPath.ConfigFilePath to the relative \CMSResource\Config folder.
 */
namespace _garvitia.CMSResource.SourceCode
{
    #region using
    using System.Xml.Xsl;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using draribex.Public.PFW;
    using draribex.Public.Function;
    using draribex.Public.Config;
    using draribex.Public.Log;
    #endregion

    public static class GlobalClass
    {
        private static bool isInit = false;
        public static void initGlobal()
        {
            if (!isInit)
            {
                AlertLog.initLog();
                ServerMapPath.getServerPath();
                ServerMapPath.ConfigFilePath = @"\CMSResource\Config";
            }
        }
    }
}
