using System;
using System.Linq;

using draribex.Public.PFW;
using draribex.Public.ClientDB;
using System.Data;
using draribex.Public.Emails;
using draribex.InternetMonitor.MonitorGroupObject;

using draribex.InternetMonitor.Monitors;

namespace draribex.InternetMonitor.ALertEntity
{
    /// <summary>
    /// Table access for monitor alert rules. Each rule belongs to one monitor object and owns the
    /// alert account rows that link it to receivers.
    /// </summary>
    public class MonitorAlert : FullControl
    {


        /// <summary>
        /// Holds the monitor object after its first load, or whatever object was assigned through
        /// the setter.
        /// </summary>
        private MonitorObject theMonitorObject;



        public MonitorAlert()
        {


            PKey = "MonitorAlertKey";
            TableName = "draribex_InternetMonitor_MonitorAlert";
            singleData = newObject();
            this.haveCacheObject = false;

        }

        public MonitorObject MonitorObject
        {
            set
            {
                this.theMonitorObject = value;

            }
            get
            {
                // The object is loaded from the current unit's MonitorObjectKey only while the
                // field is null. An assigned object is returned as it is.
                if (this.theMonitorObject == null)
                {
                    this.theMonitorObject = new MonitorObject();
                    this.theMonitorObject.DBAgent = DBAgent;
                    this.theMonitorObject.loadMonitorObjectKey( Unit.MonitorObjectKey);
                }
                return this.theMonitorObject;
            }
        }

        

        // 按MonitorObjectKey加载 
        public  void LoadMonitorObjectKey(int nMonitorObjectKey)
        {
            close();

            SQLText = "select * from  " + TableName + "   where MonitorObjectKey=@MonitorObjectKey";
            initCommand();

            addParameter(nMonitorObjectKey, "@MonitorObjectKey");

            refresh();
        }


        // 按MonitorAlertKey加载 
        public void LoadMonitorAlertKey(int nMonitorAlertKey)
        {
            close();

            SQLText = "select * from  " + TableName + "   where MonitorAlertKey=@MonitorAlertKey";
            initCommand();

            addParameter(nMonitorAlertKey, "@MonitorAlertKey");

            refresh();
        }


        // 移到返回默认报警规则位置上
        public void GoToDefaultMonitorAlert()
        {
            // Positions the set on the first row whose isDefault field is true. This needs rows
            // already loaded, for example by LoadMonitorObjectKey.
            findFieldRecord("isDefault", "true", true);
        }


        
        // 删除报警规则记录
        public override Boolean removeRecord()
        {
            // Unit.AlertAccount is cached on the unit after its first read, so it is cleared
            // here to load the rows of the current alert.
            Unit.AlertAccount = null;
            // The AlertAccount getter reloads the rows by this unit's MonitorAlertKey, and all of
            // them are deleted and saved before the alert row itself.
            Unit.AlertAccount.removeAllRecord();
            Unit.AlertAccount.save();
            return base.removeRecord();
        }

        // 删除所有报警规则
        public override void removeAllRecord()
        {
            // Deletes from the current row onward, count() times. Each removeRecord call also
            // deletes that alert's account rows.
            if (!isEmpty())
            {
                for (int i = 0; i <= count() - 1; i++)
                {
                    removeRecord();
                    nextRecord();
                }
            }
        }


        // 启用更新命令
        public void ActiveToUpdate()
        {
            // Nothing is queued unless the owning group's activeType is true.
            if (this.MonitorObject.MonitorGroup.Unit.activeType)
            {
                //取得监视对象所在的群组的服务器线路
                draribex.InternetMonitor.Lines.MonitorGroupServerLine theServerLine = this.MonitorObject.MonitorGroup.Unit.MonitorGroupServerLine;
                if (!theServerLine.isEmpty())
                {
                    // Queues one update command per server line of the group. For a group with
                    // three lines, three inserts are made, each carrying the monitor object key,
                    // the group type key and that line's key.
                    for (int i = 0; i <= theServerLine.count() - 1; i++)
                    {
                        // A new command object is created, given the alert's DBAgent and closed on
                        // each pass.
                        MonitorObjectUpdate.AlertGroupUpdateSQLCommand theAlertGroupUpdateSQLCommand = new MonitorObjectUpdate.AlertGroupUpdateSQLCommand();
                        theAlertGroupUpdateSQLCommand.DBAgent = this.DBAgent;
                        theAlertGroupUpdateSQLCommand.Insert(Unit.MonitorObjectKey, this.MonitorObject.MonitorGroup.Unit.GroupTypeKey, theServerLine.Unit.ServerLineKey);
                        theAlertGroupUpdateSQLCommand.close();

                        theServerLine.nextRecord();
                    }

                }
            }
        }


