/*
 * Wraps a data-access object for payment platform records with argument checks, keyed by
 * PayPlatformId and also looked up by name. Id- and name-based methods build filter strings and
 * pass them to the guarded filter methods, which return 0, false or null for null models or blank
 * filters. Enable reads a record, flips its IsDisabled flag and writes it back through Update.
 * Default choice, sort position and duplicate-name checks are delegated to the data layer.
 */
using System;
using System.Data;
using MyShop.IDAL;
using MyShop.DALFactory;
using MyShop.Common;

namespace MyShop.BLL
{
	/// <summary>
	/// 支付平台
	/// </summary>
	public class PayPlatform
	{
      /// <summary>
      /// Created per instance by the factory; unlike the other wrappers, no configuration is read.
      /// </summary>
      private readonly IPayPlatform dal = MyShop.DALFactory.DataAccess.CreatePayPlatform();

		#region Basic Method

		public PayPlatform()
		{
		}
        public int Add(MyShop.Model.PayPlatformInfo model)
        {
            if (model == null)
            {
                return 0;
            }
            return dal.Add(model);
        }
        public int Delete(string filter)
        {
            // Only null or empty filters are refused; the filter is not trimmed first.
            if (string.IsNullOrEmpty(filter)) return 0;
            return dal.Delete(filter);
        }
        public bool Exist(string filter)
        {
            filter = filter.Trim();
            // Trimming comes first, so filter must not be null, and whitespace alone gives false.
            if (string.IsNullOrEmpty(filter)) return false;
            return dal.Exist(filter);
        }
        public DataSet GetDataSet()
        {
            return dal.GetDataSet();
        }
        public DataSet GetDataSet(string filter)
        {
            filter = filter.Trim();
            // A blank filter yields null, which the GetModel lookups treat as "not found".
            if (string.IsNullOrEmpty(filter)) return null;
            return dal.GetDataSet(filter);
        }
        public MyShop.Model.PayPlatformInfo GetModel(DataRow dr)
        {
            if (dr == null) return null;
            return dal.GetModel(dr);
        }
		private DataSet Query(string sql)
        {
            sql = sql.Trim();
            if (string.IsNullOrEmpty(sql)) return null;
            return dal.Query(sql);
        }
        public int Update(MyShop.Model.PayPlatformInfo model, string filter)
        {
            if (model == null) return 0;
            filter = filter.Trim();
            // Both the model and a non-blank filter are required; otherwise 0 and no update.
            if (string.IsNullOrEmpty(filter)) return 0;
            return dal.Update(model, filter);
        }
        public int Add(MyShop.Model.PayPlatformInfo model, out string msg)
        {
            msg = "";
            if (model == null)
            {
                msg += "<li>数据不能为空</li>";
                return 0;
            }
            bool hasErr = false;
            // PayPlatformName must be non-null; a blank name appends a plain-text message without
            // list-item tags and stops with 0.
            if (string.IsNullOrEmpty(model.PayPlatformName.Trim()))
            {
                msg += "请输入类型名称";
                hasErr = true;
            }
            if (hasErr) return 0;
            int result = Add(model);
            // After the insert, msg is replaced by a single failure or success item, so validation
            // text never appears together with it.
            if (result <= 0) msg = "<li>系统发生错误,请重新添加!</li>";
            if (result > 0) msg = "<li>添加成功!</li>";
            return result;
        }

        public int Delete(int PayPlatformId)
        {
            if (string.IsNullOrEmpty(PayPlatformId.ToString())) return 0;
            // For id 4 the filter is " PayPlatformId =4".
            string filter = " PayPlatformId =" + PayPlatformId;
            return Delete(filter);
        }

        public int Update(MyShop.Model.PayPlatformInfo model)
        {
            if (model == null)
            {
                return 0;
            }
            // The row is chosen by model.PayPlatformID, so that property must be set.
            string filter = " PayPlatformId=" + model.PayPlatformID;
            return Update(model, filter);
        }
        public MyShop.Model.PayPlatformInfo GetModel(int payPlatformId)
        {
            DataSet ds = GetDataSet(" PayPlatformId=" + payPlatformId);
            if (ds == null || ds.Tables[0].Rows.Count <= 0)
            {
                return null;
            }
            return GetModel(ds.Tables[0].Rows[0]);
        }
        public MyShop.Model.PayPlatformInfo GetModel(string payPlatformName)
        {
            if (string.IsNullOrEmpty(payPlatformName)) return null;
            // Single quotes are doubled before quoting, so the name O'Neil becomes the filter "
            // payPlatformName='O''Neil'".
            DataSet ds = GetDataSet(" payPlatformName='" + payPlatformName.Replace("'", "''") + "'");
            if (ds == null || ds.Tables[0].Rows.Count <= 0)
            {
                return null;
            }
            return GetModel(ds.Tables[0].Rows[0]);
        }

        public DataSet GetDataSetOrderByOrderId()
        {
            // Keeps rows with a positive PayPlatformId and sorts them by OrderId ascending.
            return GetDataSet(" PayPlatformId > 0 Order by  OrderId  ");

        }

        public bool SetDefault(int payPlatformId)
        {
            // Forwarded with no checks; the returned bool comes straight from the data layer.
            return dal.SetDefault(payPlatformId);
        }

        public int Enable(int payPlatformId, bool action)
        {
            MyShop.Model.PayPlatformInfo model = GetModel(payPlatformId);
            if (model == null) return 0;
            // A true action enables the platform by storing IsDisabled 0, false stores 1; a
            // missing record returns 0 without any write.
            model.IsDisabled = (action) ? 0 : 1;
            return Update(model);
        }

        public bool CheckSameName(string payPlatformName)
        {
            // The name passes through DataSecurity.ReplaceBadSQL before the data layer compares
            // it.
            return dal.CheckSameName(DataSecurity.ReplaceBadSQL(payPlatformName));
        }

        public bool SetOrderId(int payPlatformId, int orderId)
        {
            return dal.SetOrderId(payPlatformId, orderId);
        }
		#endregion
	}
}
