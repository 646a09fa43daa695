/*
 * Builds the HTML table rows for the per-day totals page. After the permission check it loads all
 * daily count totals through a database agent, walks the records into AllCount, and then closes
 * the agent.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using draribex.Public.ClientDB;
using draribex.FreeDomains;

using _garvitia.CMSResource.SourceCode;
using _garvitia.CMSMaster.FreeDomain.Permission; 

namespace _garvitia.CMSMaster.FreeDomain
{
    public partial class DayCount : System.Web.UI.Page
    {

        /// <summary>
        /// Collects one row with a date cell and a count cell for each day. It stays an empty
        /// string when no totals exist.
        /// </summary>
        protected string AllCount = "";

        DBAgent theDBAgent = new DBAgent();

        protected void Page_Load(object sender, EventArgs e)
        {
            CMSMasterFreeDomainCheck.Check(this);

            DomainCounts theDayCounts = new DomainCounts();

            theDBAgent = WebConection.getDBAgent();
            theDayCounts.DBAgent = theDBAgent;
            theDayCounts.LoadAllCountTotal();  //加载页面的统计信息


            // The do-while reads the current record before it advances. The emptiness check keeps
            // it from reading Unit on an empty result.
            if (!theDayCounts.isEmpty())
            {

                do
                {
                    AllCount += "<tr>";
                    AllCount += "<td>";
                    // The "d" format gives the short date pattern of the current culture, so the
                    // shown date depends on the server's culture settings.
                    AllCount += theDayCounts.Unit.CountDate.ToString("d");
                    AllCount += "</td>";
                    AllCount += "<td>";
                    AllCount += theDayCounts.Unit.Counts.ToString();
                    AllCount += "</td>";
                    AllCount += "</tr>";

                }
                while (theDayCounts.nextRecord());
            }

            theDBAgent.close();
        }
    }
}
