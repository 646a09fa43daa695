/*
 * Reads rows from the draribex_InternetMonitor_MonitorGroupUpdate table through the FullControl
 * base class and exposes the current row as a MonitorGroupUpdateUnit. Each load method closes any
 * previous result, builds a parameterised SELECT, calls initCommand, adds its parameters, then
 * calls refresh. The unit copies the row's columns into trimmed fields in load. It can lazily
 * fetch its MonitorGroup using the same DBAgent.
 */
using System.Data;

using draribex.Public.PFW;

namespace draribex.InternetMonitor.MonitorObjectUpdate
{
    public class MonitorGroupUpdate : FullControl
    {
        public MonitorGroupUpdate()
        {
            this.PKey = "MonitorGroupUpdateKey";
            this.TableName = "draribex_InternetMonitor_MonitorGroupUpdate";
            // newObject supplies the MonitorGroupUpdateUnit that the Unit property casts
            // singleData back to.
            this.singleData = this.newObject();
            this.haveCacheObject = false;
        }

        public void loadGroupTypeKey(string nGroupTypeKey, string nServerLineKey)
        {
            // Closes any earlier query before SQLText and the command are rebuilt.
            close();
            this.SQLText = "select * from  " + this.TableName + "  where ServerLineKey=@ServerLineKey";
            // The value "all" drops the GroupTypeKey filter and returns every row for the server
            // line. The same test below decides whether its parameter is added, which keeps the
            // SQL text and the parameters in step.
            if (nGroupTypeKey != "all")
            {
                this.SQLText = this.SQLText + "   and GroupTypeKey =@GroupTypeKey";
            }
            // Parameters are added only after initCommand, once SQLText is complete.
            this.initCommand();
            // A null key is sent as an empty string rather than as null.
            this.addParameter(nServerLineKey ?? "", "@ServerLineKey");
            if (nGroupTypeKey != "all")
            {
                this.addParameter(nGroupTypeKey ?? "", "@GroupTypeKey");
            }
            this.refresh();
        }

        public void LoadMonitorGroupKey(int nMonitorGroupKey)
        {
            close();
            this.SQLText = "select * from  " + this.TableName + "  where MonitorGroupKey=@MonitorGroupKey";
            this.initCommand();
            this.addParameter(nMonitorGroupKey, "@MonitorGroupKey");
            this.refresh();
        }

        public MonitorGroupUpdateUnit Unit
        {
            get
            {
                return (MonitorGroupUpdateUnit)this.singleData;
            }

        }

        protected override UnitClass newObject()
        {
            return new MonitorGroupUpdateUnit();
        }

    }

    public class MonitorGroupUpdateUnit : UnitClass
    {
        private int theMonitorGroupUpdateKey = 00;
        public int MonitorGroupUpdateKey
        {
            get
            {
                return theMonitorGroupUpdateKey;
            }
            set
            {
                this.theMonitorGroupUpdateKey = value;
            }
        }
        private int theMonitorGroupKey = 00;
        public int MonitorGroupKey
        {
            get
            {
                return theMonitorGroupKey;
            }
            set
            {
                this.theMonitorGroupKey = value;
            }
        }

        private string theupdateStat = "";
        public string updateStat
        {
            get
            {
                return this.theupdateStat.Trim();
            }
            set
            {
                // Values are trimmed on both set and get. Setting null throws
                // NullReferenceException from Trim.
                this.theupdateStat = value.Trim();
            }
        }

        private string theGroupTypeKey = "";
        public string GroupTypeKey
        {
            get
            {
                return this.theGroupTypeKey.Trim();
            }
            set
            {
                this.theGroupTypeKey = value.Trim();
            }
        }

        private MonitorGroupObject.MonitorGroup theMonitorGroup = null;
        public MonitorGroupObject.MonitorGroup MonitorGroup
        {
            get
            {
                // The group is loaded once, on first access, using the key held at that moment.
                // Changing MonitorGroupKey afterwards does not reload it.
                if (theMonitorGroup == null)
                {
                    theMonitorGroup = new MonitorGroupObject.MonitorGroup();
                    // Shares this unit's DBAgent, so the group is read through the same database
                    // agent.
                    theMonitorGroup.DBAgent = this.DBAgent;
                    theMonitorGroup.loadMonitorGroupKey(this.theMonitorGroupKey);
                }
                return theMonitorGroup;
            }
        }

        public string GetRunLog()
        {
            return
            "MonitorGroupKey=" + this.theMonitorGroupKey +
            " updateStat=" + theupdateStat.ToString() +
            " GroupTypeKey=" + this.theGroupTypeKey;
        }



        public override void initPriKey()
        {
        }

        public sealed override void load()
        {
            // Fields are filled only when the row can be loaded, and each column only when
            // isCanLoad allows it. Otherwise a field keeps its previous or default value.
            if (this.isRowCanLoad() == true)
            {
                if (this.isCanLoad("MonitorGroupUpdateKey") == true)
                {
                    theMonitorGroupUpdateKey = (int)this.DataRow["MonitorGroupUpdateKey"];
                }
                if (this.isCanLoad("MonitorGroupKey") == true)
                {
                    theMonitorGroupKey = (int)this.DataRow["MonitorGroupKey"];
                }
                if (this.isCanLoad("updateStat") == true)
                {
                    // String columns are trimmed on load, matching the property setters.
                    theupdateStat = ((string)this.DataRow["updateStat"]).Trim();
                }
                if (this.isCanLoad("GroupTypeKey") == true)
                {
                    theGroupTypeKey = ((string)this.DataRow["GroupTypeKey"]).Trim();
                }
            }
        }

        public sealed override void insert()
        {

            if (this.isRowCanInsert() == true)
            {

            }
        }
        public sealed override void update()
        {

            if (this.isRowCanUpdate() == true)
            {

            }
        }




    }


}
