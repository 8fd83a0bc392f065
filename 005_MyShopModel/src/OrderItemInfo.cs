/*
 * Holds one order line as a serializable object: which order and product it belongs to, its
 * prices, its quantity and its subtotal. Each property wraps one private field. No value is
 * derived from another, so SubTotal is not recalculated when TruePrice or Amount changes, and
 * Price is a separate field from both PriceOriginal and TruePrice.
 */
using System;

namespace MyShop.Model
{
    /// <summary>
    /// 订单明细实体类
    /// </summary>
    [Serializable]
    public class OrderItemInfo
    {
        /// <summary>
        /// All fields start at zero or null, so a new line item has Amount 0 and SubTotal 0m.
        /// </summary>
        public OrderItemInfo()
        {
        }

        private int _itemId;
        private int _orderId;
        private int _productId;
        private int _saleType;
        private decimal _priceOriginal;
        private decimal _truePrice;
        /// <summary>
        /// Amount is an int with no lower bound here, so zero or negative quantities are accepted.
        /// </summary>
        private int _amount;
        /// <summary>
        /// If a caller computes the subtotal as TruePrice times Amount, 19.90m times 3 gives
        /// exactly 59.70m in decimal; this class only stores the value it is given.
        /// </summary>
        private decimal _subTotal;
        /// <summary>
        /// BeginDate is a string and is never parsed here.
        /// </summary>
        private string _beginDate;
        private string _remark;
        private int _presentExp;
        /// <summary>
        /// _price backs Price and has no link in code to _priceOriginal or _truePrice.
        /// </summary>
        private decimal _price;

        /// <summary>
        /// 明细ID
        /// </summary>
        public int ItemId
        {
            get { return _itemId; }
            set { _itemId = value; }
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
        /// 商品ID
        /// </summary>
        public int ProductId
        {
            get { return _productId; }
            set { _productId = value; }
        }

        /// <summary>
        /// 销售类型
        /// </summary>
        public int SaleType
        {
            get { return _saleType; }
            set { _saleType = value; }
        }

        /// <summary>
        /// 原价
        /// </summary>
        public decimal PriceOriginal
        {
            get { return _priceOriginal; }
            set { _priceOriginal = value; }
        }

        /// <summary>
        /// 实际价格
        /// </summary>
        public decimal TruePrice
        {
            get { return _truePrice; }
            set { _truePrice = value; }
        }

        /// <summary>
        /// 数量
        /// </summary>
        public int Amount
        {
            get { return _amount; }
            set { _amount = value; }
        }

        /// <summary>
        /// 小计
        /// </summary>
        public decimal SubTotal
        {
            get { return _subTotal; }
            set { _subTotal = value; }
        }

        /// <summary>
        /// 开始日期
        /// </summary>
        public string BeginDate
        {
            get { return _beginDate; }
            set { _beginDate = value; }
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
        /// 赠送积分
        /// </summary>
        public int PresentExp
        {
            get { return _presentExp; }
            set { _presentExp = value; }
        }

        /// <summary>
        /// 价格
        /// </summary>
        public decimal Price
        {
            get { return _price; }
            set { _price = value; }
        }
    }
}
