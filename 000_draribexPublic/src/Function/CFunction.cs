/*
 * Small helpers for web code: reading the client IP of the current request, testing for digit-only
 * text, hashing text to an uppercase hex MD5 digest, making random alphanumeric codes and cutting
 * strings to a length. The methods keep no instance state. Only the random generator is shared,
 * statically, across every instance and thread.
 */
namespace draribex.Public.Function
{
    using System;
    using System.Security.Cryptography;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Web;

    /// <summary>
    /// 通用函数
    /// </summary>
    public class CFunction
    {
        /// <summary>
        /// One generator serves all instances, so codes made in quick succession don't start from
        /// the same time-based seed. Random isn't thread-safe, so every use goes through the lock
        /// in RandCode.
        /// </summary>
        private static readonly Random theRandom = new Random();
        private const string theRandChars = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";

        public CFunction()
        {
        }

        /// <summary>
        /// 当前请求的客户端IP
        /// </summary>
        public string getCurrentIP()
        {
            // Needs a live HTTP request. Outside one, HttpContext.Current is null and this line
            // throws.
            return HttpContext.Current.Request.UserHostAddress;
        }

        /// <summary>
        /// 是否为非负整数
        /// </summary>
        public bool isNumber(string nValue)
        {
            // An empty string fails because + needs at least one digit. "007" passes, while a
            // sign, spaces or a decimal point fail. Length is not limited, so a passing value can
            // still be too large to parse as an int.
            return nValue != null && Regex.IsMatch(nValue, "^[0-9]+$");
        }

        /// <summary>
        /// MD5，32位大写十六进制
        /// </summary>
        public string Md5(string nValue)
        {
            using (MD5 tMD5 = MD5.Create())
            {
                // The UTF-8 bytes are hashed. X2 turns the 16-byte digest into 32 characters, two
                // per byte.
                byte[] tHash = tMD5.ComputeHash(Encoding.UTF8.GetBytes(nValue));
                StringBuilder tText = new StringBuilder();
                foreach (byte b in tHash)
                {
                    tText.Append(b.ToString("X2"));
                }
                return tText.ToString();
            }
        }

        /// <summary>
        /// 随机字母数字串
        /// </summary>
        public string RandCode(int nLength)
        {
            StringBuilder tCode = new StringBuilder();
            lock (theRandom)
            {
                for (int i = 0; i < nLength; i++)
                {
                    // Next(62) yields 0..61, so every character of the set can be chosen. A zero
                    // or negative length returns an empty string.
                    tCode.Append(theRandChars[theRandom.Next(theRandChars.Length)]);
                }
            }
            return tCode.ToString();
        }

        /// <summary>
        /// 截取前nLength个字符
        /// </summary>
        public string StringLength(string nText, int nLength)
        {
            if (nText == null || nText.Length <= nLength)
            {
                // null is returned as null, and a string no longer than nLength comes back
                // unchanged. A negative nLength on a non-null string reaches Substring, which
                // throws.
                return nText;
            }
            return nText.Substring(0, nLength);
        }
    }
}
