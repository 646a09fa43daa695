/*
 * System log records in three classes. SystemLog loads the rows for one user, log type, subtype
 * and event, either for one calendar day or as the latest N. It exposes the row under its cursor
 * through Unit. SystemLogUnit maps that row's columns to typed fields. SystemLogSQLCommand only
 * builds a parameterised insert as a queue command object and never runs it.
 */
namespace draribex.Public.Log
{
    using System;
    using System.Data.SqlClient;
    using draribex.Public.ClientDB;
    using draribex.Public.PFW;

    /// <summary>
    /// 系统日志
    /// </summary>
    public class SystemLog : FullControl
    {
        public SystemLog()
        {
            // FullControl.save uses this column in the where clause of updates and deletes.
            PKey = "SystemLogKey";
            TableName = "draribex_SystemLog";
            // Gives Unit a blank record before any load, so reading it doesn't hit null.
            singleData = newObject();
            haveCacheObject = false;
        }

        /// <summary>
        /// 某用户某天某类日志，按时间倒序
        /// </summary>
        public void LoadSystemLog(int nUserID, int nSystemLogTypeKey, string nLogSubType, DateTime nDate, int nEventID)
        {
            // Drops any earlier command before SQLText changes. Parameters must follow
            // initCommand, because it creates the command they attach to.
            close();
            SQLText = "select * from " + TableName + " where UserID=@UserID and SystemLogTypeKey=@SystemLogTypeKey and LogSubType=@LogSubType and EventID=@EventID"
                + " and LogDateTime>=@DateBegin and LogDateTime<@DateEnd order by LogDateTime desc";
            initCommand();
            addParameter(nUserID, "@UserID");
            addParameter(nSystemLogTypeKey, "@SystemLogTypeKey");
            addParameter(nLogSubType, "@LogSubType");
            // The unit reads EventID as a string, so the int is sent as text to match: 42 becomes
            // "42".
            addParameter(nEventID.ToString(), "@EventID");
            // A half-open day: from midnight of nDate up to, but not including, the next midnight.
            // Any time of day in nDate is ignored, and an entry exactly at the next midnight
            // belongs to the next day.
            addParameter(nDate.Date, "@DateBegin");
            addParameter(nDate.Date.AddDays(1), "@DateEnd");
            refresh();
        }

        /// <summary>
        /// 某用户某类日志的最近nCount条
        /// </summary>
        public void LoadSystemLogLast(int nUserID, int nSystemLogTypeKey, string nLogSubType, int nEventID, int nCount)
        {
            close();
            // nCount becomes the TOP limit. Rows come newest first, so the result holds the latest
            // entries.
            SQLText = "select top " + nCount + " * from " + TableName + " where UserID=@UserID and SystemLogTypeKey=@SystemLogTypeKey and LogSubType=@LogSubType and EventID=@EventID"
                + " order by LogDateTime desc";
            initCommand();
            addParameter(nUserID, "@UserID");
            addParameter(nSystemLogTypeKey, "@SystemLogTypeKey");
            addParameter(nLogSubType, "@LogSubType");
            addParameter(nEventID.ToString(), "@EventID");
            refresh();
        }

        public SystemLogUnit Unit
        {
            // The cast holds because newObject, which FullControl uses for every unit it creates,
            // returns a SystemLogUnit.
            get { return (SystemLogUnit)singleData; }
        }

        protected override UnitClass newObject()
        {
            return new SystemLogUnit();
        }
    }

    /// <summary>
    /// 系统日志记录
    /// </summary>
    public class SystemLogUnit : UnitClass
    {
        /// <summary>
        /// Display texts indexed by MessageType 0 to 3.
        /// </summary>
        private static readonly string[] theMessageTypeMessages = { "只发系统日志", "只发报警器", "只发邮箱", "所有可用都发" };

        private int theSystemLogKey = 0;
        private int theSystemLogTypeKey = 0;
        private int theUserID = 0;
        private string theLogTitle = "";
        private string theLogContext = "";
        private int theMessageType = 0;
        private string theLogSubType = "";
        private bool theIsRead = false;
        private string theLogFrom = "";
        private string theEventID = "";
        /// <summary>
        /// Defaults to construction time. This value is kept when the row lacks the column or holds
        /// null.
        /// </summary>
        private DateTime theLogDateTime = DateTime.Now;

