/*
 * Holds an order's header: its number, customer, contact and delivery details, money totals,
 * invoice flags and status codes, as a serializable object. Several values have two public names
 * that share one backing field: orderId and OrderId, moneyTotal and MoneyTotal, and status and
 * Status. A write through either name is therefore seen by both. The properties do no arithmetic
 * or validation: moneyTotal is not computed from moneyGoods and chargeDeliver here, and
 * MoneyReceipt is not compared to it, so whoever fills the object must keep these consistent.
 */
using System;

namespace MyShop.Model
{
    /// <summary>
    /// 订单信息实体类
    /// </summary>
    [Serializable]
    public class OrderInfo
    {
        /// <summary>
        /// No initializers are present, so a new order has all numbers at zero, including status,
        /// paymentType and deliverType, and all strings null.
        /// </summary>
        public OrderInfo()
        {
        }

        /// <summary>
        /// _orderId, _moneyTotal and _status are each exposed twice, so if a field's type changes,
        /// both of its properties must change with it.
        /// </summary>
        private int _orderId;
        private string _orderNum;
        private string _userName;
        private int _clientId;
        /// <summary>
        /// Money amounts use decimal, so base-ten values stay exact when added. For example, if a
        /// caller sums them, 100.00 of goods plus 12.30 of delivery gives 112.30 with no rounding
        /// error.
        /// </summary>
        private decimal _moneyTotal;
        private decimal _moneyGoods;
        /// <summary>
        /// needInvoice, invoiced, paymentType, deliverType and status are short, so they hold
        /// -32768 to 32767, and an int value needs an explicit cast before it can be assigned.
        /// </summary>
        private short _needInvoice;
        private short _invoiced;
        private string _remark;
        /// <summary>
        /// The order time is a string and is neither parsed nor checked here.
        /// </summary>
        private string _inputTime;
        private string _contacterName;
        private string _address;
        private string _zipCode;
        private string _mobile;
        private string _phone;
        private string _email;
        private short _paymentType;
        private short _deliverType;
        private short _status;
        private int _presentExp;
        private decimal _chargeDeliver;
        private string _invoiceContent;
        /// <summary>
        /// DeliverStatus is an int while deliverType and status are short, so code that copies
        /// between them must convert types.
        /// </summary>
        private int _deliverStatus;
        private decimal _moneyReceipt;

        /// <summary>
        /// 订单ID
        /// </summary>
        public int orderId
        {
            // This reads and writes _orderId, the same field behind OrderId, so assigning either
            // one changes both.
            get { return _orderId; }
            set { _orderId = value; }
        }

        /// <summary>
        /// 订单ID(同orderId)
        /// </summary>
        public int OrderId
        {
            get { return _orderId; }
            set { _orderId = value; }
        }

        /// <summary>
        /// 订单编号
        /// </summary>
        public string orderNum
        {
            get { return _orderNum; }
            set { _orderNum = value; }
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
        public int clientId
        {
            get { return _clientId; }
            set { _clientId = value; }
        }

        /// <summary>
        /// 订单总金额
        /// </summary>
        public decimal moneyTotal
        {
            // This shares _moneyTotal with MoneyTotal, so setting moneyTotal to 50m makes
            // MoneyTotal also return 50m.
            get { return _moneyTotal; }
            set { _moneyTotal = value; }
        }

        /// <summary>
        /// 订单总金额(同moneyTotal)
        /// </summary>
        public decimal MoneyTotal
        {
            get { return _moneyTotal; }
            set { _moneyTotal = value; }
        }

        /// <summary>
        /// 商品金额
        /// </summary>
        public decimal moneyGoods
        {
            get { return _moneyGoods; }
            set { _moneyGoods = value; }
        }

        /// <summary>
        /// 是否需要发票
        /// </summary>
        public short needInvoice
        {
            get { return _needInvoice; }
            set { _needInvoice = value; }
        }

        /// <summary>
        /// 是否已开发票
        /// </summary>
        public short invoiced
        {
            get { return _invoiced; }
            set { _invoiced = value; }
        }

        /// <summary>
        /// 备注
        /// </summary>
        public string remark
        {
            get { return _remark; }
            set { _remark = value; }
        }

        /// <summary>
        /// 下单时间
        /// </summary>
        public string inputTime
        {
            get { return _inputTime; }
            set { _inputTime = value; }
        }

        /// <summary>
        /// 联系人
        /// </summary>
        public string contacterName
        {
            get { return _contacterName; }
            set { _contacterName = value; }
        }

        /// <summary>
        /// 收货地址
        /// </summary>
        public string address
        {
            get { return _address; }
            set { _address = value; }
        }

        /// <summary>
        /// 邮政编码
        /// </summary>
        public string zipCode
        {
            get { return _zipCode; }
            set { _zipCode = value; }
        }

        /// <summary>
        /// 手机
        /// </summary>
        public string mobile
        {
            get { return _mobile; }
            set { _mobile = value; }
        }

        /// <summary>
        /// 电话
        /// </summary>
        public string phone
        {
            get { return _phone; }
            set { _phone = value; }
        }

        /// <summary>
        /// 电子邮箱
        /// </summary>
        public string email
        {
            get { return _email; }
            set { _email = value; }
        }

        /// <summary>
        /// 付款方式
        /// </summary>
        public short paymentType
        {
            get { return _paymentType; }
            set { _paymentType = value; }
        }

        /// <summary>
        /// 送货方式
        /// </summary>
        public short deliverType
        {
            get { return _deliverType; }
            set { _deliverType = value; }
        }

        /// <summary>
        /// 订单状态
        /// </summary>
        public short status
        {
            // This shares _status with Status, so both names always return the same short value.
            get { return _status; }
            set { _status = value; }
        }

        /// <summary>
        /// 订单状态(同status)
        /// </summary>
        public short Status
        {
            get { return _status; }
            set { _status = value; }
        }

        /// <summary>
        /// 赠送积分
        /// </summary>
        public int presentExp
        {
            get { return _presentExp; }
            set { _presentExp = value; }
        }

        /// <summary>
        /// 运费
        /// </summary>
        public decimal chargeDeliver
        {
            get { return _chargeDeliver; }
            set { _chargeDeliver = value; }
        }

        /// <summary>
        /// 发票信息
        /// </summary>
        public string invoiceContent
        {
            get { return _invoiceContent; }
            set { _invoiceContent = value; }
        }

        /// <summary>
        /// 送货状态
        /// </summary>
        public int DeliverStatus
        {
            get { return _deliverStatus; }
            set { _deliverStatus = value; }
        }

        /// <summary>
        /// 已收款
        /// </summary>
        public decimal MoneyReceipt
        {
            // MoneyReceipt is stored independently of moneyTotal, and no balance or overpayment
            // check happens here.
            get { return _moneyReceipt; }
            set { _moneyReceipt = value; }
        }
    }
}
