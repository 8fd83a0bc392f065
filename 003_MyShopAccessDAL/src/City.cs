/*
 * Reads and writes region rows in an Access table through OLE DB: country, province, city, area,
 * postal code and area code. The constructor fixes the table name from the configured prefix, and
 * every method builds SQL against it for the shared Database helper. Add and Update pass values as
 * positional parameters, while Delete, Exist and GetDataSet(string) append the caller's condition
 * after "where". GetModel maps a fetched row back into a CityInfo, and GetProvinceList returns the
 * distinct province names.
 */
using System;
using System.Data;
using System.Data.OleDb;
using MyShop.Model;

namespace MyShop.AccessDAL
{
    /// <summary>
    /// 数据层实现(支持Microsoft Access数据库)
    /// </summary> 
    public class City : MyShop.IDAL.ICity	
    {
        /// <summary>
        /// Read only in the constructor; TablePrefix must not be null, because Trim is called on
        /// it.
        /// </summary>
        ConfigInfo configInfo = new ConfigInfo();
        /// <summary>
        /// Kept when the trimmed prefix is blank; a prefix such as "Shop_" gives "Shop_City"
        /// instead.
        /// </summary>
        string tableName = "Obsavia_City";
        #region 构造函数
        public City()
        { 
            if (!string.IsNullOrEmpty(configInfo.TablePrefix.Trim())) //如果有表前缀
                tableName = configInfo.TablePrefix + "City"; //增加表前缀参数
        }
        #endregion
		#region ICity 成员
		///<summary>
		/// 增加
		///</summary>
		public int Add(MyShop.Model.CityInfo model)
		{ 
            if (model == null)
            {
                // A null model returns -1 without any database call.
                return -1;
            }
            string strSql = "insert into " + this.tableName + "(country,province,city,area,postCode,areaCode) values(@country,@province,@city,@area,@postCode,@areaCode)   ";
            // Access binds by position, so these six text parameters must follow the placeholder
            // order of the insert text.
            OleDbParameter[] parameters = {
				new OleDbParameter("@country",OleDbType.VarWChar),
				new OleDbParameter("@province",OleDbType.VarWChar),
				new OleDbParameter("@city",OleDbType.VarWChar),
				new OleDbParameter("@area",OleDbType.VarWChar),
				new OleDbParameter("@postCode",OleDbType.VarWChar),
				new OleDbParameter("@areaCode",OleDbType.VarWChar)};
            parameters[0].Value = model.Country;
            parameters[1].Value = model.Province;
            parameters[2].Value = model.City;
            parameters[3].Value = model.Area;
            parameters[4].Value = model.PostCode;
            parameters[5].Value = model.AreaCode;
            int result = 0;
            try
            {
                // The returned value is the one the helper writes to the out parameter.
                Database.ExecuteNonQuery(CommandType.Text, out result,strSql, parameters);
            }
            catch (Exception e) {
                throw e;
            }
            return result;
		}

		///<summary>
		/// 更新
		///</summary>
		public int Update(MyShop.Model.CityInfo model,string filter) { 
            // Refusing an empty filter keeps this method from issuing an update with no where
            // clause, which would rewrite every row.
            if (string.IsNullOrEmpty(filter))
            {
                throw new Exception("The 'filter' can not be null!");
            }

            int ret;

            // The filter is appended as a complete condition, such as "AreaId=3"; the set list
            // keeps the same parameter order as Add.
            string strSql = "update " + this.tableName + " set  country=@country,province	=@province,city	=@city,area	=@area,postCode	=@postCode,areaCode	=@areaCode  where " + filter ;
			OleDbParameter[] parameters = {
				new OleDbParameter("@country",OleDbType.VarWChar),
				new OleDbParameter("@province",OleDbType.VarWChar),
				new OleDbParameter("@city",OleDbType.VarWChar),
				new OleDbParameter("@area",OleDbType.VarWChar),
				new OleDbParameter("@postCode",OleDbType.VarWChar),
				new OleDbParameter("@areaCode",OleDbType.VarWChar)};
			parameters[0].Value = model.Country;
			parameters[1].Value = model.Province;
			parameters[2].Value = model.City;
			parameters[3].Value = model.Area;
			parameters[4].Value = model.PostCode;
			parameters[5].Value = model.AreaCode;

            try
            {
                ret = Database.ExecuteNonQuery(strSql, parameters);
            }
            catch (Exception e)
            {
                throw e;
            }
            return ret;
        }

