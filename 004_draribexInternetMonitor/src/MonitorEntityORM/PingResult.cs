/*
 * Maps rows of the ping result table to objects. PingResult is the reader bound to that table and
 * creates PingResultUnit as its row object, while EntityTimeoutUnit holds the timeout statistics
 * shared by timeout-style results. PingResultUnit copies each column between the DataRow and its
 * properties in load, insert and update, and every copy is gated by isCanLoad or isCanEdit. The
 * column list is repeated in all three methods, so a new column must be added to each; insert
 * writes the key columns, while update leaves them untouched.
 */
using System;
using draribex.Public.ClientDB;

namespace draribex.InternetMonitor.MonitorEntityORM
{
    /// <summary>
    /// ping service monitor entity result
    /// </summary>
    public class PingResult:EntityTimeoutResult         
    {
       
        public PingResult():base()
        {
            this.PKey = "MonitorEntityResultKey";
            this.TableName = "draribex_InternetMonitor_PingResult";
            // singleData must hold a PingResultUnit, because Unit casts it to that type; newObject
            // is virtual, so this call in the constructor uses this class's override.
            this.singleData = this.newObject();
            this.haveCacheObject = false;
        }
      


        /// <summary>
        /// Hides the base Unit with a typed view of the same singleData object; the cast throws
        /// InvalidCastException if singleData has been replaced by another unit type.
        /// </summary>
        public new PingResultUnit Unit
        {
            get
            {
               return  (PingResultUnit)this.singleData;
            }
        }

        /// <summary>
        /// Factory called from the constructor to make the row object; returning any other type
        /// would break the casts in both Unit properties.
        /// </summary>
        protected override draribex.Public.PFW.UnitClass newObject()
        {
            return new PingResultUnit();
        }




    }

    /// <summary>
    /// 超时值性能监视对象结果包含最大，最小，平均值
    /// </summary>
    public abstract class EntityTimeoutUnit : EntityResultUnit
    {
        /// <summary>
        /// 最大超时
        /// </summary>
        private float theMaxtimeout = 0;
        /// <summary>
        /// Timeout values are floats that start at zero; load fills them through Convert.ToSingle,
        /// so the columns can hold any numeric type convertible to float.
        /// </summary>
        public float Maxtimeout
        {
            get
            {
                return theMaxtimeout;
            }
            set
            {
                this.theMaxtimeout = value;
            }
        }

        /// <summary>
        /// 最小超时
        /// </summary>
        private float theMintimeout = 0;
        public float Mintimeout
        {
            get
            {
                return this.theMintimeout;
            }
            set
            {
                this.theMintimeout = value;
            }
        }
        /// <summary>
        /// 平均值
        /// </summary>
        private float theAverageTimeout = 0;
        public float AverageTimeout
        {
            get
            {
                 return this.theAverageTimeout;
            }
            set
            {
                this.theAverageTimeout = value;
            }
        }
        /// <summary>
        /// 监视次数
        /// </summary>
        private int theMonitorTimes = 0;
        /// <summary>
        /// MonitorTimes and ErrorTimes feed SuccessPer and are not checked against each other here.
        /// </summary>
        public int MonitorTimes
        {
            get
            {
                return this.theMonitorTimes;
            }
            set
            {
                this.theMonitorTimes = value;
            }
        }

        /// <summary>
        /// 失败次数
        /// </summary>
        private int theErrorTimes = 0;
        public int ErrorTimes
        {
            get
            {
                return this.theErrorTimes;
            }
            set
            {
                this.theErrorTimes = value;
            }
        }

        /// <summary>
        /// 成功率
        /// </summary>
        public double SuccessPer
        {
            get
            {
                // Any MonitorTimes below 1, including zero or negative values, reports 0; without
                // this guard, zero runs would give NaN.
                if (this.theMonitorTimes >= 1)
                {
                    // Multiplying by 1.0 makes the division floating point: MonitorTimes 10 and
                    // ErrorTimes 3 give 7.0 / 10 = 0.7, whereas integer division would give 0. The
                    // result is a fraction, not a percentage, and is not clamped, so ErrorTimes
                    // above MonitorTimes gives a negative value.
                    return (this.theMonitorTimes - this.theErrorTimes) * 1.0 / this.theMonitorTimes;
                }
                else
                {
                    return 0;
                }
            }
        }
    }


    /// <summary>
    /// Ping解析出的数据类
    /// </summary>
    public class PingResultUnit : EntityTimeoutUnit
    {

