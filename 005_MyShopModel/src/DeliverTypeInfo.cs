/*
 * Describes one shipping method as a serializable property bag, in which every property reads and
 * writes its own private field directly, with no checks.
 */
using System;

namespace MyShop.Model
{
    /// <summary>
    /// 送货方式信息实体类
    /// </summary>
    [Serializable]
    public class DeliverTypeInfo
    {
        /// <summary>
        /// Fields are left at their defaults: TypeName starts as an empty string, while Intro
        /// starts as null and the numeric fields start at zero.
        /// </summary>
        public DeliverTypeInfo()
        {
        }

        private int _typeId;
        /// <summary>
        /// This is initialized to an empty string, so a fresh instance returns "" rather than null
        /// from TypeName; setting it to null later is still allowed.
        /// </summary>
        private string _typeName = "";
        private string _intro;
        /// <summary>
        /// IsDefault and IsDisabled are ints, not bools, and nothing in this class stops several
        /// records from being marked as the default.
        /// </summary>
        private int _isDefault;
        private int _isDisabled;
        private int _orderId;
        private decimal _charge;

        /// <summary>
        /// 送货方式ID
        /// </summary>
        public int TypeId
        {
            get { return _typeId; }
            set { _typeId = value; }
        }

        /// <summary>
        /// 送货方式名称
        /// </summary>
        public string TypeName
        {
            get { return _typeName; }
            set { _typeName = value; }
        }

        /// <summary>
        /// 说明
        /// </summary>
        public string Intro
        {
            get { return _intro; }
            set { _intro = value; }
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
        /// 是否禁用
        /// </summary>
        public int IsDisabled
        {
            get { return _isDisabled; }
            set { _isDisabled = value; }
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
        /// 费用
        /// </summary>
        public decimal Charge
        {
            get { return _charge; }
            set { _charge = value; }
        }
    }
}
