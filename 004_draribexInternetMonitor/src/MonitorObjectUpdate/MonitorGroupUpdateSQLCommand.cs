/*
 * Records pending changes to monitor groups, one row per MonitorGroupKey, GroupTypeKey and
 * ServerLineKey, and deletes them by server line. Insert merges a new change state ("add",
 * "update" or "del") into any state already stored for that key, so repeated edits collapse into
 * one row. delAllInGroupTypeKey clears the rows of one server line, either for all group types or
 * for a comma-separated list. Two private helpers handle quoted text: one doubles single quotes
 * for a literal in the query text, the other strips one surrounding pair.
 */
using System;
using draribex.Public.ClientDB;

namespace draribex.InternetMonitor.MonitorObjectUpdate
{
    public class MonitorGroupUpdateSQLCommand : draribex.Public.PFW.ClassSQLCommand
    {
        public MonitorGroupUpdateSQLCommand()
            : base()
        {
            this.tableName = "draribex_InternetMonitor_MonitorGroupUpdate";
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal; null becomes
        /// an empty string. Example: a'b becomes a''b.
        /// </summary>
        private static string QuoteSqlText(string nText)
        {
            if (nText == null)
            {
                return "";
            }
            return nText.Replace("'", "''");
        }

        /// <summary>
        /// Trims, then removes one pair of enclosing quotes and turns doubled quotes back into
        /// single ones. Example: " 'a''b' " gives a'b, while ab or a lone quote come back trimmed
        /// but otherwise unchanged.
        /// </summary>
        private static string UnquoteSqlText(string nText)
        {
            string text = nText.Trim();
            if (text.Length >= 2 && text.StartsWith("'") && text.EndsWith("'"))
            {
                text = text.Substring(1, text.Length - 2).Replace("''", "'");
            }
            return text;
        }

        public void delAllInGroupTypeKey(string nGroupTypeKey,string nServerLineKey)
        {
            string sqlStr = "delete " + tableName
                + " where "
                + "ServerLineKey=@ServerLineKey";
            string[] groupTypeKeys = new string[0];
            // The literal "all" means every group type of the server line; any other value is read
            // as a comma-separated list. Example: "'1','2'" gives GroupTypeKey in
            // (@GroupTypeKey0,@GroupTypeKey1) with the values 1 and 2.
            if (nGroupTypeKey != "all")
            {
                groupTypeKeys = nGroupTypeKey.Split(',');
                string paramNames = "";
                for (int i = 0; i < groupTypeKeys.Length; i++)
                {
                    if (i > 0)
                    {
                        paramNames = paramNames + ",";
                    }
                    paramNames = paramNames + "@GroupTypeKey" + i;
                }
                sqlStr = sqlStr + "   and GroupTypeKey in (" + paramNames + ")";
            }
            CommandParameterControl CommandParameterControl = new CommandParameterControl();
            CommandParameterControl.DBAgent = DBAgent;
            CommandParameterControl.SQLText = sqlStr;
            CommandParameterControl.initCommand();
            // A null server line is sent as an empty string, so that filter always has a value.
            CommandParameterControl.addParameter(nServerLineKey == null ? "" : nServerLineKey, "@ServerLineKey");
            for (int i = 0; i < groupTypeKeys.Length; i++)
            {
                // Each list item is unquoted before binding, so items may arrive quoted or plain.
                CommandParameterControl.addParameter(UnquoteSqlText(groupTypeKeys[i]), "@GroupTypeKey" + i);
            }
            CommandParameterControl.ExecuteNonQuery();
            CommandParameterControl.Close();
            CommandParameterControl = null;
        }

        public void Insert(Int32 nMonitorGroupKey,
            string nupdateStat, string nGroupTypeKey,string nServerLineKey)
        {
            theReaderControl = new ReaderControl();
            theReaderControl.DBAgent = DBAgent;
            ReaderControl ReaderControl = theReaderControl;

            // Group and server-line values are written into the query text, with the text values
            // passed through QuoteSqlText; only the first matching row's updateStat is read.
            ReaderControl.SQLText = "select updateStat from " + tableName + " where "
                    + "MonitorGroupKey=" + nMonitorGroupKey
                    + " and "
                    + "GroupTypeKey='" + QuoteSqlText(nGroupTypeKey) + "'"
                     + " and ServerLineKey='" + QuoteSqlText(nServerLineKey) + "'";
            theReaderControl.loadReader();      
            // When no change is stored yet, the new state is inserted as given; the reader is
            // closed before the insert runs.
            if (theReaderControl.isReaderEmpty())
            {
                // 当原先记录为空时，每次均添加该记录
                // 先关闭表
                theReaderControl.closeReader();
                theReaderControl = null;
                CommandParameterControl CommandParameterControl = new CommandParameterControl();
                    CommandParameterControl.DBAgent = DBAgent;
                    CommandParameterControl.SQLText = " insert into " + tableName + " (MonitorGroupKey,updateStat,GroupTypeKey,ServerLineKey) values ("
                        + "@MonitorGroupKey,@updateStat,@GroupTypeKey,@ServerLineKey)";
                    CommandParameterControl.initCommand();
                    CommandParameterControl.addParameter(nMonitorGroupKey, "@MonitorGroupKey");
                    CommandParameterControl.addParameter(nupdateStat, "@updateStat");
                    CommandParameterControl.addParameter(nGroupTypeKey, "@GroupTypeKey");
                    CommandParameterControl.addParameter(nServerLineKey, "@ServerLineKey");
                    CommandParameterControl.ExecuteNonQuery();
                    CommandParameterControl.Close();
                    CommandParameterControl = null;
            }
            else
            {
                // The old state is read and the reader closed before any further statement runs.
                string OldUpdateStat=theReaderControl.DataReader["updateStat"].ToString().Trim();
                theReaderControl.closeReader();
                theReaderControl = null;
                // Merge rules: stored "add" plus a new "del" deletes the row, so the two cancel
                // out; stored "add" plus anything else stays "add"; stored "del" never changes.
                // Any other stored state becomes "del" on a new "del" and "update" otherwise, even
                // for a new "add". Example: add, then update, then del leaves no row.
                if (OldUpdateStat == "add")
                {
                    if (nupdateStat == "del")
                    {
                            CommandParameterControl CommandParameterControl = new CommandParameterControl();
                        CommandParameterControl.DBAgent = DBAgent;
                        // Removing the row leaves no pending change at all for this group, type
                        // and server line.
                        CommandParameterControl.SQLText = " delete from  " + tableName + " where MonitorGroupKey=@MonitorGroupKey and GroupTypeKey=@GroupTypeKey and ServerLineKey=@ServerLineKey";
                        CommandParameterControl.initCommand();
                        CommandParameterControl.addParameter(nMonitorGroupKey, "@MonitorGroupKey");
                        CommandParameterControl.addParameter(nGroupTypeKey, "@GroupTypeKey");
                        CommandParameterControl.addParameter(nServerLineKey, "@ServerLineKey");
                        CommandParameterControl.ExecuteNonQuery();
                        CommandParameterControl.Close();
                        CommandParameterControl = null;
                    }
                    else { 
                    // 添加了之后，如果是更新，仍是添加。或者是对一个添加的记录进行了删除，则仍是记录为无需作任何事情
                    }
                }
                else if (OldUpdateStat == "del")
                {
                    // 啥都不做
                }
                else
                {
                    // OldUpdateStat==update     nupdateStat选项不重要这个
                    // nupdateStat==add这个是不存在的
                    // nupdate==del则记录为删除
                    // nupdate==update则记录为更新
                    if (nupdateStat == "del")
                    {
                        CommandParameterControl CommandParameterControl = new CommandParameterControl();
                        CommandParameterControl.DBAgent = DBAgent;
                        CommandParameterControl.SQLText = " update " + tableName + " set updateStat=@updateStat where MonitorGroupKey=@MonitorGroupKey and GroupTypeKey=@GroupTypeKey and ServerLineKey=@ServerLineKey";
                        CommandParameterControl.initCommand();
                        CommandParameterControl.addParameter(nMonitorGroupKey, "@MonitorGroupKey");
                        CommandParameterControl.addParameter("del", "@updateStat");
                        CommandParameterControl.addParameter(nGroupTypeKey, "@GroupTypeKey");
                        CommandParameterControl.addParameter(nServerLineKey, "@ServerLineKey");
                        CommandParameterControl.ExecuteNonQuery();
                        CommandParameterControl.Close();
                        CommandParameterControl = null;
                    }
                    else
                    {
                        // Every non-"del" state reaches this branch, so the stored value becomes
                        // the literal "update" rather than nupdateStat.
                        CommandParameterControl CommandParameterControl = new CommandParameterControl();
                        CommandParameterControl.DBAgent = DBAgent;
                        CommandParameterControl.SQLText = " update " + tableName + " set updateStat=@updateStat where MonitorGroupKey=@MonitorGroupKey and GroupTypeKey=@GroupTypeKey and ServerLineKey=@ServerLineKey";
                        CommandParameterControl.initCommand();
                        CommandParameterControl.addParameter(nMonitorGroupKey, "@MonitorGroupKey");
                        CommandParameterControl.addParameter("update", "@updateStat");
                        CommandParameterControl.addParameter(nGroupTypeKey, "@GroupTypeKey");
                        CommandParameterControl.addParameter(nServerLineKey, "@ServerLineKey");
                        CommandParameterControl.ExecuteNonQuery();
                        CommandParameterControl.Close();
                        CommandParameterControl = null;
                    }
                }
            }
            
        }
    }
}
