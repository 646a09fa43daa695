/*
 * Builds the database that the user tests share. The constructor drops and recreates the named
 * database over a connection to the garvitia catalog. It then runs every SQL file that
 * Install.config lists through TableInstall, and registers the first user as admin inside a
 * simulated page request. The connection string TableInstall ends up with becomes
 * ConnectionString, which the tests pass into each request, while Agent and Scalar open fresh
 * connections for direct checks. DatabaseCollection makes xUnit build one instance for the
 * "database" collection and share it.
 */
using System;
using System.IO;
using draribex.Public.ClientDB;
using draribex.Public.Config;
using draribex.Public.Web;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// A fresh database (GARVITIA_TEST_DB, default garvitia_test) on the MariaDB that scripts/db
    /// starts, its tables made by TableInstall from the files Install.config lists.
    /// </summary>
    public class TestDatabase
    {
        /// <summary>
        /// Read once per process and spliced unquoted into DROP and CREATE DATABASE, so it must be
        /// a plain identifier.
        /// </summary>
        public static readonly string Name = Environment.GetEnvironmentVariable("GARVITIA_TEST_DB") ?? "garvitia_test";
        public const string Server = "127.0.0.1";
        public const string User = "garvitia";
        public const string Password = "garvitia";

        public TestDatabase()
        {
            // Connects to the garvitia catalog rather than to Name, because Name may not exist yet
            // and is about to be dropped.
            DBAgent tServer = agent("garvitia");
            CommandParameterControl tCommand = new CommandParameterControl();
            tCommand.DBAgent = tServer;
            // Dropping first means each run starts from empty tables, whatever an earlier run left
            // behind.
            tCommand.SQLText = "DROP DATABASE IF EXISTS " + Name + "; CREATE DATABASE " + Name + " CHARACTER SET utf8mb4";
            tCommand.ExecuteNonQuery();

            NormalConfig tInstall = new NormalConfig();
            tInstall.confile = ServerMapPath.getServerPath() + @"CMSResource\Config\Install.config";
            TableInstall tTableInstall = new TableInstall();
            tTableInstall.DataBaseServer = Server;
            tTableInstall.DataBaseName = Name;
            tTableInstall.DataBaseUser = User;
            tTableInstall.DataBasePassword = Password;
            tTableInstall.InstallLine = tInstall.StringToInt(tInstall.getValue("installline"));
            foreach (string tFile in tInstall.getValue("sqlfile").Split(','))
            {
                tTableInstall.InstallTable(ServerMapPath.getServerPath() + @"CMSAdmin\Install\" + tFile);
            }
            // Files under sqlfileline run line by line through InstallTableEveryLine. Empty
            // entries, such as the single "" that a blank setting splits into, are skipped here
            // but not in the sqlfile loop above.
            foreach (string tFile in tInstall.getValue("sqlfileline").Split(','))
            {
                if (tFile != "")
                {
                    tTableInstall.InstallTableEveryLine(ServerMapPath.getServerPath() + @"CMSAdmin\Install\" + tFile);
                }
            }
            // Taken from TableInstall's agent after the install, so the tests reach the same
            // database the tables were made in.
            ConnectionString = tTableInstall.DBAgent.DBdriver;

            // As the installer does: the first user is the admin.
            AspNetHost.NewBrowser().Run((p, a) => UserActorTests.Users(p, a[0]).NewUser("admin", a[1], "").ToString(), ConnectionString, AdminPassword);
        }

        public const string AdminPassword = "admin-pw";

        public string ConnectionString { get; }

        public DBAgent Agent()
        {
            return agent(Name);
        }

        private static DBAgent agent(string nDatabase)
        {
            DBAgent tAgent = new DBAgent();
            tAgent.DBType = MSSQLDBType.getInstance();
            tAgent.DriverType = new SQLDriverType();
            tAgent.DBdriver = "Data Source=" + Server + ";Initial Catalog=" + nDatabase + ";User ID=" + User + ";Password=" + Password;
            tAgent.activeConnection();
            return tAgent;
        }

        /// <summary>The first value of a query, for checking what the code wrote.</summary>
        public object Scalar(string nSQL)
        {
            ReaderControl tReader = new ReaderControl();
            tReader.DBAgent = Agent();
            tReader.SQLText = nSQL;
            tReader.loadReader();
            // An empty result gives null instead of reading a missing row; only column 0 of the
            // first row is read.
            object tValue = tReader.isReaderEmpty() ? null : tReader.DataReader[0];
            tReader.closeReader();
            return tValue;
        }
    }

    [CollectionDefinition("database")]
    public class DatabaseCollection : ICollectionFixture<TestDatabase>
    {
    }
}
