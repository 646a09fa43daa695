/*
 * Two static string cleaners for request input; each returns an empty string for null rather than
 * throwing. Filter1Common removes the characters that could end or split a quoted or delimited
 * value, and FilterSctipt removes markup from text.
 */
namespace draribex.Public.Web
{
    using System.Text.RegularExpressions;

    /// <summary>
    /// 输入过滤
    /// </summary>
    public static class SQLFilter
    {
        /// <summary>
        /// 去掉引号、分号、注释符、尖括号与空白，用于查询串中的值
        /// </summary>
        public static string Filter1Common(string nText)
        {
            if (nText == null)
            {
                return "";
            }
            // "--" is removed before the character class runs. For example, "O'Brien --x" first
            // becomes "O'Brien x", and then the quote and the space go, leaving "OBrienx".
            return Regex.Replace(nText.Replace("--", ""), @"['"";<>\s]", "");
        }

        /// <summary>
        /// 去掉脚本与HTML标记
        /// </summary>
        public static string FilterSctipt(string nText)
        {
            if (nText == null)
            {
                return "";
            }
            // Script blocks are removed first. Singleline lets .*? span newlines, and the lazy
            // match keeps two blocks from swallowing the text between them. The second pass drops
            // every remaining tag but keeps the text between tags.
            string tText = Regex.Replace(nText, @"<script[^>]*>.*?</script>", "", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            return Regex.Replace(tText, @"<[^>]*>", "");
        }
    }
}
