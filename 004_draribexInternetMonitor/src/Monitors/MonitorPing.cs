/*
 * Records the outcome of ping checks for one monitored object. The constructor keeps a clone of
 * the unit, takes its MonitorEntity as a MonitorEntityPing, and points the PingResultSQLCommand at
 * the unit's DBAgent before calling init. Results and errors are turned into insert commands
 * tagged with the entity key and the current server line key, then passed to MonitorSQLUpdate.add.
 */
using System;

using System.Net.NetworkInformation;
using System.Threading;

using draribex.InternetMonitor.Config;
using draribex.InternetMonitor.Control;
using draribex.InternetMonitor.Lines;
using draribex.InternetMonitor.ServerCommand;
using draribex.InternetMonitor.MonitorEntitys;
using draribex.InternetMonitor.MonitorEntityResults;
using draribex.InternetMonitor.MonitorEntityORM;
using draribex.InternetMonitor.MonitorGroupObject;

using draribex.Public.Log;

namespace draribex.InternetMonitor.Monitors
{
    public class MonitorPing: Monitor
    {
        PingResultSQLCommand thePingResultSQLCommand = new PingResultSQLCommand();

        public MonitorPing(MonitorObjectUnit nMonitorObjectUnit)
        {
            this.MonitorObjectUnit = (MonitorObjectUnit)nMonitorObjectUnit.Clone();
            // The cast throws InvalidCastException unless the unit's MonitorEntity is a
            // MonitorEntityPing.
            this.MonitorEntity = (MonitorEntityPing)this.MonitorObjectUnit.MonitorEntity;
            // Both record methods build their commands from thePingResultSQLCommand, so it must
            // use the unit's DBAgent.
            thePingResultSQLCommand.DBAgent = this.MonitorObjectUnit.DBAgent;
            init();
        }

        protected override void recordMonitorEntity(MonitorEntityResult nMonitorEntityResult)
        {
            // Any failure is logged and swallowed, including a result that is not a
            // MonitorEntityPingResult, so recording never throws to the caller.
            try
            {
                MonitorSQLUpdate.add
                    (
                        thePingResultSQLCommand.InsertMonitorEntityPingResult
                        (
                            this.MonitorObjectUnit.MonitorEntityKey,
                            (MonitorEntityPingResult)nMonitorEntityResult,
                            MonitorServerLine.getServerLineKey()
                        )
                     );
            }
            catch (Exception erro)
            {
                AlertLog.setError(erro, "");
            }
        }

        public override void RecordErrorResult()
        {
            try
            {
                // Builds an error row from only the entity key and the server line key, with no
                // measured result.
                MonitorSQLUpdate.add
                    (
                        thePingResultSQLCommand.InsertError
                        (
                            this.MonitorObjectUnit.MonitorEntityKey,
                            MonitorServerLine.getServerLineKey()
                        )
                     );
            }
            catch (Exception erro)
            {
                AlertLog.setError(erro, "");
            }
        }

    }
}
