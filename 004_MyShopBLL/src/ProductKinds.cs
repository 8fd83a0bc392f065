/*
 * Handles product kinds through the IProductKinds object from DataAccess.CreateProductKinds.
 * Records are keyed by ProductKindId. The id-based methods build filters such as "
 * ProductKindId=4" and go through the blank-filter guards of GetDataSet(string), Delete(string)
 * and the protected Update(model, filter). An instance built with an id exposes that record
 * through Model and isExist, reloading it on every read. Add(model, out msg) refuses a blank
 * ProductKindName before inserting, while the plain Add(model) makes no such check.
 */
using System;
using System.Data;
using MyShop.Common;
using MyShop.Model;
using MyShop.IDAL;
using MyShop.DALFactory;
namespace MyShop.BLL
{
    /// <summary>

    /// 商品种类
    /// </summary>

    public class ProductKinds
    {
        /// <summary>
        /// A single dal instance is shared by all methods of this object.
        /// </summary>
        private IProductKinds dal = DataAccess.CreateProductKinds();
        public ProductKinds()
        { }

        /// <summary>

        /// 构造并指定级别号

        /// </summary>

        /// <param name="id"></param>

        public ProductKinds(int id)
        {
            // _id is set only here; the parameterless constructor leaves it 0, so Model then looks
            // up ProductKindId=0.
            _id = id;
        }

        private int _id;

        #region   成员方法
        /// <summary>

        /// 增加一条数据

        /// </summary>

        public int Add(ProductKindsInfo model)
        {
            // Only null is rejected here; the check for a blank name lives in Add(model, out msg).
            if (model == null) return 0;

            return dal.Add(model);
        }

        /// <summary>

        /// 删除一条数据

        /// </summary>

        public int Delete(string filter)
        {
            // A null or empty filter returns 0, so this method never issues a delete without a
            // condition.
            if (string.IsNullOrEmpty(filter)) return 0;
            return dal.Delete(filter);
        }

        /// <summary>

        /// 是否存在该记录

        /// </summary>

        public bool Exist(string filter)
        {
            // A null filter throws at Trim; a filter of only spaces returns false.
            filter = filter.Trim();
            if (string.IsNullOrEmpty(filter)) return false;
            return dal.Exist(filter);
        }

        /// <summary>

        /// 获得数据列表

        /// </summary>

        public DataSet GetDataSet()
        {
            return dal.GetDataSet();
        }

        /// <summary>

        /// 获得数据列表

        /// </summary>

        public DataSet GetDataSet(string filter)
        {
            // A blank filter returns null rather than a DataSet.
            filter = filter.Trim();
            if (string.IsNullOrEmpty(filter)) return null;
            return dal.GetDataSet(filter);
        }
        /// <summary>

        /// 获得数据列表

        /// </summary>

        public DataSet GetDataSet(int ProductKindId)
        {
            // Non-positive ids return null without querying; for example, 4 gives "
            // ProductKindId=4".
            if (ProductKindId <= 0) return null;
            string filter = " ProductKindId=" + ProductKindId;
            return GetDataSet(filter);
        }
        /// <summary>

        /// 获得数据列表

        /// </summary>

        public DataSet GetDataSetEnabledOrderByOrderId()
        {
            // Only kinds with IsDisabled 0 are returned, in ascending OrderId.
            string filter = " [IsDisabled] = 0   Order by  OrderId  ";
            return GetDataSet(filter);
        }

        /// <summary>

        /// 获得数据模型

        /// </summary>

        public ProductKindsInfo GetModel(DataRow dr)
        {
            // A null row returns null without reaching the dal.
            if (dr == null) return null;
            return dal.GetModel(dr);
        }

        /// <summary>

        /// 执行一条SQL语句，如:Select board1 from inbbsp where id=@id or username=@username

        /// </summary>

        private DataSet Query(string sql)
        {
            sql = sql.Trim();
            if (string.IsNullOrEmpty(sql)) return null;
            return dal.Query(sql);
        }



