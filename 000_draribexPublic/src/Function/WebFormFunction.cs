namespace draribex.Public.Function
{
    using System.IO;

    /// <summary>
    /// 网页用函数
    /// </summary>
    public class WebFormFunction
    {
        public WebFormFunction()
        {
        }

        /// <summary>
        /// 删除目录及其中的全部文件，目录不存在时不做什么；路径中的\按本机的分隔符处理
        /// </summary>
        public void DeleteFolder(string nPath)
        {
            nPath = nPath.Replace('\\', Path.DirectorySeparatorChar);
            if (Directory.Exists(nPath))
            {
                Directory.Delete(nPath, true);
            }
        }
    }
}
