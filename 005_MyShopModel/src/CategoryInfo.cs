/*
 * Holds one product category as plain settable properties, marked Serializable so its private
 * fields can be written by formatters that require the attribute.
 */
using System;

namespace MyShop.Model
{
    /// <summary>
    /// 商品类别信息实体类
    /// </summary>
    [Serializable]
    public class CategoryInfo
    {
        public CategoryInfo()
        {
        }

        private int _categoryId;
        /// <summary>
        /// CategoryName starts as an empty string, so a new instance reports an empty name rather
        /// than null. Description starts as null.
        /// </summary>
        private string _categoryName = "";
        /// <summary>
        /// ProductKindId is a plain int; the class does not check that it refers to an existing
        /// kind.
        /// </summary>
        private int _productKindId;
        private string _description;
        /// <summary>
        /// OrderId is the sort number; duplicates are not rejected.
        /// </summary>
        private int _orderId;
        /// <summary>
        /// IsDisabled is an int flag that defaults to 0 for a new instance.
        /// </summary>
        private int _isDisabled;

        /// <summary>
        /// 类别ID
        /// </summary>
        public int CategoryId
        {
            get { return _categoryId; }
            set { _categoryId = value; }
        }

        /// <summary>
        /// 类别名称
        /// </summary>
        public string CategoryName
        {
            get { return _categoryName; }
            set { _categoryName = value; }
        }

        /// <summary>
        /// 商品种类ID
        /// </summary>
        public int ProductKindId
        {
            get { return _productKindId; }
            set { _productKindId = value; }
        }

        /// <summary>
        /// 说明
        /// </summary>
        public string Description
        {
            get { return _description; }
            set { _description = value; }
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
