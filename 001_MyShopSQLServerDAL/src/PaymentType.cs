/*
 * Reads and writes payment type rows on SQL Server through the shared Database helper, and turns
 * each DataRow into a PaymentTypeInfo. The constructor chooses the table name from
 * ConfigInfo.TablePrefix. Every method builds plain SQL against that name, passes values as
 * parameters and appends the caller's filter as the WHERE clause. Add returns the new identity or
 * -1, and Update refuses to run without a filter, while Delete with a blank filter clears the
 * whole table.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using MyShop.Model;
using MyShop.IDAL;
using System.Linq;
using System.Text;

namespace MyShop.SQLServerDAL
{
	/// <summary>
	/// 数据访问类:PaymentType
	/// </summary>
	public class PaymentType:MyShop.IDAL.IPaymentType
	{
        /// <summary>
        /// In this class it is read only by the constructor.
        /// </summary>
        private MyShop.Model.ConfigInfo configInfo = new MyShop.Model.ConfigInfo();
        /// <summary>
        /// This default carries no prefix. A non-blank TablePrefix gives, for example,
        /// "Shop_PaymentType".
        /// </summary>
        private string tableName = "PaymentType";

        public PaymentType()
		{
            // TablePrefix must not be null, because Trim is called on it. A prefix made only of
            // spaces keeps "PaymentType".
            if (!string.IsNullOrEmpty(configInfo.TablePrefix.Trim()))
                tableName = configInfo.TablePrefix + "PaymentType";
		}		
		#region  BasicMethod

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(MyShop.Model.PaymentTypeInfo model)
		{
            // A null model returns -1, the same value as a failed insert.
            if (model == null)
            {
                return -1;
            }
            StringBuilder strSql=new StringBuilder();
            // The insert and SELECT @@IDENTITY run as one batch, so the first cell of the first
            // result table is the new row's identity.
            strSql.Append("insert into " + tableName + "(");
			strSql.Append("typeName,intro,discount,isDefault,orderId,isDisabled)");
			strSql.Append(" values (");
			strSql.Append("@typeName,@intro,@discount,@isDefault,@orderId,@isDisabled)");
            strSql.Append(" ; SELECT @@IDENTITY  ");
            // discount is sent as Float, and isDefault and isDisabled are sent as SmallInt. Array
            // positions must match the assignments below.
            SqlParameter[] parameters = {
					new SqlParameter("@typeName", SqlDbType.NVarChar),
					new SqlParameter("@intro", SqlDbType.NVarChar),
					new SqlParameter("@discount", SqlDbType.Float),
					new SqlParameter("@isDefault", SqlDbType.SmallInt),
					new SqlParameter("@orderId", SqlDbType.Int),
					new SqlParameter("@isDisabled", SqlDbType.SmallInt)};
			parameters[0].Value = model.typeName;
			parameters[1].Value = model.intro;
			parameters[2].Value = model.discount;
			parameters[3].Value = model.isDefault;
			parameters[4].Value = model.orderId;
			parameters[5].Value = model.isDisabled;

			// Every failure, including an empty result, is caught and reported as -1.
			try
			{
				return Convert.ToInt32(Database.ExecuteDataSet(strSql.ToString(), parameters).Tables[0].Rows[0][0]);
			}
			catch
			{
				return -1;
			}
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>		
		public int Delete(string filter)
		{
            int result = -1;
			StringBuilder strSql=new StringBuilder();
            strSql.Append("delete from " + tableName);
            // filter must not be null. A blank filter leaves out the WHERE clause and deletes
            // every payment type.
            if (!string.IsNullOrEmpty(filter.Trim()))
            {
                strSql.Append("  where  " + filter);
            }
			
			try
			{
                result = Database.ExecuteNonQuery(strSql.ToString());
			}
			catch(Exception ex)
			{
				throw ex;
			}
            return result;
		}

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exist(string filter)
		{
            bool result = false;
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select * from " + tableName);
            // Unlike Delete, this check does not trim the filter, so a null filter is accepted and
            // covers the whole table.
            if (!string.IsNullOrEmpty(filter))
            {
                strSql.Append("  where  " + filter);
            }
            try
            {
                DataSet ds = Database.ExecuteDataSet(strSql.ToString());
                // True as soon as the first result table holds at least one row.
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
		/// 获得数据列表
		/// </summary>
		public DataSet GetDataSet()
		{
			StringBuilder strSql=new StringBuilder();
            strSql.Append("select * from " + tableName);
			
			DataSet ds=new DataSet();

			try
			{
				ds=Database.ExecuteDataSet(strSql.ToString());
			}
			catch(Exception ex)
			{
				throw ex;
			}
			return ds;
		}

		/// <summary>
		/// 获得一个对象实体
		/// </summary>
		public DataSet GetDataSet(string filter)
		{
            // A null or empty filter returns null instead of a DataSet.
            if (string.IsNullOrEmpty(filter))
                return null;
			StringBuilder strSql=new StringBuilder();
            strSql.Append("select * from " + tableName + " where " + filter);
			
			DataSet ds=new DataSet();

			try
			{
				ds=Database.ExecuteDataSet(strSql.ToString());
			}
			catch(Exception ex)
			{
				throw ex;
			}
			return ds;
		}

        /// <summary>
        /// 通过DATAROW得到一个对象实体
        /// </summary>
        public PaymentTypeInfo GetModel(DataRow dr)
        {
            if (dr == null)
                return null;
            PaymentTypeInfo model = new PaymentTypeInfo();

            // Each column is copied only when its string form is not empty, so DBNull leaves the
            // property at its starting value. discount is converted to single precision, and
            // isDefault and isDisabled are read as Int32.
            if (dr["typeId"].ToString() != "")
                model.typeId = Convert.ToInt32(dr["typeId"]);
            if (dr["typeName"].ToString() != "")
                model.typeName = dr["typeName"].ToString();
            if (dr["intro"].ToString() != "")
                model.intro = dr["intro"].ToString();
            if (dr["discount"].ToString() != "")
                model.discount = Convert.ToSingle(dr["discount"]);
            if (dr["isDefault"].ToString() != "")
                model.isDefault = Convert.ToInt32(dr["isDefault"]);
            if (dr["orderId"].ToString() != "")
                model.orderId = Convert.ToInt32(dr["orderId"]);
            if (dr["isDisabled"].ToString() != "")
                model.isDisabled = Convert.ToInt32(dr["isDisabled"]);
            return model;
        }
		#endregion
		
		#region  ExtensionMethod

        /// <summary>
        /// 查询数据
        /// </summary>
        public DataSet Query(string sql)
        {
            // Runs any SQL text exactly as given. A null or empty string returns null.
            if (string.IsNullOrEmpty(sql))
                return null;
            DataSet ds = new DataSet();

            try
            {
                ds = Database.ExecuteDataSet(sql);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return ds;
        }
        /// <summary>
		/// 更新一条数据
		/// </summary>
        public int Update(MyShop.Model.PaymentTypeInfo model, string filter)
		{
            // An empty filter is refused, so an update never reaches every row.
            if (string.IsNullOrEmpty(filter))
            {
                throw new Exception("The 'filter' can not be null!");
            }
			StringBuilder strSql=new StringBuilder();
            // All six data columns are overwritten from model, and typeId is never changed.
            strSql.Append("update " + tableName + " set ");

            strSql.Append("typeName=@typeName,");
			strSql.Append("intro=@intro,");
			strSql.Append("discount=@discount,");
			strSql.Append("isDefault=@isDefault,");
			strSql.Append("orderId=@orderId,");
			strSql.Append("isDisabled=@isDisabled");
            strSql.Append("  where " + filter);
			// The names, types and order are the same as in Add. Keep the two lists in step.
			SqlParameter[] parameters = {
					new SqlParameter("@typeName", SqlDbType.NVarChar),
					new SqlParameter("@intro", SqlDbType.NVarChar),
					new SqlParameter("@discount", SqlDbType.Float),
					new SqlParameter("@isDefault", SqlDbType.SmallInt),
					new SqlParameter("@orderId", SqlDbType.Int),
					new SqlParameter("@isDisabled", SqlDbType.SmallInt)};
			parameters[0].Value = model.typeName;
			parameters[1].Value = model.intro;
			parameters[2].Value = model.discount;
			parameters[3].Value = model.isDefault;
			parameters[4].Value = model.orderId;
			parameters[5].Value = model.isDisabled;

            int result = 0;
			try
			{
				// Returns what Database.ExecuteNonQuery returns for the update.
				result=Database.ExecuteNonQuery(strSql.ToString(),parameters);
			}
			catch(Exception ex)
			{				
				throw ex;
			}
			return result;
		}
       #endregion  ExtensionMethod
	}
}
