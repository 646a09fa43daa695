/*
 * Reads alert log rows for one user from a database view and exposes each row as a typed
 * AlertLogUnit. AlertLog gives its base FullControl the view name and key column.
 * LoadSystemLogLast replaces the SQL text with a parameterised query filtered by user, log type
 * and subtype, sorted newest first, and then refreshes. After loading, Unit casts the base's
 * current row object, created through newObject, to AlertLogUnit. AlertLogUnit.load copies each
 * loadable column from DataRow into a backing field, and its insert and update overrides only test
 * the row state and return.
 */
using System;
using System.Linq;
using draribex.Public.PFW;
namespace draribex.InternetMonitor.Views
{
    /// <summary>
    /// Callers load rows with LoadSystemLogLast and then read the current one through Unit.
    /// </summary>
    public class AlertLog : draribex.Public.PFW.FullControl
    {
        public AlertLog()
        {
            // The key column and view name are handed to the base; TableName is also spliced into
            // the query text that LoadSystemLogLast builds.
            this.PKey = "SystemLogKey";
            this.TableName = "V_draribex_Intermonitor_AlertLog";
            // The row object is created up front through newObject, so Unit already returns an
            // AlertLogUnit before any query runs.
            this.singleData = this.newObject();
            this.haveCacheObject = false;
        }

        public void LoadSystemLogLast(int nuserID, int nSystemLogTypeKey, string nLogSubType, int nCount)
        {
            // The previous state is closed before SQLText is rewritten. The text is finished
            // first, then initCommand runs, then the three parameters are added, and refresh runs
            // last.
            this.close();
            this.SQLText = "select ";
            // A count of 0 or less leaves out TOP and returns every matching row; with nCount 5
            // the text starts "select  top 5 * from". Only the int count and the fixed view name
            // are concatenated, while user, type and subtype go in as parameters.
            if (nCount >= 1)
            {
                this.SQLText = this.SQLText + " top " + nCount;
            }
            // Sorting by LogDateTime descending makes TOP keep the most recent entries.
            this.SQLText = this.SQLText + " * from " + this.TableName + "   where UserID=@UserID and SystemLogTypeKey=@SystemLogTypeKey  and LogSubType=@LogSubType order by LogDateTime desc";
            this.initCommand();
            this.addParameter(nuserID, "@UserID");
            this.addParameter(nSystemLogTypeKey, "@SystemLogTypeKey");
            this.addParameter(nLogSubType, "@LogSubType");

            // Runs the query; rows are then read through Unit.
            this.refresh();
        }

        /// <summary>
        /// Casts the base's current row object, which is an AlertLogUnit because newObject builds
        /// one.
        /// </summary>
        public AlertLogUnit Unit
        {
            get
            {
                return (AlertLogUnit)this.singleData;
            }
        }

        #region Overider
        /// <summary>
        /// Used by the constructor to build the row object; returning any other type would make
        /// Unit's cast throw InvalidCastException.
        /// </summary>
        protected override UnitClass newObject()
        {
            return new AlertLogUnit();
        } 
        #endregion
    }

    /// <summary>
    /// Holds one alert log row. Numeric fields start at 0, flags at false and strings at "", and
    /// load fills each field from its matching column.
    /// </summary>
    public class AlertLogUnit : UnitClass
    {
        public AlertLogUnit()
        { }
        /// <summary>
        /// Matches the PKey column named in the AlertLog constructor.
        /// </summary>
        private int theSystemLogKey = 0;

        public int SystemLogKey
        {
            get { return theSystemLogKey; }
            set { theSystemLogKey = value; }
        }

        private int theMessageType = 0;

        public int MessageType
        {
            get { return theMessageType; }
            set { theMessageType = value; }
        }

        /// <summary>
        /// Like every string property in this class, the value is trimmed when set and again when
        /// read; setting null throws NullReferenceException from Trim.
        /// </summary>
        private string theLogTitle = "";

        public string LogTitle
        {
            get { return theLogTitle.Trim(); }
            set { theLogTitle = value.Trim(); }
        }

        private string theLogContext = "";

        public string LogContext
        {
            get { return theLogContext.Trim(); }
            set { theLogContext = value.Trim(); }
        }

        private int theUserID = 0;

        public int UserID
        {
            get { return theUserID; }
            set { theUserID = value; }
        }

