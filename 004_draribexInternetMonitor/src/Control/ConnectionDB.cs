/*
 * Builds a SQL Server DBAgent from SystemConfig, optionally sets a pool size from the same config,
 * and activates its connection before returning it.
 */
using System;
using draribex.Public.ClientDB;
using draribex.InternetMonitor.Config;

namespace draribex.InternetMonitor.Control
{
    /// <summary>
    /// 连接处理模块 [ConnectionDB.cs]
    /// </summary>
    public class ConnectionDB
    {
        /// <summary>
        /// 得到连接
        /// </summary>
        /// <returns>数据库连接</returns>
        public DBAgent getDBAgent(Boolean nIsPool)
        {
            DBAgent nDBAgent;
            nDBAgent = new DBAgent();
            nDBAgent.DBType = MSSQLDBType.getInstance();
            nDBAgent.DriverType = new SQLDriverType();
            nDBAgent.DBdriver = new SystemConfig().getmssql();
            // Without the flag, PoolCount keeps whatever default DBAgent has.
            if (nIsPool)
            {
                nDBAgent.PoolCount = new SystemConfig().getConnectionPool();
            }
            // The caller receives an agent whose connection has already been activated.
            nDBAgent.activeConnection();
            return nDBAgent;
        }
    }
}
