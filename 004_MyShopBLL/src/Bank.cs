/*
 * Business-layer access to bank (payment method) records, passing every call to a data-access
 * object built by the factory. The filter-based methods check their input first and return 0,
 * false or null before touching the data layer when the model or filter is missing or blank. The
 * ID-based and name-based helpers build SQL filter strings and then go through those filter-based
 * methods. MakeDefault relies on GetModel and Update to clear every current default row before it
 * marks the chosen record.
 */
using MyShop.Common;
using System;
using System.Data;
using System.Linq;
using MyShop.IDAL;
using MyShop.Model;

namespace MyShop.BLL
{
    public class Bank
    {
        /// <summary>
        /// Created once for each Bank instance; every query and change in this class goes through
        /// it.
        /// </summary>
        private IBank dal = MyShop.DALFactory.DataAccess.CreateBank();
        public int Add(MyShop.Model.BankInfo model)
        {
            if (model == null)
            {
                return 0;
            }
            return dal.Add(model);
        }
        /// <summary>
        /// The filter is not trimmed here, so a filter made only of spaces still reaches the data
        /// layer.
        /// </summary>
        public int Delete(string filter)
        {
            if (string.IsNullOrEmpty(filter))
            {
                return 0;
            }
            return dal.Delete(filter);
        }
        public bool Exist(string filter)
        {
            // Trim runs before the empty check, so a filter made only of spaces gives false; the
            // filter itself must not be null.
            filter = filter.Trim();
            if (string.IsNullOrEmpty(filter))
            {
                return false;
            }
            return dal.Exist(filter);
        }
        public DataSet GetDataSet()
        {
            return dal.GetDataSet();
        }
        /// <summary>
        /// All by-ID and by-name lookups below go through this overload; a null result means the
        /// filter was blank.
        /// </summary>
        public DataSet GetDataSet(string filter)
        {
            filter = filter.Trim();
            if (string.IsNullOrEmpty(filter))
            {
                return null;
            }

            return dal.GetDataSet(filter);
        }
        public MyShop.Model.BankInfo GetModel(System.Data.DataRow dr)
        {
            if (dr == null)
            {
                return null;
            }
            return dal.GetModel(dr);
        }
        private DataSet Query(string sql)
        {
            sql = sql.Trim();
            if (string.IsNullOrEmpty(sql))
            {
                return null;
            }
            return dal.Query(sql);
        }
        /// <summary>
        /// A null model or a blank filter returns 0 and writes nothing.
        /// </summary>
        public int Update(MyShop.Model.BankInfo model, string filter)
        {
            if (model == null)
            {
                return 0;
            }

            filter = filter.Trim();
            if (string.IsNullOrEmpty(filter))
            {
                return 0;
            }
            return dal.Update(model, filter);
        }
        //添加一条新数据信息
        public int Add(MyShop.Model.BankInfo model, out string msg)
        {
            msg = "";
            if (model == null)
            {
                msg += "<li>数据不能为空</li>";
                return 0;
            }

            bool hasError = false;
            if (string.IsNullOrEmpty(model.BankName.Trim()))
            {
                msg += "<li>名称不能为空</li>";
                hasError = true;
            }

            if (hasError)
            {
                return 0;
            }

            // Any positive count from the data layer counts as success; zero or a negative value
            // gives the error message.
            int result = Add(model);
            if (result <= 0)
            {
                msg = "<li>系统发生错误,请重新添加!</li>";
            }
            if (result > 0)
            {
                msg = "<li>添加成功!</li>";
            }
            return result;
        }

        //根据支付ID删除
        public int Delete(int bankID)
        {
            if (string.IsNullOrEmpty(bankID.ToString()))
            {
                return 0;
            }
            else
            {
                // For bankID 7 the filter becomes " bankID =7".
                string filter = " bankID =" + bankID;
                return Delete(filter);
            }
        }
        //根据实体类更新
        public int Update(MyShop.Model.BankInfo model)
        {
            if (model == null)
            {
                return 0;
            }
            else
            {
                // The row to change is picked by model.BankID.
                string filter = " bankID=" + model.BankID;
                return Update(model, filter);
            }
        }
        //根据支付ID获取支付实体类
        public MyShop.Model.BankInfo GetModel(int bankID)
        {
            // Only the first returned row is used; no rows gives null.
            DataSet ds = GetDataSet(" bankId=" + bankID);
            if (ds == null || ds.Tables[0].Rows.Count <= 0)
            {
                return null;
            }
            System.Data.DataRow dr = ds.Tables[0].Rows[0];
            return GetModel(dr);
        }

      
        //根据支付方式名称获取支付方式信息
        public MyShop.Model.BankInfo GetModel(string BankShortName)
        {
            if (string.IsNullOrEmpty(BankShortName))
            {
                return null;
            }
            // Single quotes are doubled, so O'Neil becomes 'O''Neil' in the filter.
            DataSet ds = GetDataSet(" BankShortName='" + BankShortName.Replace("'", "''") + "'");
            if (ds == null || ds.Tables[0].Rows.Count <= 0)
            {
                return null;
            }
            return GetModel(ds.Tables[0].Rows[0]);
        }

        //获取全部已排序的支付方式
        public DataSet GetDataSetOrderByOrderId()
        {
            // The ORDER BY is added to the filter text, so the data layer has to place the filter
            // at the end of its query.
            return GetDataSet(" BankID > 0 Order by  OrderId  ");
        }
        //获取显示的支付方式列表
        public DataSet GetDataSetEnabledOrderByOrderId()
        {
            // Only rows with IsDisabled = 0 are returned, with the default row first and the rest
            // in OrderID order.
            return GetDataSet(" ([IsDisabled] = 0) ORDER BY [IsDefault] DESC,[OrderID] ");
        }

        //设为默认支付方式
        public int MakeDefault(int BankID)
        {
            // The steps must run in this order: check that the target exists, clear IsDefault on
            // every current default row, then mark the target. Returns 0 if the target is missing,
            // otherwise the result of the final Update.
            string filter = " [Isdefault] = 1 ";
            MyShop.Model.BankInfo model = new MyShop.Model.BankInfo();
            if (GetModel(BankID) == null) return 0;
            DataSet ds = GetDataSet(filter);
            if (ds.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    model = GetModel(ds.Tables[0].Rows[i]);
                    model.IsDefault = 0;
                    Update(model);
                }
            }

            // The target is reloaded after the clearing loop, so if it was already the default it
            // is read with IsDefault 0 and then set back to 1.
            model = GetModel(BankID);
            if (model == null)
            {
                return 0;
            }
            model.IsDefault = 1;
            return Update(model);
        }

        //检查是否已存在相同名称的支付方式
        public bool IsExist(string BankShortName)
        {
            // ReplaceBadSQL runs on the trimmed name; if its result is empty, the method returns
            // false without querying.
            BankShortName = DataSecurity.ReplaceBadSQL(BankShortName.Trim());
            if (string.IsNullOrEmpty(BankShortName))
            {
                return false;
            }
            string filter = " BankShortName='" + BankShortName + "'";
            return Exist(filter);
        }
    }
}
