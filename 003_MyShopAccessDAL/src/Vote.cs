/*
 * Keeps vote records in one Access table whose name the constructor fixes from
 * ConfigInfo.TablePrefix. Add and Update build their seven OLE DB parameters through
 * Database.MakeInParam, with a declared type and size for each value from a VoteInfo. GetModel
 * turns a DataRow back into a VoteInfo. Delete, Exist and GetDataSet put the caller's raw where
 * text into the SQL. Query runs whatever statement it is handed.
 */
namespace MyShop.AccessDAL
{
	using System;
	using System.Data;
	using System.Data.OleDb;
	using MyShop.IDAL;
	using MyShop.Model; 
	
	/// <summary>
	/// IVote interface 的Access数据访问构件
	/// </summary>
	public class Vote : IVote
	{
		ConfigInfo configInfo = new ConfigInfo();
		/// <summary>
		/// Default name, replaced when a non-blank prefix is configured.
		/// </summary>
		private string tableName = "Obsavia_Vote";	//表名称
		
		
		public Vote()
		{
			// A prefix of "shop_" gives "shop_Vote". A null TablePrefix throws at Trim.
			if(!string.IsNullOrEmpty(configInfo.TablePrefix.Trim()))
       		   tableName = configInfo.TablePrefix + "Vote"; 
		}

		#region IVote interface members
		
		/// <summary>
		/// 增加一条数据
		/// </summary>
		/// <param name="model">一个VoteInfo model</param>
		public int Add(VoteInfo model)
		{
			// A null model returns -1 before any SQL runs.
			if(model == null)
			{
				return -1;
			}

            // Number is written in square brackets so it is read as a column name. The parameter
            // list below must keep the same order, because binding is positional.
            string strSql = "insert into " + tableName + "(Title,Content,[Number],VoteTime,EndTime,VoteType,IsSelected)  values(@Title,@Content,@Number,@VoteTime,@EndTime,@VoteType,@IsSelected)  ";
            // The text values are declared with size 0 and the two dates with size 8. VoteType and
            // IsSelected go in as one-byte unsigned values, so they must fit 0 to 255.
            OleDbParameter[] parameters = {
                                              Database.MakeInParam("@Title",OleDbType.VarWChar,0,model.Title),
                                              Database.MakeInParam("@Content",OleDbType.VarWChar,0,model.Content),
                                              Database.MakeInParam("@Number",OleDbType.VarWChar,0,model.Number),
                                              Database.MakeInParam("@VoteTime",OleDbType.DBTimeStamp,8, model.VoteTime),
                                              Database.MakeInParam("@EndTime",OleDbType.DBTimeStamp,8,model.EndTime),                                                                                            
                                              Database.MakeInParam("@VoteType",OleDbType.UnsignedTinyInt,1, model.VoteType),
                                              Database.MakeInParam("@IsSelected",OleDbType.UnsignedTinyInt,1,model.IsSelected),
                                          };
			int ret=0;
			try
			{
                Database.ExecuteNonQuery(CommandType.Text, out ret, strSql, parameters);
			}
			catch(Exception E)
			{
				throw E;
			}
			return ret;
		}
				
		/// <summary>
		/// 删除指定表符合条件的数据
		/// </summary>
		/// <param name="filter">一个筛选条件</param>
		public int Delete(string filter)
		{
			int result = -1;
			
			string strSql = "delete from " + tableName;

			// A null filter throws at Trim. A blank filter deletes all votes.
			if(!string.IsNullOrEmpty(filter.Trim()))
			{
				strSql = strSql + "  where  " + filter ;
			}
			
			try
			{
				result = Database.ExecuteNonQuery(strSql);
			}
			catch(Exception E)
			{
				throw E;
			}
			
			return result;
		}

		/// <summary>
		/// 判断记录是否存在
		/// </summary>
		/// <param name="filter">一个SQL查询条件</param>
		public bool Exist(string filter)
		{
			bool result = false;
			
			string strSql = "select * from " + tableName ;
			// Only null or empty omits the where clause. Any returned row makes the result true.
			if(!string.IsNullOrEmpty(filter))
			{
				strSql = strSql + "  where  " + filter ;
			}
			
			try
			{
				DataSet myDataSet = Database.ExecuteDataSet(strSql);
				if(myDataSet.Tables[0].Rows.Count > 0)
				{
					result = true;
				}
			}
			catch(Exception E)
			{
				throw E;
			}
			
			return result;
		}

