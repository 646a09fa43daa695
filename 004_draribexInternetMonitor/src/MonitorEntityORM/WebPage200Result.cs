/*
 * Maps rows of the draribex_InternetMonitor_WebPage200Result table, keyed by
 * MonitorEntityResultKey, onto one WebPage200ResultUnit. The unit copies columns between its
 * DataRow and its fields. load reads each column only where the row and column checks allow it,
 * trimming strings. insert writes every mapped column the edit checks allow. update writes the
 * same columns minus both keys, inside BeginEdit/EndEdit.
 */
using System;
using draribex.Public.PFW;

namespace draribex.InternetMonitor.MonitorEntityORM
{
    /// <summary>
    /// notes 监控状态信息表实例
    /// </summary>
    public class WebPage200Result : EntityTimeoutResult
    {
        /// <summary>
        /// notes 构造函数
        /// </summary>
        public WebPage200Result()
            : base()
        {
            // PKey names the key column used by the base entity.
            PKey = "MonitorEntityResultKey";
            // This must name the same table that WebPage200ResultSQLCommand inserts into.
            TableName = "draribex_InternetMonitor_WebPage200Result";
            // The unit is created here so Unit has an instance to return right after construction.
            base.singleData = newObject();
            // Caching is switched off for this entity.
            base.haveCacheObject = false;
        }
        /// <summary>
        /// notes 获得单元实例
        /// </summary>
        public new WebPage200ResultUnit Unit
        {
            get
            {
                // The cast throws InvalidCastException if singleData holds any other unit type.
                return (WebPage200ResultUnit)base.singleData;
            }
        }

        /// <summary>
        /// notes 覆盖 new实例
        /// </summary>
        /// <returns>新空值单元实例</returns>
        protected override UnitClass newObject()
        {
            // Supplies the concrete unit type. The constructor uses it to fill singleData.
            return new WebPage200ResultUnit();
        }
    }
    /// <summary>
    /// notes 监控状态信息单元
    /// </summary>
    public class WebPage200ResultUnit : EntityTimeoutUnit
    {
        /// <summary>
        /// notes 覆盖 初始化PripKey 如果主键不是自动增减长度，这里添加表主键
        /// </summary>
        public override void initPriKey()
        {

        }

