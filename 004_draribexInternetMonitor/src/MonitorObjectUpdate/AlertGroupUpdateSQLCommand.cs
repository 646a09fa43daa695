/*
 * Maintains rows that link monitor objects to group types for each server line. The two delete
 * methods take either the literal "all", which drops the group filter, or a comma-separated list
 * of group keys. splitGroupTypeKeys unquotes that list and groupTypeKeyParameterList turns it into
 * numbered placeholders. Insert adds a row only when the same object, group and line triple is not
 * already present.
 */
using draribex.Public.ClientDB;

namespace draribex.InternetMonitor.MonitorObjectUpdate
{
    /// <summary>
    /// 监视对象组中监视对象
    /// </summary>
    public class AlertGroupUpdateSQLCommand : draribex.Public.PFW.ClassSQLCommand
    {
        public AlertGroupUpdateSQLCommand()
        {
            this.tableName = "draribex_InternetMonitor_AlertGroupUpdate";
        }
 
        /// <summary>
        /// 删除AlertGroupUpdateKey>=nAlertGroupUpdateKey and GroupTypeKey=nGroupTypeKey and ServerLineKey=nServerLineKey 
        /// </summary>
        /// <param name="nAlertGroupUpdateKey"></param>
        /// <param name="nGroupTypeKey"></param>
        /// <param name="nServerLineKey"></param>
        public void delGroupTypeKey(int nAlertGroupUpdateKey, string nGroupTypeKey, string nServerLineKey)
        {
            // The integer key is concatenated into the SQL, and the comparison is >=, so every row
            // on the line from that key upward is removed.
            string sql = "delete " + this.tableName + " where AlertGroupUpdateKey>=" + nAlertGroupUpdateKey + "  and ServerLineKey=@ServerLineKey";
            string[] groupTypeKeys = null;
            // The test against "all" is exact and case-sensitive, so any other value, including
            // "ALL", is treated as a key list; a null value throws from Split.
            if (nGroupTypeKey != "all")
            {
                groupTypeKeys = splitGroupTypeKeys(nGroupTypeKey);
                sql = sql + "   and  GroupTypeKey in (" + groupTypeKeyParameterList(groupTypeKeys.Length) + ")";
            }
            CommandParameterControl cmd = new CommandParameterControl();
            cmd.DBAgent = this.DBAgent;
            cmd.SQLText = sql;
            cmd.initCommand();
            // @ServerLineKey is added first and the numbered group keys after it, matching their
            // order in the SQL text.
            cmd.addParameter(nServerLineKey, "@ServerLineKey");
            if (groupTypeKeys != null)
            {
                for (int i = 0; i < groupTypeKeys.Length; i++)
                {
                    cmd.addParameter(groupTypeKeys[i], "@GroupTypeKey" + i);
                }
            }
            cmd.ExecuteNonQuery();
            cmd.Close();
            cmd = null;
        }

        private static string[] splitGroupTypeKeys(string nGroupTypeKey)
        {
            // Example: "'a', 'b''c',d" splits into "'a'", " 'b''c'" and "d", which become "a",
            // "b'c" and "d" after trimming, stripping the outer quotes and collapsing doubled
            // quotes.
            string[] keys = nGroupTypeKey.Split(',');
            for (int i = 0; i < keys.Length; i++)
            {
                string key = keys[i].Trim();
                // Quotes are stripped only when both ends have one and the key has at least two
                // characters, so a lone quote or an unquoted key is kept as written.
                if (key.Length >= 2 && key[0] == '\'' && key[key.Length - 1] == '\'')
                {
                    key = key.Substring(1, key.Length - 2).Replace("''", "'");
                }
                keys[i] = key;
            }
            return keys;
        }

        private static string groupTypeKeyParameterList(int count)
        {
            string[] names = new string[count];
            for (int i = 0; i < count; i++)
            {
                names[i] = "@GroupTypeKey" + i;
            }
            return string.Join(",", names);
        }

        /// <summary>
        /// 删除所有监视对象
        /// </summary>
        /// <param name="nGroupTypeKey"></param>
        /// <param name="nServerLineKey"></param>
        public void delAllGroupTypeKey(string nGroupTypeKey, string nServerLineKey)
        {
            // Same filtering as delGroupTypeKey but without the key lower bound, so it clears the
            // whole line or the listed groups on it.
            string sql = "delete " + this.tableName + " where ServerLineKey=@ServerLineKey";
            string[] groupTypeKeys = null;
            if (nGroupTypeKey != "all")
            {
                groupTypeKeys = splitGroupTypeKeys(nGroupTypeKey);
                sql = sql + "  and GroupTypeKey in (" + groupTypeKeyParameterList(groupTypeKeys.Length) + ")";
            }
            CommandParameterControl cmd = new CommandParameterControl();
            cmd.DBAgent = this.DBAgent;
            cmd.SQLText = sql;
            cmd.initCommand();
            cmd.addParameter(nServerLineKey, "@ServerLineKey");
            if (groupTypeKeys != null)
            {
                for (int i = 0; i < groupTypeKeys.Length; i++)
                {
                    cmd.addParameter(groupTypeKeys[i], "@GroupTypeKey" + i);
                }
            }
            cmd.ExecuteNonQuery();
            cmd.Close();
            cmd = null;
        }

        /// <summary>
        /// 插入监视对象
        /// </summary>
        /// <param name="nMonitorObjectKey"></param>
        /// <param name="nGroupTypeKey"></param>
        /// <param name="nServerLineKey"></param>
        public void Insert(int nMonitorObjectKey, string nGroupTypeKey, string nServerLineKey)
        {
            // Looks for the exact triple first; if a row already exists nothing is written, so a
            // duplicate call adds no second row.
            ReaderControlParameter reader = new ReaderControlParameter();
            reader.DBAgent = this.DBAgent;
            reader.SQLText = "select AlertGroupUpdateKey from " + this.tableName + "  where MonitorObjectKey=@MonitorObjectKey and GroupTypeKey=@GroupTypeKey and ServerLineKey=@ServerLineKey";
            reader.initCommand();
            reader.addParameter(nMonitorObjectKey, "@MonitorObjectKey");
            reader.addParameter(nGroupTypeKey, "@GroupTypeKey");
            reader.addParameter(nServerLineKey, "@ServerLineKey");
            reader.loadReader();
            if (reader.isReaderEmpty() == true)
            {
                // The reader is closed before the insert runs, and the else branch closes it as
                // well.
                reader.closeReader();
                CommandParameterControl cmd = new CommandParameterControl();
                cmd.DBAgent = this.DBAgent;
                cmd.SQLText = "insert  " + this.tableName + " (MonitorObjectKey,GroupTypeKey,ServerLineKey) values (@MonitorObjectKey,@GroupTypeKey,@ServerLineKey)";
                cmd.initCommand();
                cmd.addParameter(nMonitorObjectKey, "@MonitorObjectKey");
                cmd.addParameter(nGroupTypeKey, "@GroupTypeKey");
                cmd.addParameter(nServerLineKey, "@ServerLineKey");
                cmd.ExecuteNonQuery();
                cmd.Close();
                cmd = null;
            }
            else
            {
                reader.closeReader();
            }
            reader = null;
        }
    }
}