        private int theSystemLogTypeKey = 0;

        public int SystemLogTypeKey
        {
            get { return theSystemLogTypeKey; }
            set { theSystemLogTypeKey = value; }
        }

        /// <summary>
        /// Has no initializer, so it holds DateTime.MinValue until load reads LogDateTime.
        /// </summary>
        private DateTime theLogDateTime;

        public DateTime LogDateTime
        {
            get { return theLogDateTime; }
            set { theLogDateTime = value; }
        }


        private string theLogSubType = "";

        public string LogSubType
        {
            get { return theLogSubType.Trim(); }
            set { theLogSubType = value.Trim(); }
        }

        /// <summary>
        /// load reads no column for IsDeal, IsSystem, isDefault, IsRun or activeType, so each stays
        /// false unless a caller sets it.
        /// </summary>
        private bool theIsDeal;

        public bool IsDeal
        {
            get { return theIsDeal; }
            set { theIsDeal = value; }
        }

        private string theLogFrom = "";

        public string LogFrom
        {
            get { return theLogFrom.Trim(); }
            set { theLogFrom = value.Trim(); }
        }

        private bool theIsSystem;

        public bool IsSystem
        {
            get { return theIsSystem; }
            set { theIsSystem = value; }
        }

        private string theEventID = "";

        public string EventID
        {
            get { return theEventID.Trim(); }
            set { theEventID = value.Trim(); }
        }

        private int theMonitorAlertKey = 0;

        public int MonitorAlertKey
        {
            get { return theMonitorAlertKey; }
            set { theMonitorAlertKey = value; }
        }

        private int theMonitorObjectKey = 0;

        public int MonitorObjectKey
        {
            get { return theMonitorObjectKey; }
            set { theMonitorObjectKey = value; }
        }

        private string theMonitorAlertName = "";

        public string MonitorAlertName
        {
            get { return theMonitorAlertName.Trim(); }
            set { theMonitorAlertName = value.Trim(); }
        }

        private string theProperty = "";

        public string Property
        {
            get { return theProperty.Trim(); }
            set { theProperty = value.Trim(); }
        }

        private string thePropertyName = "";

        public string PropertyName
        {
            get { return thePropertyName.Trim(); }
            set { thePropertyName = value.Trim(); }
        }

        private string theOperatore = "";

        public string Operatore
        {
            get { return theOperatore.Trim(); }
            set { theOperatore = value.Trim(); }
        }

        /// <summary>
        /// Kept as text, like AlertValueMax; nothing in this class parses either one as a number.
        /// </summary>
        private string theAlertValueMin = "";

        public string AlertValueMin
        {
            get { return theAlertValueMin.Trim(); }
            set { theAlertValueMin = value.Trim(); }
        }

        private string theAlertValueMax = "";

        public string AlertValueMax
        {
            get { return theAlertValueMax.Trim(); }
            set { theAlertValueMax = value.Trim(); }
        }

        private string thePropertyType = "";

        public string PropertyType
        {
            get { return thePropertyType.Trim(); }
            set { thePropertyType = value.Trim(); }
        }

        private bool theisDefault;

        public bool isDefault
        {
            get { return theisDefault; }
            set { theisDefault = value; }
        }



        private bool theIsRun;

        public bool IsRun
        {
            get { return theIsRun; }
            set { theIsRun = value; }
        }

        private int theTimes = 0;

        public int Times
        {
            get { return theTimes; }
            set { theTimes = value; }
        }

        private int theAlertSuccessTimes = 0;

        public int AlertSuccessTimes
        {
            get { return theAlertSuccessTimes; }
            set { theAlertSuccessTimes = value; }
        }


        /// <summary>
        /// Like the other DateTime fields here, it stays DateTime.MinValue until it is loaded.
        /// </summary>
        private DateTime theCreatDate;

        public DateTime CreatDate
        {
            get { return theCreatDate; }
            set { theCreatDate = value; }
        }

        private string theServerLineKey = "";

        public string ServerLineKey
        {
            get { return theServerLineKey.Trim(); }
            set { theServerLineKey = value.Trim(); }
        }

        private string theMonitorObjectTypeKey = "";

        public string MonitorObjectTypeKey
        {
            get { return theMonitorObjectTypeKey.Trim(); }
            set { theMonitorObjectTypeKey = value.Trim(); }
        }