		///<summary>
		/// 删除
		///</summary>
		public int Delete(string  filter) { 
            int result = -1;

            string strSql = "delete from " + this.tableName;
            // filter must not be null, because Trim runs first; a blank filter deletes every row.
            if (!string.IsNullOrEmpty(filter.Trim()))
            {
                strSql += "  where  " + filter;
            }

            try
            {
                result = Database.ExecuteNonQuery(strSql);
            }
            catch (Exception e)
            {
                throw e;
            }
            return result;
        }

		///<summary>
		/// 判断是否存在
		///</summary>
		public bool Exist(string filter)
		{ 
			bool retValue = false;

            string strSql = "select * from " + this.tableName;
            DataSet ds;
            // Trim runs before the check, so filter must not be null; a blank filter asks whether
            // the table has any row at all.
            if (!string.IsNullOrEmpty(filter.Trim()))
            {
                strSql += "  where  " + filter;
            }

            try
            {
                ds = Database.ExecuteDataSet(strSql);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    retValue = true;
                }
            }
            catch (Exception e) {
                throw e;
            }
            return retValue; 

        }

		///<summary>
		/// 取得记录集
		///</summary>
		public DataSet GetDataSet() { 
            string strSql = "select * from " + this.tableName;

            DataSet ds = new DataSet();

            try
            {
                ds = Database.ExecuteDataSet(strSql);
            }
            catch (Exception e)
            {
                throw e;
            }
            return ds;
		}

		///<summary>
		/// 取得记录集(按类型)
		///</summary>
		public DataSet GetDataSet(string filter) {
            // Returns null rather than an empty DataSet for a null or empty filter.
            if (string.IsNullOrEmpty(filter)) return null;

            string strSql = "select * from " + this.tableName + " where " + filter;

            DataSet ds = new DataSet();

            try
            {
                ds = Database.ExecuteDataSet(strSql);
            }
            catch (Exception e)
            {
                throw e;
            }
            return ds;
		}

		///<summary>
		/// 返回实例
		///</summary>
		public MyShop.Model.CityInfo GetModel( DataRow dr)
		{ 
            if (dr == null) return null;

			MyShop.Model.CityInfo model=new MyShop.Model.CityInfo(); 
  
			// Each column is read only when its string form is non-empty, so DBNull columns keep
			// the model's defaults. Only AreaId is converted to a number; the rest stay strings.
			// The row must contain all seven columns.
			if(dr["AreaId"].ToString()!="") model.AreaId = Convert.ToInt32(dr["AreaId"].ToString());
			if(dr["Country"].ToString()!="") model.Country = dr["Country"].ToString();
			if(dr["Province"].ToString()!="") model.Province = dr["Province"].ToString();
			if(dr["City"].ToString()!="") model.City = dr["City"].ToString();
			if(dr["Area"].ToString()!="") model.Area = dr["Area"].ToString();
			if(dr["PostCode"].ToString()!="") model.PostCode = dr["PostCode"].ToString();
			if(dr["AreaCode"].ToString()!="") model.AreaCode = dr["AreaCode"].ToString();
 
			return model;
		}

		///<summary>
		/// 执行查询语句
		///</summary>
		public DataSet Query(string sql) {
            // Null or empty SQL gives null; any other text runs unchanged.
            if (string.IsNullOrEmpty(sql)) return null;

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

		#endregion
		#region 成员方法

		/// <summary>
		/// 获取省列表
		/// </summary>
		public DataSet GetProvinceList()
		{
			// Grouping by province gives one row per distinct province value, holding only that
			// column, read from the table chosen in the constructor.
			return Database.ExecuteDataSet(String.Format("Select province From {0}   group by province",tableName));
		}
		#endregion 
    }
}
