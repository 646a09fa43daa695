/*
 * Checks a server string against a blacklist table and reports a match when any stored address,
 * with trailing spaces removed, appears anywhere inside the given string. The SQL for the SQL
 * Server and Access types differs only in which substring function it uses.
 */
namespace draribex.InternetMonitor.Filter
{
    /// <summary>
    /// 黑名单服务类
    /// </summary>
    public class BlackServerAddressSQLCommand : draribex.Public.PFW.ClassSQLCommand
    {
        public BlackServerAddressSQLCommand()
        {
            this.tableName = "draribex_InternetMonitor_BlackServerAddress";
        }
        
        /// <summary>
        /// 检测ip是否存在黑名单中
        /// </summary>
        /// <param name="nServer">ip</param>
        /// <returns></returns>
        public bool IsInBlackServerAddress(string nServer)
        {
            // Starts as true and is cleared only when the query returns no row, so any matching
            // row means blacklisted. Example: a stored 'abc' matches the server 'xabcx', because
            // the test is containment, not equality.
            bool result = true;
            draribex.Public.ClientDB.ReaderControlParameter reader = new draribex.Public.ClientDB.ReaderControlParameter();
            reader.DBAgent = this.DBAgent;
            // Each database type sets its own query before the command is built.
            switch (this.DBAgent.DBType.ToString())
            {
                // Only these two type names assign SQLText; any other DBType reaches initCommand
                // with no query set here.
                case "draribex.Public.ClientDB.MSSQLDBType":
                    reader.SQLText = @"SELECT ServerAddress FROM " + this.tableName + @"  WHERE (CHARINDEX(RTRIM(ServerAddress), @Server) > 0)";
                    break;
                case "draribex.Public.ClientDB.AccessDBType":
                    reader.SQLText = @"SELECT ServerAddress FROM " + this.tableName + @"  WHERE (InStr(@Server, RTrim(ServerAddress)) > 0)";
                    break;
            }
            reader.initCommand();
            reader.addParameter(nServer, "@Server");
            reader.loadReader();
            if (reader.isReaderEmpty() == true)
            {
                result = false;
            }
            reader.closeReader();
            reader = null;
            return result;
        }

    }
}