        private int theMonitorGroupKey = 0;

        public int MonitorGroupKey
        {
            get { return theMonitorGroupKey; }
            set { theMonitorGroupKey = value; }
        }


        private string theMonitorObjectName = "";

        public string MonitorObjectName
        {
            get { return theMonitorObjectName.Trim(); }
            set { theMonitorObjectName = value.Trim(); }
        }


        private int theMonitorEntityKey = 0;

        public int MonitorEntityKey
        {
            get { return theMonitorEntityKey; }
            set { theMonitorEntityKey = value; }
        }

        private int theMonitorCycle = 0;

        public int MonitorCycle
        {
            get { return theMonitorCycle; }
            set { theMonitorCycle = value; }
        }

        private int theMonitorRunType = 0;

        public int MonitorRunType
        {
            get { return theMonitorRunType; }
            set { theMonitorRunType = value; }
        }

        private DateTime theMonitorRunOnDate;

        public DateTime MonitorRunOnDate
        {
            get { return theMonitorRunOnDate; }
            set { theMonitorRunOnDate = value; }
        }

        private int theMonitorValueRecordCycle = 0;

        public int MonitorValueRecordCycle
        {
            get { return theMonitorValueRecordCycle; }
            set { theMonitorValueRecordCycle = value; }
        }

        private int theContinuerrrorcount = 0;

        public int Continuerrrorcount
        {
            get { return theContinuerrrorcount; }
            set { theContinuerrrorcount = value; }
        }

        private int theErrrortimes = 0;

        public int Errrortimes
        {
            get { return theErrrortimes; }
            set { theErrrortimes = value; }
        }

        /// <summary>
        /// Stored as text; no time parsing happens in this class.
        /// </summary>
        private string theErrorPauseTime = "";

        public string ErrorPauseTime
        {
            get { return theErrorPauseTime.Trim(); }
            set { theErrorPauseTime = value.Trim(); }
        }

        private string theAlertStats = "";

        public string AlertStats
        {
            get { return theAlertStats.Trim(); }
            set { theAlertStats = value.Trim(); }
        }


        private int theAlertContinueErrorCount = 0;

        public int AlertContinueErrorCount
        {
            get { return theAlertContinueErrorCount; }
            set { theAlertContinueErrorCount = value; }
        }

        private string theGroupName = "";

        public string GroupName
        {
            get { return theGroupName.Trim(); }
            set { theGroupName = value.Trim(); }
        }

        private string theGroupTypeKey = "";

        public string GroupTypeKey
        {
            get { return theGroupTypeKey.Trim(); }
            set { theGroupTypeKey = value.Trim(); }
        }

        #region OverRide

        /// <summary>
        /// Empty override; this row type sets up no key fields of its own.
        /// </summary>
        public override void initPriKey()
        {

        }

