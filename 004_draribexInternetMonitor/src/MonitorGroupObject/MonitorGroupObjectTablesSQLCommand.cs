/*
 * Counts the monitor objects in all monitor groups owned by one user with a single parameterized
 * count query. The query runs through a reader helper that uses this command's DBAgent.
 */
using System;
using draribex.Public.PFW;
using System.Data.SqlClient;
using draribex.Public.ClientDB;

namespace draribex.InternetMonitor.MonitorGroupObject
{
    public class MonitorGroupObjectTablesSQLCommand : ClassSQLCommand
    {
        public int getMonitorObjectCount(int nUserID)
        {
            ReaderControlParameter theReaderControlParameter = new ReaderControlParameter();
            theReaderControlParameter.DBAgent = DBAgent;
            theReaderControlParameter.SQLText = "select count(*) from draribex_InternetMonitor_MonitorObject where MonitorGroupKey in ( select MonitorGroupKey from draribex_InternetMonitor_MonitorGroup where UserID=@UserID)";
            theReaderControlParameter.initCommand();
            theReaderControlParameter.addParameter(nUserID, "@UserID");
            theReaderControlParameter.loadReader();
            // count(*) yields one row, so column 0 is the total, 0 when the user owns no groups;
            // the reader is closed before the value is returned.
            int count = System.Convert.ToInt32(theReaderControlParameter.DataReader[0]);
            theReaderControlParameter.closeReader();
            theReaderControlParameter = null;
            return count;
        }
    }
}