		/// <summary>
		/// 查询数据,返回DataSet
		/// </summary>
		public DataSet GetDataSet()
		{
			string strSql = "select * from " + tableName;
					
			DataSet ds = new DataSet();
			try
			{
				ds = Database.ExecuteDataSet(strSql);
			}
			catch(Exception E)
			{
				throw E;
			}
			
			return ds;
		}

		/// <summary>
		/// 查询数据,返回DataSet
		/// </summary>
		/// <param name="filter">一个SQL查询条件</param>
		public DataSet GetDataSet(string filter)
		{
            // A blank filter returns null, so callers must check before using the result.
            if (string.IsNullOrEmpty(filter)) return null;

			string strSql = "select * from " + tableName + " where " + filter;
					
			DataSet ds = new DataSet();
			try
			{
				ds = Database.ExecuteDataSet(strSql);
			}
			catch(Exception E)
			{
				throw E;
			}
			
			return ds;
		}
		
		/// <summary>
		/// 根据DataRow构建一个Model实例
		/// </summary>
        /// <param name="dr">数据记录</param>
		public VoteInfo GetModel(DataRow dr)
		{
            // DBNull gives empty text, so null columns keep the VoteInfo defaults. Convert.ToInt32
            // throws on values it can't convert.
            if (dr == null) return null;

            VoteInfo model = new VoteInfo();

            if (dr["ID"].ToString() != "")
                model.ID = Convert.ToInt32(dr["ID"]);

            if (dr["Title"].ToString() != "")
                model.Title = dr["Title"].ToString();

            if (dr["Content"].ToString() != "")
                model.Content = dr["Content"].ToString();

            if (dr["Number"].ToString() != "")
                model.Number = dr["Number"].ToString();

            // Both times are kept as the text form of the stored value.
            if (dr["VoteTime"].ToString() != "")
                model.VoteTime = dr["VoteTime"].ToString();

            if (dr["EndTime"].ToString() != "")
                model.EndTime = dr["EndTime"].ToString();

            if (dr["VoteType"].ToString() != "")
                model.VoteType = Convert.ToInt32(dr["VoteType"]);

            if (dr["IsSelected"].ToString() != "")
                model.IsSelected = Convert.ToInt32(dr["IsSelected"]);
            
			return model;
		}

		/// <summary>
        /// 按指定SQL语句查询
        /// </summary>
        /// <param name="sql">SQL语句</param>
		public DataSet Query(string sql)
        {
            // The statement runs as given, and blank text returns null.
            if (string.IsNullOrEmpty(sql)) return null;

            DataSet ds = new DataSet();
			try
			{
                ds = Database.ExecuteDataSet(sql);
			}
			catch(Exception E)
			{
				throw E;
			}
			
			return ds;
		}		
		
		/// <summary>
		/// 更新一条数据
		/// </summary>
		/// <param name="filter">筛选条件</param>
		/// <param name="model">一个VoteInfo model</param>
		public int Update(VoteInfo model, string filter)
		{
            // Refused without a filter, because an update with no where clause would apply to
            // every vote.
            if (string.IsNullOrEmpty(filter))
            {
                throw new Exception("The 'filter' can not be null!");
            }
           
            int result;
            // All seven columns are replaced from the model. A null model throws a
            // NullReferenceException while the parameters are built.
            string strSql = "update " + tableName + " set [Title]=@Title,[Content]=@Content,[Number]=@Number,VoteTime=@VoteTime,EndTime=@EndTime,VoteType=@VoteType,IsSelected=@IsSelected  where " + filter;
            OleDbParameter[] parameters = {
                                              Database.MakeInParam("@Title",OleDbType.VarWChar,0,model.Title),
                                              Database.MakeInParam("@Content",OleDbType.VarWChar,0,model.Content),
                                              Database.MakeInParam("@Number",OleDbType.VarWChar,0,model.Number),
                                              Database.MakeInParam("@VoteTime",OleDbType.DBTimeStamp,8, model.VoteTime),
                                              Database.MakeInParam("@EndTime",OleDbType.DBTimeStamp,8,model.EndTime),                                                                                            
                                              Database.MakeInParam("@VoteType",OleDbType.UnsignedTinyInt,1, model.VoteType),
                                              Database.MakeInParam("@IsSelected",OleDbType.UnsignedTinyInt,1,model.IsSelected),
                                          };

			try
			{
                result = Database.ExecuteNonQuery(strSql, parameters);
			}
			catch(Exception E)
			{
				throw E;
			}
			return result;
        } 
        #endregion		
    }
}
