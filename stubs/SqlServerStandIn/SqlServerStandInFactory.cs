// Stand-in for SQL Server (which can't be had on this machine): a DbProviderFactory, named by
// the appSetting "sqlclient", that hands the project's T-SQL to MariaDB through MySqlConnector.
namespace SqlServerStandIn
{
    using System.Data.Common;
    using MySqlConnector;

    public sealed class SqlServerStandInFactory : DbProviderFactory
    {
        public static readonly SqlServerStandInFactory Instance = new SqlServerStandInFactory();

        public override DbConnection CreateConnection()
        {
            return new StandInConnection();
        }

        public override DbCommand CreateCommand()
        {
            return new StandInCommand();
        }

        public override DbParameter CreateParameter()
        {
            return new MySqlParameter();
        }
    }
}