        // 和外部邮件建立一对多关联关系
        public void InsertAlertAccount(System.Collections.ArrayList nSelects)
        {
            // A null or empty list does nothing.
            if (nSelects != null && nSelects.Count >= 1)
            {
                // One email account object is reused for every key and closed at the end of each
                // pass.
                EmailAcount theEmailAcount = new EmailAcount();
                theEmailAcount.DBAgent = this.DBAgent;
                for (int i = 0; i <= nSelects.Count - 1; i++)
                {
                    // Each entry is converted with Convert.ToInt32, so an entry that cannot be
                    // converted throws and stops the loop partway.
                    theEmailAcount.loadEmailAcountKey(Convert.ToInt32(nSelects[i]));

                    // Keys with no matching email account row are skipped, so no account row is
                    // created for them.
                    if (!theEmailAcount.isEmpty())
                    {
                        AlertAccount theAlertAccount = new AlertAccount();
                        theAlertAccount.DBAgent = this.DBAgent;
                        // loadNull, beginAdd, field assignment, insert, endAdd and save run in
                        // this order to create and store exactly one new row per valid key.
                        theAlertAccount.loadNull();
                        theAlertAccount.beginAdd();
                        theAlertAccount.Unit.MonitorAlertKey = Unit.MonitorAlertKey;
                        theAlertAccount.Unit.AlertSenderType = "email";
                        // AlertKey stores the email account key, and AlertSenderType "email"
                        // records which kind of receiver it is.
                        theAlertAccount.Unit.AlertKey = Convert.ToInt32(nSelects[i]);
                        theAlertAccount.Unit.isActive = true;
                        theAlertAccount.Unit.isSendEveryReSuccess = false;
                        theAlertAccount.Unit.isSendReSuccess = true;
                        // New links start active and send once on recovery but not on every
                        // recovery, with a continueErrorCount of 3.
                        theAlertAccount.Unit.continueErrorCount = 3;
                        theAlertAccount.Unit.insert();
                        theAlertAccount.endAdd();
                        theAlertAccount.save();
                    }

                    theEmailAcount.close();
                }

            }
        }




        /// <summary>
        /// The current row's values, cast from singleData, which the constructor set through
        /// newObject.
        /// </summary>
        public MonitorAlertUnit Unit
        {
            get
            {
                return (MonitorAlertUnit)this.singleData;
            }
        }

        protected override UnitClass newObject()
        {
            return new MonitorAlertUnit();
        }
    }


    // 定义ORM实体
    public class MonitorAlertUnit : UnitClass
    {


        #region 字段

        /// <summary>
        /// The key is set by initPriKey when the row is inserted.
        /// </summary>
        private int theMonitorAlertKey = 0;

        private int theMonitorObjectKey = 0;

        private string theMonitorAlertName = "";

        private string theProperty = "";

        private string thePropertyName = "";

        private string theOperatore = "";

        private string theAlertValueMin = "";

        private string theAlertValueMax = "";

        private string thePropertyType = "";

        private Boolean theisDefault = false;

        private Boolean theIsRun = false;

        private int theTimes = 0;

        private int theAlertSuccessTimes = 0;

        /// <summary>
        /// Defaults to 3 until a loaded row supplies a value.
        /// </summary>
        private int theMessageType = 3;//0,只发系统日志 1,只发报警器 2,只发邮箱 3,所有可用都发

        /// <summary>
        /// Takes the time at which the unit object is created. A loaded row's CreatDate replaces
        /// it.
        /// </summary>
        private DateTime theCreatDate = DateTime.Now;

        /// <summary>
        /// Loaded from the row but never written by update, so a change to it is not stored for an
        /// existing row.
        /// </summary>
        private string theServerLineKey = "";

        /// <summary>
        /// The server line is loaded once from theServerLineKey on first access and then kept.
        /// </summary>
        private draribex.InternetMonitor.Lines.ServerLine theServerLine;

        #endregion

        public MonitorAlertUnit()
        {
        }




        public int MonitorAlertKey
        {
            set
            {
                theMonitorAlertKey = value;
            }
            get
            {
                return theMonitorAlertKey;
            }
        }


        public int MonitorObjectKey
        {
            set
            {
                theMonitorObjectKey = value;
            }
            get
            {
                return theMonitorObjectKey;
            }
        }

