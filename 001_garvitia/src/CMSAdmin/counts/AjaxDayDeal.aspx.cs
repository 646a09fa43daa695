/*
 * Ajax endpoint for the statistics admin. After the admin check it opens a connection. When the
 * filtered "type" query value is "days", it first runs the per-day processing for the current site
 * id. In both branches it then starts the page count for the current time, unless one is already
 * running for that wid. It writes "1" on success, or logs the error and writes the exception
 * message.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using draribex.Public.Web;
using draribex.Count.Control;
using draribex.Public.Log;
using _garvitia.CMSResource.SourceCode;
using _garvitia.CMSAdmin.Permission;
using draribex.Public.ClientDB;

namespace _garvitia.CMSAdmin.counts
{
    public class AjaxDayDeal : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            AdminCheck.Check(this);
            try
            {
                DBAgent ndb = new DBAgent();
                ndb = WebConection.getDBAgent();

                // The value is passed through SQLFilter.Filter1Common before comparing; any value
                // other than "days", including a missing one, takes the else branch.
                if (SQLFilter.Filter1Common(Request.QueryString["type"]) == "days")
                {
                    CountTotal today = new CountTotal();
                    today.DBAgent = ndb;
                    today.EveryDayDeal(global::_garvitia.CMSAdmin.counts.Permission.AdminCheckCount.getWid(this));

                    // getwidPageIsRuning is static and is checked before an AutoRun is created, so
                    // a request made while a count runs for the same wid skips CountPageWid.
                    if (AutoRun.getwidPageIsRuning(global::_garvitia.CMSAdmin.counts.Permission.AdminCheckCount.getWid(this)) == false)
                    {
                        AutoRun nAutoRun = new AutoRun();
                        nAutoRun.DBAgent = ndb;
                        nAutoRun.CountPageWid(DateTime.Now, global::_garvitia.CMSAdmin.counts.Permission.AdminCheckCount.getWid(this));
                    }

                }
                else
                {
                    if (AutoRun.getwidPageIsRuning(global::_garvitia.CMSAdmin.counts.Permission.AdminCheckCount.getWid(this)) == false)
                    {
                        AutoRun nAutoRun = new AutoRun();
                        nAutoRun.DBAgent = ndb;
                        nAutoRun.CountPageWid(DateTime.Now, global::_garvitia.CMSAdmin.counts.Permission.AdminCheckCount.getWid(this));
                    }

                }

                ndb.close();

                // The caller gets "1" as the success marker; any other text is an exception
                // message.
                Response.Write("1");
            }
            catch (Exception ex)
            {
                AlertLog.setError(ex, "更新当天出错");
                Response.Write(ex.Message);
            }


        }
    }
}
