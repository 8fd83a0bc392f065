/*
 * Carries one product kind's values as a serializable object whose properties read and write
 * private fields directly. ProductKindName starts as an empty string and the intro starts as null.
 * The ID, the sort number and the disabled flag start at 0.
 */
using System;

namespace MyShop.Model
{
    /// <summary>
    /// 商品种类信息实体类
    /// </summary>
    [Serializable]
    public class ProductKindsInfo
    {
        public ProductKindsInfo()
        {
        }

        private int _productKindId;
        private string _productKindName = "";
        private string _productKindIntro;
        private int _orderId;
        /// <summary>
        /// _isDisabled is an int rather than a bool, so the setter accepts any integer. Which
        /// values count as disabled is left to callers.
        /// </summary>
        private int _isDisabled;

        /// <summary>
        /// 种类ID
        /// </summary>
        public int ProductKindId
        {
            get { return _productKindId; }
            set { _productKindId = value; }
        }

        /// <summary>
        /// 种类名称
        /// </summary>
        public string ProductKindName
        {
            get { return _productKindName; }
            set { _productKindName = value; }
        }

        /// <summary>
        /// 种类说明
        /// </summary>
        public string ProductKindIntro
        {
            get { return _productKindIntro; }
            set { _productKindIntro = value; }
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
