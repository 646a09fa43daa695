namespace draribex.Public.Config
{
    using System;
    using System.IO;
    using System.Web;

    /// <summary>
    /// 路径
    /// </summary>
    public static class ServerMapPath
    {
        /// <summary>
        /// 配置文件目录(相对于程序目录)
        /// </summary>
        public static string ConfigFilePath = "";

        /// <summary>
        /// 网站根目录，以分隔符结尾；不在网站中运行时为程序目录
        /// </summary>
        public static string getServerPath()
        {
            // Only an ASP.NET domain carries .appPath; HttpRuntime is not touched elsewhere, since
            // on Mono that would swap the program's configuration for the web one.
            string tPath = AppDomain.CurrentDomain.GetData(".appPath") == null ? AppDomain.CurrentDomain.BaseDirectory : HttpRuntime.AppDomainAppPath;
            if (!tPath.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                tPath += Path.DirectorySeparatorChar;
            }
            return tPath;
        }

        /// <summary>
        /// 当前目录，不以分隔符结尾
        /// </summary>
        public static string getCurrentPath()
        {
            return Directory.GetCurrentDirectory().TrimEnd(Path.DirectorySeparatorChar);
        }

        /// <summary>
        /// 当前请求的域名(含端口)
        /// </summary>
        public static string getWebSiteDomain()
        {
            return HttpContext.Current.Request.Url.Authority;
        }
    }
}
