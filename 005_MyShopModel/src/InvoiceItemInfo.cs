/*
 * Records one issued invoice, tied to a client, a user and an order by ID and name, as a
 * serializable data holder. Each property maps one-to-one onto a private field with no checks or
 * derived values. So nothing here links TotalMoney to any order amount or confirms that ClientID
 * and UserName refer to the same customer.
 */
using System;

namespace MyShop.Model
{
    /// <summary>
    /// 发票记录实体类
    /// </summary>
    [Serializable]
    public class InvoiceItemInfo
    {
        /// <summary>
        /// Nothing is initialized, so the IDs and InvoiceType start at zero, TotalMoney at 0m, and
        /// every string at null.
        /// </summary>
        public InvoiceItemInfo()
        {
        }

        private int _invoiceID;
        private int _clientID;
        private string _userName;
        private int _orderID;
        /// <summary>
        /// InvoiceType is a plain int; the setter accepts any value, and this class defines no set
        /// of allowed types.
        /// </summary>
        private int _invoiceType;
        /// <summary>
        /// The invoice number is text, so leading zeros or letters in it are kept exactly as given.
        /// </summary>
        private string _invoiceNum;
        private string _invoiceTitle;
        private string _invoiceContent;
        /// <summary>
        /// Both InvoiceDate and InputTime are strings, and this class never parses or compares
        /// them.
        /// </summary>
        private string _invoiceDate;
        /// <summary>
        /// The amount uses decimal, which keeps base-ten currency values such as 0.10 exact.
        /// </summary>
        private decimal _totalMoney;
        private string _drawer;
        private string _inputer;
        private string _inputTime;

        /// <summary>
        /// 发票记录ID
        /// </summary>
        public int InvoiceID
        {
            get { return _invoiceID; }
            set { _invoiceID = value; }
        }

        /// <summary>
        /// 客户ID
        /// </summary>
        public int ClientID
        {
            get { return _clientID; }
            set { _clientID = value; }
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
        public int OrderID
        {
            get { return _orderID; }
            set { _orderID = value; }
        }

        /// <summary>
        /// 发票类型
        /// </summary>
        public int InvoiceType
        {
            get { return _invoiceType; }
            set { _invoiceType = value; }
        }

        /// <summary>
        /// 发票号码
        /// </summary>
        public string InvoiceNum
        {
            get { return _invoiceNum; }
            set { _invoiceNum = value; }
        }

        /// <summary>
        /// 发票抬头
        /// </summary>
        public string InvoiceTitle
        {
            get { return _invoiceTitle; }
            set { _invoiceTitle = value; }
        }

        /// <summary>
        /// 发票内容
        /// </summary>
        public string InvoiceContent
        {
            get { return _invoiceContent; }
            set { _invoiceContent = value; }
        }

        /// <summary>
        /// 开票日期
        /// </summary>
        public string InvoiceDate
        {
            get { return _invoiceDate; }
            set { _invoiceDate = value; }
        }

        /// <summary>
        /// 发票金额
        /// </summary>
        public decimal TotalMoney
        {
            get { return _totalMoney; }
            set { _totalMoney = value; }
        }

        /// <summary>
        /// 开票人
        /// </summary>
        public string Drawer
        {
            get { return _drawer; }
            set { _drawer = value; }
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
        /// 录入时间
        /// </summary>
        public string InputTime
        {
            get { return _inputTime; }
            set { _inputTime = value; }
        }
    }
}
