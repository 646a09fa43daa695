/*
 * Probes one web address over HTTP and keeps the outcome in two read-only values. timeout holds
 * the elapsed milliseconds of a successful check. valueMessage holds "OK" on success, and
 * otherwise the unexpected body text or an error message. A check is either a bare HEAD request or
 * a GET whose body start is compared with an expected text. Every failure is caught inside
 * WebPageTest, so callers read the two properties instead of handling exceptions.
 */
using System;

using System.Text;
using System.Net;
using System.Net.Mail;
using System.Net.Sockets;
using draribex.Public.Emails;
using draribex.Public.Log;
using draribex.Public.ClientDB;
using draribex.InternetMonitor.Config;
using draribex.InternetMonitor.Control;
using System.IO;

namespace draribex.InternetMonitor.ServerCommand
{
    public class WebPageServer
    {
        /// <summary>
        /// 创建WebPageServer实例，并新建变量用于存储指定地址的连接值
        /// </summary>
        private double thetimeout = 0;
        private string thevalueMessage = "";
        /// <summary>
        /// Stays 0 after any failed check, because it is reset at the start and only the success
        /// paths assign it.
        /// </summary>
        public double timeout { get { return thetimeout; } }
        public string valueMessage { get { return thevalueMessage; } }

        public void WebPageTest(string nServer,int ntimeout,string nMonitorType,string nCorrectContext,string nEncoding,int nMaxReturnCount)
        {
            thetimeout = 0;
            HttpWebRequest myfristRequest = null;
            HttpWebResponse myfristResponse = null;

            try
            {
                string contextstring;
                DateTime timestar;
                timestar = System.DateTime.Now;
                myfristRequest = (HttpWebRequest)WebRequest.Create("http://" + nServer);
                myfristRequest.Timeout = ntimeout;
                // Redirects are not followed, so only the given address is probed.
                myfristRequest.AllowAutoRedirect = false;
                //nMonitorType 0 不读取正文 1 读取正文
                if (nMonitorType=="0")
                {
                    // Type "0" only checks that the server answers; any other value keeps the
                    // default GET.
                    myfristRequest.Method = "HEAD";
                }

                // Error status codes make GetResponse throw a WebException, which the outer catch
                // handles.
                myfristResponse = (HttpWebResponse)myfristRequest.GetResponse();
                #region 获取返回内容
                // The body is read only for type "1" with a non-empty expected text; otherwise
                // receiving a response alone counts as success.
                if(nCorrectContext!=""&&nMonitorType=="1")
                {
                    StreamReader contextsteam = null;
                    try
                    {
                        contextstring = "";
                        int i = 0;
                        int c;
                        // An unknown encoding name throws here and lands in the inner catch, so
                        // timeout stays 0.
                        contextsteam = new StreamReader(myfristResponse.GetResponseStream(), Encoding.GetEncoding(nEncoding));
                        while ((c = contextsteam.Read()) >= 0)
                        {
                            contextstring = contextstring + (Char)c;
                            i++;
                            // One character past the limit is kept. With nMaxReturnCount 3, the
                            // loop stops after the fourth character, so contextstring holds at
                            // most nMaxReturnCount + 1 characters.
                            if (i > nMaxReturnCount)
                            {
                                break;
                            }
                        }
                        // The comparison is exact, so the expected text must equal either the
                        // whole body or exactly its first nMaxReturnCount + 1 characters.
                        if (contextstring == nCorrectContext)
                        {
                            // The elapsed time here includes reading the body.
                            thetimeout = System.DateTime.Now.Subtract(timestar).TotalMilliseconds;
                            thevalueMessage = "OK";
                        }
                        else
                        {
                            // On a mismatch, the text actually read becomes the message.
                            thevalueMessage = contextstring;
                        }

                        contextsteam.Close();
                    }
                    catch (Exception err)
                    {
                        thevalueMessage = err.Message;
                    }
                    finally
                    {
                        contextsteam = null;
                    }
                }else
                {
                    thetimeout = System.DateTime.Now.Subtract(timestar).TotalMilliseconds;
                    thevalueMessage = "OK";
                }

                #endregion 获取返回内容
                myfristRequest.Abort();
                myfristResponse.Close();
               
            }
            catch (Exception err2)
            {
                thevalueMessage = err2.Message;
                WebException webErr = err2 as WebException;
                // Closing the error response releases its connection even though the request
                // failed.
                if (webErr != null && webErr.Response != null)
                {
                    webErr.Response.Close();
                }
                if (myfristResponse != null)
                {
                    myfristResponse.Close();
                }
                if (myfristRequest != null)
                {
                    myfristRequest.Abort();
                }
            }
            finally
            {
                myfristRequest = null;
                myfristResponse = null;
            }


        }


    }
}
