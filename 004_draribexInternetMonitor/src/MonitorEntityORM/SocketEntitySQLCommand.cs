/*
 * Writes socket-monitoring entity rows, holding server and port, to their table with a
 * parameterized insert.
 */
using System;
using System.Data.SqlClient;
using draribex.Public.ClientDB;
using draribex.Public.PFW;

namespace draribex.InternetMonitor.MonitorEntityORM
{
    public class SocketEntitySQLCommand : ClassSQLCommand
    {

        public SocketEntitySQLCommand()
        {
            this.tableName = "draribex_InternetMonitor_SocketEntity";
        }
        /// <summary>
        /// Takes the key from the "MonitorEntityKey" sequence before inserting, so the value is
        /// used up even if the insert fails. Returns the key so callers can link further rows to
        /// the entity.
        /// </summary>
        public int insert(string nServer, int nPort)
        {
            CommandParameterControl ndbcommand = new CommandParameterControl();
            ndbcommand.DBAgent = this.DBAgent;
            SequenceNO ndbSequen = SequenceNO.getInstance(this.DBAgent);
            int nMonitorEntityKey = Convert.ToInt32(ndbSequen.getSequenceNO("MonitorEntityKey"));

            ndbcommand.SQLText = " insert into " + this.tableName + " (MonitorEntityKey,Server,port) values (@MonitorEntityKey,@Server,@port)";
            ndbcommand.initCommand();
            ndbcommand.addParameter(nMonitorEntityKey, "@MonitorEntityKey");
            ndbcommand.addParameter(nServer, "@Server");
            ndbcommand.addParameter(nPort, "@port");
            ndbcommand.ExecuteNonQuery();
            ndbcommand.Close();
            ndbcommand = null;
            return nMonitorEntityKey;
        }

    }

}
