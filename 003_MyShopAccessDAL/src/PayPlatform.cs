/*
 * Reads and writes rows of the payment platform table in an Access database through OleDb, mapping
 * them to and from PayPlatformInfo. The constructor fixes the table name, adding the configured
 * prefix if one is set. Most statements are built by joining that name with caller-supplied filter
 * text. Insert and update values travel as OleDb parameters made by MakeParameters. CheckSameName,
 * SetDefault and SetOrderId build their own conditions on top of Exist and ExecuteNonQuery.
 */
using System;
using System.Data;
using System.Data.OleDb;
using MyShop.IDAL;
using MyShop.Model;

namespace MyShop.AccessDAL
{
    /// <summary>
    /// 支付平台 数据层
    /// </summary>
    public class PayPlatform : IPayPlatform
    {
        ConfigInfo configInfo = new ConfigInfo();
        private string tableName = "PayPlatform";

        public PayPlatform()
        {
            // A non-blank prefix is prepended, so a prefix of "shop_" gives the table
            // "shop_PayPlatform"; a blank one keeps the plain name.
            if (!string.IsNullOrEmpty(configInfo.TablePrefix.Trim()))
                tableName = configInfo.TablePrefix + "PayPlatform";
        }

        #region IPayPlatform 成员

        public int Add(PayPlatformInfo model)
        {
            if (model == null)
            {
                return -1;
            }
            string strSql = "insert into " + tableName + "([PayPlatformName],[AccountsID],[MD5],[Rate],OrderId,IsDisabled,IsDefault)"
                + " values(@PayPlatformName,@AccountsID,@MD5,@Rate,@OrderId,@IsDisabled,@IsDefault)";
            int intIdentity = 0;
            // Returns whatever value the call writes into intIdentity. PayPlatformID is left out
            // of the column list and is not set by this insert.
            Database.ExecuteNonQuery(CommandType.Text, out intIdentity, strSql, MakeParameters(model));
            return intIdentity;
        }

        public int Delete(string filter)
        {
            string strSql = "delete from " + tableName;
            // With a blank filter the statement has no where clause and deletes every row.
            if (!string.IsNullOrEmpty(filter.Trim()))
            {
                strSql += "  where  " + filter;
            }
            return Database.ExecuteNonQuery(strSql);
        }

        /// <summary>
        /// 根据给出的过滤条件判断该条记录是否存在
        /// </summary>
        public bool Exist(string filter)
        {
            string strSql = "select * from " + tableName;
            if (!string.IsNullOrEmpty(filter))
            {
                strSql += "  where  " + filter;
            }
            // Fetches every matching row just to count them; one row or more makes the result
            // true.
            return Database.ExecuteDataSet(strSql).Tables[0].Rows.Count > 0;
        }

        public DataSet GetDataSet()
        {
            return Database.ExecuteDataSet("select * from " + tableName);
        }

        public DataSet GetDataSet(string filter)
        {
            // Unlike the overload without a filter, an empty filter returns null instead of the
            // whole table.
            if (string.IsNullOrEmpty(filter))
                return null;
            return Database.ExecuteDataSet("select * from " + tableName + " where " + filter);
        }

        public PayPlatformInfo GetModel(DataRow dr)
        {
            if (dr == null)
                return null;
            PayPlatformInfo model = new PayPlatformInfo();
            // Each column is copied only if its text is non-empty. DBNull converts to an empty
            // string, so NULL columns keep the model's default value, for example 0 for OrderId.
            if (dr["PayPlatformID"].ToString() != "")
                model.PayPlatformID = Convert.ToInt32(dr["PayPlatformID"]);
            if (dr["PayPlatformName"].ToString() != "")
                model.PayPlatformName = dr["PayPlatformName"].ToString();
            if (dr["AccountsID"].ToString() != "")
                model.AccountsID = dr["AccountsID"].ToString();
            if (dr["MD5"].ToString() != "")
                model.MD5 = dr["MD5"].ToString();
            if (dr["Rate"].ToString() != "")
                model.Rate = Convert.ToDouble(dr["Rate"]);
            if (dr["OrderId"].ToString() != "")
                model.OrderId = Convert.ToInt32(dr["OrderId"]);
            if (dr["IsDisabled"].ToString() != "")
                model.IsDisabled = Convert.ToInt32(dr["IsDisabled"]);
            if (dr["IsDefault"].ToString() != "")
                model.IsDefault = Convert.ToInt32(dr["IsDefault"]);
            return model;
        }