        /// <summary>
        /// The string properties trim on both set and get. Assigning null throws a
        /// NullReferenceException from Trim.
        /// </summary>
        public string MonitorAlertName
        {
            set
            {
                theMonitorAlertName = value.Trim();
            }
            get
            {
                return theMonitorAlertName.Trim();
            }
        }

        public string Property
        {
            set
            {
                theProperty = value.Trim();
            }
            get
            {
                return theProperty.Trim();
            }
        }

        public string PropertyName
        {
            set
            {
                thePropertyName = value.Trim();
            }
            get
            {
                return thePropertyName.Trim();
            }
        }

        public string Operatore
        {
            set
            {
                theOperatore = value.Trim();
            }
            get
            {
                return theOperatore.Trim();
            }
        }

        public string AlertValueMin
        {
            set
            {
                theAlertValueMin = value.Trim();
            }
            get
            {
                return theAlertValueMin.Trim();
            }
        }

        public string AlertValueMax
        {
            set
            {
                theAlertValueMax = value.Trim();
            }
            get
            {
                return theAlertValueMax.Trim();
            }
        }

        public string PropertyType
        {
            set
            {
                thePropertyType = value.Trim();
            }
            get
            {
                return thePropertyType.Trim();
            }
        }

        public Boolean isDefault
        {
            set
            {
                theisDefault = value;
            }
            get
            {
                return theisDefault;
            }
        }

        /// <summary>
        /// Returns "默认" when the alert is the default rule and "非默认" otherwise, for display.
        /// </summary>
        public string isDefaultMessage
        {
            get
            {
                if (theisDefault == true)
                {
                    return "默认";
                }
                else
                {
                    return "非默认";
                }
            }
        }

        public Boolean IsRun
        {
            set
            {
                theIsRun = value;
            }
            get
            {
                return theIsRun;
            }
        }

        /// <summary>
        /// Returns "运行" when IsRun is true and "暂停" otherwise.
        /// </summary>
        public string isRunMessage
        {
            get
            {
                if (theIsRun == true)
                {
                    return "运行";
                }
                else
                {
                    return "暂停";
                }
            }
        }

        public int Times
        {
            set
            {
                theTimes = value;
            }
            get
            {
                return theTimes;
            }
        }

        public int AlertSuccessTimes
        {
            set
            {
                theAlertSuccessTimes = value;
            }
            get
            {
                return theAlertSuccessTimes;
            }
        }

        public int MessageType
        {
            set
            {
                theMessageType = value;
            }
            get
            {
                return theMessageType;
            }
        }




        public DateTime CreatDate
        {
            set
            {
                theCreatDate = value;
            }
            get
            {
                return theCreatDate;
            }
        }



        // 服务器线路
        public draribex.InternetMonitor.Lines.ServerLine ServerLine
        {
            // Later changes to ServerLineKey do not reload an already loaded line. Setting the
            // field back to null is not possible, because no setter is exposed.
            get
            {
                if (theServerLine == null)
                {
                    theServerLine = new draribex.InternetMonitor.Lines.ServerLine();
                    theServerLine.DBAgent = DBAgent;

                    theServerLine.LoadServerLineKey(theServerLineKey);
                }
                return theServerLine;
            }
        }

        public string ServerLineKey
        {
            set
            {
                theServerLineKey = value.Trim();
            }
            get
            {
                return theServerLineKey.Trim();
            }
        }


        /// <summary>
        /// Holds the account rows loaded by theMonitorAlertKey. Setting it to null makes the next
        /// read load them again, which MonitorAlert.removeRecord relies on.
        /// </summary>
        private AlertAccount theAlertAccount;

        // 与AlertAccount的一对多联系    一个监视者报警规则,拥有多个报警规则具体实现
        public AlertAccount AlertAccount
        {
            set
            {
                theAlertAccount = value;
            }
            get
            {
                if (theAlertAccount == null)
                {
                    theAlertAccount = new AlertAccount();
                    theAlertAccount.DBAgent = DBAgent;

                    theAlertAccount.LoadMonitorAlertKey(theMonitorAlertKey);
                }
                return theAlertAccount;

            }
        }

