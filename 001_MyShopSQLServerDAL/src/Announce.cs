/*
 * Stores and queries announcements in one table whose name is fixed from a configured prefix at
 * construction. The basic methods follow the admin data class: Add and Update send an
 * AnnounceInfo's six fields as parameters, the other methods hand SQL text to the shared Database
 * helper, and GetModel maps a returned row back into an AnnounceInfo. The search methods only
 * build a WHERE-clause string, including its ORDER BY, and pass it to GetDataSet(string). Their
 * text is never empty, so they never hit its null return.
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
	/// 数据访问类:Announce
	/// </summary>
	public class Announce:IAnnounce
	{
        /// <summary>
        /// Only the constructor reads this field.
        /// </summary>
        MyShop.Model.ConfigInfo configInfo = new MyShop.Model.ConfigInfo();
        private string tableName = "Obsavia_Announce";

        public Announce()
		{
            // A prefix that is non-empty after trimming replaces the whole default. For example,
            // "Shop_" gives "Shop_Announce".
            if (!string.IsNullOrEmpty(configInfo.TablePrefix.Trim())) tableName = configInfo.TablePrefix + "Announce";
        }

        #region  基本方法

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(MyShop.Model.AnnounceInfo model)
        {
            // A null model returns -1, the same value a failed insert returns.
            if (model == null)
            {
                return -1;
            }
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into "+tableName+"(");
            strSql.Append("title,content,author,addTime,isSelected,outTime)");
            strSql.Append(" values(");
            strSql.Append("@title,@content,@author,@addTime,@isSelected,@outTime) ");
            // @@IDENTITY yields the id just generated in this session, and Add reads it back as
            // its result.
            strSql.Append(" ; SELECT @@IDENTITY  ");
            SqlParameter[] parameters = {
					new SqlParameter("@title", SqlDbType.NVarChar),
					new SqlParameter("@content", SqlDbType.NVarChar),
					new SqlParameter("@author", SqlDbType.NVarChar),
					new SqlParameter("@addTime", SqlDbType.DateTime),
					new SqlParameter("@isSelected", SqlDbType.NVarChar),
					new SqlParameter("@outTime", SqlDbType.NVarChar)};
            parameters[0].Value = model.Title;
            parameters[1].Value = model.Content;
            parameters[2].Value = model.Author;
            // AddTime is a string in the model and is converted to DateTime only when the command
            // runs. Text that won't parse makes the insert fail, and Add returns -1.
            parameters[3].Value = model.AddTime;
            // IsSelected and OutTime are ints in the model, but they go out as NVarChar text, so 7
            // is sent as "7".
            parameters[4].Value = model.IsSelected;
            parameters[5].Value = model.OutTime;
            int result;
            try
            {
                result = Convert.ToInt32(Database.ExecuteDataSet(strSql.ToString(), parameters).Tables[0].Rows[0][0]);
            }
            catch
            {
                // Every failure, including an empty result set, is flattened to -1.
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
            // An empty or whitespace-only filter appends no WHERE clause, so every announcement is
            // deleted. A null filter throws at Trim before any SQL runs.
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

            // The filter is not trimmed here. A null or empty filter asks only whether the table
            // has any row.
            if (!string.IsNullOrEmpty(filter))
            {
                strSql.Append("  where  " + filter);
            }
            try
            {
                DataSet dataSet = Database.ExecuteDataSet(strSql.ToString());
                // All matching rows are fetched just to test for at least one.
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
            // A null or empty filter returns null instead of all rows.
            if (string.IsNullOrEmpty(filter))
                return null;

            StringBuilder strSql = new StringBuilder();
            // The filter is pasted after WHERE, which is what lets the search methods below end it
            // with ORDER BY.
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
        public MyShop.Model.AnnounceInfo GetModel(DataRow dr)
        {
            if (dr == null)
                return null;
            MyShop.Model.AnnounceInfo model = new MyShop.Model.AnnounceInfo();

            // DBNull turns into empty text, so NULL columns keep the model's defaults. A lookup
            // such as "id" still finds an Id column because DataRow name lookup falls back to a
            // case-insensitive match.
            if (dr["id"].ToString() != "")
                model.Id = Convert.ToInt32(dr["id"].ToString());

            if (dr["title"].ToString() != "")
                model.Title = dr["title"].ToString();

            if (dr["content"].ToString() != "")
                model.Content = dr["content"].ToString();

            if (dr["author"].ToString() != "")
                model.Author = dr["author"].ToString();

            // AddTime stays in its culture-formatted string form.
            if (dr["addTime"].ToString() != "")
                model.AddTime = dr["addTime"].ToString() ;

            if (dr["isSelected"].ToString() != "")
                model.IsSelected = Convert.ToInt32(dr["isSelected"]);

            // outTime is parsed from its text, so a non-numeric value throws a FormatException out
            // of GetModel.
            if (dr["outTime"].ToString() != "")
                model.OutTime = Convert.ToInt32(dr["outTime"].ToString());
            return model;
        }


        /// <summary>
        /// 执行指定SQL语句
        /// </summary>
        /// <param name="sql">SQL语句</param>
        /// <returns>返回查询结果</returns>
        public DataSet Query(string sql)
        {
            // Runs the caller's SQL unchanged. Null or empty SQL returns null.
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
        public int Update(MyShop.Model.AnnounceInfo model, string filter)
        {
            // An empty filter throws here, whereas Delete with an empty filter clears the table.
            if (string.IsNullOrEmpty(filter))
            {
                throw new Exception("The 'filter' can not be null!");
            }
            StringBuilder strSql=new StringBuilder();
            // All six columns are overwritten from the model. Load the row through GetModel first
            // if only part of it should change.
            strSql.Append("update "+tableName+" set ");
            strSql.Append("title=@title,");
            strSql.Append("content=@content,");
            strSql.Append("author=@author,");
            strSql.Append("addTime=@addTime,");
            strSql.Append("isSelected=@isSelected,");
            strSql.Append("outTime=@outTime ");
            strSql.Append(" where "+filter);
            SqlParameter[] parameters = {
					new SqlParameter("@title", SqlDbType.NVarChar),
					new SqlParameter("@content", SqlDbType.NVarChar),
					new SqlParameter("@author", SqlDbType.NVarChar),
					new SqlParameter("@addTime", SqlDbType.DateTime),
					new SqlParameter("@isSelected", SqlDbType.NVarChar),
					new SqlParameter("@outTime", SqlDbType.NVarChar)};
            parameters[0].Value = model.Title;
            parameters[1].Value = model.Content;
            parameters[2].Value = model.Author;
            parameters[3].Value = model.AddTime;
            parameters[4].Value = model.IsSelected;
            parameters[5].Value = model.OutTime;

            int result;
            try
            {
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

        /// <summary>
        /// Maps searchType to a fixed filter. DateDiff counts calendar boundaries crossed between
        /// addTime and now, not elapsed time.
        /// </summary>
        public DataSet QuickSearch(int searchType)
        {
            string filter;
            switch (searchType)
            {
                // Type 1 returns only rows flagged IsSelected = 1, newest Id first.
                case 1:
                    filter = " [IsSelected] = 1 order by Id Desc";
                    break;
                case 2:
                    // Type 2 returns rows added on today's calendar date. A row added at 23:59
                    // yesterday gives DateDiff 1 and is excluded a minute later.
                    filter = " DateDiff(d,addTime,getdate()) = 0  order by Id Desc ";
                    break;
                case 3:
                    // Type 3 returns rows added since the last week boundary.
                    filter = " DateDiff(wk,addTime,getdate()) = 0  order by Id Desc ";
                    break;
                case 4:
                    // Type 4 returns rows added in the current calendar month.
                    filter = "  DateDiff(m,addTime,getdate()) = 0 order by Id Desc ";
                    break;
                case 5:
                    // Type 5 returns rows at most three month boundaries back, so in April it
                    // keeps January through April. This range also contains the rows of types 2 to
                    // 4.
                    filter = "  DateDiff(m,addTime,getdate()) <= 3 order by Id Desc ";
                    break;
                default:
                    // Any other value, including 0 and negative numbers, returns rows more than
                    // three month boundaries back. In April, that means December or earlier.
                    filter = "  DateDiff(m,addTime,getdate()) > 3  order by Id Desc";
                    break;
            }

            return GetDataSet(filter);
        }

        public DataSet KeywordsSearch(string field, string keywords)
        {
            // Builds a bracket-quoted column name. A null field becomes empty, leading [ and
            // trailing ] characters are stripped, and inner ] characters are doubled. For example,
            // "[title]" gives [title] and "a]b" gives [a]]b].
            string column = "[" + (field ?? "").Trim().TrimStart('[').TrimEnd(']').Replace("]", "]]") + "]";
            // Single quotes in the keyword are doubled so they stay inside the literal, so O'Neil
            // becomes '%O''Neil%'. The % and _ characters pass through and still act as LIKE
            // wildcards. A null keyword yields '%%', which matches every non-null value.
            string filter=" "+column+" like '%"+(keywords ?? "").Replace("'", "''")+"%'  order by Id Desc";
            return GetDataSet(filter);
        }

        public DataSet GetList()
        {
            // Keeps announcements whose age in day boundaries is still below their own outTime.
            // For example, a row added 2 days ago with outTime 7 gives 2 < 7 and is listed.
            // Results are ordered by ascending Id, unlike the searches.
            return GetDataSet(" DateDiff(d,addTime,getdate()) < [outTime]   Order by  [Id]  ");
        }
        #endregion  扩展方法
	}
}