        /// <summary>

        /// 修改一条数据

        /// </summary>

        protected int Update(ProductKindsInfo model, string filter)
        {

            // This overload is reached publicly only through Update(ProductKindsInfo) and the
            // Model setter.
            if (model == null) return 0;
            filter = filter.Trim();
            if (string.IsNullOrEmpty(filter)) return 0;
            return dal.Update(model, filter);
        }

        /// <summary>

        /// 增加一条数据

        /// </summary>

        public int Add(ProductKindsInfo model, out string msg)
        {
            // msg is always assigned; on success or failure of the insert it holds an HTML list
            // item.
            msg = "";
            if (model == null)
            {
                msg += "<li>数据不能为空</li>";
                return 0;
            }
            #region 附加检测
            bool hasError = false;
            // A blank name sets the message and stops before the dal; a null ProductKindName
            // throws at Trim.
            if (model.ProductKindName.Trim() == "") { msg += "请输入商品种类名称"; hasError = true; }

            if (hasError == true) return 0;
            #endregion
            // Reached only after validation; a return of 0 or less selects the error text, and a
            // positive return selects the success text.
            int retValue = Add(model);
            if (retValue <= 0) msg = "<li>系统发生错误,请重新添加!</li>";
            if (retValue > 0) msg = "<li>添加成功!</li>";
            return retValue;
        }

        /// <summary>

        /// 删除一条指定数据

        /// </summary>

        public int Delete(int ProductKindId)
        {

            if (string.IsNullOrEmpty(ProductKindId.ToString())) return 0;
            // For example, id 4 gives " ProductKindId =4".
            string filter = " ProductKindId =" + ProductKindId;
            return Delete(filter);
        }


        /// <summary>

        /// 修改一条数据

        /// </summary>

        public int Update(ProductKindsInfo model)
        {

            if (model == null)
            {
                return 0;
            }
            // The row to update is selected by model.ProductKindId.
            string filter = " ProductKindId=" + model.ProductKindId;

            return Update(model, filter);
        }

        /// <summary>

        /// 获得数据模型

        /// </summary>

        public ProductKindsInfo GetModel(int ProductKindId)
        {

            // The first matching row becomes the model; an empty result gives null.
            DataSet ds = GetDataSet(" ProductKindId=" + ProductKindId);
            if (!(ds == null || ds.Tables[0].Rows.Count <= 0))
                return GetModel(ds.Tables[0].Rows[0]);
            else
                return null;
        }

        /// <summary>

        /// 级别号

        /// </summary>

        public int ID
        {
            get
            {
                return _id;
            }
        }

        /// <summary>

        /// 得到一个对象实体

        /// </summary>

        public ProductKindsInfo Model
        {
            get
            {
                // Each read queries the database again; no copy of the model is kept.
                return GetModel(_id);
            }
            set
            {
                // The setter writes by value.ProductKindId, not by _id, so the assigned model's
                // own id decides which row changes.
                Update(value);
            }
        }

        /// <summary>

        /// 是否存在该记录

        /// </summary>

        public bool isExist
        {
            // Reading isExist performs a full load of the record through Model.
            get { return (Model == null) ? false : true; }
        }
        #endregion
        #region 扩展方法


        /// <summary>

        /// 获得数据列表

        /// </summary>

        public DataSet GetDataSetOrderByOrderId()
        {
            // Every kind with a positive id is listed in OrderId order, including disabled ones.
            return GetDataSet(" productKindId > 0 Order by  OrderId  ");
        }

        /// <summary>

        /// 检验是否存在

        /// </summary>

        public bool IsExist(string productKindName)
        {
            // The name is trimmed and passed through ReplaceBadSQL before the blank test; a blank
            // result gives false and a null name throws.
            productKindName = DataSecurity.ReplaceBadSQL(productKindName.Trim());
            if (string.IsNullOrEmpty(productKindName)) return false;
            string filter = " productKindName='" + productKindName + "'";

            return Exist(filter);
        }
        #endregion

    }
}