        private AlertAccountGroup theAlertAccountGroup;
        public AlertAccountGroup AlertAccountGroup
        {
            set
            {
                this.theAlertAccountGroup = value;
            }
            get
            {
                // The group is built once, with its observers. A ResultAlerter is added only for
                // the default rule, and a SysLogAlerter always, so a non-default rule gets exactly
                // one observer here.
                if (this.theAlertAccountGroup == null)
                {
                    this.theAlertAccountGroup = new AlertAccountGroup(this);
                    if (this.theisDefault == true)
                    {
                        // Both observers take the unit of the group's AlertAccount at construction
                        // time.
                        this.theAlertAccountGroup.AddAlertObserver(new AlertObservers.ResultAlerter( this.theAlertAccountGroup.AlertAccount.Unit));
                    }
                    this.theAlertAccountGroup.AddAlertObserver(new AlertObservers.SysLogAlerter( this.theAlertAccountGroup.AlertAccount.Unit, 0));
                }
                return this.theAlertAccountGroup;
            }
        }




        /// <summary>
        /// Builds a one-line text of the raw field values for logging. CreatDate and ServerLineKey
        /// are not included.
        /// </summary>
        public string GetRunLog()
        {

            return "MonitorAlertKey=" + theMonitorAlertKey.ToString() +
              " MonitorObjectKey=" + theMonitorObjectKey.ToString() +
                " MonitorAlertName=" + theMonitorAlertName +
                " Property=" + theProperty +
                " PropertyName=" + thePropertyName +
                " Operatore=" + theOperatore +
                " AlertValueMin=" + theAlertValueMin +
                " AlertValueMax=" + theAlertValueMax +
                " PropertyType=" + thePropertyType +
                " isDefault=" + theisDefault.ToString() +
                " Times=" + theTimes.ToString() +
                " IsRun=" + theIsRun.ToString() +
                " AlertSuccessTimes=" + theAlertSuccessTimes.ToString() +
                " MessageType=" + theMessageType.ToString() 
               ;
        }



        /// <summary>
        /// Takes the next number of the "MonitorAlertKey" sequence, shared through
        /// SequenceNO.getInstance, and converts it to int.
        /// </summary>
        public override void initPriKey()
        {
            draribex.Public.PFW.SequenceNO theSequenceNO = draribex.Public.PFW.SequenceNO.getInstance(DBAgent);
            theMonitorAlertKey = Convert.ToInt32(theSequenceNO.getSequenceNO("MonitorAlertKey"));

        }





        /// <summary>
        /// Copies only the columns that isCanLoad allows. The direct casts throw an
        /// InvalidCastException if a column holds DBNull.
        /// </summary>
        public sealed override void load()
        {
            if (isRowCanLoad())
            {
                if (isCanLoad("MonitorAlertKey"))
                {
                    theMonitorAlertKey = (int)DataRow["MonitorAlertKey"];
                }
                if (isCanLoad("MonitorObjectKey"))
                {
                    theMonitorObjectKey = (int)DataRow["MonitorObjectKey"];
                }
                if (isCanLoad("MonitorAlertName"))
                {
                    theMonitorAlertName = ((string)DataRow["MonitorAlertName"]).Trim();
                }
                if (isCanLoad("Property"))
                {
                    theProperty = ((string)DataRow["Property"]).Trim();
                }
                if (isCanLoad("PropertyName"))
                {
                    thePropertyName = ((string)DataRow["PropertyName"]).Trim();
                }
                if (isCanLoad("Operatore"))
                {
                    theOperatore = ((string)DataRow["Operatore"]).Trim();
                }
                if (isCanLoad("AlertValueMin"))
                {
                    theAlertValueMin = ((string)DataRow["AlertValueMin"]).Trim();
                }
                if (isCanLoad("AlertValueMax"))
                {
                    theAlertValueMax = ((string)DataRow["AlertValueMax"]).Trim();
                }
                if (isCanLoad("PropertyType"))
                {
                    thePropertyType = ((string)DataRow["PropertyType"]).Trim();
                }

                if (isCanLoad("Times"))
                {
                    theTimes = (int)DataRow["Times"];
                }
                if (isCanLoad("AlertSuccessTimes"))
                {
                    theAlertSuccessTimes = (int)DataRow["AlertSuccessTimes"];
                }
               
                if (isCanLoad("CreatDate"))
                {
                    theCreatDate = (DateTime)DataRow["CreatDate"];
                }
                if (isCanLoad("IsRun"))
                {
                    theIsRun = (bool)DataRow["IsRun"];
                }
                if (isCanLoad("isDefault"))
                {
                    theisDefault = (bool)DataRow["isDefault"];
                }
                if (isCanLoad("MessageType"))
                {
                    theMessageType = (int)DataRow["MessageType"];
                }
                if (isCanLoad("ServerLineKey"))
                {
                    theServerLineKey = ((string)DataRow["ServerLineKey"]).Trim();
                }

            }
        }




