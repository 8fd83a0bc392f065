/*
 * Stores and reads delivery records tied to orders. DeliverItemInfo objects become parameterised
 * insert and update statements, and returned rows are turned back into objects. The table name is
 * settled once in the constructor from the configured prefix. Filters given to delete, exist,
 * select and update are appended as raw SQL after a where keyword. The two search methods skip the
 * table name and call stored procedures named from the prefix, returning the DataSet that
 * Database.RunProc hands back. Failures reach the caller, except in Add, which returns -1.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using MyShop.IDAL;
using MyShop.Model;

namespace MyShop.SQLServerDAL
{
	/// <summary>
	/// Summary description for DeliverItem.
	/// </summary>
	public class DeliverItem:IDeliverItem
	{
		//调用数据层的类
		ConfigInfo configInfo = new ConfigInfo();
		/// <summary>
		/// Default table name, kept unless the constructor finds a non-blank prefix.
		/// </summary>
		string tableName="Obsavia_DeliverItem";

		public DeliverItem()
		{
			// The prefix is tested trimmed but joined untrimmed, so "Shop_" yields
			// "Shop_DeliverItem"; a blank prefix keeps the default.
			if(!string.IsNullOrEmpty(configInfo.TablePrefix.Trim()))
				tableName = configInfo.TablePrefix + "DeliverItem";
		}

		/// <summary>
		/// 新增记录
		/// </summary>
		/// <param name="model">要插入记录的实体对象</param>
		/// <returns>返回新增记录的ID</returns>
		public int Add(DeliverItemInfo model)
		{
			if (model==null)
			{
				// A null model returns the same -1 as a failed insert.
				return -1;
			}

			// The insert and SELECT @@IDENTITY run as one batch so the new DeliverID comes back as
			// the single cell of the result.
			string sql="insert into "+ tableName + "(orderID,deliverDate,deliverDirection,handlerName,expressCompany,expressNumber,inputer,remark,received) "
				 		+" values(@orderID,@deliverDate,@deliverDirection,@handlerName,@expressCompany,@expressNumber,@inputer,@remark,@received); SELECT @@IDENTITY  ";
			SqlParameter[] param={				
									new SqlParameter("@orderID",SqlDbType.Int),
									new SqlParameter("@deliverDate",SqlDbType.NVarChar),
									new SqlParameter("@deliverDirection",SqlDbType.Int),
									new SqlParameter("@handlerName",SqlDbType.NVarChar),
									new SqlParameter("@expressCompany",SqlDbType.NVarChar),
									new SqlParameter("@expressNumber",SqlDbType.NVarChar),
									new SqlParameter("@inputer",SqlDbType.NVarChar),
									new SqlParameter("@remark",SqlDbType.NVarChar),
									new SqlParameter("@received",SqlDbType.Int)};
			// Each value is bound by array index, so this order must match both the column list
			// and the parameter array; deliverDate is sent as text, not as a date.
			param[0].Value = model.OrderID;
			param[1].Value = model.DeliverDate;
			param[2].Value = model.DeliverDirection;
			param[3].Value = model.HandlerName;
			param[4].Value = model.ExpressCompany;
			param[5].Value = model.ExpressNumber;
			param[6].Value = model.Inputer;
			param[7].Value = model.Remark;
			param[8].Value = model.Received;

			int result;
			try
			{
				// If the batch fails or returns no rows, the catch below turns it into -1 instead
				// of an exception.
				result= Convert.ToInt32(Database.ExecuteDataSet(sql,param).Tables[0].Rows[0][0]);
			}
			catch
			{
				result=-1;
			}
			return result;
		}


		/// <summary>
		/// 删除记录
		/// </summary>
		/// <param name="filter">条件表达式</param>
		/// <returns>返回删除记录的条数</returns>
		public int Delete(string filter)
		{
			int result = -1;
			string sql="delete from "+ tableName;
			// A null filter throws in Trim before any SQL is built; an empty or blank one drops
			// the where clause and deletes every row.
			if(!string.IsNullOrEmpty(filter.Trim()))
			{
				sql += "  where  "+ filter;			
			}
			try
			{
				result = Database.ExecuteNonQuery(sql);
			}
			catch(Exception ex)
			{
				throw ex;
			}
			return result;
		}


		/// <summary>
		/// 判断数据库表中是否存在满足过滤条件的数据
		/// </summary>
		/// <param name="filter">过滤条件</param>
		/// <returns>返回判断结果</returns>
		public bool Exist(string filter)
		{
			bool result=false;
			string sql="select * from "+ tableName;
			// No trim here, so only null or empty means no where clause.
			if(!string.IsNullOrEmpty(filter))
			{
				sql +="  where  "+ filter;
			}
			try
			{
				DataSet ds = Database.ExecuteDataSet(sql);
				// Any matching row makes this true; the rows are fetched in full just to count
				// them.
				if(ds.Tables[0].Rows.Count>0)
				{
					result = true;
				}
			}
			catch(Exception ex)
			{
				throw ex;
			}
			return result;
		}
		
		/// <summary>
		/// 取得数据集
		/// </summary>
		/// <returns>返回数据集</returns>
		public DataSet GetDataSet()
		{
			string sql = "select * from "+ tableName;			
			DataSet ds=new DataSet();
			try
			{
				ds = Database.ExecuteDataSet(sql);
			}
			catch(Exception ex)
			{
				throw ex;
			}

			return ds;
		}
		/// <summary>
		/// 根据过滤条件取得数据集
		/// </summary>
		/// <param name="filter">过滤条件</param>
		/// <returns>返回过滤过滤得到的数据集</returns>
		public DataSet GetDataSet(string filter)
		{
			// An empty filter gives null, not the whole table.
			if(string.IsNullOrEmpty(filter))
				return null;

			string sql = "select * from "+ tableName +" where "+filter;			
			DataSet ds=new DataSet();
			try
			{
				ds = Database.ExecuteDataSet(sql);
			}
			catch(Exception ex)
			{
				throw ex;
			}
            
			return ds;
		}

		/// <summary>
		/// 得到一个实体对象
		/// </summary>
		/// <param name="dr">记录行</param>
		/// <returns>返回实体对象</returns>
		public DeliverItemInfo GetModel(DataRow dr)
		{
			if(dr==null)
				return null;

			DeliverItemInfo deliverItem=new DeliverItemInfo();
				
			// DBNull becomes an empty string, so null columns leave the property at its default;
			// int.Parse throws if a non-empty value is not a whole number.
			if(dr["DeliverID"].ToString()!="")
				deliverItem.DeliverID = int.Parse(dr["DeliverID"].ToString());			
			
			if(dr["OrderID"].ToString()!="")
				deliverItem.OrderID = int.Parse(dr["OrderID"].ToString());
			
			if(dr["DeliverDate"].ToString()!="")
				deliverItem.DeliverDate = dr["DeliverDate"].ToString();
			
			if(dr["DeliverDirection"].ToString()!="")
				deliverItem.DeliverDirection = int.Parse(dr["DeliverDirection"].ToString());
			
			if(dr["HandlerName"].ToString()!="")
				deliverItem.HandlerName = dr["HandlerName"].ToString();
			
			if(dr["ExpressCompany"].ToString()!="")
				deliverItem.ExpressCompany = dr["ExpressCompany"].ToString();
			
			if(dr["ExpressNumber"].ToString()!="")
				deliverItem.ExpressNumber = dr["ExpressNumber"].ToString();
			
			if(dr["Inputer"].ToString()!="")
				deliverItem.Inputer = dr["Inputer"].ToString();
			
			if(dr["Remark"].ToString()!="")
				deliverItem.Remark = dr["Remark"].ToString();
			
			// Received is converted to a 16-bit value on read although it is bound as Int on
			// write, so a stored value outside the Int16 range throws here.
			if(dr["Received"].ToString()!="")
				deliverItem.Received = Convert.ToInt16(dr["Received"]);		
			
			return deliverItem;
		}

		/// <summary>
		/// 执行SQL查询。返回数据集
		/// </summary>
		/// <param name="sql">SQL语句</param>
		/// <returns>返回数据集</returns>
		public DataSet Query(string sql)
		{
			if(string.IsNullOrEmpty(sql))
				return null;

			DataSet ds=new DataSet();
			try
			{
				ds = Database.ExecuteDataSet(sql);
			}
			catch(Exception ex)
			{
				throw ex;
			}
            
			return ds;
		}

		/// <summary>
		/// 更新数据集
		/// </summary>
		/// <param name="model">实体对象</param>
		/// <param name="filter">条件表达式</param>
		/// <returns>返回更新记录的条数</returns>
		public int Update(DeliverItemInfo model,string filter)
		{
			if(string.IsNullOrEmpty(filter))
			{
				// Update demands a filter so it never touches every row, unlike Delete.
				throw new Exception("The 'filter' can not be null!");
			}

			int result;
			string sql = "update "+ tableName +" set orderID=@orderID,deliverDate=@deliverDate,deliverDirection=@deliverDirection,handlerName=@handlerName,expressCompany=@expressCompany,expressNumber=@expressNumber,inputer=@inputer,remark=@remark,received=@received "+" where "+filter;
			SqlParameter[] param={
									new SqlParameter("@orderID",SqlDbType.Int),
									new SqlParameter("@deliverDate",SqlDbType.NVarChar),
									new SqlParameter("@deliverDirection",SqlDbType.Int),
									new SqlParameter("@handlerName",SqlDbType.NVarChar),
									new SqlParameter("@expressCompany",SqlDbType.NVarChar),
									new SqlParameter("@expressNumber",SqlDbType.NVarChar),
									new SqlParameter("@inputer",SqlDbType.NVarChar),
									new SqlParameter("@remark",SqlDbType.NVarChar),
									new SqlParameter("@received",SqlDbType.Int)};
			param[0].Value = model.OrderID;
			param[1].Value = model.DeliverDate;
			param[2].Value = model.DeliverDirection;
			param[3].Value = model.HandlerName;
			param[4].Value = model.ExpressCompany;
			param[5].Value = model.ExpressNumber;
			param[6].Value = model.Inputer;
			param[7].Value = model.Remark;
			param[8].Value = model.Received;

			try
			{
				// Returns how many rows changed, 0 when the filter matches none.
				result = Database.ExecuteNonQuery(sql,param);
			}
			catch(Exception ex)
			{
				throw ex;
			}
			return result;
		}

		/// <summary>
		/// 进行快捷查询
		/// </summary>
		/// <param name="searchType">快捷查询方式代码</param>
		/// <returns>返回查询到的数据集</returns>
		public DataSet QuickSearch(int searchType)
		{
			// @type passes the search code through unchanged. The procedure name is the raw prefix
			// plus DeliverItemQuickSearch, so unlike tableName it gets no fallback when the prefix
			// is blank.
			SqlParameter[] param={Database.MakeInParam("@type",SqlDbType.Int,4,searchType)};
			DataSet ds;			
			//执行存储过程
			Database.RunProc(configInfo.TablePrefix + "DeliverItemQuickSearch" ,param ,out ds );
			return ds;		
		}

		/// <summary>
		/// 进行关键字搜索
		/// </summary>
		/// <param name="field">查询类型</param>
		/// <param name="keywords">关键字字符串</param>
		/// <returns>返回查询到的数据集</returns>
		public DataSet KeywordsSearch(string field,string keywords)
		{
			// Field and keywords are lower-cased before binding, each as a 50-character NVarChar,
			// and a null in either throws in ToLower before the procedure is called.
			SqlParameter[] param={Database.MakeInParam("@field",SqlDbType.NVarChar,50,field.ToLower()),Database.MakeInParam("@keywords",SqlDbType.NVarChar,50,keywords.ToLower())};
			DataSet ds;			
			//执行存储过程
			Database.RunProc(configInfo.TablePrefix + "DeliverItemKeywordsSearch" ,param ,out ds );
			// ds is whatever RunProc assigned through its out parameter.
			return ds;
		}
	}
}
