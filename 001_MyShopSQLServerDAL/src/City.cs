/*
 * Gives SQL Server access to a location table holding country, province, city, area, postcode and
 * area-code columns, and maps its rows into CityInfo objects. The table name is chosen in the
 * constructor and used by every query. Inserts and updates send model values as parameters, while
 * delete, existence and filtered reads append a raw WHERE condition supplied by the caller.
 * GetProvinceList adds a grouped read that returns each province once.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using MyShop.IDAL;
using MyShop.Model;

namespace MyShop.SQLServerDAL
{
    public class City:ICity
    {
        /// <summary>
        /// 当前配置信息
        /// </summary>
        private ConfigInfo configInfo = new ConfigInfo();

        /// <summary>
        /// 数据表名称
        /// </summary>
        private string tableName = "Obsavia_City";
        /// <summary>
        /// 初始化
        /// </summary>
        public City()
        {
            // A non-blank prefix such as "Shop_" makes the table "Shop_City". Otherwise the
            // default name stays, and a null TablePrefix throws at Trim.
            if(!string.IsNullOrEmpty(configInfo.TablePrefix.Trim())) tableName=configInfo.TablePrefix + "City";
        }
	    #region 增、删、改、查
		/// <summary>
		/// 增加一个模型。返回新增的ID。
		/// </summary>
		/// <param name="model">实体</param>
        public int Add(CityInfo model)
        {
            // A null model returns -1, the same sentinel that a failed insert produces.
            if (model == null)
            {
                return -1;
            }
            int result;
			// All six columns are text, and SELECT @@IDENTITY in the same batch returns the new
			// row's identity as the first result cell.
			string sql="insert into " + tableName + "(country,province,city,area,postCode,areaCode) values(@country,@province,@city,@area,@postCode,@areaCode) ; SELECT @@IDENTITY  ";
			SqlParameter[] parameters = {
					new SqlParameter("@country", SqlDbType.NVarChar),
					new SqlParameter("@province", SqlDbType.NVarChar),
					new SqlParameter("@city", SqlDbType.NVarChar),
					new SqlParameter("@area", SqlDbType.NVarChar),
					new SqlParameter("@postCode", SqlDbType.NVarChar),
					new SqlParameter("@areaCode", SqlDbType.NVarChar)};
			parameters[0].Value = model.Country;
			parameters[1].Value = model.Province;
			parameters[2].Value = model.City;
			parameters[3].Value = model.Area;
			parameters[4].Value = model.PostCode;
			parameters[5].Value = model.AreaCode;
            try
            {
				// Any error while running the batch or reading that cell becomes -1 rather than an
				// exception.
				result = Convert.ToInt32(Database.ExecuteDataSet(sql, parameters).Tables[0].Rows[0][0]);
            }
            catch
            {
                result = -1;
            }
            return result;
        }
        /// <summary>
        /// 删除
        /// </summary>
        public int Delete(string filter)
        {
            int rows = -1;
            string sql = "delete from " + tableName;
            // A blank filter deletes the whole table, and a null filter throws at Trim before any
            // SQL is sent.
            if (!string.IsNullOrEmpty(filter.Trim()))
            {
                sql = sql + "  where  " + filter;

            }

            try
            {
                rows = Database.ExecuteNonQuery(sql);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return rows;
        }
        /// <summary>
        /// 判断是否存在
        /// </summary>
        /// <returns>布尔</returns>
        public bool Exist(string filter)
        {
            bool result = false;
            string sql = "select * from " + tableName;
            // An empty filter checks for any row in the table, and the method returns true once at
            // least one row comes back.
            if (!string.IsNullOrEmpty(filter.Trim()))
            {
                sql = sql + "  where  " + filter;

            }
            try
            {
                DataSet ds = Database.ExecuteDataSet(sql);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    result= true;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return result;
        }
        /// <summary>
        /// 获取数据集
        /// </summary>
        /// <returns>数据集</returns>
        public DataSet GetDataSet()
        {
            string sql = "select * from " + tableName ;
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
        /// 根据 条件表达式 获取数据集
        /// </summary>
        /// <param name="filter">条件表达式</param>
        /// <returns>数据集</returns>
        public DataSet GetDataSet(string filter)
        {
            // A null or empty filter returns null instead of a DataSet, so callers must check the
            // result before reading Tables.
            if (string.IsNullOrEmpty(filter))
                return null;
            string sql = "select * from " + tableName + " where " + filter;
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
        /// 从数据行生成实体
        /// </summary>
        /// <param name="dr">数据行</param>
        /// <returns>数据实体</returns>
        public CityInfo GetModel(DataRow dr)
        {
            if (dr == null)
                return null;
            CityInfo model = new CityInfo();
			// AreaId is turned into text and then parsed, so the stored value must be integer text
			// such as "12". The string columns below are copied only when non-empty, so both NULL
			// and an empty string leave the model's default.
			if (dr["AreaId"].ToString() != "")
				model.AreaId = Convert.ToInt32(dr["AreaId"].ToString());
			if (dr["Country"].ToString() != "")
				model.Country = dr["Country"].ToString();
			if (dr["Province"].ToString() != "")
                model.Province = dr["Province"].ToString();
			if (dr["City"].ToString() != "")
                model.City = dr["City"].ToString();
			if (dr["Area"].ToString() != "")
                model.Area = dr["Area"].ToString();
			if (dr["PostCode"].ToString() != "")
                model.PostCode = dr["PostCode"].ToString();
			if (dr["AreaCode"].ToString() != "")
                model.AreaCode = dr["AreaCode"].ToString();

            return model;
        }
        /// <summary>
        /// 执行SQL语句
        /// </summary>
        /// <param name="sql">SQL语句</param>
        /// <returns>数据集</returns>
        public DataSet Query(string sql)
        {
            // Executes the given SQL text unchanged. An empty or null statement returns null.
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
        /// <param name="model">实体</param>
        /// <param name="filter">条件表达式</param>
        /// <returns>更新的数据行数</returns>
        public int Update(CityInfo model,string filter)
        {
            // Requiring a filter keeps the UPDATE from running without a WHERE clause.
            if (string.IsNullOrEmpty(filter))
            {
                throw new Exception("The 'filter' can not be null!");
            }
            int result;
            // The tab characters before some equals signs are ordinary SQL whitespace. All six
            // columns are set from the model on every matching row.
            string sql = "update " + tableName + " set  country=@country,province	=@province,city	=@city,area	=@area,postCode	=@postCode,areaCode	=@areaCode  where " + filter;
			SqlParameter[] parameters = {
					new SqlParameter("@country", SqlDbType.NVarChar),
					new SqlParameter("@province", SqlDbType.NVarChar),
					new SqlParameter("@city", SqlDbType.NVarChar),
					new SqlParameter("@area", SqlDbType.NVarChar),
					new SqlParameter("@postCode", SqlDbType.NVarChar),
					new SqlParameter("@areaCode", SqlDbType.NVarChar)};
			parameters[0].Value = model.Country;
			parameters[1].Value = model.Province;
			parameters[2].Value = model.City;
			parameters[3].Value = model.Area;
			parameters[4].Value = model.PostCode;
			parameters[5].Value = model.AreaCode;
            try
            {
				// Returns how many rows the filter matched and updated.
				result = Database.ExecuteNonQuery(sql, parameters);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return result;
        }
        #endregion
		/// <summary>
        /// 获取省份列表
        /// </summary>
        public DataSet GetProvinceList()
        {
            // GROUP BY returns one row per distinct province value, including a single row for
            // NULL if any exist. There is no ORDER BY, so row order is not fixed, and exceptions
            // from the helper pass straight to the caller.
            return Database.ExecuteDataSet(string.Format("Select province From {0}   group by province",tableName));
        }

    }
}
