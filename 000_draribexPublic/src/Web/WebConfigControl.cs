namespace draribex.Public.Web
{
    using System.IO;
    using System.Xml;

    /// <summary>
    /// 安装时修改web.config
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
            XmlDocument tDocument = load(nWebConfigPath);
            XmlElement tSettings = element(tDocument.DocumentElement, "appSettings");
            XmlElement tItem = (XmlElement)tSettings.SelectSingleNode("add[@key='" + nKey + "']");
            if (tItem == null)
            {
                tItem = tDocument.CreateElement("add");
                tItem.SetAttribute("key", nKey);
                tSettings.AppendChild(tItem);
            }
            tItem.SetAttribute("value", nValue);
            tDocument.Save(path(nWebConfigPath));
        }

        /// <summary>
        /// 把log4net配置文件中的log4net节写入web.config，并登记该节
        /// </summary>
        public void UpdateLog4netConfig(string nWebConfigPath, string nLogPath)
        {
            XmlDocument tDocument = load(nWebConfigPath);
            XmlDocument tLog4net = load(nLogPath);
            XmlElement tSections = (XmlElement)tDocument.DocumentElement.SelectSingleNode("configSections");
            if (tSections == null)
            {
                tSections = tDocument.CreateElement("configSections");
                tDocument.DocumentElement.PrependChild(tSections);
            }
            if (tSections.SelectSingleNode("section[@name='log4net']") == null)
            {
                XmlElement tSection = tDocument.CreateElement("section");
                tSection.SetAttribute("name", "log4net");
                tSection.SetAttribute("type", "log4net.Config.Log4NetConfigurationSectionHandler, log4net");
                tSections.AppendChild(tSection);
            }
            XmlNode tOld = tDocument.DocumentElement.SelectSingleNode("log4net");
            XmlNode tNew = tDocument.ImportNode(tLog4net.SelectSingleNode("//log4net"), true);
            if (tOld == null)
            {
                tDocument.DocumentElement.AppendChild(tNew);
            }
            else
            {
                tDocument.DocumentElement.ReplaceChild(tNew, tOld);
            }
            tDocument.Save(path(nWebConfigPath));
        }

        /// <summary>
        /// 会话状态保存在进程内，使用cookie
        /// </summary>
        public void UpdateSessionState(string nWebConfigPath)
        {
            XmlDocument tDocument = load(nWebConfigPath);
            XmlElement tSessionState = element(element(tDocument.DocumentElement, "system.web"), "sessionState");
            tSessionState.SetAttribute("mode", "InProc");
            tSessionState.SetAttribute("cookieless", "false");
            tDocument.Save(path(nWebConfigPath));
        }

        private static string path(string nPath)
        {
            return nPath.Replace('\\', Path.DirectorySeparatorChar);
        }

        private static XmlDocument load(string nPath)
        {
            XmlDocument tDocument = new XmlDocument();
            tDocument.PreserveWhitespace = true;
            tDocument.Load(path(nPath));
            return tDocument;
        }

        private static XmlElement element(XmlElement nParent, string nName)
        {
            XmlElement tElement = (XmlElement)nParent.SelectSingleNode(nName);
            if (tElement == null)
            {
                tElement = nParent.OwnerDocument.CreateElement(nName);
                nParent.AppendChild(tElement);
            }
            return tElement;
        }
    }
}
