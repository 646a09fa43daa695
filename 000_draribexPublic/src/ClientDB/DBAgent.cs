/*
 * Keeps the database type, driver and connection string, and opens a new pooled connection for
 * every operation rather than holding one. createCommand formats SQL through DBType and builds the
 * command from the driver factory; executeNonQuery and fillTable attach a connection only for the
 * duration of the call. fillTable passes the open reader to readTable, which copies the result
 * into a detached DataTable. The connected flag only records the outcome of the last
 * activeConnection test.
 */
namespace draribex.Public.ClientDB
{
    using System;
    using System.Data;
    using System.Data.Common;

    /// <summary>
    /// 数据库操作代理器：保存数据库类型、驱动类型与连接串，每次操作从连接池取连接
    /// </summary>
    public class DBAgent
    {
        /// <summary>
        /// SQL Server is the default, so marks are translated even if DBType is never set.
        /// </summary>
        private DBType theDBType = MSSQLDBType.getInstance();
        private DriverType theDriverType;
        private string theDBdriver = "";
        private int thePoolCount = 0;
        private string theerror = "";
        private bool theIsConnect = false;

        /// <summary>
        /// 数据库类型(MSSQLDBType / AccessDBType)
        /// </summary>
        public DBType DBType
        {
            get { return theDBType; }
            set { theDBType = value; }
        }

        /// <summary>
        /// 驱动类型(SQLDriverType / OLEDriverType)
        /// </summary>
        public DriverType DriverType
        {
            get { return theDriverType; }
            set { theDriverType = value; }
        }

        /// <summary>
        /// 连接串
        /// </summary>
        public string DBdriver
        {
            get { return theDBdriver; }
            set { theDBdriver = value; }
        }

        /// <summary>
        /// 连接池大小，0为驱动默认
        /// </summary>
        public int PoolCount
        {
            get { return thePoolCount; }
            set { thePoolCount = value; }
        }

        /// <summary>
        /// 最近一次连接错误
        /// </summary>
        public string error
        {
            get { return theerror; }
            set { theerror = value; }
        }

        /// <summary>
        /// 激活连接：试连一次数据库，失败时记录error
        /// </summary>
        public void activeConnection()
        {
            try
            {
                // Opening and closing at once is only a test; no connection is kept.
                using (DbConnection tConnection = openConnection())
                {
                }
                theerror = "";
                theIsConnect = true;
            }
            catch (Exception e)
            {
                // error keeps this message until a later successful test clears it.
                theerror = e.Message;
                theIsConnect = false;
            }
        }

        /// <summary>
        /// 关闭后重新激活
        /// </summary>
        public void active()
        {
            // While the flag is set nothing is tested; after close the next active checks the
            // database again.
            if (!theIsConnect)
            {
                activeConnection();
            }
        }

        public void close()
        {
            theIsConnect = false;
        }

        public bool IsConnect()
        {
            return theIsConnect;
        }

        #region 内部操作

        internal string formatSQL(string nSQL)
        {
            // A null DBType passes the SQL through unchanged.
            return theDBType == null ? nSQL : theDBType.formatSQL(nSQL);
        }

        internal DbProviderFactory Factory
        {
            get
            {
                if (theDriverType == null)
                {
                    // The default driver is created once and kept for later calls.
                    theDriverType = new SQLDriverType();
                }
                return theDriverType.Factory;
            }
        }

        internal DbConnection openConnection()
        {
            DbConnection tConnection = Factory.CreateConnection();
            DbConnectionStringBuilder tBuilder = new DbConnectionStringBuilder();
            // Going through the builder merges the pool size into any connection string; PoolCount
            // 50 adds Max Pool Size=50, replacing a value already present.
            tBuilder.ConnectionString = theDBdriver;
            if (thePoolCount > 0)
            {
                tBuilder["Max Pool Size"] = thePoolCount;
            }
            tConnection.ConnectionString = tBuilder.ConnectionString;
            tConnection.Open();
            return tConnection;
        }

        internal DbCommand createCommand(string nSQL)
        {
            DbCommand tCommand = Factory.CreateCommand();
            tCommand.CommandText = formatSQL(nSQL);
            return tCommand;
        }

        internal void addParameter(DbCommand nCommand, object nValue, string nName)
        {
            DbParameter tParameter = nCommand.CreateParameter();
            tParameter.ParameterName = nName;
            // null is stored as DBNull.Value, the ADO.NET form of SQL NULL.
            tParameter.Value = nValue ?? DBNull.Value;
            nCommand.Parameters.Add(tParameter);
        }

        internal int executeNonQuery(DbCommand nCommand)
        {
            using (DbConnection tConnection = openConnection())
            {
                nCommand.Connection = tConnection;
                try
                {
                    return nCommand.ExecuteNonQuery();
                }
                finally
                {
                    // Detaching keeps the command reusable after the using block disposes the
                    // connection.
                    nCommand.Connection = null;
                }
            }
        }

        /// <summary>
        /// 执行查询并把结果读入内存表，连接随即归还连接池
        /// </summary>
        internal DataTable fillTable(DbCommand nCommand, int nMaxRecord)
        {
            using (DbConnection tConnection = openConnection())
            {
                nCommand.Connection = tConnection;
                try
                {
                    // The reader is closed inside this call, so callers only ever see in-memory
                    // data.
                    using (DbDataReader tReader = nCommand.ExecuteReader())
                    {
                        return readTable(tReader, nMaxRecord);
                    }
                }
                finally
                {
                    nCommand.Connection = null;
                }
            }
        }

        internal static DataTable readTable(IDataReader nReader, int nMaxRecord)
        {
            DataTable tDataTable = new DataTable();
            for (int i = 0; i <= nReader.FieldCount - 1; i++)
            {
                string tName = nReader.GetName(i);
                string tColumnName = tName;
                // Duplicate names get a number: a second Name becomes Name1, or Name2 if Name1 is
                // taken.
                for (int n = 1; tDataTable.Columns.Contains(tColumnName); n++)
                {
                    tColumnName = tName + n;
                }
                tDataTable.Columns.Add(tColumnName, nReader.GetFieldType(i));
            }
            // One buffer serves every row; Rows.Add copies its values into the new row.
            object[] tValues = new object[nReader.FieldCount];
            tDataTable.BeginLoadData();
            // nMaxRecord of zero or less reads all rows; 10 stops after ten even if more remain.
            while ((nMaxRecord <= 0 || tDataTable.Rows.Count < nMaxRecord) && nReader.Read())
            {
                nReader.GetValues(tValues);
                tDataTable.Rows.Add(tValues);
            }
            tDataTable.EndLoadData();
            // AcceptChanges marks the loaded rows Unchanged, so later edits register as changes.
            tDataTable.AcceptChanges();
            return tDataTable;
        }

        #endregion
    }
}
