/*
 * Reads and writes help articles in one SQL Server table, named when the object is built from the
 * configured prefix. Add and Update bind each column as a named parameter. Delete, Exist and the
 * filtered GetDataSet append caller-supplied filter text after "where". GetModel maps one returned
 * DataRow to a HelpInfo, and Query runs any SQL it is given through the same Database helper.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using MyShop.Model;

namespace MyShop.SQLServerDAL
{
	/// <summary>
    /// 数据访问类:Help
	/// </summary>
    public class Help:MyShop.IDAL.IHelp
	{
        private ConfigInfo configInfo = new ConfigInfo();
        /// <summary>
        /// Default table name, used when the configured prefix is blank; all statements below are
        /// built from it.
        /// </summary>
        private string tableName = "Obsavia_Help";

        public Help()
		{
	        // Trim is used only for the emptiness test and the prefix is joined untrimmed, so
	        // "Shop_" gives "Shop_Help".
	        if(!string.IsNullOrEmpty(configInfo.TablePrefix.Trim()))
			    tableName = configInfo.TablePrefix + "Help";
		}


        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(HelpInfo model)
        {
            // A null model returns -1, the same value Add uses for any failure.
            if (model == null)
            { return -1; }

            int iResult;
            // The insert and the identity select run as one batch, so the new ArticleID is read
            // from the first result set instead of an affected-row count.
            string strSql = "insert into " + tableName + "(Title,Inputer,InputTime,Content) " +  " values(@Title,@Inputer,@InputTime,@Content); SELECT @@IDENTITY  ";
            SqlParameter[] parameters = {
                                                  Database.MakeInParam("@Title",SqlDbType.NVarChar,255,model.Title),
                                                  Database.MakeInParam("@Inputer",SqlDbType.NVarChar,20,model.Inputer),
                                                  Database.MakeInParam("@InputTime",SqlDbType.DateTime,8,model.InputTime),
				                                  Database.MakeInParam("@Content",SqlDbType.NText,0,model.Content)
			};


            try
            {
                // Row 0, column 0 of the first table holds @@IDENTITY. Any exception, including
                // from an empty result, is caught below and turned into -1.
                iResult = Convert.ToInt32(Database.ExecuteDataSet(strSql, parameters).Tables[0].Rows[0][0]);
            }
            catch
            {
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
		    
		    // A null filter throws NullReferenceException at Trim, and a blank one leaves no where
		    // clause, so every help row is deleted.
		    if(!string.IsNullOrEmpty(filter.Trim()))
		    {
		        strSql = strSql + "  where  " + filter;
		    }
		    try
		    {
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
		 
		    // A null or empty filter tests the whole table, so true then only means the table has
		    // any row.
		    if(!string.IsNullOrEmpty(filter))
		    {
		        strSql = strSql + "  where  " + filter;
		    }

		    try
		    {
                ds = Database.ExecuteDataSet(strSql);

		        // All columns of every matching row are loaded just to count them; any row at all
		        // gives true.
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
            // Every row of the table, unordered.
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
            // Returns null, not an empty DataSet, for a null or empty filter, so the result must
            // be checked before use.
            if (string.IsNullOrEmpty(filter))
                return null;

            // The filter text follows "where" word for word, so it may end with an order by
            // clause.
            string strSql = "select * from " + tableName + " where " + filter;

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

        public HelpInfo GetModel(DataRow dr)
        {
            // Columns are copied only when their text is non-empty, so NULLs (DBNull.ToString() is
            // empty) keep HelpInfo's defaults. InputTime is stored as text, and a missing column
            // makes the indexer throw.
            if(dr == null) return null;
            HelpInfo model = new HelpInfo();
            if(dr["ArticleID"].ToString() != "")
                model.ArticleID = Convert.ToInt32(dr["ArticleID"]);
            if(dr["Title"].ToString() != "")
                model.Title = dr["Title"].ToString();
            if(dr["Inputer"].ToString() != "")
                model.Inputer = dr["Inputer"].ToString();
            if(dr["InputTime"].ToString() != "")
                model.InputTime = dr["InputTime"].ToString();
            if(dr["Content"].ToString() != "")
                model.Content = dr["Content"].ToString();
            return model;
        }
        
        /// <summary>
        /// SQL语句查询
        /// </summary>
        public DataSet Query(string sql)
        {
            // Runs the given SQL unchanged; null or empty returns null.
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
		public int Update(HelpInfo model, string filter)
		{
		    
		    // A filter is required, so the update never runs without a where clause.
		    if (string.IsNullOrEmpty(filter))
		    {
		        throw new Exception("The 'filter' can not be null!");
		    }
            int iResult = -1;
            // All four columns are rewritten from the model, so it must carry every value, not
            // only the changed ones.
            string strSql = "update " + tableName + " set " +
                "Title=@Title,Inputer=@Inputer,InputTime=@InputTime,Content=@Content" + "  where " + filter;

            SqlParameter[] parameters = {
                                                  Database.MakeInParam("@Title",SqlDbType.NVarChar,255,model.Title),
                                                  Database.MakeInParam("@Inputer",SqlDbType.NVarChar,20,model.Inputer),
                                                  Database.MakeInParam("@InputTime",SqlDbType.DateTime,8,model.InputTime),
				                                  Database.MakeInParam("@Content",SqlDbType.NText,0,model.Content)
			};


            try
            {
                // Database.ExecuteNonQuery's result is passed back unchanged.
                iResult =  Database.ExecuteNonQuery(strSql,parameters);
            }
            catch (Exception ee)
            {
                throw ee;
            }
            return iResult;
        }
	}
}
