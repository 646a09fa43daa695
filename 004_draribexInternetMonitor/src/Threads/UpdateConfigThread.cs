/*
 * A polling loop over three reload flags kept by UpdateConfig: system config, template config and
 * server line. For each flag that reads "true", it runs the matching SystemConfigUpdate method and
 * then calls that flag's setter. With IsExecuteAllBreak set, it pauses after one pass.
 */
using System;
using draribex.InternetMonitor.MonitorObjectUpdate;
using System.Threading;
using draribex.Public.Log;
using draribex.InternetMonitor.Config;

namespace draribex.InternetMonitor.Threads
{
    public class UpdateConfigThread : InternetMonitorThread
    {
        private SystemConfigUpdate theSystemConfigUpdate = new SystemConfigUpdate();
        private UpdateConfig theUpdateConfig = new UpdateConfig();
        public override void run()
        {
            while (isrun)
            {
                try
                {
                    if (!Pause)
                    {
                        // The check is an exact, case-sensitive match against the string "true".
                        if (theUpdateConfig.getSystemConfig() == "true")
                        {
                            theSystemConfigUpdate.UpdateSystemConfig();
                            // The setter runs only after the reload. If the reload throws, the
                            // setter is skipped and the flag stays, so the next pass retries it.
                            theUpdateConfig.setSystemConfig();
                        }
                        if (theUpdateConfig.getTemplateConfig() == "true")
                        {
                            theSystemConfigUpdate.UpdateTemplateConfig();
                            theUpdateConfig.setTemplateConfig();
                        }
                        if (theUpdateConfig.getServerLine() == "true")
                        {
                            theSystemConfigUpdate.UpdateServerLine();
                            theUpdateConfig.setServerLine();
                        }
                        // The pause follows the first pass whether or not any flag was set.
                        if (IsExecuteAllBreak)
                        {
                            Pause = true;
                        }
                    }
                    Thread.Sleep(threadsleep);
                }
                catch (Exception ex)
                {
                    AlertLog.setError(ex, "");
                }
            }
        }
    }
}
