/*
 * Reads and writes one article table, turning its rows into ArticleInfo objects and back through
 * SQL text run by the Database helper. The constructor fixes the table name once, either the
 * default or the configured prefix plus "Article", and every statement is built on that name.
 * Filter arguments are raw SQL predicate text placed after WHERE, so callers write the conditions
 * themselves. QuickSearch, KeywordsSearch and the three listing methods build such text and pass
 * it to GetDataSet or Query. GetModel turns the returned rows into ArticleInfo instances, and Add
 * returns the new identity or -1.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using MyShop.IDAL;
using MyShop.Model;

namespace MyShop.SQLServerDAL
{
    public class Article : IArticle
    {
        /// <summary>
        /// Used only by the constructor, to read TablePrefix.
        /// </summary>
        ConfigInfo configInfo = new ConfigInfo();
        /// <summary>
        /// Every statement in the class is built by concatenating this name, so it must stay a
        /// plain table identifier.
        /// </summary>
        private string tableName = "Obsavia_Article";

        public Article()
        {
            // A prefix of only spaces counts as empty and keeps the default name. Otherwise the
            // untrimmed prefix is joined to "Article", so prefix "Shop_" gives "Shop_Article".
            // Trim throws if TablePrefix is null.
            if (!string.IsNullOrEmpty(configInfo.TablePrefix.Trim()))
                tableName = configInfo.TablePrefix + "Article";
        }
        #region IArticle 成员

        /// <summary>
        /// Returns the new row's identity, or -1 when the model is null or when anything in the
        /// insert or the conversion throws, because the bare catch swallows every exception.
        /// </summary>
        public int Add(ArticleInfo model)
        {
            if (model == null)
            {
                return -1;
            }
            else
            {
                int result;

                // ArticleID is not in the column list, so the database generates it. The trailing
                // SELECT makes the batch return that identity as a result set, which is why
                // ExecuteDataSet is used and not a non-query call.
                string sql = "insert into " + tableName + "(ChannelID,ClassID,Title,Author,CopyFrom,Inputer,Editor,Keyword,Hits,CommentCount,CreateTime,OnTop,Elite,Content,DefaultPicUrl,IncludePic,Stars,Deleted,Status,IsHot) " +
                    " values(@ChannelID,@ClassID,@Title,@Author,@CopyFrom,@Inputer,@Editor,@Keyword,@Hits,@CommentCount,@CreateTime,@OnTop,@Elite,@Content,@DefaultPicUrl,@IncludePic,@Stars,@Deleted,@Status,@IsHot); SELECT @@IDENTITY  ";
                // Each parameter is built from a name, SQL type, size and model value. CreateTime,
                // which GetModel fills as text, goes into a DateTime parameter, so it must convert
                // to a date or the insert fails and Add returns -1.
                SqlParameter[] parm = 
                { 
                    Database.MakeInParam("@ChannelID", SqlDbType.Int,4,model.ChannelID),
                    Database.MakeInParam("@ClassID",SqlDbType.Int,4,model.ClassID),
                    Database.MakeInParam("@Title",SqlDbType.NVarChar,255,model.Title),
                    Database.MakeInParam("@Author",SqlDbType.NVarChar,255,model.Author),
                    Database.MakeInParam("@CopyFrom",SqlDbType.NVarChar,255,model.CopyFrom),
                    Database.MakeInParam("@Inputer",SqlDbType.NVarChar,20,model.Inputer),
                    Database.MakeInParam("@Editor",SqlDbType.NVarChar,20,model.Editor),
                    Database.MakeInParam("@Keyword",SqlDbType.NVarChar,255,model.Keyword),
                    Database.MakeInParam("@Hits",SqlDbType.Int,4,model.Hits),
                    Database.MakeInParam("@CommentCount",SqlDbType.Int,4,model.CommentCount),
                    Database.MakeInParam("@CreateTime",SqlDbType.DateTime,8,model.CreateTime),
                    Database.MakeInParam("@OnTop",SqlDbType.Int,4,model.OnTop),
                    Database.MakeInParam("@Elite",SqlDbType.TinyInt,4,model.IsElite),
                    Database.MakeInParam("@Content",SqlDbType.NText,0,model.Content),
                    Database.MakeInParam("@DefaultPicUrl",SqlDbType.NVarChar,255,model.DefaultPicUrl),
                    Database.MakeInParam("@IncludePic",SqlDbType.Int,4,model.IncludePic),
                    Database.MakeInParam("@Stars",SqlDbType.Int,4,model.Stars),
                    Database.MakeInParam("@Deleted",SqlDbType.TinyInt,1,model.Deleted),
                    Database.MakeInParam("@Status",SqlDbType.TinyInt,1,model.Status),
                    Database.MakeInParam("@Ishot",SqlDbType.TinyInt,1,model.IsHot)
                
                };
                try
                {
                    // The identity is the first cell of the first row of the first table returned
                    // by the batch.
                    result = Convert.ToInt32(Database.ExecuteDataSet(sql, parm).Tables[0].Rows[0][0]);
                }
                catch
                {
                    result = -1;
                }
                return result;

            }
        }

        /// <summary>
        /// Deletes the rows matching the filter and returns the value Database.ExecuteNonQuery
        /// reports.
        /// </summary>
        public int Delete(string filter)
        {
            int result = -1;
            string sql = "delete from " + tableName;
            // An empty or whitespace filter adds no WHERE and deletes every row of the table. A
            // null filter throws at Trim before any SQL runs.
            if (!string.IsNullOrEmpty(filter.Trim()))
            {
                sql += "  where  " + filter;
            }
            try
            {
                // Unlike Add, failures here reach the caller through the rethrow.
                result = Database.ExecuteNonQuery(sql);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return result;
        }

        /// <summary>
        /// Returns true when at least one row matches. It fetches every matching row only to count
        /// them, so the cost grows with the number of matches.
        /// </summary>
        public bool Exist(string filter)
        {
            bool result = false;
            string sql = "select * from " + tableName;
            DataSet ds;

            // With a null or empty filter, the method only checks whether the table has any row at
            // all.
            if (!string.IsNullOrEmpty(filter))
            {
                sql += "  where  " + filter;
            }
            try
            {
                ds = Database.ExecuteDataSet(sql);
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
        /// Returns every row of the table, with no filter and no ordering.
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

        public DataSet GetDataSet(string filter)
        {
            // A null or empty filter returns null and not the whole table, so callers must check
            // for null. Because the text follows WHERE directly, it can end with an ORDER BY, as
            // QuickSearch relies on.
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
        /// Returns null for a null row. The row must contain every column read below, or the
        /// indexer throws.
        /// </summary>
        public ArticleInfo GetModel(DataRow dr)
        {

            if (dr == null)
                return null;
            //实例并初始化对像
            ArticleInfo model = new ArticleInfo();

            // A column is copied only when its text is non-empty. DBNull converts to an empty
            // string, so a null column leaves the property at its default. An empty string column
            // does the same.
            if (dr["ArticleID"].ToString() != "")
                model.ArticleID = Convert.ToInt32(dr["ArticleID"]);
            if (dr["ChannelID"].ToString() != "")
                model.ChannelID = Convert.ToInt32(dr["ChannelID"]);
            if (dr["ClassID"].ToString() != "")
                model.ClassID = Convert.ToInt32(dr["ClassID"]);
            if (dr["Title"].ToString() != "")
                model.Title = dr["Title"].ToString();
            if (dr["Author"].ToString() != "")
                model.Author = dr["Author"].ToString();
            if (dr["CopyFrom"].ToString() != "")
                model.CopyFrom = dr["CopyFrom"].ToString();
            if (dr["Inputer"].ToString() != "")
                model.Inputer = dr["Inputer"].ToString();
            if (dr["Editor"].ToString() != "")
                model.Editor = dr["Editor"].ToString();
            if (dr["Keyword"].ToString() != "")
                model.Keyword = dr["Keyword"].ToString();
            if (dr["Hits"].ToString() != "")
                model.Hits = Convert.ToInt32(dr["Hits"]);
            if (dr["CommentCount"].ToString() != "")
                model.CommentCount = Convert.ToInt32(dr["CommentCount"]);
            // The time is kept as text in the form that the value's ToString gives under the
            // current culture.
            if (dr["CreateTime"].ToString() != "")
                model.CreateTime = dr["CreateTime"].ToString();
            if (dr["OnTop"].ToString() != "")
                model.OnTop = Convert.ToInt32(dr["OnTop"]);
            if (dr["Elite"].ToString() != "")
                model.IsElite = Convert.ToInt32(dr["Elite"]);
            if (dr["Content"].ToString() != "")
                model.Content = dr["Content"].ToString();
            if (dr["DefaultPicUrl"].ToString() != "")
                model.DefaultPicUrl = dr["DefaultPicUrl"].ToString();
            if (dr["IncludePic"].ToString() != "")
                model.IncludePic = Convert.ToInt32(dr["IncludePic"]);
            if (dr["Stars"].ToString() != "")
                model.Stars = Convert.ToInt32(dr["Stars"]);
            if (dr["Deleted"].ToString() != "")
                model.Deleted = Convert.ToInt32(dr["Deleted"]);
            if (dr["Status"].ToString() != "")
                model.Status = Convert.ToInt32(dr["Status"]);
            if (dr["Ishot"].ToString() != "")
                model.IsHot = Convert.ToInt32(dr["IsHot"]);
            return model;

        }

        /// <summary>
        /// Runs any SQL text passed in and returns its result sets. Null or empty text returns
        /// null, and execution errors reach the caller.
        /// </summary>
        public DataSet Query(string sql)
        {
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
        /// Overwrites every listed column in all rows matching the filter. Any model field left
        /// unset writes its default over the stored value.
        /// </summary>
        public int Update(ArticleInfo model, string filter)
        {
            // Requiring a filter means this method can never update the whole table without a
            // condition.
            if (string.IsNullOrEmpty(filter))
            {
                throw new Exception("The 'filter' can not be null!");
            }


            int result;
            // The column list and the parameters below must stay paired by name. Adding a column
            // means changing both.
            string sql = "update " + tableName + " set ChannelID=@ChannelID,ClassID=@ClassID,Title=@Title,Author=@Author,CopyFrom=@CopyFrom,Inputer=@Inputer,Editor=@Editor,Keyword=@Keyword,Hits=@Hits,CommentCount=@CommentCount,CreateTime=@CreateTime,OnTop=@OnTop,Elite=@Elite,Content=@Content,DefaultPicUrl=@DefaultPicUrl,IncludePic=@IncludePic,Stars=@Stars,Deleted=@Deleted,Status=@Status,IsHot=@IsHot " + " where " + filter;
            SqlParameter[] parm = 
                { 
                    Database.MakeInParam("@ChannelID",SqlDbType.Int,4,model.ChannelID),
                    Database.MakeInParam("@ClassID",SqlDbType.Int,4,model.ClassID),
                    Database.MakeInParam("@Title",SqlDbType.NVarChar,255,model.Title),
                    Database.MakeInParam("@Author",SqlDbType.NVarChar,255,model.Author),
                    Database.MakeInParam("@CopyFrom",SqlDbType.NVarChar,255,model.CopyFrom),
                    Database.MakeInParam("@Inputer",SqlDbType.NVarChar,20,model.Inputer),
                    Database.MakeInParam("@Editor",SqlDbType.NVarChar,20,model.Editor),
                    Database.MakeInParam("@Keyword",SqlDbType.NVarChar,255,model.Keyword),
                    Database.MakeInParam("@Hits",SqlDbType.Int,4,model.Hits),
                    Database.MakeInParam("@CommentCount",SqlDbType.Int,4,model.CommentCount),
                    Database.MakeInParam("@CreateTime",SqlDbType.DateTime,8,model.CreateTime),
                    Database.MakeInParam("@OnTop",SqlDbType.Int,4,model.OnTop),
                    Database.MakeInParam("@Elite",SqlDbType.TinyInt,4,model.IsElite),
                    Database.MakeInParam("@Content",SqlDbType.NText,0,model.Content),
                    Database.MakeInParam("@DefaultPicUrl",SqlDbType.NVarChar,255,model.DefaultPicUrl),
                    Database.MakeInParam("@IncludePic",SqlDbType.Int,4,model.IncludePic),
                    Database.MakeInParam("@Stars",SqlDbType.Int,4,model.Stars),
                    Database.MakeInParam("@Deleted",SqlDbType.TinyInt,1,model.Deleted),
                    Database.MakeInParam("@Status",SqlDbType.Int,1,model.Status),
                    Database.MakeInParam("@Ishot",SqlDbType.Int,1,model.IsHot)
                
                };
            // Returns the value Database.ExecuteNonQuery reports, and failures reach the caller.
            try
            {
                result = Database.ExecuteNonQuery(sql, parm);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return result;
        }
        /// <summary>
        /// 快速搜索
        /// </summary>
        /// <param name="channelId"></param>
        /// <param name="classId"></param>
        /// <param name="deleted"></param>
        /// <returns></returns>
        public DataSet QuickSearch(int channelId,int classId,string articleOptionFilter, bool deleted)
        {
            // The flag becomes 1 or 0 so it can be compared with the deleted column.
            int intDel = deleted ? 1 : 0;
            string strSql = " [channelId] = " + channelId;
            // A classId of -1 means no class condition is added.
            strSql = classId == -1 ? strSql : strSql + " and [classId] = " + classId;
            // Extra predicate text is joined with AND. Empty or whitespace text adds nothing, and
            // null throws at Trim.
            strSql = String.IsNullOrEmpty(articleOptionFilter.Trim()) ? strSql : strSql + " and " + articleOptionFilter;
            // Example: channelId 3, classId -1, an empty option and deleted false give "
            // [channelId] = 3   and [deleted] = 0   order by [articleId] Desc ", which lists the
            // highest ids first.
            strSql = strSql + "   and [deleted] = " + intDel + "   order by [articleId] Desc ";
            // The ORDER BY travels inside the filter, which GetDataSet places after WHERE.
            return GetDataSet(strSql);
        }

        /// <summary>
        /// Uses the same channel, class and option conditions as QuickSearch, plus a substring
        /// match of keywords in the column named by field, ordered by descending articleId.
        /// </summary>
        public DataSet KeywordsSearch(int channelId, int classId, string articleOptionFilter, string field, string keywords, bool deleted)
        {
            int intDel = deleted ? 1 : 0;
            string strSql = " [channelId] = " + channelId;
            strSql = classId == -1 ? strSql : strSql + " and [classId] = " + classId;
            strSql = String.IsNullOrEmpty(articleOptionFilter.Trim()) ? strSql : strSql + " and " + articleOptionFilter;
            // Field is wrapped in brackets with any ] doubled, and each ' in keywords is doubled.
            // A null for either becomes empty. Example: field "Title" and keywords "O'Neil" give
            // "[Title] like '%O''Neil%'". Only quotes are escaped, so % and _ in keywords still
            // act as wildcards.
            strSql = strSql + " and  [" + (field ?? "").Replace("]", "]]") + "] like '%" + (keywords ?? "").Replace("'", "''") + "%'  order by   articleId desc ";
            return GetDataSet(strSql);
        }

        /// <summary>
        /// 最新文章
        /// </summary>
        /// <param name="count"></param>
        /// <returns></returns>
        public DataSet GetLastArticles(int count)
        {
            // A count of 0 returns null. Any other count goes straight into TOP.
            if (count == 0)
                return null;

            // Only rows with status 1 and Deleted 0 are returned. Higher onTop values come first,
            // then the highest articleId.
            string strSql = " select top " + count + " * from " + tableName + " where status=1  and Deleted=0  order by  onTop Desc , articleId desc ";
            return Query(strSql);
        }
        /// <summary>
        /// 热门文章
        /// </summary>
        /// <param name="count"></param>
        /// <returns></returns>
        public DataSet GetHotArticles(int count)
        {
            if (count == 0)
                return null;

            // Uses the same rules as GetLastArticles, with only rows where ishot is 1.
            string strSql = " select top " + count + " * from " + tableName + " where status=1 and ishot=1  and Deleted=0   order by  onTop Desc ,articleId desc ";
            return Query(strSql);
        }
        /// <summary>
        /// 精华文章
        /// </summary>
        /// <param name="count"></param>
        /// <returns></returns>
        public DataSet GetRecommendedArticles(int count)
        {
            if (count == 0)
                return null;

            // Uses the same rules as GetLastArticles, with only rows where Elite is 1.
            string strSql = " select top " + count + " * from " + tableName + " where status=1 and Elite=1  and Deleted=0 order by  onTop Desc , articleId desc ";
            return Query(strSql);
        }
        #endregion
    }
}
