/*
 * Matches a referring address against the configured search engines. The engine list and the
 * per-engine settings come from a NormalConfig shared statically across instances. GotoHost walks
 * the engines in listed order and stops at the first whose host text occurs in the address host.
 * It then copies that engine's name, key parameter and decode flag into instance fields, which are
 * read through searchEng, searchKey and decode. When no engine matches, those fields keep their
 * earlier values, so callers check the return value first.
 */
namespace draribex.Count.Config
{
    using System;
    using System.Collections;
    using draribex.Public.Config;

    /// <summary>
    /// 搜索引擎配置(CMSResource\Config\Engine.config)：engines列出引擎代号，
    /// 每个代号有host(来路域名包含的文字)、name(引擎名称)、key(关键字参数，逗号分隔)、decode(1为UTF-8，否则GB2312)
    /// </summary>
    public class EngineConfig
    {
        private static NormalConfig theNormalConfig;

        /// <summary>
        /// These fields are per instance, unlike the shared configuration, so each instance keeps
        /// its own last match.
        /// </summary>
        private string thesearchEng = "";
        private string thesearchKey = "";
        private string thedecode = "";

        public EngineConfig()
        {
            if (theNormalConfig == null)
            {
                NormalConfig tNormalConfig = new NormalConfig();
                tNormalConfig.confile = ServerMapPath.getServerPath() + "CMSResource\\Config\\Engine.config";
                theNormalConfig = tNormalConfig;
            }
        }

        /// <summary>
        /// 当前引擎名称
        /// </summary>
        public string searchEng
        {
            get { return thesearchEng; }
        }

        /// <summary>
        /// 当前引擎的关键字参数
        /// </summary>
        public string searchKey
        {
            get { return thesearchKey; }
        }

        /// <summary>
        /// 当前引擎的关键字编码
        /// </summary>
        public string decode
        {
            get { return thedecode; }
        }

        private string[] getEngines()
        {
            // Empty entries are dropped, so "a,,b," gives the two engine codes a and b.
            return theNormalConfig.getValue("engines").Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>
        /// 网址的域名属于某个搜索引擎时转到该引擎并返回true
        /// </summary>
        public bool GotoHost(string nUrl)
        {
            // new Uri throws for relative or malformed addresses. The host is lowercased, so
            // configured host text must be lowercase to match.
            string tHost = new Uri(nUrl).Host.ToLower();
            foreach (string tEngine in getEngines())
            {
                // This is a plain substring test in list order, so an earlier engine with shorter
                // host text can match addresses meant for a later one.
                if (tHost.IndexOf(theNormalConfig.getValue(tEngine + "host")) >= 0)
                {
                    thesearchEng = theNormalConfig.getValue(tEngine + "name");
                    thesearchKey = theNormalConfig.getValue(tEngine + "key");
                    thedecode = theNormalConfig.getValue(tEngine + "decode");
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 全部引擎名称
        /// </summary>
        public ArrayList getHostNameList()
        {
            ArrayList tNames = new ArrayList();
            foreach (string tEngine in getEngines())
            {
                // Names come back in list order, one per listed code, including repeats if a code
                // is listed twice.
                tNames.Add(theNormalConfig.getValue(tEngine + "name"));
            }
            return tNames;
        }
    }
}
