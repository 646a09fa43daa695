/*
 * Row object for one monitor group that maps its columns to fields. On first use it lazily loads
 * the owner user, the group's monitor objects, its group type, its server line links, its pending
 * update rows and a GroupMonitor built on this unit, each loader sharing this unit's DBAgent.
 * UpdateRunStat, UpdateUpdateStat and UpdateDelStat record a pending action in updateStat and
 * clear activeType. ActiveStat then writes one pending update row per server line, clears
 * updateStat, sets activeType and copies the state into the DataRow through update.
 */
using System;
using draribex.Public.PFW;
using draribex.UserActor;
using draribex.InternetMonitor.MonitorObjectUpdate;
using draribex.InternetMonitor.Monitors;
using draribex.InternetMonitor.Lines;
using draribex.InternetMonitor.Config;

namespace draribex.InternetMonitor.MonitorGroupObject
{
    public class MonitorGroupUnit:UnitClass
    {
        private int theMonitorGroupKey = 0;
        public int MonitorGroupKey
        {
            get { return theMonitorGroupKey; }
            set { theMonitorGroupKey = value; }
        }
        private string theGroupName = "";

        public string GroupName
        {
            get { return theGroupName.Trim(); }
            set { theGroupName = value.Trim(); }
        }
        private int theUserID = 0;

        public int UserID
        {
            get { return theUserID; }
            set { theUserID = value; }
        }

        private User theUser;
        public User User
        {
            get
            {
                if (theUser == null)
                {
                    theUser = new User();
                    theUser.DBAgent = this.DBAgent;
                    theUser.LoadUserID(theUserID);
                   
                }
                return theUser;
            }
        }
       
        private string theGroupTypeKey = "";

        public string GroupTypeKey
        {
            get { return theGroupTypeKey.Trim(); }
            set { theGroupTypeKey = value.Trim(); }
        }
        private Boolean theisRun = false;

        public Boolean isRun
        {
            get { return theisRun; }
            set { theisRun = value; }
        }
        /// <summary>
        /// Display text for the run flag: running when true, paused when false.
        /// </summary>
        public String isRunMessage
        {
            get { if (theisRun)return "运行";
            else return "暂停";
            }
        }
        private DateTime thecreatDate;

        public DateTime creatDate
        {
            get { return thecreatDate; }
            set { thecreatDate = value; }
        }
        /// <summary>
        /// Cleared by every run, edit or delete change and set back to true by ActiveStat once the
        /// pending change is published.
        /// </summary>
        private Boolean theactiveType = false;

        public Boolean activeType
        {
            get { return theactiveType; }
            set { theactiveType = value; }
        }
        public String activeTypeMeaages
        {
            get
            {
                if (theactiveType) return "已激活";
                else return "未激活";
            }
        }
        /// <summary>
        /// Pending action awaiting activation: the state methods set "pause", "update" or "del" but
        /// leave an existing "add" alone, and ActiveStat clears it to empty.
        /// </summary>
        private string theupdateStat="";

        public string updateStat
        {
            get { return theupdateStat.Trim(); }
            set { theupdateStat = value.Trim(); }
        }
        private string theServer="";

        public string Server
        {
            get { return theServer.Trim(); }
            set { theServer = value.Trim(); }
        }
        /// <summary>
        /// Empty while the group is not activated. Once activated, it reads the pending update rows
        /// for the group key and reports taken effect when none remain, waiting otherwise.
        /// </summary>
        public String IsUpdateMessage
        {
            get {
                if (theactiveType == false)
                {
                    return "";
                }
                if (this.MonitorGroupUpdate.isEmpty() == true)
                {
                    return "已生效";
                }
                else
                {
                    return "等待生效";
                }
                
            }
        }
       
        private MonitorObject theMonitorObject;
        /// <summary>
        /// Loaded on first read by group key; the setter lets a caller replace the cached list.
        /// </summary>
        public MonitorObject MonitorObject
        {
            get
            {
                if (theMonitorObject == null)
                {
                    theMonitorObject = new MonitorObject();
                    theMonitorObject.DBAgent = this.DBAgent;
                    theMonitorObject.loadMonitorGroupKey(theMonitorGroupKey);
                }
                return theMonitorObject;
            }
            set { theMonitorObject = value; }
        }
        private GroupType theGroupType;
        public GroupType GroupType
        {
            get
            {
                if (theGroupType == null)
                {
                    theGroupType = new GroupType();
                    theGroupType.DBAgent = this.DBAgent;
                    theGroupType.loadGrouyTypeKey(theGroupTypeKey);
                }
                return theGroupType;
            }
        }
        private MonitorObject theMonitorObjectOne;
       
