/*
 * Data access for the WebPage200Entity table, keyed by MonitorEntityKey. WebPage200Entity loads
 * rows by key or by server, and WebPage200EntityUnit maps one row's MonitorEntityKey and Server.
 * The unit also offers two checks used around an insert ("i") or update ("u"): whether a server
 * value is free for this record, and a live WebPage200Server test when the server is new or
 * changed. PingEntitySQLCommand inserts a server row into the ping entity table under a newly
 * drawn MonitorEntityKey.
 */
using System;
using draribex.Public.PFW;
using System.Data;
using draribex.Public.ClientDB;
using draribex.Public.Log;

namespace draribex.InternetMonitor.MonitorEntityORM
{
    public class WebPage200Entity : FullControl
    {

        public WebPage200Entity()
            : base()
        {
            PKey = "MonitorEntityKey";
            TableName = "draribex_InternetMonitor_WebPage200Entity";
            singleData = newObject();
            // singleData is created up front, so Unit has an object to cast before any load.
            haveCacheObject = false;
        }

        public void loadMonitorEntityKey(int nMonitorEntityKey)
        {
            // Any previous query is closed first; the key is passed as a parameter, and refresh
            // runs the query.
            close();
            SQLText = "select * from  "
                + TableName + "   where "
                + "MonitorEntityKey=@MonitorEntityKey";
            initCommand();
            addParameter(nMonitorEntityKey, "@MonitorEntityKey");
            refresh();
        }

        public void loadServer(string nServer)
        {
            close();
            SQLText = "select * from  "
                + TableName + "   where "
                + "Server=@Server";
            initCommand();
            addParameter(nServer, "@Server");
            refresh();
        }

      

        public WebPage200EntityUnit Unit
        {
            get { return (WebPage200EntityUnit)singleData; }
        }

        protected override UnitClass newObject()
        {
            return new WebPage200EntityUnit();
        }
    }
    public class WebPage200EntityUnit : UnitClass
    {
        private int theMonitorEntityKey = 0;
        public int MonitorEntityKey {
            get { return theMonitorEntityKey; }
            set { theMonitorEntityKey = value; }
        }
        private string theServer = "";
        public string Server {
            get { return theServer.Trim(); }
            set { theServer = value.Trim(); }
        }

        /// <summary>
        /// Returns true when no row uses nServer. When one does, it returns true only for an update
        /// ("u") whose loaded row has this unit's MonitorEntityKey. Example: updating record 5 to a
        /// server already held by record 5 passes, but one held by record 7 fails; any other nType
        /// with an existing row fails.
        /// </summary>
        public bool CheckServerIsCanUpdate(string nServer, string nType)
        {
            bool ResultBool = false;
            WebPage200Entity test = new WebPage200Entity();
            test.DBAgent = DBAgent;
            test.loadServer(nServer);
            if (test.isEmpty())
            {
                ResultBool = true;
            }
            else
            {
                if (nType == "u")
                {
                    if (test.Unit.MonitorEntityKey == theMonitorEntityKey)
                    {
                        ResultBool = true;
                    }
                }
            }
            // The temporary entity is closed before returning, so its query is not left open.
            test.close();
            test = null;
            return ResultBool;
        }

        public draribex.InternetMonitor.ServerCommand.WebPage200Server CheckTest(string nServer, string nType)
        {
            // A test runs for every insert, and for an update only when nServer differs from the
            // stored, trimmed server; otherwise null is returned, and the caller must handle that.
            if (nType == "i" || (nType == "u" && theServer != nServer))
            {
                draribex.InternetMonitor.ServerCommand.WebPage200Server WebPage200 = new draribex.InternetMonitor.ServerCommand.WebPage200Server();
                WebPage200.Test(nServer);
                return WebPage200;
            }
            else {
                return null;
            }
        }

        public override void initPriKey()
        {
        }
        public sealed override void load()
        {
            if (isRowCanLoad())
            {
                if (isCanLoad("MonitorEntityKey"))
                {
                    this.theMonitorEntityKey = (int)DataRow["MonitorEntityKey"];
                }
                if (isCanLoad("Server"))
                {
                    this.theServer = ((string)DataRow["Server"]).Trim();
                }

            }
        }
        public sealed override void insert()
        {
            if (isRowCanInsert())
            {

            }
        }
        public sealed override void update()
        {
            if (isRowCanUpdate())
            {
                // Only the Server column is written on update; the key is not changed here.
                DataRow.BeginEdit();
                if (isCanEdit("Server", theServer))
                {
                    DataRow["Server"] = theServer;
                }
                DataRow.EndEdit();
            }
        }

    }

    public class PingEntitySQLCommand : draribex.Public.PFW.ClassSQLCommand
    {
        public PingEntitySQLCommand()
            : base()
        {
            this.tableName = "draribex_InternetMonitor_PingEntity";
        }

        /// <summary>
        /// Draws the next "MonitorEntityKey" sequence number, inserts it together with nServer, and
        /// returns the key that was inserted.
        /// </summary>
        public int insert(string nServer)
        {
            CommandParameterControl CommandParameterControl = new CommandParameterControl();
            CommandParameterControl.DBAgent = base.DBAgent;
            SequenceNO SequenceNO = SequenceNO.getInstance(DBAgent);
            int MonitorEntityKey = Convert.ToInt32(SequenceNO.getSequenceNO("MonitorEntityKey"));
            CommandParameterControl.SQLText = " insert into " + tableName + " (MonitorEntityKey,Server) values (@MonitorEntityKey,@Server)";
            CommandParameterControl.initCommand();
            CommandParameterControl.addParameter(MonitorEntityKey, "@MonitorEntityKey");
            CommandParameterControl.addParameter(nServer, "@Server");
            CommandParameterControl.ExecuteNonQuery();
            CommandParameterControl.Close();
            CommandParameterControl = null;
            return MonitorEntityKey;
        }
    }
}
