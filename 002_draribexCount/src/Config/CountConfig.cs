/*
 * Typed reads of the count settings file. The NormalConfig that points at the file is created by
 * the first constructor call and kept in a static field, so every later instance shares it. Each
 * getter reads one key by name on every call. The mode checks compare countmode with a single
 * digit, so at most one of them is true, and none is true for a missing or different value.
 */
namespace draribex.Count.Config
{
    using System;
    using draribex.Public.Config;

    /// <summary>
    /// 访问统计配置(CMSResource\Config\Count.config)
    /// countmode：1 手工统计，2 每次访问时统计，3 网站定时统计，4 服务器统计
    /// </summary>
    public class CountConfig
    {
        private static NormalConfig theNormalConfig;

        public CountConfig()
        {
            if (theNormalConfig == null)
            {
                // The instance gets its file name in a local before it is stored, so the static
                // field only ever holds a configured NormalConfig.
                NormalConfig tNormalConfig = new NormalConfig();
                tNormalConfig.confile = ServerMapPath.getServerPath() + "CMSResource\\Config\\Count.config";
                theNormalConfig = tNormalConfig;
            }
        }

        public bool IsManuCount()
        {
            // The comparison is exact, so any other text in countmode makes all four mode checks
            // false.
            return theNormalConfig.getValue("countmode") == "1";
        }

        public bool IsAutoEveryPageInCount()
        {
            return theNormalConfig.getValue("countmode") == "2";
        }

        public bool IsGlobalAutoCount()
        {
            return theNormalConfig.getValue("countmode") == "3";
        }

        public bool IsServerAutoCount()
        {
            return theNormalConfig.getValue("countmode") == "4";
        }

        /// <summary>
        /// 是否在时段内自动汇总前一天
        /// </summary>
        public bool IsAutoCountTotal()
        {
            return theNormalConfig.getValue("autocounttotal") == "1";
        }

        /// <summary>
        /// 每次统计最多处理的访问记录数，0为不限
        /// </summary>
        public int getMaxPageCount()
        {
            return theNormalConfig.StringToInt(theNormalConfig.getValue("maxpagecount"));
        }

        /// <summary>
        /// 汇总时最多补统计的天数，0为不限
        /// </summary>
        public int getMaxdealday()
        {
            return theNormalConfig.StringToInt(theNormalConfig.getValue("maxdealday"));
        }

        /// <summary>
        /// "1"时汇总后删除两天前的访问记录
        /// </summary>
        public string getDel2DayData()
        {
            // Returned as raw text, so callers compare it with "1" themselves.
            return theNormalConfig.getValue("del2daydata");
        }

        public string getIsAdd()
        {
            return theNormalConfig.getValue("isadd");
        }

        /// <summary>
        /// 统计脚本目录(相对于网站根目录)
        /// </summary>
        public string getJSDirectory()
        {
            return theNormalConfig.getValue("jsdirectory");
        }

        /// <summary>
        /// 站点统计脚本的网址
        /// </summary>
        public string getJsFile(string nWid)
        {
            // For jsdirectory "count\js" and wid "12", this gives "/count/js/12/comgarvitia.js";
            // backslashes in the setting become slashes.
            return "/" + getJSDirectory().Replace('\\', '/') + "/" + nWid + "/comgarvitia.js";
        }

        /// <summary>
        /// 统计脚本发送访问记录的网址
        /// </summary>
        public string getPostFile()
        {
            return theNormalConfig.getValue("postfile");
        }

        public int getPageinManuCountTotalStarTime()
        {
            return theNormalConfig.StringToInt(theNormalConfig.getValue("pageinmanucounttotalstartime"));
        }

        public int getPageinManuCountTotalEndTime()
        {
            return theNormalConfig.StringToInt(theNormalConfig.getValue("pageinmanucounttotalendtime"));
        }

        public int getGlobalManuCountTotalStarTime()
        {
            return theNormalConfig.StringToInt(theNormalConfig.getValue("globalmanucounttotalstartime"));
        }

        public int getGlobalManuCountTotalEndTime()
        {
            return theNormalConfig.StringToInt(theNormalConfig.getValue("globalmanucounttotalendtime"));
        }

        /// <summary>
        /// 汇总定时器间隔(毫秒)
        /// </summary>
        public double getGlobalManuCountTotalSleep()
        {
            // The integer is returned unchanged as a double, so this setting is stored in
            // milliseconds, unlike the minute-based setting below.
            return theNormalConfig.StringToInt(theNormalConfig.getValue("globalmanucounttotalsleep"));
        }

        /// <summary>
        /// 定时统计间隔，配置为分钟，返回毫秒
        /// </summary>
        public double getGlobalAutoCountSleepMinute()
        {
            // Multiplying by 60000.0 makes the result a double, so large minute values cannot
            // overflow int; for example, 5 minutes gives 300000.0.
            return theNormalConfig.StringToInt(theNormalConfig.getValue("globalautocountsleepminute")) * 60000.0;
        }
    }
}
