/*
 * Validates email-shaped text with one static regex check; the class keeps no state.
 */
using System;
using System.Text.RegularExpressions;

namespace MyShop.Common
{
    /// <summary>
    /// 数据验证类
    /// </summary>
    public class DataValidate
    {
        public DataValidate()
        {
        }

        /// <summary>
        /// 判断是否为合法的Email地址
        /// </summary>
        public static bool IsEmail(string str)
        {
            return str != null && Regex.IsMatch(str, @"^\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*$");
        }
    }
}
