/*
 * Reads and writes order item rows on SQL Server through the shared Database helper, and turns
 * each DataRow into an OrderItemInfo. The constructor fixes the table name from
 * ConfigInfo.TablePrefix. Delete, Exist, GetDataSet and Update build SQL text against that name
 * and append the caller's filter as the WHERE clause. Inserts, searches and sales counts go
 * through stored procedures whose names start with the same prefix, and each one returns its rows
 * through the out DataSet of RunProc.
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
	/// 数据访问类:OrderItem
	/// </summary>
	public class OrderItem : MyShop.IDAL.IOrderItem
	{
        /// <summary>
        /// Its TablePrefix decides both the table name and every stored procedure name in this
        /// class.
        /// </summary>
        private MyShop.Model.ConfigInfo configInfo = new MyShop.Model.ConfigInfo();
        /// <summary>
        /// This default is used only when the prefix is blank. A non-blank prefix gives, for
        /// example, "Shop_OrderItems".
        /// </summary>
        private string tableName = "Obsavia_OrderItems";

        public OrderItem()
		{
            // TablePrefix must not be null, because Trim is called on it. A prefix made only of
            // spaces keeps the default.
            if (!string.IsNullOrEmpty(configInfo.TablePrefix.Trim()))
                tableName = configInfo.TablePrefix + "OrderItems";
		}		

		#region  BasicMethod
		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(MyShop.Model.OrderItemInfo model)
		{
            // A null model returns -1. Any other failure throws, unlike the bankroll insert, which
            // returns -1 for every error.
            if (model == null)
            {
                return -1;
            }

			//调用添加订单项存储过程
			SqlParameter[] parameters = {
					new SqlParameter("@orderId",SqlDbType.Int),
					new SqlParameter("@productId",SqlDbType.NVarChar),
                    new SqlParameter("@saleType",SqlDbType.Int),
					new SqlParameter("@priceOriginal",SqlDbType.Money),
					new SqlParameter("@truePrice",SqlDbType.Money),
					new SqlParameter("@amount",SqlDbType.Int),
					new SqlParameter("@subTotal",SqlDbType.Money),
					new SqlParameter("@beginDate",SqlDbType.NVarChar),
					new SqlParameter("@remark",SqlDbType.NVarChar),
					new SqlParameter("@presentExp",SqlDbType.NVarChar),
					new SqlParameter("@price",SqlDbType.Money)};
			// The procedure matches values by parameter name. Each index here must match the
			// position of that name in the array above.
			parameters[0].Value =model.OrderId;
			parameters[1].Value = model.ProductId;
			parameters[2].Value = model.SaleType;
			parameters[3].Value = model.PriceOriginal;
			parameters[4].Value = model.TruePrice;
			parameters[5].Value = model.Amount;
			parameters[6].Value = model.SubTotal;
			parameters[7].Value = model.BeginDate;
			parameters[8].Value = model.Remark;
			parameters[9].Value = model.PresentExp;
			parameters[10].Value = model.Price;

			try
			{
				DataSet ds;
				// Runs the procedure named by the prefix plus "createorderItem", and takes the
				// first cell of its first result table as the returned id. An empty result, or a
				// value that cannot be converted, throws, and the catch passes the exception on to
				// the caller.
				Database.RunProc(configInfo.TablePrefix+"createorderItem",parameters,out ds);
                return Convert.ToInt32(ds.Tables[0].Rows[0][0]);
			}
			catch(Exception ex)
			{
				throw ex;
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
            // filter must not be null. A blank filter leaves out the WHERE clause and deletes
            // every order item. Any other text is appended as raw SQL.
            if (!string.IsNullOrEmpty(filter.Trim()))
            {
                strSql.Append("  where  " + filter);
            }
			
			try
			{
                // Returns what Database.ExecuteNonQuery returns. All values must already be
                // written into filter.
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
            // Unlike Delete, this check does not trim the filter. A null filter is accepted and
            // covers the whole table, while a filter made only of spaces still adds a WHERE
            // keyword followed by blanks.
            if (!string.IsNullOrEmpty(filter))
            {
                strSql.Append("  where  " + filter);
            }
            try
            {
                DataSet ds = Database.ExecuteDataSet(strSql.ToString());
                // True as soon as the first result table holds at least one row.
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
            // Returns every order item row, in no set order.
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
            // A null or empty filter returns null, so callers must check before reading Tables.
            if (string.IsNullOrEmpty(filter))
                return null;
			StringBuilder strSql=new StringBuilder();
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
        public OrderItemInfo GetModel(DataRow dr)
        {
            if (dr == null)
                return null;
            OrderItemInfo model = new OrderItemInfo();

            
            // Each column is copied only when its string form is not empty, so DBNull columns
            // leave the property at its starting value. itemId, productId, saleType, truePrice,
            // presentExp and price are converted from the raw value. orderId, priceOriginal,
            // amount and subTotal are converted from their string form.
            if (dr["itemId"].ToString() != "")
                model.ItemId = Convert.ToInt32(dr["itemId"]);
            if (dr["orderId"].ToString() != "")
                model.OrderId = int.Parse(dr["orderId"].ToString());
            if (dr["productId"].ToString() != "")
                model.ProductId = Convert.ToInt32(dr["productId"]);
            if (dr["saleType"].ToString() != "")
                model.SaleType =Convert.ToInt32(dr["saleType"]);
            if (dr["priceOriginal"].ToString() != "")
                model.PriceOriginal = Convert.ToDecimal(dr["priceOriginal"].ToString());
            if (dr["truePrice"].ToString() != "")
                model.TruePrice = Convert.ToDecimal(dr["truePrice"]);
            if (dr["amount"].ToString() != "")
                model.Amount = Convert.ToInt32(dr["amount"].ToString());
            if (dr["subTotal"].ToString() != "")
                model.SubTotal =Convert.ToDecimal(dr["subTotal"].ToString());
            // beginDate is kept as text, exactly as the row shows it.
            if (dr["beginDate"].ToString() != "")
                model.BeginDate = dr["beginDate"].ToString();
            if (dr["remark"].ToString() != "")
                model.Remark = dr["remark"].ToString();
            if (dr["presentExp"].ToString() != "")
                model.PresentExp = Convert.ToInt32(dr["presentExp"]);
            if (dr["price"].ToString() != "")
                model.Price = Convert.ToDecimal(dr["price"]);
           
            return model;
        }
		#endregion
		
		#region  ExtensionMethod
        /// <summary>
        /// 查询数据
        /// </summary>
        public DataSet Query(string sql)
        {
            // Runs any SQL text exactly as given. A null or empty string returns null.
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
        public int Update(MyShop.Model.OrderItemInfo model, string filter)
		{
            // An empty filter is refused, so an update always has a WHERE clause.
            if (string.IsNullOrEmpty(filter))
            {
                throw new Exception("The 'filter' can not be null!");
            }
			StringBuilder strSql=new StringBuilder();
			// All eleven data columns are overwritten from model, and itemId is left unchanged.
			// Properties left unset replace the stored values.
			strSql.Append("update " + tableName + " set ");

			strSql.Append("orderId=@orderId,");
			strSql.Append("productId=@productId,");
			strSql.Append("saleType=@saleType,");
			strSql.Append("priceOriginal=@priceOriginal,");
			strSql.Append("truePrice=@truePrice,");
			strSql.Append("amount=@amount,");
			strSql.Append("subTotal=@subTotal,");
			strSql.Append("beginDate=@beginDate,");
			strSql.Append("remark=@remark,");
			strSql.Append("presentExp=@presentExp,");
			strSql.Append("price=@price");
            strSql.Append("  where " + filter);
			// Same parameter names and types as Add, but here they fill a plain UPDATE statement
			// instead of a stored procedure.
			SqlParameter[] parameters = {
					new SqlParameter("@orderId",SqlDbType.Int),
					new SqlParameter("@productId",SqlDbType.NVarChar),
                    new SqlParameter("@saleType",SqlDbType.Int),
					new SqlParameter("@priceOriginal",SqlDbType.Money),
					new SqlParameter("@truePrice",SqlDbType.Money),
					new SqlParameter("@amount",SqlDbType.Int),
					new SqlParameter("@subTotal",SqlDbType.Money),
					new SqlParameter("@beginDate",SqlDbType.NVarChar),
					new SqlParameter("@remark",SqlDbType.NVarChar),
					new SqlParameter("@presentExp",SqlDbType.NVarChar),
					new SqlParameter("@price",SqlDbType.Money)};
			parameters[0].Value =model.OrderId;
			parameters[1].Value = model.ProductId;
			parameters[2].Value = model.SaleType;
			parameters[3].Value = model.PriceOriginal;
			parameters[4].Value = model.TruePrice;
			parameters[5].Value = model.Amount;
			parameters[6].Value = model.SubTotal;
			parameters[7].Value = model.BeginDate;
			parameters[8].Value = model.Remark;
			parameters[9].Value = model.PresentExp;
			parameters[10].Value = model.Price;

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
            // Sends searchType as the Int input parameter @type with size 4.
            SqlParameter[] parameters = {
					Database.MakeInParam("@type",SqlDbType.Int,4,searchType)};
            DataSet ds;
            // The procedure name is built from configInfo.TablePrefix, so a blank prefix calls
            // plain "OrderItemQuickSearch".
            Database.RunProc(configInfo.TablePrefix + "OrderItemQuickSearch", parameters, out ds);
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
            // Both strings are made lower case and sent as NVarChar with length 50. A null in
            // either one throws before any call.
            SqlParameter[] parameters = {
					Database.MakeInParam("@field",SqlDbType.NVarChar,50,field.ToLower()),
				Database.MakeInParam("@keywords",SqlDbType.NVarChar,50,keywords.ToLower())};
            DataSet ds;
            // This procedure is named "OrderItemsKeywordsSearch", with an s, while QuickSearch
            // calls "OrderItemQuickSearch". The database must hold both names spelled exactly this
            // way.
            Database.RunProc(configInfo.TablePrefix + "OrderItemsKeywordsSearch", parameters, out ds);
            return ds;
        }
        /// <summary>
        /// 统计销售情况
        /// </summary>
        /// <returns></returns>
        public DataSet SaleCount(int countType)
        {
            // Sends only countType, as the Int parameter @countType, to the procedure named by the
            // prefix plus "SaleCount".
            SqlParameter[] parameters = {
					Database.MakeInParam("@countType",SqlDbType.Int,4,countType)};
            DataSet ds;
            Database.RunProc(configInfo.TablePrefix + "SaleCount", parameters, out ds);
            return ds;
        }
        /// <summary>
        /// 快捷搜索
        /// </summary>
        /// <returns></returns>
        public DataSet SaleCount_QuickSearch(int searchType, int countType)
        {
            // Sends both @type and @countType. The procedure matches them by name, not by their
            // order here.
            SqlParameter[] parameters = {
					Database.MakeInParam("@type",SqlDbType.Int,4,searchType),
                    Database.MakeInParam("@countType",SqlDbType.Int,4,countType)};
            DataSet ds;
            Database.RunProc(configInfo.TablePrefix + "SaleCount_QuickSearch", parameters, out ds);
            return ds;
        }
        /// <summary>
        /// 关键字搜索
        /// </summary>
        /// <param name="field"></param>
        /// <param name="keywords"></param>
        /// <returns></returns>
        public DataSet SaleCount_KeywordsSearch(string field, string keywords, int countType)
        {
            // Combines the keyword search with countType. field and keywords are made lower case,
            // so a null in either one throws before the call.
            SqlParameter[] parameters = {
					Database.MakeInParam("@field",SqlDbType.NVarChar,50,field.ToLower()),
				    Database.MakeInParam("@keywords",SqlDbType.NVarChar,50,keywords.ToLower()),
                    Database.MakeInParam("@countType",SqlDbType.Int,4,countType)};
            DataSet ds;
            Database.RunProc(configInfo.TablePrefix + "SaleCount_KeywordsSearch", parameters, out ds);
            return ds;
        }
       #endregion  ExtensionMethod
	}
}
