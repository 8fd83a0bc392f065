/*
 * Maps article records between ArticleInfo objects and one table, reached through the OleDb
 * provider and the shared Database helper. The constructor fixes the table name once, and every
 * method then builds SQL text against that name. Inserts and updates bind values through
 * positional parameter arrays. Reads and deletes append the caller's filter text as it is.
 * QuickSearch and KeywordsSearch assemble a filter and hand it to GetDataSet, the top-N list
 * methods hand complete statements to Query, and GetModel turns one returned DataRow back into an
 * ArticleInfo.
 */
namespace MyShop.AccessDAL
{
	using System;
	using System.Data;
	using System.Data.SqlClient;
	using System.Text;
	using MyShop.Model;
	using MyShop.IDAL;
	using System.Data.OleDb;

	/// <summary>
	/// 数据访问类:Article
	/// </summary>
	public class Article : IArticle
	{
		#region IArticle 成员

		/// <summary>
		/// Read only by the constructor, to get the table prefix.
		/// </summary>
		private ConfigInfo configInfo=new ConfigInfo();
		/// <summary>
		/// Default table name, kept when the configured prefix is empty or only whitespace.
		/// </summary>
		private string tableName="Obsavia_Article";
		public Article()
		{
			// With prefix "Shop_" the table becomes "Shop_Article", while a prefix of "  " trims
			// to empty and keeps the default. Trim is used only for the test, so the untrimmed
			// prefix is the one joined to the name.
			if(!string.IsNullOrEmpty(configInfo.TablePrefix.Trim()))
				this.tableName=configInfo.TablePrefix+"Article";
		}


		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(ArticleInfo model)
		{
			// A null model returns -1 before any SQL is built.
			if(model==null)
			{
			    return -1;
			}
		
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into " + tableName + "(");
			strSql.Append("ChannelID,ClassID,Title,Author,CopyFrom,Inputer,Editor,Keyword,Hits,CommentCount,CreateTime,OnTop,Elite,Content,DefaultPicUrl,IncludePic,Stars,Deleted,Status,IsHot");
			strSql.Append(")");
			strSql.Append("  values(");
			strSql.Append("@ChannelID,@ClassID,@Title,@Author,@CopyFrom,@Inputer,@Editor,@Keyword,@Hits,@CommentCount,@CreateTime,@OnTop,@Elite,@Content,@DefaultPicUrl,@IncludePic,@Stars,@Deleted,@Status,@IsHot");
			strSql.Append(")  ");

			// For plain text commands OleDb binds parameters by position, not by name. This array
			// must therefore follow the placeholder order of the values list exactly, and
			// reordering either side shifts values into the wrong columns without an error.
			OleDbParameter[] parameters = {
					Database.MakeInParam("@ChannelID", OleDbType.Integer, 4, model.ChannelID),
					Database.MakeInParam("@ClassID", OleDbType.Integer, 4, model.ClassID),
					Database.MakeInParam("@Title", OleDbType.VarWChar,255, model.Title),
					Database.MakeInParam("@Author", OleDbType.VarWChar,255, model.Author),
					Database.MakeInParam("@CopyFrom", OleDbType.VarWChar,255, model.CopyFrom),
					Database.MakeInParam("@Inputer", OleDbType.VarWChar, 20, model.Inputer),
					Database.MakeInParam("@Editor", OleDbType.VarWChar, 20, model.Editor),
					Database.MakeInParam("@Keyword", OleDbType.VarWChar, 255, model.Keyword),
					Database.MakeInParam("@Hits", OleDbType.Integer, 4, model.Hits),
					Database.MakeInParam("@CommentCount", OleDbType.Integer, 4, model.CommentCount),
					Database.MakeInParam("@CreateTime", OleDbType.DBTimeStamp, 8, model.CreateTime),
					Database.MakeInParam("@OnTop", OleDbType.Integer, 4, model.OnTop),
					Database.MakeInParam("@Elite", OleDbType.UnsignedTinyInt, 4, model.IsElite),
					Database.MakeInParam("@Content", OleDbType.VarWChar, 0, model.Content),
					Database.MakeInParam("@DefaultPicUrl", OleDbType.VarWChar, 255, model.DefaultPicUrl),
					Database.MakeInParam("@IncludePic", OleDbType.Integer, 4, model.IncludePic),
					Database.MakeInParam("@Stars", OleDbType.Integer, 4, model.Stars),
					Database.MakeInParam("@Deleted", OleDbType.UnsignedTinyInt, 1, model.Deleted),
					Database.MakeInParam("@Status", OleDbType.UnsignedTinyInt, 1, model.Status),
					Database.MakeInParam("@Ishot", OleDbType.UnsignedTinyInt, 1, model.IsHot)
					};


			// The returned value is whatever Database.ExecuteNonQuery writes to the out argument;
			// the statement itself does not select the new ArticleID.
			int result = 0;
			try
			{
				Database.ExecuteNonQuery(CommandType.Text, out result, strSql.ToString(), parameters);
			}
			catch(Exception ex)
			{
				throw ex ;
			}
			return result;
		}


		/// <summary>
		/// 删除符合条件的记录
		/// </summary>
		public int Delete( string filter)
		{
            // -1 is only a starting value. On success the helper's row count replaces it, and on
            // failure the exception propagates instead.
            int result = -1;
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from " + this.tableName);
			// A filter that is empty or only whitespace adds no where clause, so the delete covers
			// every row of the table. A null filter throws at Trim before any SQL runs. The filter
			// text is inserted verbatim and must be valid SQL for this table.
			if(!string.IsNullOrEmpty(filter.Trim()))
			{
				strSql.Append("  where  "+filter);
			}
			try
			{
			    result=Database.ExecuteNonQuery(strSql.ToString());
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
			bool result=false;
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select * from " + this.tableName);
			// This test does not trim, so only a null or empty filter leaves out the where clause.
			if(!string.IsNullOrEmpty(filter))
			{
				strSql.Append("  where  "+filter);
			}

			try
			{
			    // The whole matching row set is loaded and only its row count is examined; any row
			    // at all gives true.
			    DataSet ds=Database.ExecuteDataSet(strSql.ToString());
				if(ds.Tables[0].Rows.Count>0)
				{
					result=true;
				}
			}
			catch(Exception ex)
			{
				throw ex;
			}
			return result;
		}


        /// <summary>
        /// 得到数据集
        /// </summary>
        public DataSet GetDataSet()
        {
            StringBuilder strSql = new StringBuilder();
            // Returns every row of the table in no particular order.
            strSql.Append("select * from " + this.tableName);

            DataSet ds = new DataSet();
            try
            {
                ds = Database.ExecuteDataSet(strSql.ToString());
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return ds;
        }

        /// <summary>
        /// 得到数据集
        /// </summary>
        public DataSet GetDataSet(string filter)
        {
            // A null or empty filter returns null rather than an empty DataSet, so callers must
            // check for null. Everything after the where keyword comes from the filter, which may
            // also carry an order by clause; QuickSearch and KeywordsSearch rely on this.
            if (string.IsNullOrEmpty(filter))
            { 
                return null; 
            }
            StringBuilder strSql=new StringBuilder();
            strSql.Append("select * from " + this.tableName+ " where "+ filter);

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
		/// 得到一个MyShop.Model.ArticleInfo对象实体
		/// </summary>
        public ArticleInfo GetModel(DataRow dr)
		{
			// A null row gives a null model instead of an exception.
			if(dr==null)
			{
				return null;
			}
            ArticleInfo model=new ArticleInfo();
			// DBNull.ToString() yields an empty string, so each column is copied only when it
			// holds a value; a NULL column leaves that ArticleInfo property at its default.
			if(dr["ArticleID"].ToString()!="")
				{
					model.ArticleID=Convert.ToInt32(dr["ArticleID"]);
				}
			if(dr["ChannelID"].ToString()!="")
				{
					model.ChannelID=Convert.ToInt32(dr["ChannelID"]);
				}
			if(dr["ClassID"].ToString()!="")
				{
					model.ClassID=Convert.ToInt32(dr["ClassID"]);
				}
			if(dr["Title"].ToString()!="")
				{
					model.Title=dr["Title"].ToString();
				}
			if(dr["Author"].ToString()!="")
				{
					model.Author=dr["Author"].ToString();
				}
			if(dr["CopyFrom"].ToString()!="")
				{
					model.CopyFrom=dr["CopyFrom"].ToString();
				}
			if(dr["Inputer"].ToString()!="")
				{
					model.Inputer=dr["Inputer"].ToString();
				}
			if(dr["Editor"].ToString()!="")
				{
					model.Editor=dr["Editor"].ToString();
				}
			if(dr["Keyword"].ToString()!="")
				{
					model.Keyword=dr["Keyword"].ToString();
				}
			if(dr["Hits"].ToString()!="")
				{
					model.Hits=Convert.ToInt32(dr["Hits"]);
				}
			if(dr["CommentCount"].ToString()!="")
				{
					model.CommentCount=Convert.ToInt32(dr["CommentCount"]);
				}
			if(dr["CreateTime"].ToString()!="")
				{
					// CreateTime is kept as the string form of the row value, so a DateTime column
					// is formatted with the current culture.
					model.CreateTime=dr["CreateTime"].ToString();
				}
			if(dr["OnTop"].ToString()!="")
				{
					model.OnTop=Convert.ToInt32(dr["OnTop"]);
				}
			if(dr["Elite"].ToString()!="")
				{
					model.IsElite=Convert.ToInt32(dr["Elite"]);
				}
			if(dr["Content"].ToString()!="")
				{
					model.Content=dr["Content"].ToString();
				}
			if(dr["DefaultPicUrl"].ToString()!="")
				{
					model.DefaultPicUrl=dr["DefaultPicUrl"].ToString();
				}
			if(dr["IncludePic"].ToString()!="")
				{
					model.IncludePic=Convert.ToInt32(dr["IncludePic"]);
				}
			if(dr["Stars"].ToString()!="")
				{
					model.Stars=Convert.ToInt32(dr["Stars"]);
				}
			if(dr["Deleted"].ToString()!="")
				{
					model.Deleted=Convert.ToInt32(dr["Deleted"]);
				}
			if(dr["Status"].ToString()!="")
				{
					model.Status=Convert.ToInt32(dr["Status"]);
				}
			if(dr["Ishot"].ToString()!="")
				{
					model.IsHot=Convert.ToInt32(dr["IsHot"]);
				}

			return model;
		}


		/// <summary>
		/// 根据sql 语句获取数据列表
		/// </summary>
		public DataSet Query(string sql)
		{
		    // Runs the caller's SQL unchanged. Null or empty text returns null instead of a
		    // DataSet. The top-N methods below build complete statements for it.
		    if(string.IsNullOrEmpty(sql)) return null;
		
		    DataSet ds=new DataSet();
		    try
		    {
		        ds=Database.ExecuteDataSet(sql);
		    }
		    catch(Exception ex)
		    {
		        throw ex;
		    }
		    return ds;
		}


		/// <summary>
		/// 更新一条数据
		/// </summary>
		public int Update(ArticleInfo model, string filter)
		{
			// A filter is required, so an update can never fall through to every row; a null or
			// empty filter throws before any SQL is built.
			if(string.IsNullOrEmpty(filter))
			{
			    throw new Exception("The 'filter' can not be null!");
			}
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update " + tableName + " set ");
			strSql.Append("ChannelID=@ChannelID,ClassID=@ClassID,Title=@Title,Author=@Author,CopyFrom=@CopyFrom,Inputer=@Inputer,Editor=@Editor,Keyword=@Keyword,Hits=@Hits,CommentCount=@CommentCount,CreateTime=@CreateTime,OnTop=@OnTop,Elite=@Elite,Content=@Content,DefaultPicUrl=@DefaultPicUrl,IncludePic=@IncludePic,Stars=@Stars,Deleted=@Deleted,Status=@Status,IsHot=@IsHot");
			strSql.Append("  where " + filter);
			// Bound by position like the array in Add, in the order of the set clause. The filter
			// adds no placeholders, so nothing follows IsHot.
			OleDbParameter[] parameters = {
					Database.MakeInParam("@ChannelID", OleDbType.Integer, 4, model.ChannelID),
					Database.MakeInParam("@ClassID", OleDbType.Integer, 4, model.ClassID),
					Database.MakeInParam("@Title", OleDbType.VarWChar,255 ,model.Title),
					Database.MakeInParam("@Author", OleDbType.VarWChar,255 ,model.Author),
					Database.MakeInParam("@CopyFrom", OleDbType.VarWChar,255 ,model.CopyFrom),
					Database.MakeInParam("@Inputer", OleDbType.VarWChar, 20, model.Inputer),
					Database.MakeInParam("@Editor", OleDbType.VarWChar, 20, model.Editor),
					Database.MakeInParam("@Keyword", OleDbType.VarWChar, 255, model.Keyword),
					Database.MakeInParam("@Hits", OleDbType.Integer, 4, model.Hits),
					Database.MakeInParam("@CommentCount", OleDbType.Integer, 4, model.CommentCount),
					Database.MakeInParam("@CreateTime", OleDbType.DBTimeStamp, 8, model.CreateTime),
					Database.MakeInParam("@OnTop", OleDbType.Integer, 4, model.OnTop),
					Database.MakeInParam("@Elite", OleDbType.UnsignedTinyInt, 4, model.IsElite),
					Database.MakeInParam("@Content", OleDbType.VarWChar, 0, model.Content),
					Database.MakeInParam("@DefaultPicUrl", OleDbType.VarWChar, 255, model.DefaultPicUrl),
					Database.MakeInParam("@IncludePic", OleDbType.Integer, 4, model.IncludePic),
					Database.MakeInParam("@Stars", OleDbType.Integer, 4, model.Stars),
					Database.MakeInParam("@Deleted", OleDbType.UnsignedTinyInt, 1, model.Deleted),
					Database.MakeInParam("@Status", OleDbType.Integer, 1, model.Status),
					Database.MakeInParam("@Ishot", OleDbType.Integer, 1, model.IsHot)
					};

			int result = 0;
			try
			{
                // Here the result is the helper's return value, not an out argument as in Add.
                result = Database.ExecuteNonQuery(strSql.ToString(), parameters);
			}
			catch(Exception ex)
			{
				throw ex;
			}
			return result;
		}


		/// <summary>
		/// 快速搜索
		/// </summary>
		public DataSet QuickSearch(int channelId, int classId, string articleOptionFilter,  bool deleted)
		{
			// The deleted flag becomes the 1 or 0 compared against the deleted column.
			int _deleted = deleted ? 1 : 0;
			string _filter = " [channelId] = " + channelId +"";
			// A classId of -1 means no class restriction.
			_filter = classId == -1 ? _filter : _filter + " and [classId] = " + classId + "";
			// articleOptionFilter is appended verbatim after "and"; an empty or whitespace value
			// adds nothing.
			_filter = string.IsNullOrEmpty(articleOptionFilter.Trim()) ? _filter : _filter + " and " + articleOptionFilter;
			_filter += "   and [deleted] = " + _deleted + "";
			// The order by clause goes into the filter because GetDataSet places the filter after
			// where. For channelId 2, classId -1, an empty option filter and deleted false, the
			// filter is " [channelId] = 2   and [deleted] = 0   order by [articleId] Desc ".
			_filter += "   order by [articleId] Desc ";

            return GetDataSet(_filter);
		}

		/// <summary>
		/// 按关键字搜索
		/// </summary>
		public DataSet KeywordsSearch(int channelId, int classId,string articleOptionFilter,  string field, string keywords, bool deleted)
		{
			int _deleted = deleted ? 1 : 0 ;
			string _filter = " [channelId] = " + channelId +"";
			// Same channel, class and option rules as QuickSearch.
			_filter = classId == -1 ? _filter : _filter + " and [classId] = " + classId + "";
			_filter = string.IsNullOrEmpty(articleOptionFilter.Trim()) ? _filter : _filter + " and " + articleOptionFilter;
            // Removing "]" keeps the field name inside its brackets, and doubling single quotes
            // keeps the keyword inside the like literal. For example, field Title and keywords
            // O'Neil give "[Title] like '%O''Neil%'". A null field or keyword counts as empty, and
            // an empty keyword gives '%%', which matches every non-null value.
            _filter += " and  [" + (field ?? "").Replace("]", "") + "] like '%" + (keywords ?? "").Replace("'", "''") + "%'  order by   articleId desc ";
			
			return GetDataSet(_filter);
		}
		

		/// <summary>
		/// 获取最新的文章
		/// </summary>
		public DataSet GetLastArticles(int count)
		{
			// A count of 0 returns null instead of running "select top 0".
			if(count==0)
			{
                return null;
			}
			// Only rows with status=1 and Deleted=0 are returned. Rows with the highest onTop come
			// first, and ties fall back to the highest articleId. For count 5 the statement begins
			// " select top 5 * from ".
			string sql = (" select top " + count + " * from " + tableName+ " where status=1  and Deleted=0  order by  onTop Desc , articleId desc ");
			
			return Query(sql);
		}
		

		/// <summary>
		/// 获取热门文章
		/// </summary>
		public DataSet GetHotArticles(int count)
		{
			if(count==0)
			{
                return null;
			}
			// Same shape as GetLastArticles, with ishot=1 added to the conditions.
			string sql = (" select top " + count + " * from " + tableName+ " where status=1 and ishot=1  and Deleted=0   order by  onTop Desc ,articleId desc ");
			
			return Query(sql);
		}


		/// <summary>
		/// 获取推荐文章
		/// </summary>
		public DataSet GetRecommendedArticles(int count)
		{
			if(count==0)
			{
                return null;
			}
			// Same shape as GetLastArticles, restricted to rows with Elite=1.
			string sql = (" select top " + count + " * from " + tableName+ " where status=1 and Elite=1  and Deleted=0 order by  onTop Desc , articleId desc ");
			
			return Query(sql);
		}
		#endregion
	}
}
