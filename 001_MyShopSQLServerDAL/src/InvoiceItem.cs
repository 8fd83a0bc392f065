/*
 * Stores and reads invoice records linked to clients and orders. InvoiceItemInfo objects become
 * parameterised insert and update statements, and rows from Database come back as objects through
 * GetModel. The table name is chosen once in the constructor from the configured prefix. Callers
 * pass filters as raw SQL text placed after a where keyword. The model keeps its dates as strings:
 * they are bound as DateTime on write and read back in string form. Two search methods run stored
 * procedures named from the prefix. Errors reach the caller, apart from Add, which returns -1 on
 * any failure.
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
	/// Summary description for InvoiceItem.
	/// </summary>
	public class InvoiceItem:IInvoiceItem
	{
		//调用数据层的类
		ConfigInfo configInfo = new ConfigInfo();
		/// <summary>
		/// Default table name, replaced in the constructor when the prefix is not blank.
		/// </summary>
		string tableName="Obsavia_InvoiceItem";

		public InvoiceItem()
		{
			// The prefix is checked trimmed but joined as given, so "Shop_" becomes
			// "Shop_InvoiceItem"; an empty or all-space prefix keeps the default.
			if(!string.IsNullOrEmpty(configInfo.TablePrefix.Trim()))
				tableName = configInfo.TablePrefix + "InvoiceItem";
		}

		/// <summary>
		/// 新增记录
		/// </summary>
		/// <param name="model">要插入记录的实体对象</param>
		/// <returns>返回新增记录的ID</returns>
		public int Add(InvoiceItemInfo model)
		{
			if (model==null)
			{
				// Same -1 as a failed insert, so a caller cannot tell the two apart.
				return -1;
			}

			// SELECT @@IDENTITY at the end of the batch returns the new invoiceID as a one-cell
			// result, read below through ExecuteDataSet.
			string sql="insert into "+ tableName + "(clientID,userName,orderID,invoiceType,invoiceNum,invoiceTitle,invoiceContent,invoiceDate,totalMoney,drawer,inputer,inputTime) "
				 		+" values(@clientID,@userName,@orderID,@invoiceType,@invoiceNum,@invoiceTitle,@invoiceContent,@invoiceDate,@totalMoney,@drawer,@inputer,@inputTime); SELECT @@IDENTITY  ";
			SqlParameter[] param={				
									new SqlParameter("@clientID",SqlDbType.Int),
									new SqlParameter("@userName",SqlDbType.NVarChar),
									new SqlParameter("@orderID",SqlDbType.Int),
									new SqlParameter("@invoiceType",SqlDbType.Int),
									new SqlParameter("@invoiceNum",SqlDbType.NVarChar),
									new SqlParameter("@invoiceTitle",SqlDbType.NVarChar),
									new SqlParameter("@invoiceContent",SqlDbType.NVarChar),
									new SqlParameter("@invoiceDate",SqlDbType.DateTime),
									new SqlParameter("@totalMoney",SqlDbType.Money),
									new SqlParameter("@drawer",SqlDbType.NVarChar),
									new SqlParameter("@inputer",SqlDbType.NVarChar),
									new SqlParameter("@inputTime",SqlDbType.DateTime)};
			// Binding is positional, so param[i] has to match the i-th column and parameter;
			// moving one entry without the others stores data in the wrong column.
			param[0].Value = model.ClientID;
			param[1].Value = model.UserName;
			param[2].Value = model.OrderID;
			param[3].Value = model.InvoiceType;
			param[4].Value = model.InvoiceNum;
			param[5].Value = model.InvoiceTitle;
			param[6].Value = model.InvoiceContent;
			// InvoiceDate and InputTime are strings in the model but are bound as DateTime, so
			// their text must convert to a date when the command runs.
			param[7].Value = model.InvoiceDate;
			// TotalMoney is bound as the SQL money type, which holds four decimal places.
			param[8].Value = model.TotalMoney;
			param[9].Value = model.Drawer;
			param[10].Value = model.Inputer;
			param[11].Value = model.InputTime;

			int result;
			try
			{
				// Takes the identity from the first cell of the first table; a new invoice
				// numbered 30 returns 30.
				result= Convert.ToInt32(Database.ExecuteDataSet(sql,param).Tables[0].Rows[0][0]);
			}
			catch
			{
				// Every failure, including a conversion error on a date string, ends up as -1
				// here.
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
			// A null filter throws in Trim; an empty or blank filter drops the where clause, so
			// every invoice is deleted.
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
			// This check skips the trim, so a whitespace-only filter is appended as it is.
			if(!string.IsNullOrEmpty(filter))
			{
				sql +="  where  "+ filter;
			}
			try
			{
				DataSet ds = Database.ExecuteDataSet(sql);
				// True as soon as at least one row matches; the full matching rows are fetched to
				// count them.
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
			// Returns null rather than every row when no filter is given.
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
		public InvoiceItemInfo GetModel(DataRow dr)
		{
			if(dr==null)
				return null;

			InvoiceItemInfo invoiceItem=new InvoiceItemInfo();
				
			// DBNull becomes an empty string, so each null column leaves its property at the
			// default; int.Parse throws on any other text that is not a whole number.
			if(dr["invoiceID"].ToString()!="")
				invoiceItem.InvoiceID = int.Parse(dr["invoiceID"].ToString());			
			
			if(dr["clientID"].ToString()!="")
				invoiceItem.ClientID = int.Parse(dr["clientID"].ToString());
			
			if(dr["userName"].ToString()!="")
				invoiceItem.UserName = dr["userName"].ToString();
			
			if(dr["orderID"].ToString()!="")
				invoiceItem.OrderID = int.Parse(dr["orderID"].ToString());
			
			if(dr["invoiceType"].ToString()!="")
				invoiceItem.InvoiceType = int.Parse(dr["invoiceType"].ToString());
			
			if(dr["invoiceNum"].ToString()!="")
				invoiceItem.InvoiceNum = dr["invoiceNum"].ToString();
			
			if(dr["invoiceTitle"].ToString()!="")
				invoiceItem.InvoiceTitle = dr["invoiceTitle"].ToString();
			
			if(dr["invoiceContent"].ToString()!="")
				invoiceItem.InvoiceContent = dr["invoiceContent"].ToString();
			
			// The date columns come back as the DateTime's string form in the current culture's
			// format, not as the text originally written.
			if(dr["invoiceDate"].ToString()!="")
				invoiceItem.InvoiceDate = dr["invoiceDate"].ToString();
			
			// decimal.Parse reads the money value's string form, so a stored 12.5 that prints as
			// "12.5000" parses back to 12.5000.
			if(dr["totalMoney"].ToString()!="")
				invoiceItem.TotalMoney = decimal.Parse(dr["totalMoney"].ToString());
			
			if(dr["drawer"].ToString()!="")
				invoiceItem.Drawer = dr["drawer"].ToString();
			
			if(dr["inputer"].ToString()!="")
				invoiceItem.Inputer = dr["inputer"].ToString();
			
			if(dr["inputTime"].ToString()!="")
				invoiceItem.InputTime = dr["inputTime"].ToString();		
			
			return invoiceItem;
		}

		/// <summary>
		/// 执行SQL查询。返回数据集
		/// </summary>
		/// <param name="sql">SQL语句</param>
		/// <returns>返回数据集</returns>
		public DataSet Query(string sql)
		{
			// Runs the statement unchanged; a null or empty one returns null without calling the
			// database.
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
		public int Update(InvoiceItemInfo model,string filter)
		{
			if(string.IsNullOrEmpty(filter))
			{
				// A filter is required, so an update can never cover the whole table.
				throw new Exception("The 'filter' can not be null!");
			}

			int result;
			string sql = "update "+ tableName +" set clientID=@clientID,userName=@userName,orderID=@orderID,invoiceType=@invoiceType,invoiceNum=@invoiceNum,invoiceTitle=@invoiceTitle,invoiceContent=@invoiceContent,invoiceDate=@invoiceDate,totalMoney=@totalMoney,drawer=@drawer,inputer=@inputer,inputTime=@inputTime "+" where "+filter;
			SqlParameter[] param={
									new SqlParameter("@clientID",SqlDbType.Int),
									new SqlParameter("@userName",SqlDbType.NVarChar),
									new SqlParameter("@orderID",SqlDbType.Int),
									new SqlParameter("@invoiceType",SqlDbType.Int),
									new SqlParameter("@invoiceNum",SqlDbType.NVarChar),
									new SqlParameter("@invoiceTitle",SqlDbType.NVarChar),
									new SqlParameter("@invoiceContent",SqlDbType.NVarChar),
									new SqlParameter("@invoiceDate",SqlDbType.DateTime),
									new SqlParameter("@totalMoney",SqlDbType.Money),
									new SqlParameter("@drawer",SqlDbType.NVarChar),
									new SqlParameter("@inputer",SqlDbType.NVarChar),
									new SqlParameter("@inputTime",SqlDbType.DateTime)};
			param[0].Value = model.ClientID;
			param[1].Value = model.UserName;
			param[2].Value = model.OrderID;
			param[3].Value = model.InvoiceType;
			param[4].Value = model.InvoiceNum;
			param[5].Value = model.InvoiceTitle;
			param[6].Value = model.InvoiceContent;
			// The date strings must again convert to DateTime, or the exception below is rethrown
			// to the caller.
			param[7].Value = model.InvoiceDate;
			param[8].Value = model.TotalMoney;
			param[9].Value = model.Drawer;
			param[10].Value = model.Inputer;
			param[11].Value = model.InputTime;

			try
			{
				// The number of updated rows, 0 when the filter matches nothing.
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
			// The search code is passed through as @type. The procedure name is the raw prefix
			// plus InvoiceQuickSearch, with no fallback when the prefix is blank.
			SqlParameter[] param={Database.MakeInParam("@type",SqlDbType.Int,4,searchType)};
			DataSet ds;			
			//执行存储过程
			Database.RunProc(configInfo.TablePrefix + "InvoiceQuickSearch" ,param ,out ds );
			// ds is whatever RunProc assigned through the out parameter.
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
			// Both arguments are lower-cased and bound as 50-character NVarChar values, and a null
			// in either throws in ToLower before the call. The procedure name here is prefix plus
			// InvoiceItemKeywordsSearch.
			SqlParameter[] param={Database.MakeInParam("@field",SqlDbType.NVarChar,50,field.ToLower()),Database.MakeInParam("@keywords",SqlDbType.NVarChar,50,keywords.ToLower())};
			DataSet ds;			
			//执行存储过程
			Database.RunProc(configInfo.TablePrefix + "InvoiceItemKeywordsSearch" ,param ,out ds );
			return ds;
		}
	}
}
