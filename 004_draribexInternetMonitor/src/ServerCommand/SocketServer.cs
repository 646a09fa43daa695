/*
 * Times a TCP connect to a host and port. Socket resolves the name and connects to the first
 * address returned. It then sets isSuccess, the connect time in milliseconds, the IP and a
 * message. Any exception becomes the message. Each call resets success and timeout but not the IP,
 * so a failed call keeps the previous IP.
 */
using System;
using System.Net.Sockets;
using System.Net;

namespace draribex.InternetMonitor.ServerCommand
{
    public class SocketServer
    {
        private bool theisSuccess = false;

        /// <summary>
        /// notes 是否成功执行
        /// </summary>
        public bool isSuccess
        {
            get { return theisSuccess; }
        }

        private int theDealTimeout = 2000;
        /// <summary>
        /// 处理超时时间
        /// </summary>
        public int DealTimeout
        {
            get { return theDealTimeout; }
            set { theDealTimeout = value; }
        }

        private double thetimeout = 0;
        /// <summary>
        /// 检查超时时间ms
        /// </summary>
        public double timeout
        {
            get { return thetimeout; }
        }

        private string thevalueMessage = "";
        /// <summary>
        /// 错误信息
        /// </summary>
        public string valueMessage
        {
            get { return thevalueMessage; }
        }

        private string theIP = "";
        /// <summary>
        /// 连接IP
        /// </summary>
        public String IP
        {
            get { return theIP; }
        }


        /// <summary>
        /// Socket通讯
        /// </summary>
        /// <param name="nServer">服务器</param>
        /// <param name="nport">端口号</param>
        public void Socket(string nServer, int nport)
        {
            // Clearing these first means a failing call reports false and 0 rather than the last
            // run's values.
            theisSuccess = false;
            thetimeout = 0;
            TcpClient theTcpclient = new TcpClient();
            try
            {
                IPAddress[] ipAddress = Dns.GetHostAddresses(nServer);
                // The clock starts after DNS resolution, so only the connect itself is timed.
                DateTime t1 = DateTime.Now;
                // Only the first resolved address is tried. An empty address list throws, and its
                // message ends up in valueMessage.
                theTcpclient.Connect(ipAddress[0], nport);
                theIP = ipAddress[0].ToString();
                // These are set after Connect returns, so DealTimeout does not bound the connect
                // attempt itself.
                theTcpclient.ReceiveTimeout = theDealTimeout;
                theTcpclient.SendTimeout = theDealTimeout;
                if (theTcpclient.Connected == true)
                {
                    thetimeout = (DateTime.Now - t1).TotalMilliseconds;
                    thevalueMessage = "ok";
                    theisSuccess = true;
                    // A sub-millisecond connect, such as 0.4 ms, is reported as 1, so a success
                    // never shows the 0 used for failure.
                    if (thetimeout < 1)
                    {
                        thetimeout = 1;
                    }
                }
                else
                {
                    thevalueMessage = "timeout";
                }
                ipAddress = null;
            }
            catch (Exception ex)
            {
                thevalueMessage = ex.Message;
            }
            finally
            {
                // The client is closed on every path, including after an exception.
                theTcpclient.Close();
                theTcpclient = null;
            }
        }
    }
}
