/*
 * Reads and writes delivery type rows in an Access table through OLE DB, using the shared Database
 * helper. The constructor sets the table name from the configured prefix, and every method builds
 * its SQL from that name. Add and Update bind the six data columns as positional parameters, with
 * charge sent as OLE DB Currency. Delete, Exist and GetDataSet(filter) append the caller's WHERE
 * text as given. GetModel converts one result row into a DeliverTypeInfo and leaves a field at its
 * default where the column is null.
 */
using System;
using System.Data;
using System.Data.OleDb;
using MyShop.IDAL;
using MyShop.Model;

namespace MyShop.AccessDAL
{
    /// <summary>
    /// DeliverTypeManage 的摘要说明
    /// </summary>
    public class DeliverType : IDeliverType
    {
        ConfigInfo configInfo = new ConfigInfo();
        private string tableName = "Obsavia_DeliverType";
        /// <summary>
        /// 数据访问类:DeliverType
        /// </summary>
        public DeliverType()
        {
            // Only a nonblank prefix changes the name; for example, Shop_ gives Shop_DeliverType.
            if (!string.IsNullOrEmpty(configInfo.TablePrefix.Trim()))
                tableName = configInfo.TablePrefix + "DeliverType";
        }
        #region  BasicMethod

		///<summary>
		/// 增加一条数据
		/// </summary>
        public int Add(DeliverTypeInfo model)
		{
            // A null model is not inserted, and the call returns 0.
            if (model == null)
                return 0;
			string strSql="insert into "+tableName+"(typeName,intro,isDefault,isDisabled,orderId,charge) ";
			strSql+="values(@typeName,@intro,@isDefault,@isDisabled,@orderId,@charge) ";
			// Parameters are bound by position, so this order must match the column and
			// placeholder order in the INSERT text: typeName, intro, isDefault, isDisabled,
			// orderId, charge.
			OleDbParameter[] parameters = {
					new OleDbParameter("@typeName", OleDbType.VarWChar),
					new OleDbParameter("@intro", OleDbType.VarWChar),
					new OleDbParameter("@isDefault", OleDbType.Integer),
					new OleDbParameter("@isDisabled", OleDbType.Integer),
					new OleDbParameter("@orderId", OleDbType.Integer),
					new OleDbParameter("@charge", OleDbType.Currency)};
			parameters[0].Value = model.TypeName;
			parameters[1].Value = model.Intro;
			parameters[2].Value = model.IsDefault;
			parameters[3].Value = model.IsDisabled;
			parameters[4].Value = model.OrderId;
			// Charge is sent as OleDbType.Currency, and GetModel reads it back with
			// Convert.ToDecimal.
			parameters[5].Value = model.Charge;
            int result = 0;
            try
            {
                // The result comes from the out argument of this overload, not from a return
                // value.
                Database.ExecuteNonQuery(CommandType.Text,out result ,strSql, parameters);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return result;

		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
        /// <param name="filter">条件字符串,用like过滤</param>
		public int Delete(string filter)
		{
            int result = -1;
            string strSql = "delete from " + tableName;
            // A null filter fails in Trim. A blank filter adds no WHERE clause, so every delivery
            // type in the table is deleted.
            if (!string.IsNullOrEmpty(filter.Trim()))
            {
                strSql += "  where  " + filter;
            } 
            try
            {
                result= Database.ExecuteNonQuery(strSql);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return result;
		}
        ///<summary>
        /// 是否存在
        ///</summary>
        public bool Exist(string filter)
        {
            bool result = false;
            string strSql = "select * from " + tableName;
            // Here too a null filter fails in Trim, while a blank one only checks whether the
            // table has any row at all.
            if (!string.IsNullOrEmpty(filter.Trim()))
            {
                strSql += "  where  " + filter;
            } 
            try
            {
                DataSet ds = Database.ExecuteDataSet(strSql);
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

			string strSql="select * from " +tableName;
            DataSet ds = new DataSet();
            try
            {
                ds = Database.ExecuteDataSet(strSql);
            }
            catch (Exception ex)
            {
                throw ex;
            }
			return ds;
		}
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetDataSet(string filter)
        {
            // Returns null for a null or empty filter; any other text is placed after WHERE
            // unchanged.
            if (String.IsNullOrEmpty(filter))
                return null;
            string strSql = "select * from " + tableName + " where " + filter;
            DataSet ds = new DataSet();
            try
            {
                ds = Database.ExecuteDataSet(strSql);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return ds;
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public DeliverTypeInfo GetModel(DataRow dr)
        {
            if (dr == null)
                return null;
            DeliverTypeInfo model = new DeliverTypeInfo();


            // DBNull columns read as empty strings and are skipped, so the model keeps its
            // defaults for them; every other column is converted to the model's type.
            if (dr["TypeId"].ToString() != "")
                model.TypeId=Convert.ToInt32(dr["TypeId"]);
			if(dr["typeName"].ToString()!="")
				model.TypeName=dr["typeName"].ToString();
			if(dr["intro"].ToString()!="")
				model.Intro=dr["intro"].ToString();
			if(dr["IsDefault"].ToString()!="")
				model.IsDefault=Convert.ToInt32(dr["IsDefault"]);
			if(dr["IsDisabled"].ToString()!="")
				model.IsDisabled=Convert.ToInt32(dr["IsDisabled"]);
			if(dr["OrderId"].ToString()!="")
				model.OrderId=Convert.ToInt32(dr["OrderId"]);
			if(dr["Charge"].ToString()!="")
				model.Charge=Convert.ToDecimal(dr["Charge"]);

			return model;
		}
        ///<summary>
        ///执行自定义SQL语句，返回DataSet数据集
        ///</summary>
        public DataSet Query(string sql)
        {
            // Runs the caller's SQL as given, against any table, and returns null when the text is
            // null or empty.
            if (String.IsNullOrEmpty(sql))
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
        public int Update(DeliverTypeInfo model, string filter)
		{
            // The filter is mandatory, so the UPDATE always has a WHERE clause. The model must be
            // non-null, because its properties are read below.
            if (string.IsNullOrEmpty(filter))
            {
                throw new Exception("The 'filter' can not be null!");
            }
            // All six columns are written, so values the caller left unset on the model overwrite
            // the stored ones. The placeholder order must match the parameter array below.
            string strSql = "update " + tableName + " set  typeName=@typeName,intro=@intro,isDefault=@isDefault,isDisabled=@isDisabled,orderId=@orderId,charge=@charge ";
            strSql += " where " + filter;
			OleDbParameter[] parameters = {
					new OleDbParameter("@typeName", OleDbType.VarWChar),
					new OleDbParameter("@intro", OleDbType.VarWChar),
					new OleDbParameter("@isDefault", OleDbType.Integer),
					new OleDbParameter("@isDisabled", OleDbType.Integer),
					new OleDbParameter("@orderId", OleDbType.Integer),
					new OleDbParameter("@charge", OleDbType.Currency)};
			parameters[0].Value = model.TypeName;
			parameters[1].Value = model.Intro;
			parameters[2].Value = model.IsDefault;
			parameters[3].Value = model.IsDisabled;
			parameters[4].Value = model.OrderId;
			parameters[5].Value = model.Charge;
            int result;
            try
            {
                // Unlike Add, this uses the ExecuteNonQuery overload that returns its result
                // directly.
                result = Database.ExecuteNonQuery(strSql, parameters);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return result;
        }
        #endregion  BasicMethod
    }
}