        public DataSet Query(string sql)
        {
            if (string.IsNullOrEmpty(sql))
                return null;
            return Database.ExecuteDataSet(sql);
        }

        public int Update(PayPlatformInfo model, string filter)
        {
            if (string.IsNullOrEmpty(filter))
            {
                // Refuses an empty filter, so the update can never run over the whole table
                // without a where clause.
                throw new Exception("The 'filter' can not be null!");
            }
            string strSql = "update " + tableName + " set PayPlatformName=@PayPlatformName,AccountsID=@AccountsID,MD5=@MD5,[Rate]=@Rate"
                + ",OrderId=@OrderId,IsDisabled=@IsDisabled,IsDefault=@IsDefault    where " + filter;
            return Database.ExecuteNonQuery(strSql, MakeParameters(model));
        }

        #endregion

        #region 扩展函数
        /// <summary>
        /// 检查同名支付平台
        /// </summary>
        /// <param name="payPlatformName">平台名,不能为空</param>
        public bool CheckSameName(string payPlatformName)
        {
            if (string.IsNullOrEmpty(payPlatformName))
                return false;
            // Single quotes are doubled before the name is embedded, so a'b becomes the literal
            // 'a''b'.
            return Exist(" payPlatformName='" + payPlatformName.Replace("'", "''") + "'");
        }

        /// <summary>
        /// 设置默认支付平台：其余平台取消默认；平台不存在时不作改动
        /// </summary>
        public bool SetDefault(int payPlatformId)
        {
            OleDbParameter[] parameters = { Database.MakeInParam("@PayPlatformId", OleDbType.Integer, 4, payPlatformId) };
            // Marks the chosen row first. If no row, or more than one, changed, it returns false
            // before the other rows are touched, so a missing ID leaves every flag as it was.
            if (Database.ExecuteNonQuery("update " + tableName + " set IsDefault=1 where PayPlatformID=@PayPlatformId", parameters) != 1)
                return false;
            parameters = new OleDbParameter[] { Database.MakeInParam("@PayPlatformId", OleDbType.Integer, 4, payPlatformId) };
            // Clears the flag on every other row. With rows 1, 2 and 3 and ID 2, only row 2 ends
            // with IsDefault=1. The two updates run as separate statements.
            Database.ExecuteNonQuery("update " + tableName + " set IsDefault=0 where PayPlatformID<>@PayPlatformId", parameters);
            return true;
        }

        /// <summary>
        /// 设置支付平台排列ID
        /// </summary>
        public bool SetOrderId(int payPlatformId, int orderId)
        {
            // OleDb binds text-command parameters by position, not by name, so @OrderId must come
            // before @PayPlatformId, as it does in the statement.
            OleDbParameter[] parameters = {
                Database.MakeInParam("@OrderId", OleDbType.Integer, 4, orderId),
                Database.MakeInParam("@PayPlatformId", OleDbType.Integer, 4, payPlatformId) };
            // True only when exactly one row was updated.
            return Database.ExecuteNonQuery("update " + tableName + " set OrderId=@OrderId where PayPlatformID=@PayPlatformId", parameters) == 1;
        }

        /// <summary>
        /// 按插入和更新语句的顺序生成参数
        /// </summary>
        private static OleDbParameter[] MakeParameters(PayPlatformInfo model)
        {
            // This order must match the column order of both the insert and the update statements,
            // since OleDb binds by position. Reordering one without the other would store values
            // in the wrong columns.
            OleDbParameter[] parameters = {
                Database.MakeInParam("@PayPlatformName", OleDbType.VarWChar, 50, model.PayPlatformName),
                Database.MakeInParam("@AccountsID", OleDbType.VarWChar, 50, model.AccountsID),
                Database.MakeInParam("@MD5", OleDbType.VarWChar, 255, model.MD5),
                Database.MakeInParam("@Rate", OleDbType.Double, 8, model.Rate),
                Database.MakeInParam("@OrderId", OleDbType.Integer, 4, model.OrderId),
                Database.MakeInParam("@IsDisabled", OleDbType.Integer, 4, model.IsDisabled),
                Database.MakeInParam("@IsDefault", OleDbType.Integer, 4, model.IsDefault) };
            return parameters;
        }
        #endregion
    }
}
