/*
 * Reads and writes guestbook entries in one SQL Server table whose name is fixed once, when the
 * object is built, from the configured table prefix. Writes bind every column as a named
 * parameter. Reads append caller-supplied filter text after "where" unchanged, so a filter may
 * also carry an "order by" clause. QuickSearch, KeywordsSearch and GetPassedList only build such
 * filter strings and pass them to GetDataSet(string), and GetModel then turns one returned DataRow
 * into a GuestBookInfo. All database work goes through the Database helper's ExecuteDataSet and
 * ExecuteNonQuery calls.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using MyShop.Model;

namespace MyShop.SQLServerDAL
{
    /// <summary>
    /// 数据访问类:GuestBook
    /// </summary>
    public class GuestBook:MyShop.IDAL.IGuestBook
	{
		/// <summary>
		/// Read only by the constructor, to choose the table name.
		/// </summary>
		private ConfigInfo configInfo = new ConfigInfo();
		/// <summary>
		/// Default table name, kept when the configured prefix is blank; every statement in this
		/// class is built from this field.
		/// </summary>
		private string tableName = "Obsavia_GuestBook";

		public GuestBook()
		{
		    // Trim is used only for the emptiness test and the untrimmed prefix is what gets
		    // joined, so a prefix of "Shop_" gives "Shop_GuestBook".
		    if(!string.IsNullOrEmpty(configInfo.TablePrefix.Trim()))
				tableName = configInfo.TablePrefix + "GuestBook";
		}


        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(GuestBookInfo model)
        {
            // A null model returns -1, the same value used for any failure, so callers cannot tell
            // the two apart.
            if (model == null)
            { return -1; }

            int iResult;
            // The batch inserts the row and then selects @@IDENTITY, so the new key comes back as
            // the single value of the first result set, not as an affected-row count.
            string strSql = "insert into " + tableName + "(GuestName,content,QQ,Email,HomePage,LeaveTime,Reply,Gender,IsPassed,Face) values(@GuestName,@content,@QQ,@Email,@HomePage,@LeaveTime,@Reply,@Gender,@IsPassed,@Face) ; SELECT @@IDENTITY  ";
            SqlParameter[] parameters = {
				                                  Database.MakeInParam("@GuestName",SqlDbType.NVarChar,16,model.GuestName),
				                                  Database.MakeInParam("@content",SqlDbType.NText,0,model.content),
				                                  Database.MakeInParam("@QQ",SqlDbType.NVarChar,50,model.QQ),
				                                  Database.MakeInParam("@Email",SqlDbType.NVarChar,255,model.Email),
				                                  Database.MakeInParam("@HomePage",SqlDbType.NVarChar,50,model.HomePage),
				                                  Database.MakeInParam("@LeaveTime",SqlDbType.DateTime,255,model.LeaveTime),
				                                  Database.MakeInParam("@Reply",SqlDbType.NText,0,model.Reply),
				                                  Database.MakeInParam("@Gender",SqlDbType.TinyInt,255,model.Gender),
				                                  Database.MakeInParam("@IsPassed",SqlDbType.TinyInt,4,model.IsPassed),
                                                  Database.MakeInParam("@Face",SqlDbType.TinyInt,4,model.Face)
			};


            try
            {
                // Row 0, column 0 of the first table holds the identity from the trailing select,
                // and Convert.ToInt32 turns that numeric value into an int.
                iResult = Convert.ToInt32(Database.ExecuteDataSet(strSql,parameters).Tables[0].Rows[0][0]);
            }
            catch 
            {
                // Any exception is swallowed and reported as -1, whether it comes from the
                // database or from reading an empty result.
                iResult = -1;
            }
            return iResult;
        }

        /// <summary>
		/// 删除一条记录
		/// </summary>
		public int Delete(string filter)
		{
		    int iResult = -1;
		    string strSql = "delete from " + tableName;
		    
		    // Because filter.Trim() is called, a null filter throws NullReferenceException here. A
		    // blank or whitespace filter adds no where clause, so every row in the table is
		    // deleted.
		    if(!string.IsNullOrEmpty(filter.Trim()))
		    {
		        strSql = strSql + "  where  " + filter;
		    }
		    try
		    {
		        // Database.ExecuteNonQuery's result for the delete is passed back unchanged.
		        iResult =  Database.ExecuteNonQuery(strSql);
		    }
		    catch (Exception ee)
		    {
		        throw ee;
		    }

            return iResult;
		}

		/// <summary>
		/// 判断是否存在该记录
		/// </summary>
		public bool Exist(string filter)
		{
		    bool bResult = false;
		    string strSql = "select * from " + tableName;
		    DataSet ds;
		 
		    // Unlike Delete there is no Trim here. A null or empty filter checks the whole table,
		    // and a whitespace-only filter is appended after "where" as it stands.
		    if(!string.IsNullOrEmpty(filter))
		    {
		        strSql = strSql + "  where  " + filter;
		    }

		    try
		    {
                ds = Database.ExecuteDataSet(strSql);

		        // Existence means at least one row came back; all columns of all matching rows are
		        // fetched to decide it.
		        if(ds.Tables[0].Rows.Count > 0)
		        {
		            bResult = true;
                }
		    }
		    catch (Exception ee)
		    {
		        throw ee;
		    }

            return bResult;
		}

		/// <summary>
		/// 获取数据集
		/// </summary>
		public DataSet GetDataSet()
		{
            // Unfiltered and unordered: returns every row of the table.
            string strSql = "select * from " + tableName;
            DataSet ds = new DataSet();

            try
            {
                ds = Database.ExecuteDataSet(strSql);
            }
            catch (Exception ee)
            {
                throw ee;
            }

            return ds;
		}

		public DataSet GetDataSet(string filter)
		{
		    // A null or empty filter returns null instead of an empty DataSet, so callers must
		    // pass a non-empty filter and anything reading the result must check for null.
		    if(string.IsNullOrEmpty(filter))
		        return null;
		        
            // The filter follows "where" word for word, which is what lets callers such as
            // QuickSearch add "order by GuestId Desc" to it.
            string strSql = "select * from " + tableName +  " where " + filter ;
		    
		    DataSet ds = new DataSet();
		    
		    try
		    {
                ds = Database.ExecuteDataSet(strSql);
		    }
		    catch (Exception ee)
		    {
		        throw ee;
		    }
            return ds;
		}

        public GuestBookInfo GetModel(DataRow dr)
        {
            // Each column is copied only when its string form is non-empty. DBNull.ToString()
            // gives an empty string, so NULL columns leave the model's default value. LeaveTime is
            // kept as text in the current culture's DateTime format. A column missing from the row
            // makes the DataRow indexer throw.
            if(dr == null) return null;
            GuestBookInfo model = new GuestBookInfo();
            if(dr["GuestId"].ToString() != "")
                model.GuestId = Convert.ToInt32(dr["GuestId"]);
            if(dr["GuestName"].ToString() != "")
                model.GuestName = dr["GuestName"].ToString();
            if(dr["content"].ToString() != "")
                model.content = dr["content"].ToString();
            if(dr["QQ"].ToString() != "")
                model.QQ = dr["QQ"].ToString();
            if(dr["Email"].ToString() != "")
                model.Email = dr["Email"].ToString();
            if(dr["HomePage"].ToString() != "")
                model.HomePage = dr["HomePage"].ToString();
            if(dr["LeaveTime"].ToString() != "")
                model.LeaveTime = dr["LeaveTime"].ToString();
            if(dr["Reply"].ToString() != "")
                model.Reply = dr["Reply"].ToString();
            if(dr["Gender"].ToString() != "")
                model.Gender = Convert.ToInt32(dr["Gender"]);
            if(dr["IsPassed"].ToString() != "")
                model.IsPassed = Convert.ToInt32(dr["IsPassed"]);
            if(dr["Face"].ToString() != "")
                model.Face = Convert.ToInt32(dr["Face"]);
            return model;
        }

        /// <summary>
        /// SQL语句查询
        /// </summary>
        public DataSet Query(string sql)
        {
            // The SQL runs exactly as given, against any table; null or empty returns null.
            if (string.IsNullOrEmpty(sql))
                return null;
            DataSet ds = new DataSet();
            try
            {
                ds = Database.ExecuteDataSet(sql);
            }
            catch (Exception ee)
            {
                throw ee;
            }
            return ds;
        }
        
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public int Update(GuestBookInfo model, string filter)
		{		    
		    // A filter is required, so an update never runs without a where clause; a null or
		    // empty filter throws before any SQL is built.
		    if (string.IsNullOrEmpty(filter))
		    {
		        throw new Exception("The 'filter' can not be null!");
		    }
            int iResult = -1;
		    // Every column is overwritten from the model, so a partly filled model also overwrites
		    // the columns it did not mean to change.
		    string strSql = "update " + tableName + " set " + 
                "GuestName=@GuestName,content=@content,QQ=@QQ,Email=@Email,HomePage=@HomePage,LeaveTime=@LeaveTime,Reply=@Reply,Gender=@Gender,IsPassed=@IsPassed,face=@Face" + "  where " + filter;

            SqlParameter[] parameters = {
				                                  Database.MakeInParam("@GuestName",SqlDbType.NVarChar,20,model.GuestName),
				                                  Database.MakeInParam("@content",SqlDbType.NText,0,model.content),
				                                  Database.MakeInParam("@QQ",SqlDbType.NVarChar,50,model.QQ),
				                                  Database.MakeInParam("@Email",SqlDbType.NVarChar,255,model.Email),
				                                  Database.MakeInParam("@HomePage",SqlDbType.NVarChar,50,model.HomePage),
				                                  Database.MakeInParam("@LeaveTime",SqlDbType.DateTime,8,model.LeaveTime),
				                                  Database.MakeInParam("@Reply",SqlDbType.NText,0,model.Reply),
				                                  Database.MakeInParam("@Gender",SqlDbType.TinyInt,1,model.Gender),
				                                  Database.MakeInParam("@IsPassed",SqlDbType.TinyInt,1,model.IsPassed),
				                                  Database.MakeInParam("@Face",SqlDbType.TinyInt,4,model.Face)
			};


            try
            {
                // Database.ExecuteNonQuery's result for the update is passed back unchanged.
                iResult =  Database.ExecuteNonQuery(strSql,parameters);
            }
            catch (Exception ee)
            {
                throw ee;
            }
            return iResult;
        }

        public DataSet QuickSearch(int searchType)
        {
            string filter;
            // Maps a numeric search type to a filter. Every branch orders by GuestId descending,
            // newest first, and only case 1 and the default look at IsPassed.
            switch (searchType)
            {
                case 1:
                    // Case 1: entries not yet approved (IsPassed = 0).
                    filter = " [IsPassed] = 0 order by GuestId Desc ";
                    break;
                case 2:
                    // DateDiff counts date-part boundaries crossed, so d = 0 means LeaveTime falls
                    // on the server's current calendar day, not within the last 24 hours.
                    filter = " DateDiff(d,LeaveTime,getdate()) = 0  order by GuestId Desc ";
                    break;
                case 3:
                    // Case 3: the same calendar week as the server's current date, by SQL Server's
                    // week boundaries.
                    filter = " DateDiff(wk,LeaveTime,getdate()) = 0  order by GuestId Desc ";
                    break;
                case 4:
                    // Case 4: the same calendar month as the server's current date.
                    filter = "  DateDiff(m,LeaveTime,getdate()) = 0 order by GuestId Desc ";
                    break;
                case 5:
                    // Case 5: at most three month boundaries back. For example, LeaveTime in
                    // January with today in April gives 3 and is included, while a December entry
                    // gives 4 and falls to case 6.
                    filter = "  DateDiff(m,LeaveTime,getdate()) <= 3 order by GuestId Desc ";
                    break;
                case 6:
                    filter = "  DateDiff(m,LeaveTime,getdate()) > 3  order by GuestId Desc";
                    break;
                default:
                    // Any other number, including 0 or a negative, lists approved entries, the
                    // same list GetPassedList returns.
                    filter = " [IsPassed] = 1 order by GuestId Desc  ";
                    break;
            }
            return GetDataSet(filter);
        }

	   public DataSet KeywordsSearch(string field,string keywords)
        {
            // The column name is bracket-quoted, and single quotes in the keyword are doubled so
            // it stays inside the literal. For field "content" and keyword "it's" the filter
            // becomes " [content] like '%it''s%'  order by GuestId Desc". A null keyword becomes
            // "" and matches every non-null value of the column.
            string filter = " " + QuoteColumnName(field) + " like '%" + (keywords ?? "").Replace("'", "''") + "%'  order by GuestId Desc";
            return GetDataSet(filter);
        }

        private static string QuoteColumnName(string field)
        {
            // Strips one surrounding bracket pair, doubles any remaining "]" and wraps the result
            // in brackets. So "[Email]" and "Email" both give "[Email]", "a]b" gives "[a]]b]", and
            // null gives "[]".
            string name = (field ?? "").Trim();
            if (name.StartsWith("[") && name.EndsWith("]") && name.Length >= 2)
                name = name.Substring(1, name.Length - 2);
            return "[" + name.Replace("]", "]]") + "]";
        }
        /// <summary>
        /// 获取通过审核的在线留言
        /// </summary>
        /// <returns>DataSet</returns>
        public DataSet GetPassedList()
        {
            // Approved entries, highest GuestId first; the same filter as QuickSearch's default
            // case.
            return GetDataSet(" [IsPassed] = 1   Order by  [GuestId]  Desc ");
        }
        

	}
}
