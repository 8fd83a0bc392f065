/*
 * Holds one shipment or return record as a serializable data carrier. Each private field is read
 * and written only through its matching property, with no validation, computation or cross-field
 * checks, so keeping values consistent is up to the code that fills it. Because the class is
 * marked [Serializable], runtime serialization captures the private fields, so renaming or
 * retyping a field changes the serialized shape.
 */
using System;

namespace MyShop.Model
{
    /// <summary>
    /// 发货退货记录实体类
    /// </summary>
    [Serializable]
    public class DeliverItemInfo
    {
        /// <summary>
        /// The constructor sets nothing, so a new instance has zero in every int field and null in
        /// every string field until callers assign them.
        /// </summary>
        public DeliverItemInfo()
        {
        }

        private int _deliverID;
        private int _orderID;
        /// <summary>
        /// The date is kept as a string and is not parsed or format-checked here, so any text,
        /// including null, is accepted.
        /// </summary>
        private string _deliverDate;
        /// <summary>
        /// This is a plain int, and the setter does not restrict it to the two documented values.
        /// </summary>
        private int _deliverDirection;
        private string _handlerName;
        private string _expressCompany;
        private string _expressNumber;
        private string _inputer;
        private string _remark;
        /// <summary>
        /// This is kept as an int rather than a bool, and the setter accepts any value, so callers
        /// decide what values other than zero mean.
        /// </summary>
        private int _received;

        /// <summary>
        /// 记录ID
        /// </summary>
        public int DeliverID
        {
            get { return _deliverID; }
            set { _deliverID = value; }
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
        /// 发货日期
        /// </summary>
        public string DeliverDate
        {
            get { return _deliverDate; }
            set { _deliverDate = value; }
        }

        /// <summary>
        /// 方向(1发货,2退货)
        /// </summary>
        public int DeliverDirection
        {
            get { return _deliverDirection; }
            set { _deliverDirection = value; }
        }

        /// <summary>
        /// 经手人
        /// </summary>
        public string HandlerName
        {
            get { return _handlerName; }
            set { _handlerName = value; }
        }

        /// <summary>
        /// 快递公司
        /// </summary>
        public string ExpressCompany
        {
            get { return _expressCompany; }
            set { _expressCompany = value; }
        }

        /// <summary>
        /// 快递单号
        /// </summary>
        public string ExpressNumber
        {
            get { return _expressNumber; }
            set { _expressNumber = value; }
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
        /// 备注
        /// </summary>
        public string Remark
        {
            get { return _remark; }
            set { _remark = value; }
        }

        /// <summary>
        /// 是否已签收
        /// </summary>
        public int Received
        {
            get { return _received; }
            set { _received = value; }
        }
    }
}
