/*
 * Web Forms page helpers. They convert line breaks to HTML breaks, delete a directory tree, find a
 * drop-down item by value, and queue a browser alert that runs when the page loads.
 */
namespace draribex.Public.Function
{
    using System;
    using System.IO;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    /// <summary>
    /// 网页常用函数
    /// </summary>
    public class WebFormFunction
    {
        public WebFormFunction()
        {
        }

        /// <summary>
        /// 换行转为br
        /// </summary>
        public string AutoLine(string nText)
        {
            // CRLF is replaced first and a lone CR second, so a Windows line ending becomes one
            // <br> rather than two. null becomes an empty string, and the text is not
            // HTML-encoded.
            return (nText ?? "").Replace("\r\n", "\n").Replace("\r", "\n").Replace("\n", "<br>");
        }

        /// <summary>
        /// 删除目录及其中的文件
        /// </summary>
        public void DeleteFolder(string nPath)
        {
            // Backslashes become the platform separator, so Windows-style paths also resolve on
            // other systems.
            string tPath = nPath.Replace('\\', Path.DirectorySeparatorChar);
            if (Directory.Exists(tPath))
            {
                // The true argument removes all files and subdirectories as well. A missing
                // directory is silently ignored.
                Directory.Delete(tPath, true);
            }
        }

        /// <summary>
        /// 取值等于nValue(不分大小写)的选项序号，没有时为当前选中的序号
        /// </summary>
        public int DropDownListSelect(DropDownList nList, string nValue)
        {
            for (int i = 0; i <= nList.Items.Count - 1; i++)
            {
                // The comparison ignores case, and the first match wins when values repeat.
                if (string.Compare(nList.Items[i].Value, nValue, true) == 0)
                {
                    return i;
                }
            }
            // With no match the current selection is returned, which is -1 when nothing is
            // selected.
            return nList.SelectedIndex;
        }

        /// <summary>
        /// 页面载入后弹出提示
        /// </summary>
        public void ShowMeaages(Page nPage, string nMessage)
        {
            // The page type plus the fixed key "ShowMeaages" lets only one such script register
            // per request, so later calls with other messages are ignored. JavaScriptStringEncode
            // keeps quotes and line breaks in the message from ending the string literal.
            nPage.ClientScript.RegisterStartupScript(nPage.GetType(), "ShowMeaages",
                "window.alert('" + HttpUtility.JavaScriptStringEncode(nMessage) + "');", true);
        }
    }
}
