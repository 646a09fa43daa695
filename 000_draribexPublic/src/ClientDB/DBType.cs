/*
 * Rewrites portable marks in SQL text into the syntax of one database; subclasses supply only the
 * date delimiter and the two boolean literals. Dates between #@D marks are first parsed and
 * reformatted, then all remaining marks are swapped by plain replacement.
 */
namespace draribex.Public.ClientDB
{
    using System;
    using System.Globalization;
    using System.Text.RegularExpressions;

    /// <summary>
    /// 数据库类型：把SQL中的标记换成该数据库的写法
    /// #@D...#@D 为日期，#@true@# / #@false@# 为布尔值
    /// 日期按当前区域读出，再以 yyyy-MM-dd HH:mm:ss 写给数据库，与服务器的区域无关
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
            // The lazy match pairs marks from left to right; text that does not parse as a date is
            // left as it was, yet its marks are still turned into delimiters below.
            string theSQL = Regex.Replace(nSQL, "#@D(.*?)#@D", delegate(Match nMatch)
            {
                DateTime theDate;
                return DateTime.TryParse(nMatch.Groups[1].Value, out theDate) ? "#@D" + theDate.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "#@D" : nMatch.Value;
            });
            // For example #@true@# becomes 1 on SQL Server and true on Access, and a reformatted
            // date is wrapped in quotes or in # signs.
            return theSQL.Replace("#@D", DateMark).Replace("#@true@#", TrueValue).Replace("#@false@#", FalseValue);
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
