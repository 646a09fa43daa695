/*
 * Reads CMSAdmin settings from the CMSAdmin.config file under the server path. The first instance
 * constructed creates one static NormalConfig pointing at that file, and every later instance and
 * call reuses it. getMenu is a shortcut for the "menu" key; getMenuValue reads any key by name.
 */
namespace _garvitia.CMSResource.SourceCode.Config
{
    #region using
    using System.Xml.Xsl;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using System.Xml.Serialization;
    using draribex.Public.PFW;
    using draribex.Public.Function;
    using draribex.Public.Config;
    using draribex.Public.Log;
    #endregion

    /// <summary>
    /// CMSAdmin配置
    /// </summary>
    public class CMSAdminConfig
    {
        /// <summary>
        /// Shared by all instances and null until a constructor first runs; the file path is fixed
        /// at that moment.
        /// </summary>
        private static NormalConfig theNormalConfig = null;
        public CMSAdminConfig()
        {
            if (theNormalConfig == null)
            {
                theNormalConfig = new NormalConfig();
                theNormalConfig.confile = ServerMapPath.getServerPath() + @"CMSResource\Config\CMSAdmin.config";
            }
        }

        public string getMenu()
        {
            return theNormalConfig.getValue("menu");
        }
        public string getMenuValue(string nFiled)
        {
            return theNormalConfig.getValue(nFiled);
        }
    }
}
