/*
 * Holds one fund movement record as plain settable properties, marked Serializable so its private
 * fields can be written by formatters that require the attribute. It performs no calculation, and
 * callers set and read every value, including the amount.
 */
using System;

namespace MyShop.Model
{
    /// <summary>
    /// 资金明细信息实体类
    /// </summary>
    [Serializable]
    public class BankrollItemInfo
    {
        public BankrollItemInfo()
        {
        }

        private int _itemId;
        private string _userName;
        private int _clientId;
        private string _dateAndTime;
        /// <summary>
        /// Money is decimal, so amounts such as 0.1 are held exactly rather than with binary
        /// floating-point rounding. It defaults to 0.
        /// </summary>
        private decimal _money;
        /// <summary>
        /// MoneyType and CurrencyType are plain ints whose codes this class does not define.
        /// </summary>
        private int _moneyType;
        private int _currencyType;
        /// <summary>
        /// EBankId is an int while Bank holds a name as text; nothing here keeps the two
        /// consistent.
        /// </summary>
        private int _eBankId;
        private string _bank;
        /// <summary>
        /// Income_payout is a separate int; the class does not change the sign of Money from it.
        /// </summary>
        private int _income_payout;
        /// <summary>
        /// OrderId and PaymentId default to 0 when not set.
        /// </summary>
        private int _orderId;
        private int _paymentId;
        private string _remark;
        /// <summary>
        /// DateAndTime and LogTime are separate strings, so the transaction time and the record
        /// time may differ. Neither format is checked.
        /// </summary>
        private string _logTime;
        private string _inputer;
        /// <summary>
        /// The IP address is a string with no format check.
        /// </summary>
        private string _ip;

        /// <summary>
        /// 明细ID
        /// </summary>
        public int ItemId
        {
            get { return _itemId; }
            set { _itemId = value; }
        }

        /// <summary>
        /// 用户名
        /// </summary>
        public string UserName
        {
            get { return _userName; }
            set { _userName = value; }
        }

        /// <summary>
        /// 客户ID
        /// </summary>
        public int ClientId
        {
            get { return _clientId; }
            set { _clientId = value; }
        }

        /// <summary>
        /// 交易时间
        /// </summary>
        public string DateAndTime
        {
            get { return _dateAndTime; }
            set { _dateAndTime = value; }
        }

        /// <summary>
        /// 金额
        /// </summary>
        public decimal Money
        {
            get { return _money; }
            set { _money = value; }
        }

        /// <summary>
        /// 资金类型
        /// </summary>
        public int MoneyType
        {
            get { return _moneyType; }
            set { _moneyType = value; }
        }

        /// <summary>
        /// 币种
        /// </summary>
        public int CurrencyType
        {
            get { return _currencyType; }
            set { _currencyType = value; }
        }

        /// <summary>
        /// 网上银行ID
        /// </summary>
        public int EBankId
        {
            get { return _eBankId; }
            set { _eBankId = value; }
        }

        /// <summary>
        /// 银行名称
        /// </summary>
        public string Bank
        {
            get { return _bank; }
            set { _bank = value; }
        }

        /// <summary>
        /// 收入或支出
        /// </summary>
        public int Income_payout
        {
            get { return _income_payout; }
            set { _income_payout = value; }
        }

        /// <summary>
        /// 订单ID
        /// </summary>
        public int OrderId
        {
            get { return _orderId; }
            set { _orderId = value; }
        }

        /// <summary>
        /// 支付记录ID
        /// </summary>
        public int PaymentId
        {
            get { return _paymentId; }
            set { _paymentId = value; }
        }

        /// <summary>
        /// 备注
        /// </summary>
        public string Remark
        {
            get { return _remark; }
            set { _remark = value; }
        }

        /// <summary>
        /// 记录时间
        /// </summary>
        public string LogTime
        {
            get { return _logTime; }
            set { _logTime = value; }
        }

        /// <summary>
        /// 录入者
        /// </summary>
        public string Inputer
        {
            get { return _inputer; }
            set { _inputer = value; }
        }

        /// <summary>
        /// IP地址
        /// </summary>
        public string Ip
        {
            get { return _ip; }
            set { _ip = value; }
        }
    }
}