        public sealed override void insert()
        {
            if (isRowCanInsert())
            {
                // The key is always generated here, so any key assigned before insert is
                // overwritten.
                initPriKey();   //禁止加载外部先初始化主键

                if (isCanEdit("MonitorAlertKey", theMonitorAlertKey))
                {
                    DataRow["MonitorAlertKey"] = theMonitorAlertKey;
                }
                if (isCanEdit("MonitorObjectKey", theMonitorObjectKey))
                {
                    DataRow["MonitorObjectKey"] = theMonitorObjectKey;
                }
                if (isCanEdit("MonitorAlertName", theMonitorAlertName))
                {
                    DataRow["MonitorAlertName"] = theMonitorAlertName;
                }
                if (isCanEdit("Property", theProperty))
                {
                    DataRow["Property"] = theProperty;
                }
                if (isCanEdit("PropertyName", thePropertyName))
                {
                    DataRow["PropertyName"] = thePropertyName;
                }
                if (isCanEdit("Operatore", theOperatore))
                {
                    DataRow["Operatore"] = theOperatore;
                }
                if (isCanEdit("AlertValueMin", theAlertValueMin))
                {
                    DataRow["AlertValueMin"] = theAlertValueMin;
                }
                if (isCanEdit("AlertValueMax", theAlertValueMax))
                {
                    DataRow["AlertValueMax"] = theAlertValueMax;
                }
                if (isCanEdit("PropertyType", thePropertyType))
                {
                    DataRow["PropertyType"] = thePropertyType;
                }
                if (isCanEdit("isDefault", theisDefault))
                {
                    DataRow["isDefault"] = theisDefault;
                }



                if (isCanEdit("IsRun", theIsRun))
                {
                    DataRow["IsRun"] = theIsRun;
                }
                if (isCanEdit("Times", theTimes))
                {
                    DataRow["Times"] = theTimes;
                }
                if (isCanEdit("MessageType", theMessageType))
                {
                    DataRow["MessageType"] = theMessageType;
                }
                if (isCanEdit("AlertSuccessTimes", theAlertSuccessTimes))
                {
                    DataRow["AlertSuccessTimes"] = theAlertSuccessTimes;
                }


                if (isCanEdit("CreatDate", theCreatDate))
                {
                    DataRow["CreatDate"] = theCreatDate;
                }
                if (isCanEdit("ServerLineKey", theServerLineKey))
                {
                    DataRow["ServerLineKey"] = theServerLineKey;
                }

            }
        }




        /// <summary>
        /// Existing rows never get a new MonitorAlertKey, MonitorObjectKey, isDefault, CreatDate or
        /// ServerLineKey from update. Only the fields written below change.
        /// </summary>
        public sealed override void update()
        {
            if (isRowCanUpdate())
            {
                // BeginEdit and EndEdit bracket the assignments, so they are applied to the row
                // together.
                DataRow.BeginEdit();


                if (isCanEdit("MonitorAlertName", theMonitorAlertName))
                {
                    DataRow["MonitorAlertName"] = theMonitorAlertName;
                }
                if (isCanEdit("Property", theProperty))
                {
                    DataRow["Property"] = theProperty;
                }
                if (isCanEdit("PropertyName", thePropertyName))
                {
                    DataRow["PropertyName"] = thePropertyName;
                }
                if (isCanEdit("Operatore", theOperatore))
                {
                    DataRow["Operatore"] = theOperatore;
                }
                if (isCanEdit("AlertValueMin", theAlertValueMin))
                {
                    DataRow["AlertValueMin"] = theAlertValueMin;
                }
                if (isCanEdit("AlertValueMax", theAlertValueMax))
                {
                    DataRow["AlertValueMax"] = theAlertValueMax;
                }
                if (isCanEdit("PropertyType", thePropertyType))
                {
                    DataRow["PropertyType"] = thePropertyType;
                }

             

                 if (isCanEdit("IsRun", theIsRun))
                {
                    DataRow["IsRun"] = theIsRun;
                }
                if (isCanEdit("Times", theTimes))
                {
                    DataRow["Times"] = theTimes;
                }
                if (isCanEdit("MessageType", theMessageType))
                {
                    DataRow["MessageType"] = theMessageType;
                }
                if (isCanEdit("AlertSuccessTimes", theAlertSuccessTimes))
                {
                    DataRow["AlertSuccessTimes"] = theAlertSuccessTimes;
                }


               
                DataRow.EndEdit();
            }
        }
    }

}
