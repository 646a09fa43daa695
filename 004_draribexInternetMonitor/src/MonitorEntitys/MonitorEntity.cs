/*
 * Runs a repeated network check and turns it into one pass/fail result. MonitorEntity.Run forwards
 * to RunOne. MonitorEntityTimeout.RunOne calls RunTest up to the unit's Times and treats a
 * returned 0 as a failed attempt. It stops early on a first-attempt success, once the error limit
 * is reached, or once that limit can no longer be reached. MonitorEntitySocket supplies RunTest by
 * opening a TCP connection through SocketServer and writing its timing, IP and message into the
 * shared result object.
 */
using System;
using System.Net.NetworkInformation;

using draribex.InternetMonitor.Config;
using draribex.InternetMonitor.Control;
using draribex.InternetMonitor.Lines;
using draribex.InternetMonitor.ServerCommand;

using draribex.InternetMonitor.MonitorEntityResults;
using draribex.InternetMonitor.MonitorEntityORM;
using draribex.InternetMonitor.MonitorGroupObject;

using draribex.Public.Log;
using draribex.Public.PFW;

namespace draribex.InternetMonitor.MonitorEntitys
{
    public abstract class MonitorEntity
    {
        protected MonitorObjectUnit theMonitorObjectUnit;

        /// <summary>
        /// Created per entity; MonitorEntitySocket reads the TCP timeout from it on every attempt.
        /// </summary>
        protected SystemConfig theSystemConfig = new SystemConfig();

        protected abstract MonitorEntityResult RunOne();

        public MonitorEntityResult Run()
        {
            return RunOne();
        }

    }

    public abstract class MonitorEntityTimeout : MonitorEntity
    {

        protected abstract MonitorEntityTimeoutResult NewMonitorEntityTimeoutResult();
        /// <summary>
        /// Returns the measured value for one attempt. RunOne counts 0 as a failed attempt and any
        /// other value as a success.
        /// </summary>
        protected abstract double RunTest(MonitorEntityTimeoutResult nMonitorEntityTimeoutResult);


        protected override MonitorEntityResult RunOne()
        {
            MonitorEntityTimeoutResult theMonitorEntityTimeoutResult = NewMonitorEntityTimeoutResult();
            // Starts as success and only turns false on the error rules below. An exception is
            // logged, marks the check as failed, and the partial result is still returned.
            theMonitorEntityTimeoutResult.isSuccess = true;
            double pingtimeout;
            try
            {
                pingtimeout = 0;
                // A Times of 0 skips the loop, so the result stays successful with MonitorTimes 0.
                for (int monitorone = 1; monitorone <= theMonitorObjectUnit.Times; monitorone++)
                {
                    theMonitorEntityTimeoutResult.MonitorTimes = theMonitorEntityTimeoutResult.MonitorTimes + 1;
                    pingtimeout = RunTest(theMonitorEntityTimeoutResult);

                    if (pingtimeout != 0)
                    {
                        // Only a success on the very first attempt ends the loop. A later success
                        // keeps it going until one of the checks below stops it.
                        if (monitorone == 1) { break; }
                    }
                    else
                    {
                        theMonitorEntityTimeoutResult.ErrorTimes = theMonitorEntityTimeoutResult.ErrorTimes + 1;
                        // With a single attempt, one failure fails the check even when Errrortimes
                        // is above 1.
                        if (theMonitorObjectUnit.Times == 1)
                        {
                            theMonitorEntityTimeoutResult.isSuccess = false;
                        }
                    }
                    //错误达到设置次数时
                    if (theMonitorEntityTimeoutResult.ErrorTimes >= theMonitorObjectUnit.Errrortimes)
                    {
                        theMonitorEntityTimeoutResult.isSuccess = false;
                        break;
                    }
                    //如果防止报假警,若报警次数设为完美
                    if ((theMonitorObjectUnit.Times - monitorone) < (theMonitorObjectUnit.Errrortimes - theMonitorEntityTimeoutResult.ErrorTimes))
                    {
                        // Stops once the remaining attempts cannot bring ErrorTimes up to
                        // Errrortimes, leaving isSuccess true. Example with Times 5 and
                        // Errrortimes 3: fail, pass, pass leaves 2 remaining against 2 needed, so
                        // it continues; a pass on attempt 4 leaves 1 remaining against 2 needed,
                        // so it stops.
                        break;
                    }
                    
                }               
            }
            catch (Exception erro)
            {
                AlertLog.setError(erro, "");
                theMonitorEntityTimeoutResult.isSuccess = false;
            }
            return theMonitorEntityTimeoutResult;
        }          
    }

    public class MonitorEntitySocket: MonitorEntityTimeout
    {
        SocketEntity theSocketEntity;

        SocketServer theSocketServer;

        public MonitorEntitySocket(MonitorObjectUnit nMonitorObjectUnit)
        {
            // Keeps its own clone of the unit. The cast throws InvalidCastException if
            // ServerEntity is not a SocketEntity.
            this.theMonitorObjectUnit = (MonitorObjectUnit)nMonitorObjectUnit.Clone();
            this.theSocketEntity = (SocketEntity)this.theMonitorObjectUnit.ServerEntity;
        }      
        
        protected override MonitorEntityTimeoutResult NewMonitorEntityTimeoutResult()
        {
            return new MonitorEntitySocketResult();
        }

        protected override double RunTest(MonitorEntityTimeoutResult nMonitorEntityTimeoutResult)
        {

            // A new SocketServer is built for every attempt and dropped at the end, so no
            // SocketServer instance is reused between attempts.
            theSocketServer = new SocketServer();
            theSocketServer.DealTimeout = theSystemConfig.getTcpServerTimeout();           
            theSocketServer.Socket(
              theSocketEntity.Unit.Server,
              theSocketEntity.Unit.port
              );

            // IP and the computed value are written only on success. Message is written either
            // way, so each attempt overwrites the previous attempt's message.
            if (theSocketServer.isSuccess == true)
            {               
                ((MonitorEntitySocketResult)nMonitorEntityTimeoutResult).IP = theSocketServer.IP;
                nMonitorEntityTimeoutResult.CalculateValue(theSocketServer.timeout);            
            }
            nMonitorEntityTimeoutResult.Message = theSocketServer.valueMessage;

            MultiResultRecord theMultiResultRecord = new MultiResultRecord (
                null,
                "Value",
                theSocketServer.timeout.ToString());

            // The second record takes the first as its first argument, which chains Value and
            // Message into the single record added to the result.
            theMultiResultRecord = new MultiResultRecord(
                theMultiResultRecord,
                "Message",
                theSocketServer.valueMessage);

            nMonitorEntityTimeoutResult.AddToMonitorResult(theMultiResultRecord);

            // The raw timeout is returned whether or not the connection succeeded, and RunOne
            // judges the attempt only by whether it is 0.
            double result = theSocketServer.timeout;
            theSocketServer = null;
            return (double)result;
        }
    }

}
