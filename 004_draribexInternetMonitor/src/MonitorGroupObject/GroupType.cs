/*
 * Table wrapper for group type rows with two loaders, each of which closes the current result,
 * sets SQLText and refreshes. Unit exposes the current row as a GroupTypeUnit.
 */
using draribex.Public.PFW;
using System.Data.SqlClient;
using draribex.Public.ClientDB;
namespace draribex.InternetMonitor.MonitorGroupObject
{
    public  class GroupType : FullControl
    {
        public GroupType()
        {

            PKey = "GrouyTypeKey";
            TableName = "draribex_InternetMonitor_GroupType";
            singleData = this.newObject();
            haveCacheObject = false;

        }
       
        public void loadInGrouyTypeKey(string nGrouyTypeKey)
        {
            close();
            // The argument is placed verbatim inside the IN list, so the caller must pass text
            // that is already a valid SQL list of keys.
            SQLText = "select * from " + TableName + "   where GrouyTypeKey in (" + nGrouyTypeKey + ")";
            refresh();
        }
        public void loadGrouyTypeKey(string nGrouyTypeKey)
        {
            close();
            SQLText = "select * from " + TableName + "   where GrouyTypeKey=@GrouyTypeKey";
            // initCommand sets up the command so addParameter can bind @GrouyTypeKey before
            // refresh runs the query.
            initCommand();
            addParameter(nGrouyTypeKey, "@GrouyTypeKey");
            refresh();
        }
        public GroupTypeUnit Unit
        {
            get { return (GroupTypeUnit)singleData; }

        }
        protected override UnitClass newObject()
        {

            return new GroupTypeUnit();
        }

        
    }

}
