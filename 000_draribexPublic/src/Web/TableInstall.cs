/*
 * Runs a SQL Server script file against a database given by server, name, user and password. The
 * connection agent is built lazily on first use and dropped whenever any connection setting
 * changes, so the next access connects with the new values. InstallTable splits the script on GO
 * lines, and InstallTableEveryLine sends fixed-size groups of non-blank lines. Both pass each
 * piece to execute, which skips blank pieces and runs the rest as non-queries.
 */
namespace draribex.Public.Web
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Text;
    using System.Text.RegularExpressions;
    using draribex.Public.ClientDB;

    /// <summary>
    /// 安装数据表：对指定的SQL Server数据库执行安装脚本
    /// </summary>
    public class TableInstall
    {
        private string theDataBaseServer = "";
        private string theDataBaseName = "";
        private string theDataBaseUser = "";
        private string theDataBasePassword = "";
        /// <summary>
        /// Defaults to 1, so each non-blank line is its own batch unless this is changed. A value
        /// of 0 or less also sends one line at a time, because tLines &gt;= theInstallLine already
        /// holds after the first line.
        /// </summary>
        private int theInstallLine = 1;
        private DBAgent theDBAgent;

        public string DataBaseServer { get { return theDataBaseServer; } set { theDataBaseServer = value; theDBAgent = null; } }
        public string DataBaseName { get { return theDataBaseName; } set { theDataBaseName = value; theDBAgent = null; } }
        public string DataBaseUser { get { return theDataBaseUser; } set { theDataBaseUser = value; theDBAgent = null; } }
        public string DataBasePassword { get { return theDataBasePassword; } set { theDataBasePassword = value; theDBAgent = null; } }

        /// <summary>
        /// InstallTableEveryLine每次一起执行的行数
        /// </summary>
        public int InstallLine { get { return theInstallLine; } set { theInstallLine = value; } }

        /// <summary>
        /// 连到安装库的操作代理器
        /// </summary>
        public DBAgent DBAgent
        {
            get
            {
                if (theDBAgent == null)
                {
                    theDBAgent = new DBAgent();
                    theDBAgent.DBType = MSSQLDBType.getInstance();
                    theDBAgent.DriverType = new SQLDriverType();
                    theDBAgent.DBdriver = "Data Source=" + theDataBaseServer + ";Initial Catalog=" + theDataBaseName
                        + ";User ID=" + theDataBaseUser + ";Password=" + theDataBasePassword;
                    // The connection is activated once, when the agent is built. Every later use
                    // reuses this agent until a setting change clears it.
                    theDBAgent.activeConnection();
                }
                return theDBAgent;
            }
        }

        /// <summary>
        /// 试连数据库，成功返回空串，否则返回错误信息
        /// </summary>
        public string TestDataBaseConnect()
        {
            // Clearing the agent first makes the getter build a new one from the current settings
            // instead of reusing an older connection.
            theDBAgent = null;
            return DBAgent.IsConnect() ? "" : DBAgent.error;
        }

        /// <summary>
        /// 执行整个脚本，语句之间以只有GO的行分隔
        /// </summary>
        public void InstallTable(string nSQLFile)
        {
            // The Multiline regex matches a line holding only GO, in any case, with optional
            // surrounding whitespace. For "create table a(...)\nGO\ninsert ...\nGO\n" it yields
            // three pieces, and the empty last piece is skipped by execute.
            foreach (string tSQL in Regex.Split(readFile(nSQLFile), @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
            {
                execute(tSQL);
            }
        }

        /// <summary>
        /// 逐行执行脚本，每次执行InstallLine行
        /// </summary>
        public void InstallTableEveryLine(string nSQLFile)
        {
            StringBuilder tSQL = new StringBuilder();
            int tLines = 0;
            // Splitting on '\n' leaves a '\r' at the end of lines with Windows endings; TrimEnd
            // removes it, along with trailing spaces, before the line is appended.
            foreach (string tLine in readFile(nSQLFile).Split('\n'))
            {
                if (tLine.Trim() == "")
                {
                    continue;
                }
                tSQL.AppendLine(tLine.TrimEnd());
                tLines++;
                // With InstallLine 3 and seven non-blank lines, batches of three and three run
                // here, and the seventh line runs after the loop.
                if (tLines >= theInstallLine)
                {
                    execute(tSQL.ToString());
                    tSQL.Length = 0;
                    tLines = 0;
                }
            }
            // Sends whatever is left after the last full batch; an empty remainder is ignored by
            // execute.
            execute(tSQL.ToString());
        }

        private string readFile(string nSQLFile)
        {
            // Backslashes become the platform separator, so Windows-style paths also open on a
            // Unix-like host. The file is read as UTF-8.
            return File.ReadAllText(nSQLFile.Replace('\\', Path.DirectorySeparatorChar), Encoding.UTF8);
        }

        private void execute(string nSQL)
        {
            // Pieces that are empty or whitespace only are not sent. This covers the empty pieces
            // around GO lines and an empty final batch.
            if (nSQL.Trim() == "")
            {
                return;
            }
            CommandParameterControl tCommand = new CommandParameterControl();
            tCommand.DBAgent = DBAgent;
            tCommand.SQLText = nSQL;
            tCommand.initCommand();
            tCommand.ExecuteNonQuery();
            tCommand.Close();
        }
    }
}
