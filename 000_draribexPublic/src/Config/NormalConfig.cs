/*
 * Holds the key/value pairs of an XML file's /configuration/appSettings/add elements in a
 * Hashtable. The table loads on the first read, and reloads on any later read when the file's UTC
 * last-write time differs from the one recorded at the last load. getValue, setValue and
 * refreshConfig share one lock, so a reader never sees a table that is only half replaced.
 * setValue edits the whole document, saves it under a temporary name, swaps it in with
 * File.Replace and then reloads, so the cache matches what was written.
 */
namespace draribex.Public.Config
{
    using System;
    using System.Collections;
    using System.IO;
    using System.Xml;

    /// <summary>
    /// 键值配置文件，格式为 &lt;configuration&gt;&lt;appSettings&gt;&lt;add key="" value=""/&gt;...；
    /// 第一次取值时读入，文件改动后取值时重新读入，refreshConfig即时重新读入，setValue即时写回文件(整个换入)
    /// </summary>
    public class NormalConfig
    {
        /// <summary>
        /// Path as normalised by the confile setter.
        /// </summary>
        private string theconfile = "";
        /// <summary>
        /// Null means nothing loaded yet; setting confile resets it to null so the next getValue
        /// loads the new file.
        /// </summary>
        private Hashtable theValues;
        /// <summary>
        /// UTC write time of the file as it was before the last load; getValue compares against it.
        /// </summary>
        private DateTime theReadTime;
        private readonly object theLock = new object();

        /// <summary>
        /// 配置文件路径，路径中的\按本机的分隔符处理
        /// </summary>
        public string confile
        {
            get { return theconfile; }
            set
            {
                // Both slash kinds become the local separator, e.g. "Config\a/b.config" on Linux
                // becomes "Config/a/b.config".
                theconfile = value.Replace('\\', Path.DirectorySeparatorChar).Replace('/', Path.DirectorySeparatorChar);
                theValues = null;
            }
        }

        /// <summary>
        /// 取值，没有此键时为null
        /// </summary>
        public string getValue(string nName)
        {
            lock (theLock)
            {
                // Any difference reloads, an older stamp as well as a newer one.
                if (theValues == null || File.GetLastWriteTimeUtc(theconfile) != theReadTime)
                {
                    refreshConfig();
                }
                // The Hashtable indexer gives null for a missing key, so the cast gives null.
                return (string)theValues[nName];
            }
        }

        public void setValue(string nName, string nValue)
        {
            lock (theLock)
            {
                XmlDocument tDocument = new XmlDocument();
                tDocument.Load(theconfile);
                XmlElement tSettings = (XmlElement)tDocument.SelectSingleNode("/configuration/appSettings");
                XmlElement tItem = null;
                // The loop does not break, so with duplicate keys the last one is edited, the same
                // one that refreshConfig lets win.
                foreach (XmlElement tAdd in tSettings.SelectNodes("add"))
                {
                    if (tAdd.GetAttribute("key") == nName)
                    {
                        tItem = tAdd;
                    }
                }
                if (tItem == null)
                {
                    tItem = tDocument.CreateElement("add");
                    tItem.SetAttribute("key", nName);
                    tSettings.AppendChild(tItem);
                }
                tItem.SetAttribute("value", nValue);
                // 先写临时文件再换入，另一进程(如监控服务)读到的总是完整的文件
                string tTemp = theconfile + "." + Guid.NewGuid().ToString("N") + ".tmp";
                tDocument.Save(tTemp);
                // File.Replace needs the target to exist; Load above has already required it.
                File.Replace(tTemp, theconfile, null);
                refreshConfig();
            }
        }

        public void refreshConfig()
        {
            lock (theLock)
            {
                Hashtable tValues = new Hashtable();
                // The stamp is taken before parsing, so a write during the load leaves it older
                // than the file and forces another reload.
                DateTime tReadTime = File.GetLastWriteTimeUtc(theconfile);
                XmlDocument tDocument = new XmlDocument();
                tDocument.Load(theconfile);
                foreach (XmlElement tAdd in tDocument.SelectNodes("/configuration/appSettings/add"))
                {
                    tValues[tAdd.GetAttribute("key")] = tAdd.GetAttribute("value");
                }
                // Fields change only after a full parse, so a Load that throws keeps the old table
                // and time.
                theValues = tValues;
                theReadTime = tReadTime;
            }
        }

        /// <summary>
        /// 字符转整数，不是数字时为0
        /// </summary>
        public int StringToInt(string nValue)
        {
            int tValue;
            // "12" gives 12; null, "abc" and values that overflow int give 0.
            return int.TryParse(nValue, out tValue) ? tValue : 0;
        }
    }
}
