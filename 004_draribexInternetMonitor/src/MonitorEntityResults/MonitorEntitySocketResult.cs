/*
 * Socket check result that formats text as the timeout result base does, with the template type
 * "socket". Recording hands the SQL built from the result, the entity key and the current server
 * line key to the shared MonitorSQLUpdate queue.
 */
using draribex.Public.ClientDB;
using draribex.Public.PFW;

using draribex.InternetMonitor.Control;
using draribex.InternetMonitor.AlertContexts;
using draribex.InternetMonitor.MonitorEntityORM;

namespace draribex.InternetMonitor.MonitorEntityResults
{
    public class MonitorEntitySocketResult : MonitorEntityTimeoutResult
    {
        /// <summary>
        /// One command object is kept per result and reused on every RecordMonitorEntity call, with
        /// its DBAgent replaced each time.
        /// </summary>
        private draribex.InternetMonitor.MonitorEntityORM.SocketResultSQLCommand theSocketResultSQLCommand = new SocketResultSQLCommand();


        public MonitorEntitySocketResult()
            : base()
        {          
            // Selects the socket templates in the base result's formatting.
            thetemplateType = "socket";
        }




        private string theIP = "";
        public string IP
        {
            set
            {
                theIP = value;
            }
            get
            {
                return theIP;
            }
        }


        /// <summary>
        /// Currently only passes the text through the base formatting.
        /// </summary>
        public override string formatContext(string ncontext)
        {
            string strreturn = ncontext;

            strreturn = base.formatContext(strreturn);

            return strreturn;
        }



        // 记录监视对象返回的结果
        public override void RecordMonitorEntity(AlertContext nAlertContext, DBAgent nDBAgent)
        {
            theSocketResultSQLCommand.DBAgent = nDBAgent;
            // The value returned by insert is passed to MonitorSQLUpdate.add rather than being
            // used here.
            draribex.InternetMonitor.Control.MonitorSQLUpdate.add( theSocketResultSQLCommand.insert(nAlertContext.MonitorObjectUnit.MonitorEntityKey , this, draribex.InternetMonitor.Lines.MonitorServerLine.getServerLineKey()));
            
        }
    }


}