        #region 扩充字段
        private string theIP = "";
        /// <summary>
        /// Trimmed on both set and get; assigning null throws NullReferenceException from Trim.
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
        private int theBuffer = 0;
        public int Buffer
        {
            get
            {
                return this.theBuffer;
            }
            set
            {
                this.theBuffer = value;
            }
        }
        private int theTTL = 0;
        public int TTL
        {
            get
            {
                return this.theTTL;
            }
            set
            {
                this.theTTL = value;
            }
        }
        #endregion
        /// <summary>
        /// Does nothing, so insert writes whatever MonitorEntityResultKey was set beforehand.
        /// </summary>
        public override void initPriKey()
        {
            
        }
        /// <summary>
        /// Copies the current DataRow into the properties only when the base allows the row to
        /// load, and copies each column only when isCanLoad accepts it, so absent columns keep
        /// their previous values. The (int), (bool) and (DateTime) casts unbox and need the
        /// column's exact type, so a DBNull or a differently typed value throws
        /// InvalidCastException.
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
                    // String columns are trimmed, which removes the padding that a fixed-width
                    // character column returns.
                    this.MonitorResult = ((string)this.DataRow["MonitorResult"]).Trim();
                }
                if (this.isCanLoad("isSuccess") == true)
                {
                    this.isSuccess = (bool)this.DataRow["isSuccess"];
                }
                if (this.isCanLoad("AverageTimeout") == true)
                {
                    // Convert.ToSingle accepts any numeric column type, unlike the direct unboxing
                    // casts used for the integer columns.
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
                    this.creatDate = (System.DateTime)this.DataRow["creatDate"];
                }       

                if (this.isCanLoad("ServerLineKey") == true)
                {
                    this.ServerLineKey = ((string)this.DataRow["ServerLineKey"]).Trim();
                }

                if (this.isCanLoad("IP") == true)
                {
                    // Writes the backing fields directly and skips the setters; the result is the
                    // same, because the IP setter only trims.
                    this.theIP = ((string)this.DataRow["IP"]).Trim();
                }
                if (this.isCanLoad("Buffer") == true)
                {
                    this.theBuffer = (int)this.DataRow["Buffer"];
                }
                if (this.isCanLoad("TTL") == true)
                {
                    this.theTTL = (int)this.DataRow["TTL"];
                }

                if (this.isCanLoad("ResultType") == true)
                {
                    this.ResultType = (int)this.DataRow["ResultType"];
                }
            }

        }

        /// <summary>
        /// Fills a new DataRow from the properties when isRowCanInsert allows it; initPriKey runs
        /// first, so any key it assigned would be in place before the key column is written. Unlike
        /// update, this writes MonitorEntityResultKey and MonitorEntityKey and does not wrap the
        /// writes in BeginEdit/EndEdit.
        /// </summary>
        public override sealed void insert()
        {
            if (this.isRowCanInsert() == true)
            {
                this.initPriKey();
                // isCanEdit is given both the column name and the value to write, and the column
                // is written only when it returns true.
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
                if (this.isCanEdit("Buffer", this.theBuffer) == true)
                {
                    this.DataRow["Buffer"] = this.theBuffer;
                }
                if (this.isCanEdit("TTL", this.theTTL) == true)
                {
                    this.DataRow["TTL"] = this.theTTL;
                }

                if (this.isCanEdit("ResultType", this.ResultType) == true)
                {
                    this.DataRow["ResultType"] = this.ResultType;
                }
            }
        }

        /// <summary>
        /// Writes the editable columns back into an existing row; the two key columns are left out,
        /// so an update cannot change which entity a row belongs to.
        /// </summary>
        public override sealed void update()
        {
            if (this.isRowCanUpdate() == true)
            {
                // BeginEdit holds the changes as a proposed version and suspends the DataRow's
                // events and constraint checks until EndEdit, so the row is seen changing once
                // rather than column by column. An exception between the two leaves the row in
                // edit mode.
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
                if (this.isCanEdit("Buffer", this.theBuffer) == true)
                {
                    this.DataRow["Buffer"] = this.theBuffer;
                }
                if (this.isCanEdit("TTL", this.theTTL) == true)
                {
                    this.DataRow["TTL"] = this.theTTL;
                }
                if (this.isCanEdit("ResultType", this.ResultType) == true)
                {
                    this.DataRow["ResultType"] = this.ResultType;
                }
                // EndEdit commits the proposed values to the row's current version.
                this.DataRow.EndEdit();
            }
        }
    }
}
