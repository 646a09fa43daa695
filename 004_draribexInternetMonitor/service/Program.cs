/*
 * Starts the internet monitor's Main controller and blocks the main thread until the process gets
 * SIGINT or SIGTERM, then stops the controller. For this to work, run must return while its work
 * goes on.
 */
using Mono.Unix;
using Mono.Unix.Native;

namespace draribex.InternetMonitor.Service
{
    /// <summary>
    /// 网络监控服务：在含Config目录的当前目录下运行Main，收到Ctrl+C(SIGINT)或SIGTERM时停止
    /// </summary>
    public class Program
    {
        public static void Main()
        {
            draribex.InternetMonitor.Control.Main theMain = new draribex.InternetMonitor.Control.Main();
            theMain.run();
            UnixSignal[] theSignals = { new UnixSignal(Signum.SIGINT), new UnixSignal(Signum.SIGTERM) };
            UnixSignal.WaitAny(theSignals);
            theMain.stop();
        }
    }
}