        /// <summary>
        /// notes 覆盖 从数据源载入数据到类
        /// </summary>
        public sealed override void load()
        {
            // The whole load is skipped when isRowCanLoad fails. A column whose isCanLoad check
            // fails leaves its field at its current value.
            if (isRowCanLoad())
            {   //装载
                // Integer, bool and DateTime columns use direct unboxing casts, so the stored type
                // must match exactly, and a DBNull value throws InvalidCastException.
                if (isCanLoad("MonitorEntityResultKey"))
                    this.MonitorEntityResultKey = (int)DataRow["MonitorEntityResultKey"];
                if (isCanLoad("MonitorEntityKey"))
                    this.MonitorEntityKey = (int)DataRow["MonitorEntityKey"];
                // Trim strips padding, such as the trailing spaces of a fixed-width char column.
                if (isCanLoad("MonitorResult"))
                    this.MonitorResult = ((string)DataRow["MonitorResult"]).Trim();
                if (isCanLoad("isSuccess"))
                    this.isSuccess = (bool)DataRow["isSuccess"];
                // The timeout columns go through Convert.ToSingle, so any numeric column type such
                // as double or decimal loads into the float fields.
                if (isCanLoad("AverageTimeout"))
                    this.AverageTimeout = Convert.ToSingle(DataRow["AverageTimeout"]);
                if (isCanLoad("Maxtimeout"))
                    this.Maxtimeout = Convert.ToSingle(DataRow["Maxtimeout"]);
                if (isCanLoad("Mintimeout"))
                    this.Mintimeout = Convert.ToSingle(DataRow["Mintimeout"]);
                if (isCanLoad("MonitorTimes"))
                    this.MonitorTimes = (int)DataRow["MonitorTimes"];
                if (isCanLoad("ErrorTimes"))
                    this.ErrorTimes = (int)DataRow["ErrorTimes"];
                if (isCanLoad("Message"))
                    this.Message = ((string)DataRow["Message"]).Trim();
                // The column is spelled creatDate, and that spelling must match the table and the
                // insert command.
                if (isCanLoad("creatDate"))
                    this.creatDate = (DateTime)DataRow["creatDate"];
                if (isCanLoad("ServerLineKey"))
                    this.ServerLineKey = ((string)DataRow["ServerLineKey"]).Trim();
                // ResultType is read and written here but is not part of
                // WebPage200ResultSQLCommand's insert column list.
                if (isCanLoad("ResultType"))
                    this.ResultType = (int)DataRow["ResultType"];
            }
        }
        /// <summary>
        /// notes 覆盖 把类插入到数据源
        /// </summary>
        public sealed override void insert()
        {
            // initPriKey runs before the key is written. Here it is empty, so the key is only
            // written if already set and isCanEdit allows it.
            if (isRowCanInsert())
            {   //插入
                initPriKey();
                // Each column is written only when isCanEdit accepts its name and value. A
                // rejected field keeps the row's existing value.
                if (isCanEdit("MonitorEntityResultKey", MonitorEntityResultKey))
                    DataRow["MonitorEntityResultKey"] = MonitorEntityResultKey;
                if (isCanEdit("MonitorEntityKey", MonitorEntityKey))
                    DataRow["MonitorEntityKey"] = MonitorEntityKey;
                if (isCanEdit("MonitorResult", MonitorResult))
                    DataRow["MonitorResult"] = MonitorResult;
                if (isCanEdit("Maxtimeout", Maxtimeout))
                    DataRow["Maxtimeout"] = Maxtimeout;
                if (isCanEdit("Mintimeout", Mintimeout))
                    DataRow["Mintimeout"] = Mintimeout;
                if (isCanEdit("AverageTimeout", AverageTimeout))
                    DataRow["AverageTimeout"] = AverageTimeout;
                if (isCanEdit("MonitorTimes", MonitorTimes))
                    DataRow["MonitorTimes"] = MonitorTimes;
                if (isCanEdit("ErrorTimes", ErrorTimes))
                    DataRow["ErrorTimes"] = ErrorTimes;
                if (isCanEdit("isSuccess", isSuccess))
                    DataRow["isSuccess"] = isSuccess;
                if (isCanEdit("Message", Message))
                    DataRow["Message"] = Message;
                if (isCanEdit("creatDate", creatDate))
                    DataRow["creatDate"] = creatDate;
                if (isCanEdit("ServerLineKey", ServerLineKey))
                    DataRow["ServerLineKey"] = ServerLineKey;
                if (isCanEdit("ResultType", ResultType))
                    DataRow["ResultType"] = ResultType;
            }
        }
        /// <summary>
        /// notes 覆盖 使用修改设置更新数据源
        /// </summary>
        public sealed override void update()
        {
            if (isRowCanUpdate())
            {   //更新
                // BeginEdit and EndEdit group the column writes into a single row edit.
                DataRow.BeginEdit();
                // update leaves MonitorEntityResultKey and MonitorEntityKey untouched, so a row's
                // keys cannot be changed through it.
                if (isCanEdit("MonitorResult", MonitorResult))
                    DataRow["MonitorResult"] = MonitorResult;
                if (isCanEdit("Maxtimeout", Maxtimeout))
                    DataRow["Maxtimeout"] = Maxtimeout;
                if (isCanEdit("Mintimeout", Mintimeout))
                    DataRow["Mintimeout"] = Mintimeout;
                if (isCanEdit("AverageTimeout", AverageTimeout))
                    DataRow["AverageTimeout"] = AverageTimeout;
                if (isCanEdit("MonitorTimes", MonitorTimes))
                    DataRow["MonitorTimes"] = MonitorTimes;
                if (isCanEdit("ErrorTimes", ErrorTimes))
                    DataRow["ErrorTimes"] = ErrorTimes;
                if (isCanEdit("isSuccess", isSuccess))
                    DataRow["isSuccess"] = isSuccess;
                if (isCanEdit("Message", Message))
                    DataRow["Message"] = Message;
                if (isCanEdit("creatDate", creatDate))
                    DataRow["creatDate"] = creatDate;
                if (isCanEdit("ServerLineKey", ServerLineKey))
                    DataRow["ServerLineKey"] = ServerLineKey;
                if (isCanEdit("ResultType", ResultType))
                    DataRow["ResultType"] = ResultType;
                DataRow.EndEdit();
            }
        }
    }
}
