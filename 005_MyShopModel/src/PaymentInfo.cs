/*
 * Records one payment against an order: the payer, a payment number, the bank used, the amounts
 * requested and actually received, the time, and a status code. It is a serializable object whose
 * properties simply read and write private fields. As a result, MoneyPay and MoneyTrue are never
 * reconciled, and Status has no fixed set of values here.
 */
using System;

namespace MyShop.Model
{
    /// <summary>
    /// 支付记录实体类
    /// </summary>
    [Serializable]
    public class PaymentInfo
    {
        /// <summary>
        /// A new record has every ID, every amount and Status at zero, and every string at null.
        /// </summary>
        public PaymentInfo()
        {
        }

        private int _paymentId;
        private string _userName;
        private int _orderId;
        private string _paymentNum;
        /// <summary>
        /// EBankId is an int ID while EBankInfo is free text, and the class does not check that
        /// they describe the same bank.
        /// </summary>
        private int _eBankId;
        private decimal _moneyPay;
        private decimal _moneyTrue;
        /// <summary>
        /// The payment time is a string, not a DateTime, and is never parsed here.
        /// </summary>
        private string _payTime;
        /// <summary>
        /// Status is an int, and only callers give its values meaning.
        /// </summary>
        private int _status;
        private string _eBankInfo;
        private string _remark;

        /// <summary>
        /// 支付记录ID
        /// </summary>
        public int PaymentId
        {
            get { return _paymentId; }
            set { _paymentId = value; }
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
        /// 订单ID
        /// </summary>
        public int OrderId
        {
            get { return _orderId; }
            set { _orderId = value; }
        }

        /// <summary>
        /// 支付单号
        /// </summary>
        public string PaymentNum
        {
            get { return _paymentNum; }
            set { _paymentNum = value; }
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
        /// 支付金额
        /// </summary>
        public decimal MoneyPay
        {
            get { return _moneyPay; }
            set { _moneyPay = value; }
        }

        /// <summary>
        /// 实际金额
        /// </summary>
        public decimal MoneyTrue
        {
            get { return _moneyTrue; }
            set { _moneyTrue = value; }
        }

        /// <summary>
        /// 支付时间
        /// </summary>
        public string PayTime
        {
            get { return _payTime; }
            set { _payTime = value; }
        }

        /// <summary>
        /// 状态
        /// </summary>
        public int Status
        {
            get { return _status; }
            set { _status = value; }
        }

        /// <summary>
        /// 银行信息
        /// </summary>
        public string EBankInfo
        {
            get { return _eBankInfo; }
            set { _eBankInfo = value; }
        }

        /// <summary>
        /// 备注
        /// </summary>
        public string Remark
        {
            get { return _remark; }
            set { _remark = value; }
        }
    }
}
