/*
 * Reads and writes rows of a bank-account table as BankInfo objects. Every statement uses the
 * table name fixed in the constructor. Inserts and updates bind each field as a typed parameter
 * whose position matches the column list. Delete, exist, select and update append a caller-written
 * filter string after a where keyword. Reads come back from Database as DataSet objects, and
 * GetModel turns one returned DataRow into a BankInfo. Database errors reach the caller everywhere
 * except Add, which reports any failure as -1.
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
	/// Summary description for Bank.
	/// </summary>
	public class Bank:IBank
	{
		//调用数据层的类
		ConfigInfo configInfo = new ConfigInfo();
		/// <summary>
		/// Default table name, used unless the constructor finds a non-blank configured prefix;
		/// every query in the class uses the value settled at construction.
		/// </summary>
		string tableName="Obsavia_Bank";

		public Bank()
		{
			// The prefix is trimmed only for this test and is prepended untrimmed, so "Shop_"
			// gives "Shop_Bank", while an empty or all-space prefix keeps the default.
			if(!string.IsNullOrEmpty(configInfo.TablePrefix.Trim()))
				tableName = configInfo.TablePrefix + "Bank";
		}

		/// <summary>
		/// 新增记录
		/// </summary>
		/// <param name="model">要插入记录的实体对象</param>
		/// <returns>返回新增记录的ID</returns>
		public int Add(BankInfo model)
		{
			if (model==null)
			{
				// A null model and a failed insert both give -1, so the result alone does not tell
				// them apart.
				return -1;
			}

			// The trailing SELECT @@IDENTITY makes the batch return the new row's identity value
			// as a one-row result, which is why Add reads it through ExecuteDataSet.
			string sql="insert into "+ tableName + "(BankShortName,bankName,accounts,cardNum,holderName,bankIntro,bankPic,isDefault,orderId,isDisabled) "
				 		+" values(@BankShortName,@bankName,@accounts,@cardNum,@holderName,@bankIntro,@bankPic,@isDefault,@orderId,@isDisabled); SELECT @@IDENTITY  ";
			SqlParameter[] param={				
									new SqlParameter("@BankShortName",SqlDbType.NVarChar),
									new SqlParameter("@bankName",SqlDbType.NVarChar),
									new SqlParameter("@accounts",SqlDbType.NVarChar),
									new SqlParameter("@cardNum",SqlDbType.NVarChar),
									new SqlParameter("@holderName",SqlDbType.NVarChar),
									new SqlParameter("@bankIntro",SqlDbType.NVarChar),
									new SqlParameter("@bankPic",SqlDbType.NVarChar),
									new SqlParameter("@isDefault",SqlDbType.Int),
									new SqlParameter("@orderId",SqlDbType.Int),
									new SqlParameter("@isDisabled",SqlDbType.Int)};
			// Values are bound by position: param[i] must stay in step with the i-th column name
			// and the i-th parameter in the array, or fields land in the wrong columns.
			param[0].Value = model.BankShortName;
			param[1].Value = model.BankName;
			param[2].Value = model.Accounts;
			param[3].Value = model.CardNum;
			param[4].Value = model.HolderName;
			param[5].Value = model.BankIntro;
			param[6].Value = model.BankPic;
			param[7].Value = model.IsDefault;
			param[8].Value = model.OrderId;
			param[9].Value = model.IsDisabled;

			int result;
			try
			{
				// Takes the first cell of the first table, the identity value; a new row numbered
				// 12 comes back as 12.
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
			// Trim on a null filter throws before any SQL runs, while an empty or blank filter
			// leaves off the where clause, so the delete covers every row.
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
			// Unlike Delete, this test does not trim, so only a null or empty filter checks the
			// whole table.
			if(!string.IsNullOrEmpty(filter))
			{
				sql +="  where  "+ filter;
			}
			try
			{
				DataSet ds = Database.ExecuteDataSet(sql);
				// True when at least one row matches; all matching rows are fetched just to count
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
			// With no filter this returns null rather than every row; the parameterless overload
			// returns the whole table.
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
		public BankInfo GetModel(DataRow dr)
		{
			if(dr==null)
				return null;

			BankInfo bankInfo=new BankInfo();
				
			// A DBNull column turns into an empty string, so each test leaves the property at its
			// default for null columns; a column absent from the row throws.
			if(dr["BankID"].ToString()!="")
				bankInfo.BankID = Convert.ToInt32(dr["BankID"].ToString());			
			
			if(dr["BankShortName"].ToString()!="")
				bankInfo.BankShortName = dr["BankShortName"].ToString();
			
			if(dr["BankName"].ToString()!="")
				bankInfo.BankName = dr["BankName"].ToString();
			
			if(dr["Accounts"].ToString()!="")
				bankInfo.Accounts = dr["Accounts"].ToString();
			
			if(dr["CardNum"].ToString()!="")
				bankInfo.CardNum = dr["CardNum"].ToString();
			
			if(dr["HolderName"].ToString()!="")
				bankInfo.HolderName = dr["HolderName"].ToString();
			
			if(dr["BankIntro"].ToString()!="")
				bankInfo.BankIntro = dr["BankIntro"].ToString();
			
			if(dr["BankPic"].ToString()!="")
				bankInfo.BankPic = dr["BankPic"].ToString();
			
			if(dr["IsDefault"].ToString()!="")
				bankInfo.IsDefault = Convert.ToInt32(dr["IsDefault"]);
			
			if(dr["OrderId"].ToString()!="")
				bankInfo.OrderId = Convert.ToInt32(dr["OrderId"].ToString());
			
			if(dr["IsDisabled"].ToString()!="")
				bankInfo.IsDisabled = Convert.ToInt32(dr["IsDisabled"]);		
			
			return bankInfo;
		}

		/// <summary>
		/// 执行SQL查询。返回数据集
		/// </summary>
		/// <param name="sql">SQL语句</param>
		/// <returns>返回数据集</returns>
		public DataSet Query(string sql)
		{
			// Sends the statement unchanged; a null or empty one returns null without touching the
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
		public int Update(BankInfo model,string filter)
		{
			// An empty filter is refused here, so Update cannot rewrite every row the way Delete
			// can.
			if(string.IsNullOrEmpty(filter))
			{
				throw new Exception("The 'filter' can not be null!");
			}

			int result;
			string sql = "update "+ tableName +" set BankShortName=@BankShortName,BankName=@BankName,Accounts=@Accounts,CardNum=@CardNum,HolderName=@HolderName,BankIntro=@BankIntro,BankPic=@BankPic,IsDefault=@IsDefault,OrderId=@OrderId,IsDisabled=@IsDisabled "+" where "+filter;
			SqlParameter[] param={
									new SqlParameter("@BankShortName",SqlDbType.NVarChar),
									new SqlParameter("@bankName",SqlDbType.NVarChar),
									new SqlParameter("@accounts",SqlDbType.NVarChar),
									new SqlParameter("@cardNum",SqlDbType.NVarChar),
									new SqlParameter("@holderName",SqlDbType.NVarChar),
									new SqlParameter("@bankIntro",SqlDbType.NVarChar),
									new SqlParameter("@bankPic",SqlDbType.NVarChar),
									new SqlParameter("@isDefault",SqlDbType.Int),
									new SqlParameter("@orderId",SqlDbType.Int),
									new SqlParameter("@isDisabled",SqlDbType.Int)};
			param[0].Value = model.BankShortName;
			param[1].Value = model.BankName;
			param[2].Value = model.Accounts;
			param[3].Value = model.CardNum;
			param[4].Value = model.HolderName;
			param[5].Value = model.BankIntro;
			param[6].Value = model.BankPic;
			param[7].Value = model.IsDefault;
			param[8].Value = model.OrderId;
			param[9].Value = model.IsDisabled;

			try
			{
				// The count of changed rows, 0 when the filter matches nothing.
				result = Database.ExecuteNonQuery(sql,param);
			}
			catch(Exception ex)
			{
				throw ex;
			}
			return result;
		}
	}
}
