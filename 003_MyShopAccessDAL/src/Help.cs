/*
 * Reads and writes rows of the help table through the shared Database helper. HelpInfo models
 * become parameterized insert and update statements, and DataRow objects are turned back into
 * HelpInfo. The table name is fixed once in the constructor from the configured prefix and is then
 * joined into every statement. Callers pick rows by passing a raw SQL condition as filter, which
 * is appended after where. Reading takes two steps: fetch a DataSet with GetDataSet or Query, then
 * convert each row with GetModel.
 */
#region

using System;
using System.Data;
using System.Data.OleDb;
using MyShop.IDAL;
using MyShop.Model;

#endregion

namespace MyShop.AccessDAL
{
    /// <summary>
    /// Help 数据访问
    /// </summary>
    public class Help : IHelp
    {
        private ConfigInfo configInfo = new ConfigInfo();
        /// <summary>
        /// Name used when no prefix is configured; the constructor may replace it.
        /// </summary>
        private string tableName = "Obsavia_Help";

        #region 构造函数

        /// <summary>
        /// 默认构造函数
        /// </summary>
        public Help()
        {
            // TablePrefix must not be null, since Trim is called on it. A prefix of only blanks
            // counts as none. Otherwise the untrimmed prefix is joined to the name, so a prefix of
            // Shop_ gives Shop_Help.
            if (!string.IsNullOrEmpty(configInfo.TablePrefix.Trim())) tableName = configInfo.TablePrefix + "Help";
        }

        #endregion

        #region IHelp 成员

        /// <summary>
        /// 增加一条记录
        /// </summary>
        /// <returns>主键ID</returns>
        public int Add(HelpInfo model)
        {
            // A null model returns -1 without touching the database.
            if (model == null)
                return -1;

            string sql =
                "insert into " + tableName +
                "(Title,Inputer,InputTime,Content)" +
                "  values(@Title,@Inputer,@InputTime,@Content)  ";
            // OleDb binds these by position, not by name, so the array order must match the order
            // of the placeholders in the values list.
            OleDbParameter[] parameters ={
                                             Database.MakeInParam("@Title", OleDbType.VarWChar, 255, model.Title),
                                             Database.MakeInParam("@Inputer", OleDbType.VarWChar, 20, model.Inputer),
                                             Database.MakeInParam("@InputTime", OleDbType.DBTimeStamp, 8, model.InputTime),
                                             Database.MakeInParam("@Content", OleDbType.VarWChar, 0, model.Content)
                                         };
            int newID = 0;
            try
            {
                // The returned ID comes only from the out argument; the call's own return value is
                // dropped.
                Database.ExecuteNonQuery(CommandType.Text, out newID, sql, parameters);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return newID;
        }

        /// <summary>
        /// 删除记录
        /// </summary>
        public int Delete(string filter)
        {
            int rValue = -1;
            string sql = "delete from " + tableName;
            // filter must not be null, because Trim is called on it. An empty or blank filter adds
            // no where clause, so every row in the table is deleted.
            if (!string.IsNullOrEmpty(filter.Trim()))
            {
                sql += "  where  " + filter;
            }

            try
            {
                rValue = Database.ExecuteNonQuery(sql);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return rValue;
        }

        /// <summary>
        /// 检查记录是否存在
        /// </summary>
        public bool Exist(string filter)
        {
            bool rValue = false;
            // Every column of every matching row is loaded only to test whether the first table
            // has a row. With no filter, any row at all makes the result true.
            string sql = "select * from " + tableName;
            if (!string.IsNullOrEmpty(filter))
            {
                sql += "  where  " + filter;
            }
            try
            {
                var ds = Database.ExecuteDataSet(sql);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    rValue = true;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return rValue;
        }

        /// <summary>
        /// 获取数据记录
        /// </summary>
        public DataSet GetDataSet()
        {
            string sql = "select * from " + tableName;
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
        /// 获取数据记录
        /// </summary>
        public DataSet GetDataSet(string filter)
        {
            // Unlike the parameterless overload, an empty filter yields null rather than the whole
            // table, so callers must check for null.
            if (string.IsNullOrEmpty(filter)) return null;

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

        public HelpInfo GetModel(DataRow dr)
        {
            if (dr == null)
                return null;

            HelpInfo model = new HelpInfo();

            // A DBNull field becomes an empty string under ToString, so null or empty columns
            // leave the model's default value in place.
            if (dr["ArticleID"].ToString() != "")
                model.ArticleID = Convert.ToInt32(dr["ArticleID"]);
            if (dr["Title"].ToString() != "")
                model.Title = dr["Title"].ToString();
            if (dr["Inputer"].ToString() != "")
                model.Inputer = dr["Inputer"].ToString();
            // InputTime is kept as text. If the column holds a date, ToString formats it with the
            // current culture.
            if (dr["InputTime"].ToString() != "")
                model.InputTime = dr["InputTime"].ToString();
            if (dr["Content"].ToString() != "")
                model.Content = dr["Content"].ToString();

            return model;
        }

        /// <summary>
        /// 执行一个SQL查询语句
        /// </summary>
        /// <returns>查询结果数据集</returns>
        public DataSet Query(string sql)
        {
            // Runs whatever statement text is given, not limited to this table. Empty text returns
            // null.
            if (string.IsNullOrEmpty(sql)) return null;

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

        public int Update(HelpInfo model, string filter)
        {
            // A filter is required, so an update can never lack a where clause. model must not be
            // null, since its properties are read below.
            if (string.IsNullOrEmpty(filter))
            {
                throw (new Exception("The 'filter' can not be null!"));
            }

            int rValue;
            string sql;
            sql =
                "update " + tableName +
                " set Title=@Title,Inputer=@Inputer,InputTime=@InputTime,Content=@Content  where " +
                filter;
            // Same positional order as the set clause. The filter adds no parameters of its own.
            OleDbParameter[] parameters ={
                                             Database.MakeInParam("@Title", OleDbType.VarWChar, 255, model.Title),
                                             Database.MakeInParam("@Inputer", OleDbType.VarWChar, 20, model.Inputer),
                                             Database.MakeInParam("@InputTime", OleDbType.DBTimeStamp, 8, model.InputTime),
                                             Database.MakeInParam("@Content", OleDbType.VarWChar, 0, model.Content)
                                         };
            try
            {
                rValue = Database.ExecuteNonQuery(sql, parameters);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return rValue;
        }

        #endregion
    }
}
