/*
 * Sends one ICMP echo to a host and keeps the outcome in read-only properties: a success flag, the
 * round-trip time, a status message, and the replying address, buffer length and TTL.
 */
using System;
using System.Net.NetworkInformation;

namespace draribex.InternetMonitor.ServerCommand
{
    public class PingServer
    {
        private Boolean theisSuccess = false;
        public Boolean isSuccess
        {
            get { return theisSuccess; }
        }

        private Int64 thetimeout = 0;
        public Int64 timeout
        {
            get { return thetimeout; }
        }
        private String thevalueMessage = "";

        public String valueMessage
        {
            get { return thevalueMessage; }
        }
        private String theIP = "";
        public String IP
        {
            get { return theIP; }
        }
        private Int32 theBuffer = 0;
        public Int32 Buffer
        {
            get { return theBuffer; }
        }
        private Int32 theTTL = 0;
        public Int32 TTL
        {
            get { return theTTL; }
        }
       
        public void Ping(String nServer)
        {
            // Only the time and the success flag are reset; IP, Buffer and TTL keep the previous
            // call's values when this ping fails.
            thetimeout = 0;
            theisSuccess = false;
            Ping theSender = new Ping();
            try
            {
                PingReply reply = theSender.Send(nServer);
                if (reply.Status == IPStatus.Success)
                {
                    thetimeout = reply.RoundtripTime;
                    theIP = reply.Address.ToString();
                    theBuffer = reply.Buffer.Length;
                    theTTL = reply.Options != null ? reply.Options.Ttl : 0;
                    thevalueMessage = "ok";
                    // A successful reply of 0 ms is stored as 1, so a success always carries a
                    // positive time.
                    if (thetimeout < 1)
                    {
                        thetimeout = 1;
                    }
                    theisSuccess = true;
                }
                else
                {
                    thevalueMessage = reply.Status.ToString();
                }
                if (reply != null)reply = null;
            }
            catch (Exception ex)
            {
               // Errors raised by Send, such as an unresolvable host name, leave isSuccess false
               // and put the exception text in valueMessage.
               thevalueMessage = ex.Message;
            }
            finally
            {

                // Disposed in finally so the Ping is released on every path.
                theSender.Dispose();
                theSender = null;
            }
        }
    }
           
}
