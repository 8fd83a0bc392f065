/*
 * Stores and reads order payment records in a SQL Server table named either by the default or by
 * the configured table prefix plus "Payment". Add and Update bind the ten PaymentInfo fields as
 * typed parameters, and Add reads back the new row's identity through SELECT @@IDENTITY in the
 * same batch. Delete, Exist and the filtered GetDataSet append the caller's filter text after
 * WHERE, while Query runs any SQL text it is given. GetModel rebuilds a PaymentInfo from a DataRow
 * by converting each non-empty column from its string form.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using MyShop.Model;


namespace MyShop.SQLServerDAL
{
	/// <summary>
	/// 订单支付明细
	/// </summary>
    public class Payment : MyShop.IDAL.IPayment
	{

        /// <summary>
        /// Read only in the constructor for TablePrefix; each Payment instance makes its own
        /// ConfigInfo.
        /// </summary>
        ConfigInfo configInfo = new MyShop.Model.ConfigInfo();

        /// <summary>
        /// Used unless the configured prefix holds something other than whitespace.
        /// </summary>
        string tableName = "Obsavia_Payment";

        public Payment()
        {
            // The prefix is trimmed only for the test and then used as it is, so "Shop_" produces
            // "Shop_Payment".
            if (!string.IsNullOrEmpty(configInfo.TablePrefix.Trim()))
                tableName = configInfo.TablePrefix + "Payment";
        }


        #region IPayment 成员

        /// <summary>
        /// Gives back the new PaymentId, or -1 for a null model or any failure during the insert.
        /// </summary>
        public int Add(MyShop.Model.PaymentInfo model)
        {
            if (model == null)
            {
                return -1;
            }
            int result;
            // Because SELECT @@IDENTITY follows the insert in one batch, the returned DataSet's
            // first table holds the new key in row 0, column 0.
            string sql = @"insert into " + tableName + @"(userName,orderId,paymentNum,eBankId,moneyPay,moneyTrue,payTime,status,eBankInfo,remark)  values(@userName,@orderId,@paymentNum,@eBankId,@moneyPay,@moneyTrue,@payTime,@status,@eBankInfo,@remark); SELECT @@IDENTITY  ";

            // Position in this array is what the index assignments below depend on; the SQL column
            // list, this array and the assignments must stay in the same order.
            SqlParameter[] parameters = {
			    new SqlParameter("@userName",SqlDbType.NVarChar)
			    ,new SqlParameter("@orderId",SqlDbType.Int)
			    ,new SqlParameter("@paymentNum",SqlDbType.NVarChar)
			    ,new SqlParameter("@eBankId",SqlDbType.Int)
			    ,new SqlParameter("@moneyPay",SqlDbType.Money)
			    ,new SqlParameter("@moneyTrue",SqlDbType.Money)
			    ,new SqlParameter("@payTime",SqlDbType.NVarChar)
			    ,new SqlParameter("@status",SqlDbType.Int)
			    ,new SqlParameter("@eBankInfo",SqlDbType.NVarChar)
			    ,new SqlParameter("@remark",SqlDbType.NVarChar)};
            parameters[0].Value = model.UserName;
            parameters[1].Value = model.OrderId;
            parameters[2].Value = model.PaymentNum;
            parameters[3].Value = model.EBankId;
            // Both amounts are bound as Money parameters, while PayTime below is bound as
            // NVarChar, so payment time is stored as text.
            parameters[4].Value = model.MoneyPay;
            parameters[5].Value = model.MoneyTrue;
            parameters[6].Value = model.PayTime;
            parameters[7].Value = model.Status;
            parameters[8].Value = model.EBankInfo;
            parameters[9].Value = model.Remark;

            try
            {
                // Any exception, including an empty result or a value Convert.ToInt32 rejects, is
                // swallowed and reported only as -1.
                result = Convert.ToInt32(Database.ExecuteDataSet(sql, parameters).Tables[0].Rows[0][0]);
            }
            catch
            {
                result = -1;
            }

            return result;
        }

        /// <summary>
        /// A null filter throws on Trim; an empty or whitespace filter drops the WHERE clause and
        /// deletes every payment row.
        /// </summary>
        public int Delete(string filter)
        {
            int result = -1;
            string sql = "delete from " + tableName;
            if (!string.IsNullOrEmpty(filter.Trim()))
            {
                sql += "  where  " + filter;
            }
            try
            {
                // The caller receives Database.ExecuteNonQuery's return value, and errors are
                // rethrown rather than turned into -1.
                result = Database.ExecuteNonQuery(sql);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return result;
        }

        /// <summary>
        /// A null or empty filter tests whether the table holds any row; otherwise true means at
        /// least one row matched.
        /// </summary>
        public bool Exist(string filter)
        {
            bool result = false;
            string sql = "select * from " + tableName;
            if (!string.IsNullOrEmpty(filter))
            {
                sql += "  where  " + filter;
            }
            try
            {
                DataSet ds = Database.ExecuteDataSet(sql);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    result = true;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return result;
        }

        /// <summary>
        /// Returns every payment row; errors are rethrown.
        /// </summary>
        public DataSet GetDataSet()
        {
            string sql = "select * from " + tableName;
            DataSet ds = new DataSet();
            try
            {
                ds = Database.ExecuteDataSet(sql);
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
            return ds;
        }

        /// <summary>
        /// Null or empty filter text yields null instead of all rows.
        /// </summary>
        public DataSet GetDataSet(string filter)
        {
            if (string.IsNullOrEmpty(filter))
                return null;
            string sql = "select * from " + tableName + " where " + filter;
            DataSet ds = new DataSet();
            try
            {
                ds = Database.ExecuteDataSet(sql);
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
            return ds;
        }

        /// <summary>
        /// Every column is read through ToString, and an empty string, which a DBNull value also
        /// gives, leaves that property at its default.
        /// </summary>
        public MyShop.Model.PaymentInfo GetModel(DataRow dr)
        {
            if (dr == null)
                return null;
            MyShop.Model.PaymentInfo model = new MyShop.Model.PaymentInfo();
            

            // Integer columns are converted from text, so "42" becomes 42; a value that is not a
            // whole number makes Convert.ToInt32 throw out of GetModel.
            if (dr["PaymentId"].ToString() != "")
                model.PaymentId = Convert.ToInt32(dr["PaymentId"].ToString());
            if (dr["UserName"].ToString() != "")
                model.UserName = dr["UserName"].ToString();
            if (dr["OrderId"].ToString() != "")
                model.OrderId = Convert.ToInt32(dr["OrderId"].ToString());
            if (dr["PaymentNum"].ToString() != "")
                model.PaymentNum = dr["PaymentNum"].ToString();
            if (dr["EBankId"].ToString() != "")
                model.EBankId = Convert.ToInt32(dr["EBankId"].ToString());
            // decimal.Parse reads the column's text with the current culture, and ToString
            // produced that text with the same culture, so a value such as 12.50 parses back to
            // the same amount.
            if (dr["MoneyPay"].ToString() != "")
                model.MoneyPay = decimal.Parse(dr["MoneyPay"].ToString());
            if (dr["MoneyTrue"].ToString() != "")
                model.MoneyTrue = decimal.Parse(dr["MoneyTrue"].ToString());
            if (dr["PayTime"].ToString() != "")
                model.PayTime = dr["PayTime"].ToString();
            if (dr["Status"].ToString() != "")
                model.Status = Convert.ToInt32(dr["Status"].ToString());
            if (dr["EBankInfo"].ToString() != "")
                model.EBankInfo = dr["EBankInfo"].ToString();
            if (dr["Remark"].ToString() != "")
                model.Remark = dr["Remark"].ToString();

            return model;
        }

        /// <summary>
        /// Runs any SQL text the caller gives, with no link to tableName; null or empty text
        /// returns null.
        /// </summary>
        public DataSet Query(string sql)
        {
            if (string.IsNullOrEmpty(sql))
                return null;
            DataSet ds = new DataSet();
            try
            {
                ds = Database.ExecuteDataSet(sql);
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
            return ds;
        }

        /// <summary>
        /// Every column of each matching row is overwritten with the model's values, so unchanged
        /// fields must also be filled in; an empty or null filter throws before any SQL is built.
        /// </summary>
        public int Update(MyShop.Model.PaymentInfo model, string filter)
        {
            if (string.IsNullOrEmpty(filter))
            {
                throw new Exception("The 'filter' can not be null!");
            }
            int result;
            string sql = @"update " + tableName + @" set userName=@userName,orderId=@orderId,paymentNum=@paymentNum,eBankId=@eBankId,moneyPay=@moneyPay,moneyTrue=@moneyTrue,payTime=@payTime,status=@status,eBankInfo=@eBankInfo,remark=@remark  where " + filter;

            SqlParameter[] parameters = {
			    new SqlParameter("@userName",SqlDbType.NVarChar)
			    ,new SqlParameter("@orderId",SqlDbType.Int)
			    ,new SqlParameter("@paymentNum",SqlDbType.NVarChar)
			    ,new SqlParameter("@eBankId",SqlDbType.Int)
			    ,new SqlParameter("@moneyPay",SqlDbType.Money)
			    ,new SqlParameter("@moneyTrue",SqlDbType.Money)
			    ,new SqlParameter("@payTime",SqlDbType.NVarChar)
			    ,new SqlParameter("@status",SqlDbType.Int)
			    ,new SqlParameter("@eBankInfo",SqlDbType.NVarChar)
			    ,new SqlParameter("@remark",SqlDbType.NVarChar)};
            parameters[0].Value = model.UserName;
            parameters[1].Value = model.OrderId;
            parameters[2].Value = model.PaymentNum;
            parameters[3].Value = model.EBankId;
            parameters[4].Value = model.MoneyPay;
            parameters[5].Value = model.MoneyTrue;
            parameters[6].Value = model.PayTime;
            parameters[7].Value = model.Status;
            parameters[8].Value = model.EBankInfo;
            parameters[9].Value = model.Remark;

            try
            {
                // Returns Database.ExecuteNonQuery's result; a null model has already failed with
                // NullReferenceException when the parameters were filled.
                result = Database.ExecuteNonQuery(sql, parameters);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return result;
        }

        #endregion
    }
}