        public MonitorObject getMonitorObjectOne(int nMonitorObjectKey)
        {
            if (theMonitorObjectOne == null)
            {
                theMonitorObjectOne = new MonitorObject();
                theMonitorObjectOne.DBAgent = this.DBAgent;
                theMonitorObjectOne.loadMonitorGroupKeyAndMonitorObjectKey(theMonitorGroupKey,nMonitorObjectKey);
            }
            return theMonitorObjectOne;
        }
        private GroupMonitor theGroupMonitor;
        /// <summary>
        /// Built once from this unit on first read and not rebuilt when fields change afterwards.
        /// </summary>
        public GroupMonitor GroupMonitor
        {

            get
            {
                if (theGroupMonitor == null)
                {
                    theGroupMonitor = new Monitors.GroupMonitor(this);
                }
                return theGroupMonitor;
            }
        }
        private MonitorGroupServerLine theMonitorGroupServerLine;
        /// <summary>
        /// Cached list of this group's server line links; UpdateRunStat clears the backing field so
        /// the next read reloads it.
        /// </summary>
        public MonitorGroupServerLine MonitorGroupServerLine
        {

            get
            {
                if (theMonitorGroupServerLine == null)
                {
                    theMonitorGroupServerLine = new MonitorGroupServerLine();
                    theMonitorGroupServerLine.DBAgent = this.DBAgent;
                    theMonitorGroupServerLine.loadMonitorGroupKey(theMonitorGroupKey);
                }
                return theMonitorGroupServerLine;
            }
        }
        /// <summary>
        /// Uses the raw fields: key 5, name "A", type "t" and server "s" give "MonitorGroupKey=5
        /// GroupName=A GroupTypeKey=t server=s".
        /// </summary>
        public string GetRunLog()
        {
            return "MonitorGroupKey=" + theMonitorGroupKey
                 +" GroupName=" + theGroupName
                 +" GroupTypeKey=" + theGroupTypeKey
                 +" server="+ theServer;
        }
        private MonitorGroupUpdate theMonitorGroupUpdate;
        public MonitorGroupUpdate MonitorGroupUpdate
        {

            get
            {
                if (theMonitorGroupUpdate == null)
                {
                    theMonitorGroupUpdate = new MonitorGroupUpdate();
                    theMonitorGroupUpdate.DBAgent = this.DBAgent;
                   
                    theMonitorGroupUpdate.LoadMonitorGroupKey(theMonitorGroupKey);

                }
                return theMonitorGroupUpdate;
            }
        }
        /// <summary>
        /// Flips the run flag and pushes it to each monitor object of the group. With isRun true
        /// and updateStat empty it records "pause" and ends with isRun false; with isRun false it
        /// records "update" and ends true. An "add" state is kept either way, and activeType
        /// becomes false so the change waits for ActiveStat.
        /// </summary>
        public void UpdateRunStat()
        {
            if (theupdateStat != "add")
            {
                if (theisRun==true)
                {
                    theupdateStat = "pause";
                }
                else
                {
                    theupdateStat = "update";
                }
               
            }
            theisRun = !theisRun;
            theactiveType = false;
            // An empty object list skips the loop and the save, though the flag and state above
            // have already changed in memory.
            if (this.MonitorObject.isEmpty() == false)
            {
                for (int i = 0; i <= this.MonitorObject.count()-1; i++)
                {
                    // Clearing the field makes each UpdateIsRun call receive a freshly loaded
                    // server line list instead of the one handed over on the previous pass.
                    theMonitorGroupServerLine = null;
                    this.MonitorObject.UpdateIsRun(theisRun,this.MonitorGroupServerLine);
                    this.MonitorObject.nextRecord();
                }
                // The save runs once, after every record has been updated.
                this.MonitorObject.save();
                
               
            }
        }
        /// <summary>
        /// Marks the group as edited unless it is still a pending add, and deactivates it until
        /// ActiveStat runs.
        /// </summary>
        public void UpdateUpdateStat()
        {
            if (theupdateStat != "add")
            {
                theupdateStat = "update";
            }
            theactiveType = false;
        }
        /// <summary>
        /// Same pattern as UpdateUpdateStat but records "del"; a pending add stays "add".
        /// </summary>
        public void UpdateDelStat()
        {
            if (theupdateStat != "add")
            {
                theupdateStat = "del";
            }
            theactiveType = false;
        }
        /// <summary>
        /// Publishes the pending action. For each server line link it inserts a pending update row
        /// holding the group key, updateStat, the group type key and the server line key, using a
        /// new command object that is closed after each insert. With no links no rows are written,
        /// yet the group still becomes active with an empty state.
        /// </summary>
        public void ActiveStat()
       {
            if (this.MonitorGroupServerLine.isEmpty() == false)
            {
                for (int i = 0; i <= this.MonitorGroupServerLine.count()-1; i++)
                {
                    MonitorGroupUpdateSQLCommand nMonitorGroupUpdateSQLCommand= new MonitorGroupUpdateSQLCommand();
                    nMonitorGroupUpdateSQLCommand.DBAgent = this.DBAgent;
                    nMonitorGroupUpdateSQLCommand.Insert(theMonitorGroupKey, theupdateStat, theGroupTypeKey, MonitorGroupServerLine.Unit.ServerLineKey);
                    nMonitorGroupUpdateSQLCommand.close();
                    MonitorGroupServerLine.nextRecord();
                }
            }
            // Reset only after the loop, since each inserted row needs the pending action value.
            theupdateStat = "";
            theactiveType = true;
            // Copies the new active flag and the cleared state into the DataRow.
            this.update();

        }
        public override void initPriKey()
        {
           
        }
        /// <summary>
        /// Skips everything when the row cannot be loaded; otherwise each column that isCanLoad
        /// allows is copied into its field, with strings trimmed.
        /// </summary>
        public sealed override void load()
        {
            if(this.isRowCanLoad()==false){
                     return;
            }
            if (this.isCanLoad("MonitorGroupKey"))
            {
                theMonitorGroupKey = Convert.ToInt32(DataRow["MonitorGroupKey"]);
            }
            if (this.isCanLoad("GroupName"))
            {
                theGroupName = Convert.ToString(DataRow["GroupName"]).Trim();
            }
            if (this.isCanLoad("UserID"))
            {
                theUserID = Convert.ToInt32(DataRow["UserID"]);
            }
            if (this.isCanLoad("GroupTypeKey"))
            {
                theGroupTypeKey = Convert.ToString(DataRow["GroupTypeKey"]).Trim();
            }
            if (this.isCanLoad("isRun"))
            {
                theisRun = Convert.ToBoolean(DataRow["isRun"]);
            }
            if (this.isCanLoad("activeType"))
            {
                theactiveType = Convert.ToBoolean(DataRow["activeType"]);
            }
            if (this.isCanLoad("creatDate"))
            {
                thecreatDate = Convert.ToDateTime(DataRow["creatDate"]);
            }
            if (this.isCanLoad("updateStat"))
            {
                theupdateStat = Convert.ToString(DataRow["updateStat"]).Trim();
            }
            if (this.isCanLoad("Server"))
            {
                theServer = Convert.ToString(DataRow["Server"]).Trim();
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
        /// Writes each field except the key, the user and the creation date, inside one
        /// BeginEdit/EndEdit pair.
        /// </summary>
        public sealed override void update()
        {
            if (this.isRowCanUpdate() == false)
            {
                return;
            }
            DataRow.BeginEdit();
            if (this.isCanEdit("GroupName", theGroupName))
            {
                DataRow["GroupName"] = theGroupName;
            }
            if (this.isCanEdit("GroupTypeKey", theGroupTypeKey))
            {
                DataRow["GroupTypeKey"] = theGroupTypeKey;
            }
            if (this.isCanEdit("isrun", theisRun))
            {
                DataRow["isrun"] = theisRun;
            }
            if (this.isCanEdit("activeType", theactiveType))
            {
                DataRow["activeType"] = theactiveType;
            }
            if (this.isCanEdit("updateStat", theactiveType))
            {
                DataRow["updateStat"] = theupdateStat;
            }
            if (this.isCanEdit("Server", theServer))
            {
                DataRow["Server"] = theServer;
            }
            DataRow.EndEdit();
        }
    }
}
