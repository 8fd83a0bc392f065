/*
 * Describes one online payment platform and the merchant settings used with it, as a serializable
 * data holder whose properties pass values straight through to private fields without checks.
 */
using System;

namespace MyShop.Model
{
    /// <summary>
    /// 在线支付平台实体类
    /// </summary>
    [Serializable]
    public class PayPlatformInfo
    {
        /// <summary>
        /// Only PayPlatformName has an initializer (""); AccountsID and MD5 start as null, and the
        /// numeric fields start at zero.
        /// </summary>
        public PayPlatformInfo()
        {
        }

        private int _payPlatformID;
        private string _payPlatformName = "";
        private string _accountsID;
        private string _md5;
        /// <summary>
        /// Rate is a double, unlike the decimal amounts used in the order and payment models, so it
        /// holds binary floating-point values.
        /// </summary>
        private double _rate;
        /// <summary>
        /// Despite the shared name, this OrderId is a separate field with no link to OrderInfo's
        /// order ID.
        /// </summary>
        private int _orderId;
        /// <summary>
        /// IsDisabled and IsDefault are ints; the class accepts any value and does not prevent
        /// several platforms from being marked as the default.
        /// </summary>
        private int _isDisabled;
        private int _isDefault;

        /// <summary>
        /// 支付平台ID
        /// </summary>
        public int PayPlatformID
        {
            get { return _payPlatformID; }
            set { _payPlatformID = value; }
        }

        /// <summary>
        /// 支付平台名称
        /// </summary>
        public string PayPlatformName
        {
            get { return _payPlatformName; }
            set { _payPlatformName = value; }
        }

        /// <summary>
        /// 商户账号
        /// </summary>
        public string AccountsID
        {
            get { return _accountsID; }
            set { _accountsID = value; }
        }

        /// <summary>
        /// MD5密钥
        /// </summary>
        public string MD5
        {
            get { return _md5; }
            set { _md5 = value; }
        }

        /// <summary>
        /// 手续费率
        /// </summary>
        public double Rate
        {
            get { return _rate; }
            set { _rate = value; }
        }

        /// <summary>
        /// 排序号
        /// </summary>
        public int OrderId
        {
            get { return _orderId; }
            set { _orderId = value; }
        }

        /// <summary>
        /// 是否禁用
        /// </summary>
        public int IsDisabled
        {
            get { return _isDisabled; }
            set { _isDisabled = value; }
        }

        /// <summary>
        /// 是否默认
        /// </summary>
        public int IsDefault
        {
            get { return _isDefault; }
            set { _isDefault = value; }
        }
    }
}
