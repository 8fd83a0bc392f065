/*
 * Holds one shopping cart line as plain settable properties, marked Serializable so its private
 * fields can be written by formatters that require the attribute.
 */
using System;

namespace MyShop.Model
{
    /// <summary>
    /// 购物车信息实体类
    /// </summary>
    [Serializable]
    public class CartInfo
    {
        public CartInfo()
        {
        }

        private int _cartItemId;
        private int _productId;
        /// <summary>
        /// CartId is text, unlike the int CartItemId and ProductId.
        /// </summary>
        private string _cartId;
        /// <summary>
        /// Quantity accepts any int, including zero or negative values.
        /// </summary>
        private int _quantity;
        /// <summary>
        /// Update time is a string with no enforced format.
        /// </summary>
        private string _updateTime;
        /// <summary>
        /// Subtotal is stored, not computed; changing Quantity does not update it.
        /// </summary>
        private decimal _subtotal;
        /// <summary>
        /// PrsentId defaults to 0 when no value is set.
        /// </summary>
        private int _prsentId;

        /// <summary>
        /// 购物车项ID
        /// </summary>
        public int CartItemId
        {
            get { return _cartItemId; }
            set { _cartItemId = value; }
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
        /// 购物车ID
        /// </summary>
        public string CartId
        {
            get { return _cartId; }
            set { _cartId = value; }
        }

        /// <summary>
        /// 数量
        /// </summary>
        public int Quantity
        {
            get { return _quantity; }
            set { _quantity = value; }
        }

        /// <summary>
        /// 更新时间
        /// </summary>
        public string UpdateTime
        {
            get { return _updateTime; }
            set { _updateTime = value; }
        }

        /// <summary>
        /// 小计
        /// </summary>
        public decimal Subtotal
        {
            get { return _subtotal; }
            set { _subtotal = value; }
        }

        /// <summary>
        /// 赠品ID
        /// </summary>
        public int PrsentId
        {
            get { return _prsentId; }
            set { _prsentId = value; }
        }
    }
}