        /// <summary>
        /// Returns at once when isRowCanLoad is false. Otherwise each column is copied only when
        /// isCanLoad allows that name, and a skipped column leaves its field at its current value.
        /// </summary>
        public sealed override void load()
        {
            if (!this.isRowCanLoad()) return;

            if (isCanLoad("SystemLogKey"))
            {
                // These are unboxing casts, so the column value must be exactly an Int32; a DBNull
                // or another numeric type such as Int64 throws InvalidCastException.
                theSystemLogKey = (int)DataRow["SystemLogKey"];
            }

            if (isCanLoad("MessageType"))
            {
                theMessageType = (int)DataRow["MessageType"];
            }

            if (isCanLoad("LogTitle"))
            {
                // The string cast fails on DBNull with InvalidCastException, and the value is
                // trimmed here even though the property setter would also trim it.
                theLogTitle = ((string)DataRow["LogTitle"]).Trim();
            }
            if (isCanLoad("LogContext"))
            {
                theLogContext = ((string)DataRow["LogContext"]).Trim();
            }

            if (isCanLoad("UserID"))
            {
                theUserID = (int)DataRow["UserID"];
            }

            if (isCanLoad("SystemLogTypeKey"))
            {
                theSystemLogTypeKey = (int)DataRow["SystemLogTypeKey"];
            }

            if (isCanLoad("LogDateTime"))
            {
                // Unboxing to DateTime likewise needs a DateTime value; a DBNull throws
                // InvalidCastException.
                theLogDateTime = (DateTime)DataRow["LogDateTime"];
            }

            if (isCanLoad("LogSubType"))
            {
                theLogSubType = ((string)DataRow["LogSubType"]).Trim();
            }

            if (isCanLoad("LogFrom"))
            {
                theLogFrom = ((string)DataRow["LogFrom"]).Trim();
            }

            if (isCanLoad("EventID"))
            {
                theEventID = ((string)DataRow["EventID"]).Trim();
            }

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

            if (isCanLoad("ServerLineKey"))
            {
                theServerLineKey = ((string)DataRow["ServerLineKey"]).Trim();
            }

            if (isCanLoad("MonitorObjectTypeKey"))
            {
                theMonitorObjectTypeKey = ((string)DataRow["MonitorObjectTypeKey"]).Trim();
            }
            if (isCanLoad("MonitorGroupKey"))
            {
                theMonitorGroupKey = (int)DataRow["MonitorGroupKey"];
            }
            if (isCanLoad("MonitorObjectName"))
            {
                theMonitorObjectName = ((string)DataRow["MonitorObjectName"]).Trim();
            }
            if (isCanLoad("MonitorEntityKey"))
            {
                theMonitorEntityKey = (int)DataRow["MonitorEntityKey"];
            }
            if (isCanLoad("MonitorCycle"))
            {
                theMonitorCycle = (int)DataRow["MonitorCycle"];
            }
            if (isCanLoad("MonitorRunType"))
            {
                theMonitorRunType = (int)DataRow["MonitorRunType"];
            }

            if (isCanLoad("MonitorRunOnDate"))
            {
                theMonitorRunOnDate = (DateTime)DataRow["MonitorRunOnDate"];
            }


            if (isCanLoad("MonitorValueRecordCycle"))
            {
                theMonitorValueRecordCycle = (int)DataRow["MonitorValueRecordCycle"];
            }

            if (isCanLoad("Continuerrrorcount"))
            {
                theContinuerrrorcount = (int)DataRow["Continuerrrorcount"];
            }

            if (isCanLoad("Errrortimes"))
            {
                theErrrortimes = (int)DataRow["Errrortimes"];
            }
            if (isCanLoad("ErrorPauseTime"))
            {
                theErrorPauseTime = ((string)DataRow["ErrorPauseTime"]).Trim();
            }
            if (isCanLoad("AlertStats"))
            {
                theAlertStats = ((string)DataRow["AlertStats"]).Trim();
            }
            if (isCanLoad("AlertContinueErrorCount"))
            {
                theAlertContinueErrorCount = (int)DataRow["AlertContinueErrorCount"];
            }

            if (isCanLoad("GroupName"))
            {
                theGroupName = ((string)DataRow["GroupName"]).Trim();
            }
            if (isCanLoad("GroupTypeKey"))
            {
                theGroupTypeKey = ((string)DataRow["GroupTypeKey"]).Trim();
            }
            // The updateStat and server columns fill fields that are declared after the overrides
            // below.
            if (isCanLoad("updateStat"))
            {
                theupdateStat = ((string)DataRow["updateStat"]).Trim();
            }
            if (isCanLoad("server"))
            {
                theserver = ((string)DataRow["server"]).Trim();
            }
        }


        /// <summary>
        /// Sealed; after the isRowCanInsert check it returns without writing any column.
        /// </summary>
        public sealed override void insert()
        {
            if (!base.isRowCanInsert()) return;
        }

        /// <summary>
        /// Sealed; after the isRowCanUpdate check it returns without writing any column.
        /// </summary>
        public sealed override void update()
        {
            if (!base.isRowCanUpdate()) return;
        }

        #endregion

        private bool theactiveType;

        public bool activeType
        {
            get { return theactiveType; }
            set { theactiveType = value; }
        }

        /// <summary>
        /// Filled from the updateStat column by load and trimmed like the other strings.
        /// </summary>
        private string theupdateStat = "";

        public string updateStat
        {
            get { return theupdateStat.Trim(); }
            set { theupdateStat = value.Trim(); }
        }

        /// <summary>
        /// Filled from the server column by load.
        /// </summary>
        private string theserver = "";

        public string server
        {
            get { return theserver.Trim(); }
            set { theserver = value.Trim(); }
        }

     
    }
}
