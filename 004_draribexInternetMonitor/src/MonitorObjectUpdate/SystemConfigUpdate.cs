/*
 * Reloads system and template configuration by calling refresh on fresh config objects, and copies
 * the configured line into MonitorServerLine's static server line key.
 */
using draribex.InternetMonitor.Config;
using draribex.InternetMonitor.Lines;

namespace draribex.InternetMonitor.MonitorObjectUpdate
{
    public class SystemConfigUpdate
    {
        public void UpdateSystemConfig()
        {
            SystemConfig nSystemConfig = new SystemConfig();
            nSystemConfig.refresh();
        }
        public void UpdateTemplateConfig()
        {
            TemplateConfig nTemplateConfig = new TemplateConfig();
            nTemplateConfig.refresh();
        }

        public void UpdateServerLine()
        {
            SystemConfig nSystemConfig = new SystemConfig();
            // Later result inserts pick up this key when they are built.
            MonitorServerLine.setServerLineKey(nSystemConfig.getline());
        }
    }
}
