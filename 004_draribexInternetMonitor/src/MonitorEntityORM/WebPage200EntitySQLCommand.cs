/*
 * Registers a web page check target. insert draws a new MonitorEntityKey from the shared sequence,
 * writes it with the server text into the WebPage200Entity table, and returns the key so the
 * caller can link other rows to it.
 */
using System;

namespace draribex.InternetMonitor.MonitorEntityORM
{
    public class WebPage200EntitySQLCommand : draribex.Public.PFW.ClassSQLCommand
    {
        public WebPage200EntitySQLCommand()
        {
            this.tableName = "draribex_InternetMonitor_WebPage200Entity";

        }
     
        public int insert(string nServer)
        {
            draribex.Public.ClientDB.CommandParameterControl aCommandParameterControl = new Public.ClientDB.CommandParameterControl();
            aCommandParameterControl.DBAgent = DBAgent;
            Public.PFW.SequenceNO aSequenceNO = Public.PFW.SequenceNO.getInstance(DBAgent);
            // The key is taken from the sequence named MonitorEntityKey before the insert runs,
            // and the sequence value is converted to int.
            int aMonitorEntityKey = Convert.ToInt32(aSequenceNO.getSequenceNO("MonitorEntityKey"));

            aCommandParameterControl.SQLText = " insert into " + this.tableName + " (MonitorEntityKey,Server) values (@MonitorEntityKey,@Server)";

            aCommandParameterControl.initCommand();

            aCommandParameterControl.addParameter(aMonitorEntityKey, "@MonitorEntityKey");
            aCommandParameterControl.addParameter(nServer, "@Server");
            aCommandParameterControl.ExecuteNonQuery();
            aCommandParameterControl.Close();
            aCommandParameterControl = null;
            return aMonitorEntityKey;
        }



    }
}
