namespace draribex.Public.ClientDB
{
    /// <summary>
    /// 数据库类型：把SQL中的标记换成该数据库的写法
    /// #@D...#@D 为日期，#@true@# / #@false@# 为布尔值
    /// </summary>
    public abstract class DBType
    {
        protected abstract string DateMark { get; }
        protected abstract string TrueValue { get; }
        protected abstract string FalseValue { get; }

        public string formatSQL(string nSQL)
        {
            if (nSQL == null)
            {
                return null;
            }
            return nSQL.Replace("#@D", DateMark).Replace("#@true@#", TrueValue).Replace("#@false@#", FalseValue);
        }
    }

    /// <summary>
    /// SQL Server
    /// </summary>
    public class MSSQLDBType : DBType
    {
        private static readonly MSSQLDBType theInstance = new MSSQLDBType();
        public static MSSQLDBType getInstance()
        {
            return theInstance;
        }
        protected override string DateMark { get { return "'"; } }
        protected override string TrueValue { get { return "1"; } }
        protected override string FalseValue { get { return "0"; } }
    }

    /// <summary>
    /// Access
    /// </summary>
    public class AccessDBType : DBType
    {
        private static readonly AccessDBType theInstance = new AccessDBType();
        public static AccessDBType getInstance()
        {
            return theInstance;
        }
        protected override string DateMark { get { return "#"; } }
        protected override string TrueValue { get { return "true"; } }
        protected override string FalseValue { get { return "false"; } }
    }
}
