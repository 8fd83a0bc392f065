/*
 * Reads and writes product category rows in an Access table through OLE DB, and hands every
 * statement to the shared Database helper. The constructor fixes the table name once from the
 * configured prefix. Each method builds its SQL from that name and, where one is given, a WHERE
 * fragment from the caller. Add and Update bind column values as parameters, while Delete, Exist
 * and GetDataSet(filter) insert the filter text unchanged, so the caller is responsible for its
 * syntax. GetModel turns one returned DataRow into a CategoryInfo. KeywordsSearch builds a LIKE
 * filter on an approved column and runs it through GetDataSet(filter).
 */
using System;
using System.Data;
using System.Data.OleDb;
using MyShop.IDAL;
using MyShop.Model;

namespace MyShop.AccessDAL
{
    /// <summary>
    /// CategoryManage 的摘要说明
    /// </summary>
    public class Category : ICategory
    {
        ConfigInfo configInfo = new ConfigInfo();
        private string tableName = "Obsavia_ProductCategory";
        /// <summary>
        /// List of columns that GetSearchField accepts; only these names can go into a keyword
        /// search, and a match returns the spelling stored here.
        /// </summary>
        private static readonly string[] searchFields = { "categoryId", "categoryName", "productKindId", "description", "OrderId", "IsDisabled" };

