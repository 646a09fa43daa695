/*
 * Does for the socket result table what the ping result classes do for theirs. SocketResult is the
 * reader bound to the table, and SocketResultUnit maps each row, with IP as the only column beyond
 * the shared timeout statistics and result fields. load, insert and update each list the same
 * columns, so a new column must be added to all three.
 */
using System;

namespace draribex.InternetMonitor.MonitorEntityORM
{
    public class SocketResult:EntityTimeoutResult
    {
        /// <summary>
        /// Sets the key column and table for the base reader, then creates the row object through
        /// newObject; the base constructor runs implicitly first.
        /// </summary>
        public SocketResult()
        {
            this.PKey = "MonitorEntityResultKey";
            this.TableName = "draribex_InternetMonitor_SocketResult";
            // Must produce a SocketResultUnit, because Unit casts singleData to that type.
            this.singleData = this.newObject();
            this.haveCacheObject = false;
        }


        /// <summary>
        /// Typed view of singleData that hides the base Unit; replacing singleData with another
        /// unit type makes this getter throw InvalidCastException.
        /// </summary>
        public new SocketResultUnit Unit
        {
            get
            {
                return (SocketResultUnit)this.singleData;
            }
        }
        /// <summary>
        /// Row-object factory; its return type must match the cast in Unit.
        /// </summary>
        protected override draribex.Public.PFW.UnitClass newObject()
        {
            return new SocketResultUnit();
        }
    }


    public class SocketResultUnit: EntityTimeoutUnit
    {
        #region 扩充字段
        private string theIP = "";
        /// <summary>
        /// The IP value is trimmed when stored and again when read; assigning null throws from
        /// Trim.
        /// </summary>
        public string IP
        {
            get
            {
                return this.theIP.Trim();
            }
            set
            {
                this.theIP = value.Trim();
            }
        }
        #endregion
        /// <summary>
        /// Empty, so insert keeps any MonitorEntityResultKey the caller has already set.
        /// </summary>
        public override void initPriKey()
        {
            
        }
         /// <summary>
         /// Runs only when isRowCanLoad allows it and copies each column only when isCanLoad
         /// accepts it, so a missing column leaves that property unchanged. Integer, bool and date
         /// columns are unboxed with direct casts and throw InvalidCastException on DBNull or on
         /// another type, while the three float columns go through Convert.ToSingle.
         /// </summary>
         public override sealed void load()
        {
            if (this.isRowCanLoad() == true)
            {
                if (this.isCanLoad("MonitorEntityResultKey") == true)
                {
                    this.MonitorEntityResultKey = (int)this.DataRow["MonitorEntityResultKey"];
                }
                if (this.isCanLoad("MonitorEntityKey") == true)
                {
                    this.MonitorEntityKey = (int)this.DataRow["MonitorEntityKey"];
                }
                if (this.isCanLoad("MonitorResult") == true)
                {
                    // Trim removes the trailing padding that fixed-width character columns return.
                    this.MonitorResult = ((string)this.DataRow["MonitorResult"]).Trim();
                }
                if (this.isCanLoad("isSuccess") == true)
                {
                    this.isSuccess = (bool)this.DataRow["isSuccess"];
                }
                if (this.isCanLoad("AverageTimeout") == true)
                {
                    // Convert.ToSingle accepts whichever numeric type the column is stored as,
                    // unlike the unboxing casts above.
                    this.AverageTimeout = Convert.ToSingle(this.DataRow["AverageTimeout"]);
                }
                if (this.isCanLoad("Maxtimeout") == true)
                {
                    this.Maxtimeout = Convert.ToSingle(this.DataRow["Maxtimeout"]);
                }
                if (this.isCanLoad("Mintimeout") == true)
                {
                    this.Mintimeout = Convert.ToSingle(this.DataRow["Mintimeout"]);
                }
                if (this.isCanLoad("MonitorTimes") == true)
                {
                    this.MonitorTimes = (int)this.DataRow["MonitorTimes"];
                }
                if (this.isCanLoad("ErrorTimes") == true)
                {
                    this.ErrorTimes = (int)this.DataRow["ErrorTimes"];
                }
                if (this.isCanLoad("Message") == true)
                {
                    this.Message = ((string)this.DataRow["Message"]).Trim();
                }

                if (this.isCanLoad("creatDate") == true)
                {
                    // creatDate is unboxed as DateTime, so the column must come back as a date
                    // type.
                    this.creatDate = (System.DateTime)this.DataRow["creatDate"];
                }
                if (this.isCanLoad("ServerLineKey") == true)
                {
                    this.ServerLineKey = ((string)this.DataRow["ServerLineKey"]).Trim();
                }

                if (this.isCanLoad("IP") == true)
                {
                    // Assigns the backing field rather than IP, which gives the same trimmed
                    // value.
                    this.theIP = ((string)this.DataRow["IP"]).Trim();
                }
                if (this.isCanLoad("ResultType") == true)
                {
                    this.ResultType = ((int)this.DataRow["ResultType"]);
                }
            }
        }

