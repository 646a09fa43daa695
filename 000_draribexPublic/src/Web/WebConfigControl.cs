/*
 * Installer helpers that edit web.config through System.Configuration instead of rewriting the
 * XML. Each public method wraps its edit in a delegate. change() runs that delegate twice: once on
 * a configuration mapped from the file's folder, which is then saved, and once on the running
 * application's configuration for the matching virtual path. Because each delegate runs twice, it
 * only adds what is missing or overwrites values. Incoming paths may use backslashes and are
 * converted to the host separator.
 */
namespace draribex.Public.Web
{
    using System;
    using System.Configuration;
    using System.IO;
    using System.Web;
    using System.Web.Configuration;
    using System.Web.SessionState;
    using System.Xml;

    /// <summary>
    /// 安装时修改web.config：经ASP.NET的配置接口写入文件，同样的改动也做在网站正在用的配置上。
    /// Mono下这样写入不会让网站重启，新值随即生效；直接改写文件时Mono立刻重启网站，
    /// 正在执行的安装请求随之中断，答不回结果
    /// </summary>
    public class WebConfigControl
    {
        public WebConfigControl()
        {
        }

        /// <summary>
        /// 设置appSettings中的一项
        /// </summary>
        public void UpdateDataBaseString(string nWebConfigPath, string nKey, string nValue)
        {
            change(nWebConfigPath, tConfig =>
            {
                // Indexing a missing key gives null rather than throwing. The add branch therefore
                // handles a first install, and the else branch handles a rerun with a new value.
                if (tConfig.AppSettings.Settings[nKey] == null)
                {
                    tConfig.AppSettings.Settings.Add(nKey, nValue);
                }
                else
                {
                    tConfig.AppSettings.Settings[nKey].Value = nValue;
                }
            });
        }

        /// <summary>
        /// 把log4net配置文件中的log4net节写入web.config，并登记该节；已有的log4net节保持原样
        /// </summary>
        public void UpdateLog4netConfig(string nWebConfigPath, string nLogPath)
        {
            XmlDocument tLog4net = new XmlDocument();
            // The log4net file is loaded once, before change, so both configurations receive a
            // section built from the same element.
            tLog4net.Load(path(nLogPath));
            change(nWebConfigPath, tConfig =>
            {
                if (tConfig.Sections["log4net"] == null)
                {
                    // A new XmlSection is created on each of the two runs of the delegate; one
                    // section object is not shared between the configurations.
                    XmlSection tSection = new XmlSection((XmlElement)tLog4net.SelectSingleNode("//log4net"));
                    // This type string is written into configSections and names log4net's own
                    // handler as the reader of the section.
                    tSection.SectionInformation.Type = "log4net.Config.Log4NetConfigurationSectionHandler, log4net";
                    tConfig.Sections.Add("log4net", tSection);
                }
            });
        }

        /// <summary>
        /// 会话状态保存在进程内，使用cookie
        /// </summary>
        public void UpdateSessionState(string nWebConfigPath)
        {
            change(nWebConfigPath, tConfig =>
            {
                SessionStateSection tSessionState = (SessionStateSection)tConfig.GetSection("system.web/sessionState");
                // Only the mode and the cookie setting are changed; all other session settings
                // keep the values they already had.
                tSessionState.Mode = SessionStateMode.InProc;
                tSessionState.Cookieless = HttpCookieMode.UseCookies;
            });
        }

        /// <summary>
        /// 改动写入web.config文件，再做在网站正在用的配置(web.config所在目录的虚拟路径)上
        /// </summary>
        private static void change(string nWebConfigPath, Action<Configuration> nChange)
        {
            string tFolder = Path.GetDirectoryName(path(nWebConfigPath));
            WebConfigurationFileMap tMap = new WebConfigurationFileMap();
            // Mapping the folder that holds web.config as the site root "/" makes
            // OpenMappedWebConfiguration open exactly that file, wherever it sits on disk.
            tMap.VirtualDirectories.Add("/", new VirtualDirectoryMapping(tFolder, true));
            Configuration tFile = WebConfigurationManager.OpenMappedWebConfiguration(tMap, "/");
            nChange(tFile);
            tFile.Save();

            // Builds the folder's virtual path inside the running application. With the app at
            // physical root C:\site and virtual root /app, a web.config in C:\site\admin gives
            // "/app/" + "admin" = "/app/admin", and the root folder itself gives "/app/". The
            // trailing separator is trimmed from the root so that Substring starts at the right
            // place. This requires the folder to lie under the application root.
            string tRoot = HttpRuntime.AppDomainAppPath.TrimEnd(Path.DirectorySeparatorChar);
            nChange(WebConfigurationManager.OpenWebConfiguration(VirtualPathUtility.AppendTrailingSlash(HttpRuntime.AppDomainAppVirtualPath)
                + tFolder.Substring(tRoot.Length).TrimStart(Path.DirectorySeparatorChar).Replace(Path.DirectorySeparatorChar, '/')));
        }

        /// <summary>
        /// 原样写入的配置节；网站读到的是节的XML元素，和log4net的节处理程序给出的一样
        /// </summary>
        private class XmlSection : ConfigurationSection
        {
            /// <summary>
            /// The element is kept and reused. SerializeSection writes its OuterXml verbatim on
            /// save, and GetRuntimeObject hands the same element to code reading the section.
            /// </summary>
            private readonly XmlElement theXml;

            public XmlSection(XmlElement nXml)
            {
                theXml = nXml;
            }

            protected override string SerializeSection(ConfigurationElement nParent, string nName, ConfigurationSaveMode nMode)
            {
                return theXml.OuterXml;
            }

            protected override object GetRuntimeObject()
            {
                return theXml;
            }
        }

        private static string path(string nPath)
        {
            // Used for both the web.config path and the log4net file path.
            return nPath.Replace('\\', Path.DirectorySeparatorChar);
        }
    }
}