        /// <summary>
        /// 数据访问类:Category
        /// </summary>
        public Category()
        {
            // A nonblank prefix replaces the default name; for example, the prefix Shop_ gives
            // Shop_ProductCategory. A blank prefix keeps the default table name.
            if (!string.IsNullOrEmpty(configInfo.TablePrefix.Trim()))
                tableName = configInfo.TablePrefix + "ProductCategory";
        }
        #region  BasicMethod

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(CategoryInfo model)
        {
            // A null model writes nothing and returns 0 instead of throwing.
            if (model == null)
                return 0;
            string strSql = "insert into " + tableName + "(categoryName,productKindId,description,IsDisabled,OrderId) ";
            strSql += "values(@categoryName,@productKindId,@description,@IsDisabled,@OrderId)";
            // OLE DB binds these parameters by position, not by name, so this array must list them
            // in the same order as the placeholders in the VALUES list above.
            OleDbParameter[] parameters = {
					new OleDbParameter("@categoryName", OleDbType.VarWChar),
					new OleDbParameter("@productKindId", OleDbType.Integer),
					new OleDbParameter("@description", OleDbType.VarWChar),
					new OleDbParameter("@IsDisabled", OleDbType.Integer),
					new OleDbParameter("@OrderId", OleDbType.Integer)};
            parameters[0].Value = model.CategoryName;
            parameters[1].Value = model.ProductKindId;
            parameters[2].Value = model.Description;
            parameters[3].Value = model.IsDisabled;
            parameters[4].Value = model.OrderId;
            int result=0;
            try
            {
                // The result comes from this overload's out argument; the method's own return
                // value is not used.
                Database.ExecuteNonQuery(CommandType.Text, out result,strSql, parameters);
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
            // filter must not be null, because Trim is called on it. A blank or whitespace-only
            // filter adds no WHERE clause, so every row of the table is deleted.
            if (!string.IsNullOrEmpty(filter.Trim()))
            {
                strSql += "  where  " + filter;
            }
            try
            {
                result = Database.ExecuteNonQuery(strSql);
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
            // Full rows are fetched only to test for them: the answer is true when the first
            // result table holds at least one row.
            string strSql = "select * from " + tableName;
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
            string strSql = "select * from " + tableName;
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
            // A null or empty filter returns null rather than an empty DataSet, so callers must
            // check before reading Tables[0].
            if (String.IsNullOrEmpty(filter))
                return null;
            // filter goes after WHERE as raw SQL, so it may also carry an ORDER BY tail.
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
        /// <param name="dr">数据源记录</param>
        /// </summary>
        public CategoryInfo GetModel(DataRow dr)
        {
            if (dr == null)
                return null;
            CategoryInfo model = new CategoryInfo();
            // DBNull.ToString gives an empty string, so null columns are skipped and the model
            // keeps its default values for them.
            if ((dr["categoryId"]).ToString() != "")
                model.CategoryId = Convert.ToInt32(dr["categoryId"]);
            if ((dr["categoryName"]).ToString() != "")
                model.CategoryName = (dr["categoryName"]).ToString();
            if ((dr["productKindId"]).ToString() != "")
                model.ProductKindId = Convert.ToInt32(dr["productKindId"].ToString());
            if ((dr["description"]).ToString() != "")
                model.Description = (dr["description"]).ToString();
            // When no exact match exists, DataRow looks up the name without regard to case, so
            // OrderID reaches the OrderId column named in the SQL statements.
            if ((dr["OrderID"]).ToString() != "")
                model.OrderId = Convert.ToInt32(dr["OrderID"]);
            if ((dr["IsDisabled"]).ToString() != "")
                model.IsDisabled = Convert.ToInt32(dr["IsDisabled"]);
            return model;
        }
        ///<summary>
        ///执行自定义SQL语句，返回DataSet数据集
        ///</summary>
        public DataSet Query(string sql)
        {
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
        public int Update(CategoryInfo model, string filter)
        {
            // Requiring a filter keeps every update limited by a WHERE clause. The model must be
            // non-null, because each of its properties is read below.
            if (string.IsNullOrEmpty(filter))
            {
                throw new Exception("The 'filter' can not be null!");
            }
            // Every column is overwritten from the model, so a field the caller did not set
            // replaces the stored value with the model's default.
            string strSql = "update " + tableName + " set categoryName=@categoryName,productKindId=@productKindId,description=@description ,IsDisabled=@IsDisabled,OrderId=@OrderId";
            strSql += " where " + filter;
            OleDbParameter[] parameters = {
					new OleDbParameter("@categoryName", OleDbType.VarWChar),
					new OleDbParameter("@productKindId", OleDbType.Integer),
					new OleDbParameter("@description", OleDbType.VarWChar),
					new OleDbParameter("@IsDisabled", OleDbType.Integer),
					new OleDbParameter("@OrderId", OleDbType.Integer)};
            parameters[0].Value = model.CategoryName;
            parameters[1].Value = model.ProductKindId;
            parameters[2].Value = model.Description;
            parameters[3].Value = model.IsDisabled;
            parameters[4].Value = model.OrderId;
            int result;
            try
            {
                result = Database.ExecuteNonQuery(strSql, parameters);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return result;
        }
        #endregion  BasicMethod

        #region  扩展方法

        ///<summary>
        /// 关键词查询
        ///</summary>
        public DataSet KeywordsSearch(string field, string keywords)
        {
            string strWhere = "";
            // Doubling single quotes keeps the keyword inside the SQL string literal; for example,
            // O'Neil becomes O''Neil. A null keyword becomes empty, which gives the pattern %% and
            // matches every non-null value. A percent sign or underscore in the keyword still acts
            // as a wildcard.
            string safeKeywords = (keywords ?? "").Replace("'", "''");
            // The name productkindname, in any letter case, searches by kind name through a
            // subquery on the ProductKinds table instead of a column of this table.
            if (field.ToLower() == "productkindname")
            {
                strWhere = "  productKindId in ( select productKindId from " + configInfo.TablePrefix + "ProductKinds  where productKindName like '%" + safeKeywords + "%' )  ";
            }
            else
            {
                strWhere = " " + GetSearchField(field) + " like '%" + safeKeywords + "%'";
            }
            return GetDataSet(strWhere);
        }
        private static string GetSearchField(string field)
        {
            // Surrounding spaces and brackets are removed before the case-insensitive match. For
            // example, " [CATEGORYNAME] " comes back as [categoryName], and an unknown name throws
            // ArgumentException.
            string name = (field ?? "").Trim().Trim('[', ']');
            foreach (string column in searchFields)
            {
                if (string.Equals(column, name, StringComparison.OrdinalIgnoreCase))
                    return "[" + column + "]";
            }
            throw new ArgumentException("Unknown search field: " + field, "field");
        }
        #endregion
    }
}
