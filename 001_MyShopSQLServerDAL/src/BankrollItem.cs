/*
 * Reads and writes bankroll item rows on SQL Server through the shared Database helper, and turns
 * each row into a BankrollItemInfo. The constructor fixes the table name once from
 * ConfigInfo.TablePrefix, and every SQL string is built from that name. The search methods call
 * stored procedures whose names start with the same prefix. Add and Update pass column values as
 * SqlParameter objects, but every filter argument is appended as is to a WHERE clause, so callers
 * must supply ready-made SQL conditions. Callers turn rows from GetDataSet into model objects by
 * passing each DataRow to GetModel.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using MyShop.Model;
using MyShop.IDAL;
using System.Linq;
using System.Text;

namespace MyShop.SQLServerDAL
{
	/// <summary>
	/// 数据访问类:BankrollItem
	/// </summary>
	public class BankrollItem : MyShop.IDAL.IBankrollItem
	{
		/// <summary>
		/// Only the constructor and the two search methods read this field. Its TablePrefix decides
		/// both the table name and the stored procedure names.
		/// </summary>
		private MyShop.Model.ConfigInfo configInfo = new MyShop.Model.ConfigInfo();
		/// <summary>
		/// This default is used when the configured prefix is blank. Any non-blank prefix replaces
		/// the whole name, so "Obsavia_" stays only when no prefix is set.
		/// </summary>
		private string tableName = "Obsavia_BankrollItem";
		
        public BankrollItem()
		{
            // TablePrefix must not be null, because Trim is called on it. A prefix made only of
            // spaces keeps the default. Any other prefix is used untrimmed, so "Shop_" gives
            // "Shop_BankrollItem".
            if (!string.IsNullOrEmpty(configInfo.TablePrefix.Trim()))
                tableName = configInfo.TablePrefix + "BankrollItem";
		}		
		#region  BasicMethod

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(MyShop.Model.BankrollItemInfo model)
		{
            // A null model returns -1, the same value as a failed insert, so callers cannot tell
            // the two cases apart.
            if (model == null)
            {
                return -1;
            }
            StringBuilder strSql = new StringBuilder();
            // The insert and SELECT @@IDENTITY run as one batch, so the identity of the new row
            // comes back as the first cell of the first result table. The order of the column list
            // must match the order of the parameters below.
            strSql.Append("insert into " + tableName + "(" +
			"userName,clientId,dateAndTime,money,moneyType,currencyType,eBankId,bank,income_payout,orderId,paymentId,remark,logTime,inputer,ip" +
			")" +
			" values (" +
			"@userName,@clientId,@dateAndTime,@money,@moneyType,@currencyType,@eBankId,@bank,@income_payout,@orderId,@paymentId,@remark,@logTime,@inputer,@ip" +
            ") ; SELECT @@IDENTITY  ");

			// The value assignments below use array positions. Adding a column means adding it to
			// the SQL text, to this array and to the assignments, all at the same index. No sizes
			// are given, so SqlClient decides the string lengths.
			SqlParameter[] parameters = {
					new SqlParameter("@userName", SqlDbType.NVarChar),
					new SqlParameter("@clientId", SqlDbType.Int),
					new SqlParameter("@dateAndTime", SqlDbType.NVarChar),
					new SqlParameter("@money", SqlDbType.Money),
					new SqlParameter("@moneyType", SqlDbType.Int),
					new SqlParameter("@currencyType", SqlDbType.Int),
					new SqlParameter("@eBankId", SqlDbType.Int),
					new SqlParameter("@bank", SqlDbType.NVarChar),
					new SqlParameter("@income_payout", SqlDbType.Money),
					new SqlParameter("@orderId", SqlDbType.Int),
					new SqlParameter("@paymentId", SqlDbType.Int),
					new SqlParameter("@remark", SqlDbType.NVarChar),
					new SqlParameter("@logTime", SqlDbType.NVarChar),
					new SqlParameter("@inputer", SqlDbType.NVarChar),
					new SqlParameter("@ip", SqlDbType.NVarChar)};
			parameters[0].Value = model.UserName;
			parameters[1].Value = model.ClientId;
			parameters[2].Value = model.DateAndTime;
			parameters[3].Value = model.Money;
			parameters[4].Value = model.MoneyType;
			parameters[5].Value = model.CurrencyType;
			parameters[6].Value = model.EBankId;
			parameters[7].Value = model.Bank;
			parameters[8].Value = model.Income_payout;
			parameters[9].Value = model.OrderId;
			parameters[10].Value = model.PaymentId;
			parameters[11].Value = model.Remark;
			parameters[12].Value = model.LogTime;
			parameters[13].Value = model.Inputer;
			parameters[14].Value = model.Ip;
			// Any failure is caught and reported as -1. This includes a database error, a missing
			// result row, or a value that Convert.ToInt32 rejects.
			try
			{
				return Convert.ToInt32(Database.ExecuteDataSet(strSql.ToString(), parameters).Tables[0].Rows[0][0]);
			}
			catch
			{
				return -1;
			}
           
		}
		/// <summary>
		/// 删除一条数据
		/// </summary>		
		public int Delete(string filter)
		{
            int result = -1;
			StringBuilder strSql=new StringBuilder();
            strSql.Append("delete from " + tableName);
            // filter must not be null, because Trim is called on it. A blank or space-only filter
            // leaves out the WHERE clause, so the statement deletes every row in the table. Any
            // other text, for example "itemId=5", is appended as raw SQL.
            if (!string.IsNullOrEmpty(filter.Trim()))
            {
                strSql.Append("  where  " + filter);
            }
			
			try
			{
                // No parameters are passed, so every value must already be written into filter.
                // The method returns what Database.ExecuteNonQuery returns.
                result = Database.ExecuteNonQuery(strSql.ToString());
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
            bool result = false;
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select * from " + tableName);
            // The filter rule is the same as in Delete: a blank filter covers the whole table, so
            // Exist("") is true whenever the table holds any row.
            if (!string.IsNullOrEmpty(filter.Trim()))
            {
                strSql.Append("  where  " + filter);
            }
            try
            {
                DataSet ds = Database.ExecuteDataSet(strSql.ToString());
                // All matching rows are fetched only to be counted. The result is true as soon as
                // the first table has one row or more.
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
		/// 获得数据列表
		/// </summary>
		public DataSet GetDataSet()
		{
			StringBuilder strSql=new StringBuilder();
            // Returns every row and column of the table, in no set order.
            strSql.Append("select * from " + tableName);
			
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
		/// 获得一个对象实体
		/// </summary>
		public DataSet GetDataSet(string filter)
		{
            // A null or empty filter returns null instead of a DataSet, so callers must check
            // before reading Tables. A filter made only of spaces passes this check and is still
            // appended.
            if (string.IsNullOrEmpty(filter))
                return null;
			StringBuilder strSql=new StringBuilder();
            // The filter is placed after WHERE without escaping, as in Delete.
            strSql.Append("select * from " + tableName + " where " + filter);
			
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
        /// 通过DATAROW得到一个对象实体
        /// </summary>
        public BankrollItemInfo GetModel(DataRow dr)
        {
            if (dr == null)
                return null;
            BankrollItemInfo model = new BankrollItemInfo();

            // Each column is copied only when its string form is not empty. A DBNull value turns
            // into "", so a null column leaves the property at the value a new BankrollItemInfo
            // starts with. Every column named here must exist in the row's table, or the indexer
            // throws.
            if (dr["ItemId"].ToString() != "")
                model.ItemId = int.Parse(dr["ItemId"].ToString());
            if (dr["UserName"].ToString() != "")
                model.UserName = dr["UserName"].ToString();
            if (dr["ClientId"].ToString() != "")
                model.ClientId = int.Parse(dr["ClientId"].ToString());
            if (dr["DateAndTime"].ToString() != "")
                model.DateAndTime = dr["DateAndTime"].ToString();
            // decimal.Parse and int.Parse read the string form of the value using the current
            // culture.
            if (dr["Money"].ToString() != "")
                model.Money = decimal.Parse(dr["Money"].ToString());
            if (dr["MoneyType"].ToString() != "")
                model.MoneyType =int.Parse(dr["MoneyType"].ToString());
            if (dr["CurrencyType"].ToString() != "")
                model.CurrencyType = int.Parse(dr["CurrencyType"].ToString());
            if (dr["EBankId"].ToString() != "")
                model.EBankId = int.Parse(dr["EBankId"].ToString());
            if (dr["Bank"].ToString() != "")
                model.Bank = dr["Bank"].ToString();
            if (dr["Income_payout"].ToString() != "")
                model.Income_payout = int.Parse(dr["Income_payout"].ToString());
            if (dr["OrderId"].ToString() != "")
                model.OrderId = int.Parse(dr["OrderId"].ToString());
            if (dr["PaymentId"].ToString() != "")
                model.PaymentId = int.Parse(dr["PaymentId"].ToString());
            if (dr["Remark"].ToString() != "")
                model.Remark = dr["Remark"].ToString();
            if (dr["LogTime"].ToString() != "")
                model.LogTime = dr["LogTime"].ToString();
            if (dr["Inputer"].ToString() != "")
                model.Inputer = dr["Inputer"].ToString();
            if (dr["Ip"].ToString() != "")
                model.Ip = dr["Ip"].ToString();
            return model;
        }
		#endregion
		
		#region  ExtensionMethod

        /// <summary>
        /// 查询数据
        /// </summary>
        public DataSet Query(string sql)
        {
            // Runs any SQL text exactly as given, with no parameters and no limit to this table. A
            // null or empty string returns null.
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
		/// 更新一条数据
		/// </summary>
        public int Update(MyShop.Model.BankrollItemInfo model, string filter)
		{
            // Unlike Delete, this method refuses an empty filter, so an update never runs without
            // a WHERE clause. The refusal is a plain Exception.
            if (string.IsNullOrEmpty(filter))
            {
                throw new Exception("The 'filter' can not be null!");
            }
			StringBuilder strSql=new StringBuilder();
            // All fifteen data columns are overwritten, so properties left unset on model replace
            // the stored values. itemId is never changed.
            strSql.Append("update " + tableName + " set ");

            strSql.Append("userName=@userName,");
			strSql.Append("clientId=@clientId,");
			strSql.Append("dateAndTime=@dateAndTime,");
			strSql.Append("money=@money,");
			strSql.Append("moneyType=@moneyType,");
			strSql.Append("currencyType=@currencyType,");
			strSql.Append("eBankId=@eBankId,");
			strSql.Append("bank=@bank,");
			strSql.Append("income_payout=@income_payout,");
			strSql.Append("orderId=@orderId,");
			strSql.Append("paymentId=@paymentId,");
			strSql.Append("remark=@remark,");
			strSql.Append("logTime=@logTime,");
			strSql.Append("inputer=@inputer,");
			strSql.Append("ip=@ip");
            strSql.Append("  where " + filter);
			// The names, types and order are the same as in Add. Keep the two lists in step when
			// columns change.
			SqlParameter[] parameters = {
					new SqlParameter("@userName", SqlDbType.NVarChar),
					new SqlParameter("@clientId", SqlDbType.Int),
					new SqlParameter("@dateAndTime", SqlDbType.NVarChar),
					new SqlParameter("@money", SqlDbType.Money),
					new SqlParameter("@moneyType", SqlDbType.Int),
					new SqlParameter("@currencyType", SqlDbType.Int),
					new SqlParameter("@eBankId", SqlDbType.Int),
					new SqlParameter("@bank", SqlDbType.NVarChar),
					new SqlParameter("@income_payout", SqlDbType.Money),
					new SqlParameter("@orderId", SqlDbType.Int),
					new SqlParameter("@paymentId", SqlDbType.Int),
					new SqlParameter("@remark", SqlDbType.NVarChar),
					new SqlParameter("@logTime", SqlDbType.NVarChar),
					new SqlParameter("@inputer", SqlDbType.NVarChar),
					new SqlParameter("@ip", SqlDbType.NVarChar)};
			parameters[0].Value = model.UserName;
			parameters[1].Value = model.ClientId;
			parameters[2].Value = model.DateAndTime;
			parameters[3].Value = model.Money;
			parameters[4].Value = model.MoneyType;
			parameters[5].Value = model.CurrencyType;
			parameters[6].Value = model.EBankId;
			parameters[7].Value = model.Bank;
			parameters[8].Value = model.Income_payout;
			parameters[9].Value = model.OrderId;
			parameters[10].Value = model.PaymentId;
			parameters[11].Value = model.Remark;
			parameters[12].Value = model.LogTime;
			parameters[13].Value = model.Inputer;
			parameters[14].Value = model.Ip;

            int result = 0;
			try
			{
				// Returns what Database.ExecuteNonQuery returns for the update.
				result=Database.ExecuteNonQuery(strSql.ToString(),parameters);
			}
			catch(Exception ex)
			{				
				throw ex;
			}
			return result;
		}
        /// <summary>
        /// 快捷搜索
        /// </summary>
        /// <returns></returns>
        public DataSet QuickSearch(int searchType)
        {
            // MakeInParam builds an input parameter @type of type Int with size 4.
            SqlParameter[] parameters = {
					Database.MakeInParam("@type",SqlDbType.Int,4,searchType)};
            DataSet ds;
            // The procedure name comes from configInfo.TablePrefix, not from tableName. With a
            // blank prefix the name is plain "BankrollItemQuickSearch", without the table's
            // default prefix. The DataSet comes back through the out argument of RunProc.
            Database.RunProc(configInfo.TablePrefix + "BankrollItemQuickSearch", parameters, out ds);
            return ds;
        }
        /// <summary>
        /// 关键字搜索
        /// </summary>
        /// <param name="field"></param>
        /// <param name="keywords"></param>
        /// <returns></returns>
        public DataSet KeywordsSearch(string field, string keywords)
        {
            // field and keywords are made lower case before they are sent, so a null in either one
            // throws before the database is reached. Both are sent as NVarChar with length 50.
            SqlParameter[] parameters = {
					Database.MakeInParam("@field",SqlDbType.NVarChar,50,field.ToLower()),
				Database.MakeInParam("@keywords",SqlDbType.NVarChar,50,keywords.ToLower())};
            DataSet ds;
            Database.RunProc(configInfo.TablePrefix + "BankrollItemKeywordsSearch", parameters, out ds);
            return ds;
        }
       #endregion  ExtensionMethod
	}
}
