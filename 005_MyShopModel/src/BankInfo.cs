/*
 * Holds one bank account entry as plain settable properties, marked Serializable so its private
 * fields can be written by formatters that require the attribute. It has no logic of its own.
 */
using System;

namespace MyShop.Model
{
    /// <summary>
    /// 银行账户信息实体类
    /// </summary>
    [Serializable]
    public class BankInfo
    {
        public BankInfo()
        {
        }

        private int _bankID;
        private string _bankShortName;
        /// <summary>
        /// Only BankName starts as an empty string; BankShortName and the other strings start as
        /// null.
        /// </summary>
        private string _bankName = "";
        /// <summary>
        /// Account and card numbers are strings, so leading zeros and long digit runs are kept
        /// intact.
        /// </summary>
        private string _accounts;
        private string _cardNum;
        private string _holderName;
        private string _bankIntro;
        /// <summary>
        /// BankPic is stored as text only; the class does not check that it names an existing
        /// image.
        /// </summary>
        private string _bankPic;
        /// <summary>
        /// IsDefault is a plain int; nothing here keeps it set on just one account.
        /// </summary>
        private int _isDefault;
        /// <summary>
        /// OrderId is the sort number; duplicates are not prevented here.
        /// </summary>
        private int _orderId;
        /// <summary>
        /// IsDisabled holds any int, and 0 is the default for a new instance.
        /// </summary>
        private int _isDisabled;

        /// <summary>
        /// 银行账户ID
        /// </summary>
        public int BankID
        {
            get { return _bankID; }
            set { _bankID = value; }
        }

        /// <summary>
        /// 银行简称
        /// </summary>
        public string BankShortName
        {
            get { return _bankShortName; }
            set { _bankShortName = value; }
        }

        /// <summary>
        /// 银行名称
        /// </summary>
        public string BankName
        {
            get { return _bankName; }
            set { _bankName = value; }
        }

        /// <summary>
        /// 账号
        /// </summary>
        public string Accounts
        {
            get { return _accounts; }
            set { _accounts = value; }
        }

        /// <summary>
        /// 卡号
        /// </summary>
        public string CardNum
        {
            get { return _cardNum; }
            set { _cardNum = value; }
        }

        /// <summary>
        /// 开户人
        /// </summary>
        public string HolderName
        {
            get { return _holderName; }
            set { _holderName = value; }
        }

        /// <summary>
        /// 说明
        /// </summary>
        public string BankIntro
        {
            get { return _bankIntro; }
            set { _bankIntro = value; }
        }

        /// <summary>
        /// 银行图标
        /// </summary>
        public string BankPic
        {
            get { return _bankPic; }
            set { _bankPic = value; }
        }

        /// <summary>
        /// 是否默认
        /// </summary>
        public int IsDefault
        {
            get { return _isDefault; }
            set { _isDefault = value; }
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
    }
}
