/*
 * Describes one payment method as a serializable object. typeId, typeName and isDefault each have
 * a Pascal-case twin (TypeId, TypeName, IsDefault) over the same private field, so setting one
 * name changes what the other returns. intro, discount, orderId and isDisabled have only a
 * lowercase name.
 */
using System;

namespace MyShop.Model
{
    /// <summary>
    /// 付款方式信息实体类
    /// </summary>
    [Serializable]
    public class PaymentTypeInfo
    {
        /// <summary>
        /// The constructor assigns nothing; the empty-string initializer on _typeName is why both
        /// typeName and TypeName return "" rather than null on a new instance.
        /// </summary>
        public PaymentTypeInfo()
        {
        }

        private int _typeId;
        private string _typeName = "";
        private string _intro;
        /// <summary>
        /// discount is a float, so it holds binary floating-point values, and the class does not
        /// limit its range.
        /// </summary>
        private float _discount;
        private int _isDefault;
        private int _orderId;
        private int _isDisabled;

        /// <summary>
        /// 付款方式ID
        /// </summary>
        public int typeId
        {
            // Setting typeId to 3 makes TypeId return 3 as well, since both use _typeId.
            get { return _typeId; }
            set { _typeId = value; }
        }

        /// <summary>
        /// 付款方式ID(同typeId)
        /// </summary>
        public int TypeId
        {
            get { return _typeId; }
            set { _typeId = value; }
        }

        /// <summary>
        /// 付款方式名称
        /// </summary>
        public string typeName
        {
            get { return _typeName; }
            set { _typeName = value; }
        }

        /// <summary>
        /// 付款方式名称(同typeName)
        /// </summary>
        public string TypeName
        {
            get { return _typeName; }
            set { _typeName = value; }
        }

        /// <summary>
        /// 说明
        /// </summary>
        public string intro
        {
            get { return _intro; }
            set { _intro = value; }
        }

        /// <summary>
        /// 折扣
        /// </summary>
        public float discount
        {
            get { return _discount; }
            set { _discount = value; }
        }

        /// <summary>
        /// 是否默认
        /// </summary>
        public int isDefault
        {
            get { return _isDefault; }
            set { _isDefault = value; }
        }

        /// <summary>
        /// 是否默认(同isDefault)
        /// </summary>
        public int IsDefault
        {
            get { return _isDefault; }
            set { _isDefault = value; }
        }

        /// <summary>
        /// 排序号
        /// </summary>
        public int orderId
        {
            get { return _orderId; }
            set { _orderId = value; }
        }

        /// <summary>
        /// 是否禁用
        /// </summary>
        public int isDisabled
        {
            get { return _isDisabled; }
            set { _isDisabled = value; }
        }
    }
}
