/*
 * Stores and reads delivery types in one table whose name comes from a configured prefix,
 * following the same pattern as the other data classes. Add and Update send a DeliverTypeInfo's
 * six fields as parameters. Delete, Exist, GetDataSet and Query pass SQL text to the shared
 * Database helper, and GetModel rebuilds a DeliverTypeInfo from a returned row. The row key is
 * TypeId: the database fills it on insert, Add returns it, and Update never writes it.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using MyShop.IDAL;
using MyShop.Model;
namespace MyShop.SQLServerDAL
{
	/// <summary>
	/// 数据访问类:DeliverType
	/// </summary>
	public class DeliverType:IDeliverType
	{
        /// <summary>
        /// Read only by the constructor to choose the table name.
        /// </summary>
        MyShop.Model.ConfigInfo configInfo = new MyShop.Model.ConfigInfo();
        /// <summary>
        /// Kept as the table name whenever the configured prefix trims to nothing.
        /// </summary>
        private string tableName = "Obsavia_DeliverType";

        public DeliverType()
		{
            // A non-empty prefix replaces the whole default name. For example, "Shop_" gives
            // "Shop_DeliverType".
            if (!string.IsNullOrEmpty(configInfo.TablePrefix.Trim())) tableName = configInfo.TablePrefix + "DeliverType";
        }

        #region  基本方法

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(MyShop.Model.DeliverTypeInfo model)
        {
            // A null model returns -1, the same value a failed insert returns.
            if (model == null)
            {
                return -1;
            }
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into " + tableName + "(");
            strSql.Append("typeName,intro,isDefault,isDisabled,orderId,charge)");
            strSql.Append(" values(");
            strSql.Append("@typeName,@intro,@isDefault,@isDisabled,@orderId,@charge) ");
            // The trailing SELECT @@IDENTITY makes the result set carry the new TypeId.
            strSql.Append(" ; SELECT @@IDENTITY  ");
            // isDefault and isDisabled go out as SmallInt flags and charge as Money. The values
            // are assigned by array index below, so the array order and the indexes must change
            // together.
            SqlParameter[] parameters = {
					new SqlParameter("@typeName", SqlDbType.NVarChar),
					new SqlParameter("@intro", SqlDbType.NVarChar),
					new SqlParameter("@isDefault", SqlDbType.SmallInt),
					new SqlParameter("@isDisabled", SqlDbType.SmallInt),
					new SqlParameter("@orderId", SqlDbType.Int),
					new SqlParameter("@charge", SqlDbType.Money)};
            parameters[0].Value = model.TypeName;
            parameters[1].Value = model.Intro;
            parameters[2].Value = model.IsDefault;
            parameters[3].Value = model.IsDisabled;
            parameters[4].Value = model.OrderId;
            parameters[5].Value = model.Charge;
            int result;
            try
            {
                // The first cell of the first result table is converted to the new TypeId.
                result = Convert.ToInt32(Database.ExecuteDataSet(strSql.ToString(), parameters).Tables[0].Rows[0][0]);
            }
            catch
            {
                // Any exception, including an empty result, ends as -1.
                result = -1;
            }
            return result;       
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public int Delete(string filter)
        {
            int result = -1;
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from "+tableName);
            // An empty or whitespace-only filter appends no WHERE clause, so every delivery type
            // is deleted. A null filter throws at Trim.
            if (!string.IsNullOrEmpty(filter.Trim()))
            {
                strSql.Append("  where  "+filter);
            }

            try
            {
                result = Database.ExecuteNonQuery(strSql.ToString());
            }
            catch(Exception e)
            {
               throw e;
            }
            return result;
        }
        /// <summary>
        /// 是否存在记录
        /// </summary>
        /// <param name="filter"></param>
        /// <returns></returns>
        public bool Exist(string filter)
        {
            bool result = false;
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select * from "+tableName);

            // Here the filter is trimmed before the test, so an all-space filter checks for any
            // row and a null filter throws. The Exist methods of the other classes skip the trim.
            if (!string.IsNullOrEmpty(filter.Trim()))
            {
                strSql.Append("  where  " + filter);
            }
            try
            {
                DataSet dataSet = Database.ExecuteDataSet(strSql.ToString());
                // At least one returned row gives true.
                if (dataSet.Tables[0].Rows.Count > 0)
                {
                    result = true;
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            return result;
        }
        /// <summary>
        /// 得到所有数据列表
        /// </summary>
        public DataSet GetDataSet()
        {

            StringBuilder strSql = new StringBuilder();
            // Returns all delivery types in no guaranteed order.
            strSql.Append("select * from "+tableName);
            DataSet ds = new DataSet();
            try
            {
                ds = Database.ExecuteDataSet(strSql.ToString());
            }
            catch (Exception e)
            {
                throw e;
            }
            return ds;
        }
        /// <summary>
        /// 得到所有数据列表
        /// </summary>
        public DataSet GetDataSet(string filter)
        {
            // A null or empty filter returns null, not the full table.
            if (string.IsNullOrEmpty(filter))
                return null;

            StringBuilder strSql = new StringBuilder();
            // The filter follows WHERE verbatim, so it can include ordering, as in "isDisabled=0
            // order by orderId".
            strSql.Append("select * from "+tableName+" where "+filter);
            DataSet ds = new DataSet();
            try
            {
                ds = Database.ExecuteDataSet(strSql.ToString());
            }
            catch (Exception e)
            {
                throw e;
            }
            return ds;
        }

        /// <summary>
        /// 用DataRow填充实体
        /// </summary>
        /// <param name="dr"></param>
        /// <returns></returns>
        public MyShop.Model.DeliverTypeInfo GetModel(DataRow dr)
        {
            if (dr == null)
                return null;
            MyShop.Model.DeliverTypeInfo model = new MyShop.Model.DeliverTypeInfo();

            // NULL columns arrive as DBNull with empty text and are skipped, leaving the model's
            // defaults.
            if (dr["TypeId"].ToString() != "")
                model.TypeId = Convert.ToInt32(dr["TypeId"]);

            if (dr["typeName"].ToString() != "")
                model.TypeName = dr["typeName"].ToString();

            if (dr["intro"].ToString() != "")
                model.Intro = dr["intro"].ToString();

            // Names such as "IsDefault" find an isDefault column because DataRow name lookup falls
            // back to a case-insensitive match.
            if (dr["IsDefault"].ToString() != "")
                model.IsDefault = Convert.ToInt32(dr["IsDefault"]);

            if (dr["IsDisabled"].ToString() != "")
                model.IsDisabled = Convert.ToInt32(dr["IsDisabled"]);

            if (dr["OrderId"].ToString() != "")
                model.OrderId = Convert.ToInt32(dr["OrderId"]);

            // Convert.ToDecimal keeps the Money scale, so 12.5000 arrives as 12.5000m.
            if (dr["Charge"].ToString() != "")
                model.Charge = Convert.ToDecimal(dr["Charge"]);
            return model;
        }


        /// <summary>
        /// 执行指定SQL语句
        /// </summary>
        /// <param name="sql">SQL语句</param>
        /// <returns>返回查询结果</returns>
        public DataSet Query(string sql)
        {
            // Runs the caller's SQL exactly as given. Null or empty SQL returns null.
            if (string.IsNullOrEmpty(sql))
                return null;
            DataSet ds = new DataSet();
            try
            {
                ds = Database.ExecuteDataSet(sql);
            }
            catch (Exception e)
            {
                throw e;
            }
            return ds;
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        /// <returns></returns>
        public int Update(MyShop.Model.DeliverTypeInfo model, string filter)
        {
            // Update refuses an empty filter, unlike Delete, which then clears the table.
            if (string.IsNullOrEmpty(filter))
            {
                throw new Exception("The 'filter' can not be null!");
            }
            StringBuilder strSql=new StringBuilder();
            // Every column except TypeId is overwritten from the model, so load the row through
            // GetModel before changing a single field.
            strSql.Append("update "+tableName+" set  ");
            strSql.Append("typeName=@typeName,");
            strSql.Append("intro=@intro,");
            strSql.Append("isDefault=@isDefault,");
            strSql.Append("isDisabled=@isDisabled,");
            strSql.Append("orderId=@orderId,");
            strSql.Append("charge=@charge ");
            strSql.Append(" where "+filter);
            SqlParameter[] parameters = {
					new SqlParameter("@typeName", SqlDbType.NVarChar),
					new SqlParameter("@intro", SqlDbType.NVarChar),
					new SqlParameter("@isDefault", SqlDbType.SmallInt),
					new SqlParameter("@isDisabled", SqlDbType.SmallInt),
					new SqlParameter("@orderId", SqlDbType.Int),
					new SqlParameter("@charge", SqlDbType.Money)};
            parameters[0].Value = model.TypeName;
            parameters[1].Value = model.Intro;
            parameters[2].Value = model.IsDefault;
            parameters[3].Value = model.IsDisabled;
            parameters[4].Value = model.OrderId;
            parameters[5].Value = model.Charge;

            int result;
            try
            {
                // Returns Database.ExecuteNonQuery's result, and any exception is rethrown to the
                // caller.
                result = Database.ExecuteNonQuery(strSql.ToString(), parameters);
            }
            catch (Exception e)
            {
                throw e;
            }
            return result;
        }


        #endregion  基本方法
        #region  扩展方法

        #endregion  扩展方法
	}
}
