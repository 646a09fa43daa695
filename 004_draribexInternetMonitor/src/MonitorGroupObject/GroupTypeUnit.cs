/*
 * Row object for one group type: its key, its name, a thread sleep value and how many monitor
 * objects one thread should handle. getThreadCount turns that per-thread figure into a thread
 * count. Two accessors load the monitor groups of this type with this unit's DBAgent, one caching
 * a single load and the other caching per server line key. load reads all four columns, update
 * writes all but the key, and insert writes no columns.
 */
using System;
using draribex.Public.PFW;
using System.Data;
namespace draribex.InternetMonitor.MonitorGroupObject
{
    public  class GroupTypeUnit : UnitClass
    {
        private string thegrouyTypeKey = "";

        public string grouyTypeKey
        {
            get { return thegrouyTypeKey.Trim(); }
            set { thegrouyTypeKey = value.Trim(); }
        }
        private string thegrouyTypeName = "";

        public string grouyTypeName
        {
            get { return thegrouyTypeName.Trim(); }
            set { thegrouyTypeName = value.Trim(); }
        }
        private int thethreadsleep=0;

        public int threadsleep
        {
            get { return thethreadsleep; }
            set { thethreadsleep = value; }
        }
        private int theeveryThreadMonitorCount=0;

        /// <summary>
        /// 一个线程监控的次数
        /// </summary>
        public int everyThreadMonitorCount
        {
            get { return theeveryThreadMonitorCount; }
            set { theeveryThreadMonitorCount = value; }
        }

        MonitorGroup theMonitorGroup;
        /// <summary>
        /// Loaded on first read by this unit's type key and reused afterwards.
        /// </summary>
        public MonitorGroup  MonitorGroup
        {
            get
            {
                if (theMonitorGroup == null)
                {
                    theMonitorGroup = new MonitorGroup();
                    theMonitorGroup.DBAgent = this.DBAgent;
                    theMonitorGroup.loadGrouyTypeKey(thegrouyTypeKey);
                }
                return theMonitorGroup;
            }
          
        }

        MonitorGroup theMonitorGroupServerLine;
        string theMonitorGroupServerLineKey;
        /// <summary>
        /// Single-entry cache keyed on the server line key: it reloads when nothing is cached yet
        /// or the key differs from the last one, so calls with "A", "A", "B", "A" load three times.
        /// </summary>
        public MonitorGroup getMonitorGroupServerLine(String  nServerLineKey)
        {
            if (theMonitorGroupServerLine == null || theMonitorGroupServerLineKey != nServerLineKey)
            {
                theMonitorGroupServerLineKey = nServerLineKey;
                theMonitorGroupServerLine = new MonitorGroup();
                theMonitorGroupServerLine.DBAgent = this.DBAgent;
                theMonitorGroupServerLine.loadGrouyTypeKeyServerLineKey(thegrouyTypeKey,nServerLineKey);
            }
            return theMonitorGroupServerLine;
        }
       
        /// <summary>
        /// Integer division of the object count by everyThreadMonitorCount, never below one. 25
        /// objects at 10 per thread gives 2; 5 objects gives 0, which is raised to 1; a per-thread
        /// count of 0 or less keeps the default of 1.
        /// </summary>
        public int getThreadCount(int  nMonitorObjectCount)
        {
            int grouyCOunt = 1;
            if (everyThreadMonitorCount > 0)
            {
               grouyCOunt=nMonitorObjectCount/everyThreadMonitorCount ;
            }
            if (grouyCOunt <= 0)
            {
                grouyCOunt = 1;
            }
            return grouyCOunt;
        }
        public override void initPriKey()
        {
           
        }
        public sealed override void load()
        {
            if(isRowCanLoad()==false){
                     return;
            }
            if (this.isCanLoad("grouyTypeKey"))
            {
                thegrouyTypeKey =Convert.ToString(DataRow["grouyTypeKey"]).Trim();
            }
            if (this.isCanLoad("grouyTypeName"))
            {
                thegrouyTypeName = Convert.ToString(DataRow["grouyTypeName"]).Trim();
            }
            if (this.isCanLoad("threadsleep"))
            {
                thethreadsleep = Convert.ToInt32(DataRow["threadsleep"]);
            }
            if (this.isCanLoad("everyThreadMonitorCount"))
            {
                theeveryThreadMonitorCount = Convert.ToInt32(DataRow["everyThreadMonitorCount"]);
            }
           
           
        }

        /// <summary>
        /// Writes no columns after the row check.
        /// </summary>
        public sealed override void insert()
        {
            if (this.isRowCanInsert() == false)
            {
                return;
            }
        }

        /// <summary>
        /// The key column is left untouched; only name, sleep and per-thread count are written,
        /// inside one BeginEdit/EndEdit pair.
        /// </summary>
        public sealed override void update()
        {
            if (this.isRowCanUpdate() == false)
            {
                return;
            }
            DataRow.BeginEdit();
            if (this.isCanEdit("grouyTypeName", thegrouyTypeName))
            {
                DataRow["grouyTypeName"] = thegrouyTypeName;
            }
            if (this.isCanEdit("threadsleep", thethreadsleep))
            {
                DataRow["threadsleep"] = thethreadsleep;
            }
            if (this.isCanEdit("everyThreadMonitorCount", theeveryThreadMonitorCount))
            {
                DataRow["everyThreadMonitorCount"] = theeveryThreadMonitorCount;
            }
            DataRow.EndEdit();
        }
    }

}
