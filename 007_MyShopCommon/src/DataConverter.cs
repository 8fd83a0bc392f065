/*
 * Converts text to an int, falling back to a default that the caller supplies.
 */
using System;

namespace MyShop.Common
{
    /// <summary>
    /// 数据类型转换类
    /// </summary>
    public class DataConverter
    {
        public DataConverter()
        {
        }

        /// <summary>
        /// 将字符串转换为整数，转换失败时返回默认值
        /// </summary>
        public static int StrToInt(string str, int defaultValue)
        {
            int result;
            // Null, non-numeric or out-of-range text such as "99999999999" fails TryParse, so
            // defaultValue is returned.
            if (int.TryParse(str, out result))
            {
                return result;
            }
            return defaultValue;
        }
    }
}