        /// <summary>
        /// Copies every mapped column, including both key columns, into a new row when
        /// isRowCanInsert allows it; initPriKey is called first, so any key it set would be written
        /// below.
        /// </summary>
        public override sealed void insert()
        {
            if (this.isRowCanInsert() == true)
            {
                this.initPriKey();
                // Each column is written only when isCanEdit, given the column name and the value,
                // returns true.
                if (this.isCanEdit("MonitorEntityResultKey", this.MonitorEntityResultKey) == true)
                {
                    this.DataRow["MonitorEntityResultKey"] = this.MonitorEntityResultKey;
                }
                if (this.isCanEdit("MonitorEntityKey", this.MonitorEntityKey) == true)
                {
                    this.DataRow["MonitorEntityKey"] = this.MonitorEntityKey;
                }
                if (this.isCanEdit("MonitorResult", this.MonitorResult) == true)
                {
                    this.DataRow["MonitorResult"] = this.MonitorResult;
                }

                if (this.isCanEdit("Maxtimeout", this.Maxtimeout) == true)
                {
                    this.DataRow["Maxtimeout"] = this.Maxtimeout;
                }
                if (this.isCanEdit("Mintimeout", this.Mintimeout) == true)
                {
                    this.DataRow["Mintimeout"] = this.Mintimeout;
                }
                if (this.isCanEdit("AverageTimeout", this.AverageTimeout) == true)
                {
                    this.DataRow["AverageTimeout"] = this.AverageTimeout;
                }
                if (this.isCanEdit("MonitorTimes", this.MonitorTimes) == true)
                {
                    this.DataRow["MonitorTimes"] = this.MonitorTimes;
                }
                if (this.isCanEdit("ErrorTimes", this.ErrorTimes) == true)
                {
                    this.DataRow["ErrorTimes"] = this.ErrorTimes;
                }
                if (this.isCanEdit("isSuccess", this.isSuccess) == true)
                {
                    this.DataRow["isSuccess"] = this.isSuccess;
                }

                if (this.isCanEdit("Message", this.Message) == true)
                {
                    this.DataRow["Message"] = this.Message;
                }

                if (this.isCanEdit("creatDate", this.creatDate) == true)
                {
                    this.DataRow["creatDate"] = this.creatDate;
                }

                if (this.isCanEdit("ServerLineKey", this.ServerLineKey) == true)
                {
                    this.DataRow["ServerLineKey"] = this.ServerLineKey;
                }
                if (this.isCanEdit("IP", this.theIP) == true)
                {
                    this.DataRow["IP"] = this.theIP;
                }
                // ResultType is copied like any other column; LoadSuccessMonitorEntity in the base
                // reader only returns rows where it is 0.
                if (this.isCanEdit("ResultType", this.ResultType) == true)
                {
                    this.DataRow["ResultType"] = this.ResultType;
                }
            }
        }

         /// <summary>
         /// Updates the row in place without the two key columns, so this method cannot move an
         /// existing result to another entity or give it a new key.
         /// </summary>
         public override sealed void update()
        {
            if (this.isRowCanUpdate() == true)
            {
                // BeginEdit and EndEdit bracket the writes, so the DataRow keeps them as a
                // proposed version and defers its change events and constraint checks until
                // EndEdit; an exception before EndEdit leaves the row in edit mode.
                this.DataRow.BeginEdit();

                if (this.isCanEdit("MonitorResult", this.MonitorResult) == true)
                {
                    this.DataRow["MonitorResult"] = this.MonitorResult;
                }
                if (this.isCanEdit("Maxtimeout", this.Maxtimeout) == true)
                {
                    this.DataRow["Maxtimeout"] = this.Maxtimeout;
                }
                if (this.isCanEdit("Mintimeout", this.Mintimeout) == true)
                {
                    this.DataRow["Mintimeout"] = this.Mintimeout;
                }
                if (this.isCanEdit("AverageTimeout", this.AverageTimeout) == true)
                {
                    this.DataRow["AverageTimeout"] = this.AverageTimeout;
                }
                if (this.isCanEdit("MonitorTimes", this.MonitorTimes) == true)
                {
                    this.DataRow["MonitorTimes"] = this.MonitorTimes;
                }
                if (this.isCanEdit("ErrorTimes", this.ErrorTimes) == true)
                {
                    this.DataRow["ErrorTimes"] = this.ErrorTimes;
                }
                if (this.isCanEdit("isSuccess", this.isSuccess) == true)
                {
                    this.DataRow["isSuccess"] = this.isSuccess;
                }
                if (this.isCanEdit("Message", this.Message) == true)
                {
                    this.DataRow["Message"] = this.Message;
                }
                if (this.isCanEdit("creatDate", this.creatDate) == true)
                {
                    this.DataRow["creatDate"] = this.creatDate;
                }

                if (this.isCanEdit("ServerLineKey", this.ServerLineKey) == true)
                {
                    this.DataRow["ServerLineKey"] = this.ServerLineKey;
                }
                if (this.isCanEdit("IP", this.theIP) == true)
                {
                    this.DataRow["IP"] = this.theIP;
                }
                if (this.isCanEdit("ResultType", this.ResultType) == true)
                {
                    this.DataRow["ResultType"] = this.ResultType;
                }
                // Commits the proposed values as the row's current version.
                this.DataRow.EndEdit();
            }
        }
    }
}
