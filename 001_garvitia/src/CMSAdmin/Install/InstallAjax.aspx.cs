/*
 * Runs the actual install for an ajax request, but only while the config reports isInstall as "0".
 * It builds InstallCMS and calls Install with the database and admin details taken from the query
 * string, then writes "1". Any other isInstall value produces an empty response.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
namespace _garvitia.CMSAdmin.Install
{
    public class InstallAjax : System.Web.UI.Page
    {
        private _garvitia.CMSResource.SourceCode.InstallCMS theInstallCMS;

        private draribex.Public.ClientDB.DBAgent theDBAgent = new draribex.Public.ClientDB.DBAgent();
        protected void Page_Load(object sender, EventArgs e)
        {
            _garvitia.CMSResource.SourceCode.Config.CMSConfig theConfig =new _garvitia.CMSResource.SourceCode.Config.CMSConfig();
            if (theConfig.getisInstall() == "0")
            {
                this.theInstallCMS = new  _garvitia.CMSResource.SourceCode.InstallCMS(this);
                ArrayList nSqlFile = new ArrayList();
                // The extra script "MSSQL_IPAddress.sql" is queued only when AddIP is exactly
                // "false". The install form sends the checkbox state as "true" or "false", so an
                // unchecked box adds the file.
                if (Request.QueryString["AddIP"] == "false")
                {
                    nSqlFile.Add("MSSQL_IPAddress.sql");
                }
                this.theInstallCMS.Install(Request.QueryString["DBServer"], Request.QueryString["DBName"], Request.QueryString["DBUser"], Request.QueryString["DBPassword"], Request.QueryString["AdminUser"], Request.QueryString["AdminPasword"], nSqlFile);
                // "1" is written only after Install returns; an exception inside Install means it
                // is never written.
                Response.Write("1");
            }
        }
}
}
