/*
 * A static front over one named log4net logger. The static constructor loads the configuration
 * once from the application config file. Each set method then forwards a message, plus an optional
 * exception, at its level.
 */
namespace draribex.Public.Log
{
    using System;
    using log4net;

    /// <summary>
    /// 运行日志，经log4net输出；配置取自程序的配置文件中的log4net节
    /// </summary>
    public static class AlertLog
    {
        /// <summary>
        /// One logger is shared by all callers. What it writes, and where, depends on the config
        /// entries for this name.
        /// </summary>
        private static readonly ILog theLog = LogManager.GetLogger("draribex");

        static AlertLog()
        {
            // Runs before the first use of any member, so callers need no setup. Calling initLog
            // again reapplies the configuration.
            initLog();
        }

        public static void initLog()
        {
            log4net.Config.XmlConfigurator.Configure();
        }

        public static void setDebug(Exception ex, string nMessage)
        {
            theLog.Debug(nMessage, ex);
        }

        public static void setInfo(Exception ex, string nMessage)
        {
            theLog.Info(nMessage, ex);
        }

        public static void setWarn(Exception ex, string nMessage)
        {
            theLog.Warn(nMessage, ex);
        }

        public static void setError(Exception ex, string nMessage)
        {
            theLog.Error(nMessage, ex);
        }
    }
}
