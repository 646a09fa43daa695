/*
 * Checks that a web server answers by sending one HEAD request over plain HTTP and timing it. Test
 * resets the outcome and then leaves isSuccess, the elapsed milliseconds in timeout, and a message
 * for the caller to read afterwards. The object holds only the latest call's result.
 */
using System;
using System.Net;   

namespace draribex.InternetMonitor.ServerCommand
{
    public class WebPage200Server
    {
        private double thetimeout = 0;
        public double timeout
        {
            get { return thetimeout; }
        }

        /// <summary>
        /// Request timeout in milliseconds, 5000 unless changed before Test.
        /// </summary>
        private int theDealTimeout = 5000;
        public int DealTimeout
        {
            get { return theDealTimeout; }
            set { theDealTimeout = value; }
        }
        private bool theisSuccess = false;
        public bool isSuccess
        {
            get { return theisSuccess; }
        }
        private string thevalueMessage = "";
        public string valueMessage
        {
            get { return thevalueMessage; }
        }
        /// <summary>
        /// 测试访问200
        /// </summary>
        /// <param name="nServer"></param>
        public void Test(string nServer)
        {
            try
            {
                theisSuccess = false;
                thetimeout = 0;
                DateTime start_time = DateTime.Now;
                HttpWebRequest aHttpWebRequest = null;
                HttpWebResponse aHttpWebResponse = null;

                try
                {
                    aHttpWebRequest = (HttpWebRequest)WebRequest.Create("http://" + nServer); //实例化WEB访问类
                    aHttpWebRequest.Method = "HEAD";
                    aHttpWebRequest.Timeout = theDealTimeout;
                    // Redirects are not followed, so the server's own first answer is what gets
                    // timed.
                    aHttpWebRequest.AllowAutoRedirect = false;
                    // Success means only that GetResponse returned; any exception skips the lines
                    // below and lands in the outer catch.
                    aHttpWebResponse = (HttpWebResponse)aHttpWebRequest.GetResponse(); //获取Web的行为



                    this.thetimeout = (System.DateTime.Now - start_time).TotalMilliseconds;
                    thevalueMessage = "ok";
                    theisSuccess = true;
                    // Clamped to at least 1 ms so a success never reports 0, the value a failed
                    // test leaves.
                    if (this.thetimeout < 1)
                    {
                        this.thetimeout = 1;
                    }
                }
                finally
                {
                    if (aHttpWebRequest != null)
                    {
                        // The request is aborted and the response closed in finally, so both are
                        // released whether the request succeeded or threw.
                        aHttpWebRequest.Abort();
                        aHttpWebRequest = null;
                    }
                    if (aHttpWebResponse != null)
                    {
                        aHttpWebResponse.Close();
                        aHttpWebResponse = null;
                    }
                }

            }
            catch (Exception e)
            {
                // On failure isSuccess stays false, timeout stays 0, and the message is the
                // exception's text.
                thevalueMessage = e.Message;
            }
        }
    }
}