        public int SystemLogKey { get { return theSystemLogKey; } set { theSystemLogKey = value; } }
        public int SystemLogTypeKey { get { return theSystemLogTypeKey; } set { theSystemLogTypeKey = value; } }
        public int UserID { get { return theUserID; } set { theUserID = value; } }
        public string LogTitle { get { return theLogTitle; } set { theLogTitle = value; } }
        public string LogContext { get { return theLogContext; } set { theLogContext = value; } }
        public int MessageType { get { return theMessageType; } set { theMessageType = value; } }
        public string LogSubType { get { return theLogSubType; } set { theLogSubType = value; } }
        public bool IsRead { get { return theIsRead; } set { theIsRead = value; } }
        public string LogFrom { get { return theLogFrom; } set { theLogFrom = value; } }
        public string EventID { get { return theEventID; } set { theEventID = value; } }
        public DateTime LogDateTime { get { return theLogDateTime; } set { theLogDateTime = value; } }

        /// <summary>
        /// 消息类型说明
        /// </summary>
        public string MessageTypeMessage
        {
            get
            {
                // Out-of-range values such as 7 or -1 fall back to the number as text, e.g. "7".
                return theMessageType >= 0 && theMessageType < theMessageTypeMessages.Length ? theMessageTypeMessages[theMessageType] : theMessageType.ToString();
            }
        }

        public override void load()
        {
            // A deleted or detached row is skipped, so every field keeps its default.
            if (isRowCanLoad())
            {
                // Each field is read only when its column is present and non-null, so partial
                // select lists load. The casts expect int, string, bool and datetime columns and
                // throw on any other type. String fields are trimmed, which removes padding from
                // fixed-width char columns.
                if (isCanLoad("SystemLogKey")) { theSystemLogKey = (int)DataRow["SystemLogKey"]; }
                if (isCanLoad("SystemLogTypeKey")) { theSystemLogTypeKey = (int)DataRow["SystemLogTypeKey"]; }
                if (isCanLoad("UserID")) { theUserID = (int)DataRow["UserID"]; }
                if (isCanLoad("LogTitle")) { theLogTitle = ((string)DataRow["LogTitle"]).Trim(); }
                if (isCanLoad("LogContext")) { theLogContext = ((string)DataRow["LogContext"]).Trim(); }
                if (isCanLoad("MessageType")) { theMessageType = (int)DataRow["MessageType"]; }
                if (isCanLoad("LogSubType")) { theLogSubType = ((string)DataRow["LogSubType"]).Trim(); }
                if (isCanLoad("IsRead")) { theIsRead = (bool)DataRow["IsRead"]; }
                if (isCanLoad("LogFrom")) { theLogFrom = ((string)DataRow["LogFrom"]).Trim(); }
                if (isCanLoad("EventID")) { theEventID = ((string)DataRow["EventID"]).Trim(); }
                if (isCanLoad("LogDateTime")) { theLogDateTime = (DateTime)DataRow["LogDateTime"]; }
            }
        }

        /// <summary>
        /// 主键由数据库生成
        /// </summary>
        public override void initPriKey()
        {
        }

        public override void insert()
        {
        }

        public override void update()
        {
        }
    }

    /// <summary>
    /// 系统日志命令
    /// </summary>
    public class SystemLogSQLCommand : ClassSQLCommand
    {
        public SystemLogSQLCommand()
        {
            tableName = "draribex_SystemLog";
        }

        /// <summary>
        /// 建立插入日志的命令，由日志队列执行
        /// </summary>
        public CommandParameterQueueControl Insert(int nSystemLogTypeKey, int nUserID, string nLogTitle, string nLogContext, int nMessageType,
            string nLogSubType, bool nIsRead, string nLogFrom, string nEventID)
        {
            // Nothing touches the database here. The returned command is handed to a queue, which
            // runs it later.
            CommandParameterQueueControl tCommand = new CommandParameterQueueControl();
            tCommand.SQLText = "insert into " + tableName
                + " (SystemLogTypeKey, UserID, LogTitle, LogContext, MessageType, LogSubType, IsRead, LogFrom, EventID, LogDateTime)"
                + " values (@SystemLogTypeKey, @UserID, @LogTitle, @LogContext, @MessageType, @LogSubType, @IsRead, @LogFrom, @EventID, @LogDateTime)";
            tCommand.addParameter(new SqlParameter("@SystemLogTypeKey", nSystemLogTypeKey));
            tCommand.addParameter(new SqlParameter("@UserID", nUserID));
            tCommand.addParameter(new SqlParameter("@LogTitle", nLogTitle));
            tCommand.addParameter(new SqlParameter("@LogContext", nLogContext));
            tCommand.addParameter(new SqlParameter("@MessageType", nMessageType));
            tCommand.addParameter(new SqlParameter("@LogSubType", nLogSubType));
            tCommand.addParameter(new SqlParameter("@IsRead", nIsRead));
            tCommand.addParameter(new SqlParameter("@LogFrom", nLogFrom));
            tCommand.addParameter(new SqlParameter("@EventID", nEventID));
            // The timestamp is taken when the command is built, not when the queue runs it.
            tCommand.addParameter(new SqlParameter("@LogDateTime", DateTime.Now));
            return tCommand;
        }
    }
}
