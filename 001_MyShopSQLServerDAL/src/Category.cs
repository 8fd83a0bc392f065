/*
 * Reads and writes the product-category table in SQL Server, and maps its rows into CategoryInfo
 * objects. The constructor fixes tableName once from the configured prefix. Every method then
 * builds SQL text against that name and hands it, with SqlParameters where values come from a
 * model, to the static Database helper. Callers fetch rows through GetDataSet, Query or
 * KeywordsSearch and turn each DataRow into a model with GetModel. Filter arguments are raw SQL
 * conditions placed after WHERE, while model values always travel as parameters.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using MyShop.IDAL;
using MyShop.Model;

namespace MyShop.SQLServerDAL
{
    public class Category : ICategory
    {
        /// <summary>
        /// 当前配置信息
        /// </summary>
        private ConfigInfo configInfo = new ConfigInfo();

        /// <summary>
        /// 数据表名称
        /// </summary>
        private string tableName = "Obsavia_ProductCategory";
        /// <summary>
        /// 初始化
        /// </summary>
        public Category()
        {
            // The prefix replaces the default table name only when it is non-blank after trimming:
            // a prefix of "Shop_" gives "Shop_ProductCategory". TablePrefix must not be null,
            // because Trim is called on it.
            if (!string.IsNullOrEmpty(configInfo.TablePrefix.Trim())) tableName = configInfo.TablePrefix + "ProductCategory";
        }
	    #region 增、删、改、查
		/// <summary>
		/// 增加一个模型。返回新增的ID。
		/// </summary>
		/// <param name="model">实体</param>
        public int Add(CategoryInfo model)
        {
            // A null model returns -1, the same value used for a failed insert, so callers cannot
            // tell the two cases apart.
            if (model == null)
            {
                return -1;
            }
            int result;
			// The insert and SELECT @@IDENTITY run as one batch, so the first cell of the first
			// result table holds the identity value generated by the insert. That value comes back
			// as a numeric type, which is why Convert.ToInt32 is applied to it.
			string sql="insert into " + tableName + "(categoryName,productKindId,description,IsDisabled,OrderId) values(@categoryName,@productKindId,@description,@IsDisabled,@OrderId) ; SELECT @@IDENTITY  ";
			SqlParameter[] parameters = {
					new SqlParameter("@categoryName", SqlDbType.NVarChar),
					new SqlParameter("@productKindId", SqlDbType.Int),
					new SqlParameter("@description", SqlDbType.NVarChar),
					new SqlParameter("@IsDisabled", SqlDbType.TinyInt),
					new SqlParameter("@OrderId", SqlDbType.Int)};
			// Values are assigned by array index, so the order here must match the order of the
			// parameter declarations above. A new column needs both a new parameter and a matching
			// index assignment.
			parameters[0].Value = model.CategoryName;
			parameters[1].Value = model.ProductKindId;
			parameters[2].Value = model.Description;
			parameters[3].Value = model.IsDisabled;
			parameters[4].Value = model.OrderId;
            try
            {
				// Any failure in executing the batch, reaching Tables[0].Rows[0] or converting the
				// cell is swallowed and becomes -1. Add does not throw from this step.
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
            // A null filter throws at Trim before any SQL runs. A blank filter adds no WHERE
            // clause, so every row in the table is deleted.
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
            // With a blank filter this tests whether the table has any rows at all. A null filter
            // throws at Trim.
            if (!string.IsNullOrEmpty(filter.Trim()))
            {
                sql = sql + "  where  " + filter;

            }
            try
            {
                DataSet ds = Database.ExecuteDataSet(sql);
                // All matching rows are loaded only to be counted: any count of one or more gives
                // true.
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
            // Returns every row of the table, unfiltered.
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
            // Unlike Delete and Exist, a null or empty filter returns null here instead of
            // selecting everything. A whitespace-only filter is not caught and goes into the WHERE
            // clause as is.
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
        public CategoryInfo GetModel(DataRow dr)
        {
            if (dr == null)
                return null;
            CategoryInfo model = new CategoryInfo();
			// Each column is copied only when its string form is non-empty. DBNull converts to an
			// empty string, so a NULL column leaves the model's default value. Every named column
			// must exist in the row's table, or the indexer throws.
			if (dr["categoryId"].ToString() != "")
				model.CategoryId = Convert.ToInt32(dr["categoryId"]);
			if (dr["categoryName"].ToString() != "")
				model.CategoryName = dr["categoryName"].ToString();
			if (dr["productKindId"].ToString() != "")
				model.ProductKindId = Convert.ToInt32(dr["productKindId"].ToString());
			if (dr["description"].ToString() != "")
				model.Description = dr["description"].ToString();
			// The column is read as "OrderID" although the insert writes OrderId. DataRow lookup
			// falls back to a case-insensitive match when there is no exact one, so both names
			// reach the same column.
			if (dr["OrderID"].ToString() != "")
				model.OrderId = Convert.ToInt32(dr["OrderID"]);
			if (dr["IsDisabled"].ToString() != "")
				model.IsDisabled = Convert.ToInt32(dr["IsDisabled"]);

            return model;
        }
        /// <summary>
        /// 执行SQL语句
        /// </summary>
        /// <param name="sql">SQL语句</param>
        /// <returns>数据集</returns>
        public DataSet Query(string sql)
        {
            // Runs caller-supplied SQL as is and returns whatever it selects. A null or empty
            // string returns null without touching the database.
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
        public int Update(CategoryInfo model,string filter)
        {
            // An empty filter throws, so an update can never reach every row because a condition
            // was left out. A null model throws further down, when its properties are read.
            if (string.IsNullOrEmpty(filter))
            {
                throw new Exception("The 'filter' can not be null!");
            }
            int result;
            // Every column is overwritten from the model. Fields the caller never set are written
            // with their default values.
            string sql = "update " + tableName + " set categoryName=@categoryName,productKindId=@productKindId,description=@description ,IsDisabled=@IsDisabled,OrderId=@OrderId where " + filter;
			SqlParameter[] parameters = {
					new SqlParameter("@categoryName", SqlDbType.NVarChar),
					new SqlParameter("@productKindId", SqlDbType.Int),
					new SqlParameter("@description", SqlDbType.NVarChar),
					new SqlParameter("@IsDisabled", SqlDbType.TinyInt),
					new SqlParameter("@OrderId", SqlDbType.Int)};
			parameters[0].Value = model.CategoryName;
			parameters[1].Value = model.ProductKindId;
			parameters[2].Value = model.Description;
			parameters[3].Value = model.IsDisabled;
			parameters[4].Value = model.OrderId;
            try
            {
				// The result is the affected-row count, which is 0 when the filter matches
				// nothing.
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
        /// 关键字搜索
        /// </summary>
        public DataSet KeywordsSearch(string field, string keywords)
        {
            string filter;
            // The field name is compared after ToLower, so "ProductKindName" in any casing takes
            // this branch. That branch matches categories whose kind name fits the keywords, using
            // a subquery on the prefix-built ProductKinds table. A null field throws here.
            if (field.ToLower() == "productkindname")
            {
                //根据产品类别名称搜索产品类别
                filter = "  productKindId in ( select productKindId from " + configInfo.TablePrefix + "ProductKinds  where productKindName like @keywords )  ";
            }
            else
            {
                // Any other field becomes a bracketed identifier with each ] doubled, so the whole
                // name is read as one column name: "a]b" becomes "[a]]b]".
                filter = " [" + field.Replace("]", "]]") + "] like @keywords";
            }
            string sql = "select * from " + tableName + " where " + filter;
            SqlParameter[] parameters = {
                    new SqlParameter("@keywords", SqlDbType.NVarChar)};
            // The keywords are wrapped in % for a contains match: "tea" becomes "%tea%". Any % or
            // _ inside the keywords still acts as a wildcard, and null keywords give "%%", which
            // matches every non-null value.
            parameters[0].Value = "%" + keywords + "%";
            DataSet ds = new DataSet();
            try
            {
                ds = Database.ExecuteDataSet(sql, parameters);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return ds;
        }
    }
}
