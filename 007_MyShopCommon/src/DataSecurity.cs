/*
 * Detects or strips unwanted characters in user text: ReplaceBadSQL removes only the quote, the
 * semicolon and the double dash, while ChkBadChar and ReplaceBadChar share the wider badChars set.
 */
using System;

namespace MyShop.Common
{
    /// <summary>
    /// 数据安全类：过滤SQL语句和非法字符
    /// </summary>
    public class DataSecurity
    {
        /// <summary>
        /// 非法字符
        /// </summary>
        private static readonly char[] badChars = { '\'', '"', '<', '>', ';', '\\', '%', '&', '|', '*', '?', '=' };

        public DataSecurity()
        {
        }

        /// <summary>
        /// 去掉字符串中可用于SQL注入的单引号、分号和注释符
        /// </summary>
        public static string ReplaceBadSQL(string str)
        {
            if (str == null)
            {
                return null;
            }
            // Quotes and semicolons go first, so "-'-" becomes "--" and the final Replace then
            // removes it, leaving "".
            return str.Replace("'", "").Replace(";", "").Replace("--", "");
        }

        /// <summary>
        /// 字符串中含有非法字符时返回true
        /// </summary>
        public static bool ChkBadChar(string str)
        {
            // Null gives false, the same result as text with none of the badChars.
            return str != null && str.IndexOfAny(badChars) >= 0;
        }

        /// <summary>
        /// 去掉字符串中的非法字符
        /// </summary>
        public static string ReplaceBadChar(string str)
        {
            if (str == null)
            {
                return null;
            }
            foreach (char c in badChars)
            {
                // Each listed character is removed wherever it occurs, so "a<b>=c" becomes "abc".
                str = str.Replace(c.ToString(), "");
            }
            return str;
        }
    }
}
