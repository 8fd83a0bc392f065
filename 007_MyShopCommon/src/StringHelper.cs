/*
 * String utilities: a lowercase hex MD5 digest, a case-insensitive lookup in a separator-delimited
 * list, a display length that counts non-ASCII characters double, and a null-tolerant split on a
 * string separator.
 */
using System;
using System.Text;

namespace MyShop.Common
{
    /// <summary>
    /// 字符串处理类
    /// </summary>
    public class StringHelper
    {
        public StringHelper()
        {
        }

        /// <summary>
        /// 取字符串的MD5值(32位小写十六进制)
        /// </summary>
        public static string MD5(string str)
        {
            // A null input is hashed as the empty string, so MD5(null) and MD5("") return the same
            // digest.
            byte[] hash = System.Security.Cryptography.MD5.HashData(Encoding.UTF8.GetBytes(str ?? ""));
            StringBuilder sb = new StringBuilder();
            foreach (byte b in hash)
            {
                // "x2" writes each of the 16 hash bytes as two lowercase hex digits, which gives
                // 32 characters.
                sb.Append(b.ToString("x2"));
            }
            return sb.ToString();
        }

        /// <summary>
        /// 判断字符串是否在以分隔符隔开的字符串列表中
        /// </summary>
        public static bool FoundStringInArr(string strArr, string str, char separator)
        {
            // A null or empty list and a null search string both return false before any split is
            // done.
            if (string.IsNullOrEmpty(strArr) || str == null)
            {
                return false;
            }
            foreach (string item in strArr.Split(separator))
            {
                // Both sides are trimmed and compared ignoring case, so "a, B ,c" split on ','
                // contains "b".
                if (string.Compare(item.Trim(), str.Trim(), true) == 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 取字符串的显示长度，一个汉字算两个字符
        /// </summary>
        public static int GetStringLength(string str)
        {
            if (str == null)
            {
                return 0;
            }
            int length = 0;
            foreach (char c in str)
            {
                // Every char above 127 counts as 2, so "ab中" has length 4; this includes accented
                // Latin letters, not just Chinese characters.
                length += (c > 127) ? 2 : 1;
            }
            return length;
        }

        /// <summary>
        /// 按分隔字符串拆分字符串
        /// </summary>
        public static string[] SplitString(string str, string separator)
        {
            if (str == null)
            {
                // Null yields an empty array rather than null, so callers can loop over the result
                // without a check.
                return new string[0];
            }
            // StringSplitOptions.None keeps empty entries: "a,,b" split on "," gives "a", "" and
            // "b".
            return str.Split(new string[] { separator }, StringSplitOptions.None);
        }
    }
}
