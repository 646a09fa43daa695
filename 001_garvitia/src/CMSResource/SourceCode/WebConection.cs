/*
 * Builds the database agent shared by the site. It reads the "cmsdbype" app setting and picks SQL
 * Server with the "cmsmssql" connection string for "1", or Access over OLE DB for "2". It then
 * activates the connection and returns it; the callers shown close it themselves.
 */
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using draribex.Public.Web;
using draribex.Public.ClientDB;


namespace _garvitia.CMSResource.SourceCode
{
    /// <summary>
    ///全站连接定制
    /// </summary>
    public class WebConection
    {
        static public DBAgent getDBAgent()
        {
            string ntypestring = System.Configuration.ConfigurationSettings.AppSettings["cmsdbype"];
            DBAgent nDBAgent = new DBAgent();
            // Any other value, including a missing setting, matches no case, so this method sets
            // neither type nor driver before activeConnection runs.
            switch (ntypestring)
            {
                case "1":
                    nDBAgent.DBType = MSSQLDBType.getInstance();
                    nDBAgent.DriverType = new SQLDriverType();
                    nDBAgent.DBdriver = System.Configuration.ConfigurationSettings.AppSettings["cmsmssql"];
                    break;
                case "2":
                    nDBAgent.DBType = AccessDBType.getInstance();
                    nDBAgent.DriverType = new OLEDriverType();
                    break;
            }
            

            nDBAgent.activeConnection();

            return nDBAgent;
        }
    }
}
