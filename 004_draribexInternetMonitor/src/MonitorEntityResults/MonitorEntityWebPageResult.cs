/*
 * Result type for web page monitoring that uses the "webpage" template type and a web page result
 * SQL command.
 */
namespace draribex.InternetMonitor.MonitorEntityResults
{
    using draribex.Public.ClientDB;
    using draribex.Public.PFW;
    using draribex.InternetMonitor.AlertContexts;
    using draribex.InternetMonitor.MonitorEntityORM;

    public class MonitorEntityWebPageResult : MonitorEntityTimeoutResult 
    {
        private draribex.InternetMonitor.MonitorEntityORM.WebPageResultSQLCommand theWebPageResultSQLCommand = new WebPageResultSQLCommand();

        public MonitorEntityWebPageResult() : base()
        {
            this.thetemplateType = "webpage";
        }
        public override string formatContext(string ncontext)
        {
            string Result = ncontext;
            // No web page placeholders are added here; formatting is left entirely to
            // MonitorEntityTimeoutResult.
            Result = base.formatContext(Result);
            return Result;
        }

        public override void RecordMonitorEntity(AlertContext nAlertContext,DBAgent nDBAgent)
        {
            // Only the shared DBAgent is handed to the SQL command here; no statement is run in
            // this method.
            this.theWebPageResultSQLCommand.DBAgent = nDBAgent;
        }

    }
}
