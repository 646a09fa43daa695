// Stand-in for SQL Server: a connection that takes a SqlClient connection string and opens
// the MariaDB database it names.
namespace SqlServerStandIn
{
    using System.Data;
    using System.Data.Common;
    using MySqlConnector;

    public sealed class StandInConnection : DbConnection
    {
        private string theConnectionString = "";
        internal readonly MySqlConnection Inner = new MySqlConnection();

        public override string ConnectionString
        {
            get { return theConnectionString; }
            set
            {
                theConnectionString = value ?? "";
                Inner.ConnectionString = MapConnectionString(theConnectionString);
            }
        }

        /// <summary>Maps the SqlClient keys the project writes onto MySqlConnector's.</summary>
        internal static string MapConnectionString(string nSqlClient)
        {
            DbConnectionStringBuilder tSource = new DbConnectionStringBuilder();
            tSource.ConnectionString = nSqlClient;
            MySqlConnectionStringBuilder tTarget = new MySqlConnectionStringBuilder();
            foreach (string tKey in tSource.Keys)
            {
                string tValue = tSource[tKey].ToString();
                // Keys not listed here, such as Integrated Security or Encrypt, are dropped
                // silently. SqlConnection honors them and throws ArgumentException on a keyword it
                // doesn't know. A Data Source of the form host\instance is also passed on whole as
                // the host name.
                switch (tKey.ToLowerInvariant())
                {
                    case "data source":
                    case "server":
                    case "address":
                    case "addr":
                        string[] tServer = tValue.Split(',');
                        tTarget.Server = tServer[0].Trim();
                        if (tServer.Length > 1)
                        {
                            tTarget.Port = uint.Parse(tServer[1].Trim());
                        }
                        break;
                    case "initial catalog":
                    case "database":
                        tTarget.Database = tValue;
                        break;
                    case "user id":
                    case "uid":
                    case "user":
                        tTarget.UserID = tValue;
                        break;
                    case "password":
                    case "pwd":
                        tTarget.Password = tValue;
                        break;
                    case "max pool size":
                        tTarget.MaximumPoolSize = uint.Parse(tValue);
                        break;
                    case "connect timeout":
                    case "connection timeout":
                        tTarget.ConnectionTimeout = uint.Parse(tValue);
                        break;
                }
            }
            tTarget.CharacterSet = "utf8mb4";
            tTarget.AllowUserVariables = true;
            return tTarget.ConnectionString;
        }

        public override string Database { get { return Inner.Database; } }
        public override string DataSource { get { return Inner.DataSource; } }
        public override string ServerVersion { get { return Inner.ServerVersion; } }
        public override ConnectionState State { get { return Inner.State; } }

        public override void ChangeDatabase(string nDatabaseName)
        {
            Inner.ChangeDatabase(nDatabaseName);
        }

        public override void Open()
        {
            Inner.Open();
        }

        public override void Close()
        {
            Inner.Close();
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel nIsolationLevel)
        {
            return Inner.BeginTransaction(nIsolationLevel);
        }

        protected override DbCommand CreateDbCommand()
        {
            StandInCommand tCommand = new StandInCommand();
            tCommand.Connection = this;
            return tCommand;
        }

        protected override void Dispose(bool nDisposing)
        {
            if (nDisposing)
            {
                Inner.Dispose();
            }
            base.Dispose(nDisposing);
        }
    }
}
