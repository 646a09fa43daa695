/*
 * Table wrapper for the rows linking monitor groups to server lines, keyed on the two columns
 * together. loadMonitorGroupKey closes the current result, builds a select for one group and
 * refreshes. Unit exposes the current row as a MonitorGroupServerLineUnit created by newObject.
 */
using draribex.Public.PFW;
using System.Data.SqlClient;
using draribex.Public.ClientDB;
namespace draribex.InternetMonitor.Lines
{
   public  class MonitorGroupServerLine : FullControl
    {
        public MonitorGroupServerLine()
        {

                PKey = "MonitorGroupKey+ServerLineKey";
                TableName = "draribex_InternetMonitor_MonitorGroupServerLine";
                singleData = this.newObject();
                haveCacheObject = false;
   
        }

        

        public void loadMonitorGroupKey(int nMonitorGroupKey)
        {
            close();
            // The group key is an int, so the text concatenated into the query is its decimal
            // digits.
            SQLText = "select * from " + TableName + "   where MonitorGroupKey=" + nMonitorGroupKey;
            refresh();
        }
        public MonitorGroupServerLineUnit Unit
        {
            get { return (MonitorGroupServerLineUnit)singleData; }

        }
       
        protected override UnitClass newObject()
        {

            return new MonitorGroupServerLineUnit();
        }
    }
   
}
