/*
 * Reads and writes order line items in an OLE DB table with Access-style SQL, and builds sales
 * reports from them. The table name is set once from ConfigInfo.TablePrefix when the object is
 * built. Every method then builds SQL text against that name and passes it to the Database helper.
 * Add and Update bind OrderItemInfo fields as positional OleDb parameters, while filters are
 * appended as raw WHERE text, and GetModel turns one returned DataRow back into an OrderItemInfo.
 * The report methods reach the prefixed orders and Products tables through IN subqueries, then
 * either list items or group them by productId with summed amount and subTotal.
 */
using System;
using System.Data;
using System.Data.OleDb;
using MyShop.Model;

namespace MyShop.AccessDAL
{
	public class OrderItem:MyShop.IDAL.IOrderItem
	{
		 /// <summary>
		 /// Read once per instance; its TablePrefix picks the item table name here and the orders
		 /// and Products table names in the report queries.
		 /// </summary>
		 private ConfigInfo configInfo = new ConfigInfo();

		/// <summary>
		/// Fallback name, kept only when TablePrefix is empty or only whitespace.
		/// </summary>
		private string tableName = "Obsavia_OrderItems";
	
        public OrderItem()
        {
            // A non-blank prefix replaces the whole name, e.g. prefix "Shop_" gives
            // "Shop_OrderItems"; the prefix is concatenated as stored, not trimmed.
            if (!string.IsNullOrEmpty(configInfo.TablePrefix.Trim()))
                tableName = configInfo.TablePrefix + "OrderItems";
        }


	    /// <summary>
	    /// Returns -1 for a null model without touching the database; otherwise returns the count
	    /// reported by Database.ExecuteNonQuery for the insert.
	    /// </summary>
	    public int Add(OrderItemInfo model)
	    {
		    if(model==null)
		    {
			    return -1;
		    }
		    
			string sql="insert into "+tableName+"(orderId,productId,saleType,priceOriginal,truePrice,amount,subTotal,beginDate,remark,presentExp,price) values(@orderId,@productId,@saleType,@priceOriginal,@truePrice,@amount,@subTotal,@beginDate,@remark,@presentExp,@price) ";
			// OLE DB binds these by position, not by name, so the array order must match the
			// placeholder order in the column list above; adding or moving a column means changing
			// the SQL, this array and the value assignments together.
			OleDbParameter[] param=new OleDbParameter[]{
					new OleDbParameter("@orderId",OleDbType.Integer),
					new OleDbParameter("@productId",OleDbType.VarWChar),
					new OleDbParameter("@saleType",OleDbType.Integer),
					new OleDbParameter("@priceOriginal",OleDbType.Currency),
					new OleDbParameter("@truePrice",OleDbType.VarWChar),
					new OleDbParameter("@amount",OleDbType.Integer),
					new OleDbParameter("@subTotal",OleDbType.VarWChar),
					new OleDbParameter("@beginDate",OleDbType.VarWChar),
					new OleDbParameter("@remark",OleDbType.VarWChar),
					new OleDbParameter("@presentExp",OleDbType.VarWChar),
                    new OleDbParameter("@price",OleDbType.Currency)
                                        };
			param[0].Value=model.OrderId;
			param[1].Value=model.ProductId;
			param[2].Value=model.SaleType;
			param[3].Value=model.PriceOriginal;
			param[4].Value=model.TruePrice;
			param[5].Value=model.Amount;
			param[6].Value=model.SubTotal;
			param[7].Value=model.BeginDate;
			param[8].Value=model.Remark;
			param[9].Value=model.PresentExp;
            param[10].Value=model.Price;

			
			// Filled through the out argument of this ExecuteNonQuery overload and returned
			// unchanged; any exception from the call reaches the caller.
			int result=0;
			try
			{
				Database.ExecuteNonQuery(CommandType.Text,out result,sql,param);
			}
			catch(Exception ex)
			{
				throw(ex);
            }
			return result;
	 
	    }
	 
		
	    /// <summary>
	    /// Deletes rows matching filter, a raw SQL condition appended after WHERE. An empty or
	    /// whitespace filter deletes every row of the table, and filter must not be null because
	    /// Trim is called on it.
	    /// </summary>
	    public int Delete(string filter)
	    {
		    int result=-1;
			string sql="delete from "+tableName;
			if(! string.IsNullOrEmpty(filter.Trim()))
			{
				sql=sql+"  where  "+ filter;
			}
			try
			{
				result=Database.ExecuteNonQuery(sql);
			}
			catch(Exception ex)
			{
				throw(ex);
            }
		    return result;
	    }

	    /// <summary>
	    /// True when the first table of the result has at least one row. A null or empty filter
	    /// checks whether the table has any rows at all; the filter is not trimmed here.
	    /// </summary>
	    public bool Exist(string filter)
	    {
		    bool result=false;
			string sql="select * from "+tableName; 
			if(!string.IsNullOrEmpty(filter))
			{
				sql=sql+"  where  "+filter;
			}
			try
			{
				DataSet ds=Database.ExecuteDataSet(sql);
				if(ds.Tables[0].Rows.Count>0)
				{
					result=true;
				}
			}
			catch(Exception ex)
			{
				throw(ex);
    		}
			return result;
	    }
	
	    /// <summary>
	    /// Returns every row of the item table; the empty DataSet created first is replaced by the
	    /// helper's result.
	    /// </summary>
	    public DataSet GetDataSet()
	    {
		    string sql="select * from "+tableName;
	        DataSet ds=new DataSet();
			try
			{
				ds=Database.ExecuteDataSet(sql);
				
			}
			catch(Exception ex)
			{
				throw(ex);
    		}
			return ds;
	    }

	    /// <summary>
	    /// Unlike Exist and Delete, an empty filter does not mean all rows: null or empty returns
	    /// null, so callers must check for null before reading Tables.
	    /// </summary>
	    public DataSet GetDataSet(string  filter)
	    {
		    if(string.IsNullOrEmpty(filter))
            return null;
            string sql="select * from "+tableName+" where "+filter;
	        DataSet ds=new DataSet();
			try
			{
				ds=Database.ExecuteDataSet(sql);
				
			}
			catch(Exception ex)
			{
				throw(ex);
    		}
			return ds;

	
	    }
        /// <summary>
        /// Maps one row to an OrderItemInfo, so the row must contain every column named below or
        /// the DataRow indexer throws. A column whose text is empty, as DBNull's is, is skipped and
        /// its property keeps the default of a new OrderItemInfo; e.g. a NULL remark leaves Remark
        /// unset while the other fields are still filled.
        /// </summary>
        public OrderItemInfo GetModel(DataRow dr)
	    {
		     if(dr==null)
		     return null;
		     OrderItemInfo model=new OrderItemInfo();
		      if(dr["itemId"].ToString()!="")
				model.ItemId=Convert.ToInt32(dr["itemId"]);
		      if( dr["orderId"].ToString()!="")
				model.OrderId=Convert.ToInt32(dr["orderId"].ToString());
		      if( dr["productId"].ToString()!="")
				model.ProductId=Convert.ToInt32(dr["productId"]);
		      if( dr["saleType"].ToString()!="")
				model.SaleType=Convert.ToInt32(dr["saleType"]);
		      if(dr["priceOriginal"].ToString()!="")
				model.PriceOriginal=Convert.ToDecimal(dr["priceOriginal"].ToString());
		      if(dr["truePrice"].ToString()!="")
				model.TruePrice=Convert.ToDecimal(dr["truePrice"]);
		      if(dr["amount"].ToString()!="")
				model.Amount=Convert.ToInt32(dr["amount"].ToString());
		      if(dr["subTotal"].ToString()!="")
				model.SubTotal=Convert.ToDecimal(dr["subTotal"].ToString());
		      // beginDate is copied as its string form, not converted to a date.
		      if(dr["beginDate"].ToString()!="")
				model.BeginDate=dr["beginDate"].ToString();
		      if(dr["remark"].ToString()!="")
				model.Remark=dr["remark"].ToString();
		      if(dr["presentExp"].ToString()!="")
				model.PresentExp=Convert.ToInt32(dr["presentExp"]);
		      if(dr["price"].ToString()!="")
				model.Price=Convert.ToDecimal(dr["price"]);
	     
			return model;
	    }
    
	    /// <summary>
	    /// Runs any SQL text it is given and returns null for null or empty text; the report
	    /// methods that bind no parameters send their statements through here.
	    /// </summary>
	    public DataSet Query(string sql)
	    {
		    if(string.IsNullOrEmpty(sql))
            return null;
            
	        DataSet ds=new DataSet();
			try
			{
				ds=Database.ExecuteDataSet(sql);
				
			}
			catch(Exception ex)
			{
				throw(ex);
    		}
			return ds;
	    }

	    /// <summary>
	    /// Overwrites all eleven columns of every row matching filter with the model's values. The
	    /// filter is required and appended as raw SQL after WHERE, so it alone decides how many
	    /// rows change; returns the helper's count.
	    /// </summary>
	    public int Update(OrderItemInfo model,string filter)
	    {
			// Throws before any SQL is built, so an empty condition never reaches the WHERE
			// clause.
			if(string.IsNullOrEmpty(filter))
			{
				 throw new Exception("The 'filter' can not be null!");
			}
			int result;
			string sql="update "+tableName+" set orderId=@orderId,productId=@productId,saleType=@saleType,priceOriginal=@priceOriginal,truePrice=@truePrice,amount=@amount,subTotal=@subTotal,beginDate=@beginDate,remark=@remark,presentExp=@presentExp,price=@price  where "+filter;
			// Same positional order as the SET list; only the SET values are parameters, and the
			// filter text is not.
			OleDbParameter[] param=new OleDbParameter[]{
					new OleDbParameter("@orderId",OleDbType.Integer),
					new OleDbParameter("@productId",OleDbType.VarWChar),
					new OleDbParameter("@saleType",OleDbType.Integer),
					new OleDbParameter("@priceOriginal",OleDbType.Currency),
					new OleDbParameter("@truePrice",OleDbType.VarWChar),
					new OleDbParameter("@amount",OleDbType.Integer),
					new OleDbParameter("@subTotal",OleDbType.VarWChar),
					new OleDbParameter("@beginDate",OleDbType.VarWChar),
					new OleDbParameter("@remark",OleDbType.VarWChar),
					new OleDbParameter("@presentExp",OleDbType.VarWChar),
					new OleDbParameter("@price",OleDbType.Currency)
                                          };
			param[0].Value=model.OrderId;
			param[1].Value=model.ProductId;
			param[2].Value=model.SaleType;
			param[3].Value=model.PriceOriginal;
			param[4].Value=model.TruePrice;
			param[5].Value=model.Amount;
			param[6].Value=model.SubTotal;
			param[7].Value=model.BeginDate;
			param[8].Value=model.Remark;
			param[9].Value=model.PresentExp;
			param[10].Value=model.Price;
			try
			{
				result=Database.ExecuteNonQuery(sql,param);
			}
			catch(Exception ex)
			{
				throw (ex);
			}
			return result;
	    }
         #region 报表相关
        /// <summary>
        /// Lists items of orders placed in the current day (1), week (2) or month (3), newest item
        /// first, and any other searchType lists every item. The period is tested on inputTime of
        /// the orders table, which is TablePrefix + "orders" and, unlike tableName, has no fallback
        /// name.
        /// </summary>
        public DataSet QuickSearch(int searchType)  //快速查询销售情况
        {
            OleDbParameter[] param = new OleDbParameter[]{
										 Database.MakeInParam("@type",OleDbType.Integer,4,searchType)
                                      };
            string sql = "";
            switch (searchType)
            {
                case 1:     //本日
                    // DateDiff('d', inputTime, now()) counts day boundaries crossed, so < 1 keeps
                    // orders dated today; e.g. an order from 23:50 yesterday gives 1 and is
                    // excluded.
                    sql = "	Select * From " + tableName + " Where [orderId] in (Select [orderId] From  " + configInfo.TablePrefix + "orders Where   DateDiff('d',inputTime,now()) < 1 ) order by [ItemId] Desc";
                    break;
                case 2:     //本周
                    // 'ww' counts week boundaries, so < 1 keeps orders from the current calendar
                    // week rather than the last seven days.
                    sql = " Select * From " + tableName + " Where [orderId] in (Select [orderId] From  " + configInfo.TablePrefix + "orders Where  DateDiff('ww',inputTime,now()) < 1 ) order by [ItemId] Desc";
                    break;
                case 3:     //本月
                    // 'm' counts month boundaries; an order from late last month gives 1 on the
                    // first day of this month and is excluded.
                    sql = " Select * From " + tableName + " Where [orderId] in (Select [orderId] From  " + configInfo.TablePrefix + "orders Where  DateDiff('m',inputTime,now()) < 1 ) order by [ItemId] Desc ";
                    break;
                default:
                    // Here the table name is bracketed and there is no orders subquery, so the
                    // result is the whole item table.
                    sql = " Select * From [" + tableName + "] order by [ItemId] Desc ";
                    break;
            }
            DataSet ds = Database.ExecuteDataSet(sql, param);

            return ds;
        }

        /// <summary>
        /// Finds items by a field of their order or by product name. field is lowercased and
        /// trimmed before the switch, and keywords is lowercased before it is bound as a VarWChar
        /// parameter of size 50; neither may be null, since both are lowercased.
        /// </summary>
        public DataSet KeywordsSearch(string field, string keywords)    //根据关键字查询销售情况
        {
            OleDbParameter[] param = new OleDbParameter[] {
                                         Database.MakeInParam("@keywords",OleDbType.VarWChar,50,keywords.ToLower())
                                              };
            string sql = "";
            switch (field.ToLower().Trim())
            {
                case "username":
                    // Substring match built in SQL from the bound value; e.g. keywords "li"
                    // matches every order whose userName contains "li", and all items of those
                    // orders are returned.
                    sql = "	Select * From " + tableName + " Where [orderId] in (Select [orderId] From  " + configInfo.TablePrefix + "orders Where  userName like '%' + @keywords + '%'  ) order by [ItemId] Desc";
                    break;
                case "contactername":
                    sql = " Select * From " + tableName + " Where [orderId] in (Select [orderId] From  " + configInfo.TablePrefix + "orders  Where  [contacterName] like '%' + @keywords + '%'  ) order by [ItemId] Desc ";
                    break;
                case "inputtime":
                    // Here keywords must be text the database reads as a date; DateDiff(...)=0
                    // keeps orders placed on that calendar day.
                    sql = " Select * From " + tableName + " Where [orderId] in (Select [orderId] From  " + configInfo.TablePrefix + "orders Where  DateDiff('d',[InputTime],@keywords)=0   ) order by [ItemId] Desc ";
                    break;
                default:
                    // Any other field value, including an unknown one, searches Products by
                    // productName and returns the items whose productId matches.
                    sql = " Select * From " + tableName + " Where [productId] in (Select [productId] From  " + configInfo.TablePrefix + "Products Where  [productName] like  '%' + @keywords + '%'  ) order by [ItemId] Desc ";
                    break;
            }
            DataSet ds = Database.ExecuteDataSet(sql, param);

            return ds;
        }

        /// <summary>
        /// Totals per product: items are grouped by productId, amount and subtotal are summed, and
        /// the largest total amount comes first. countType 0 counts only items of orders with
        /// deliverStatus = 1, and any other value counts all items; e.g. two rows for productId 5
        /// with amounts 2 and 3 give one row with amount 5.
        /// </summary>
        public DataSet SaleCount(int countType) //统计销售情况
        {
            string sql = "";
            switch (countType)
            {
                case  0:
                    sql = "\tselect  [" + tableName + "].productId,sum([" + tableName + "].amount) As [amount] ,sum([" + tableName + "].subtotal) As subTotal From   [" + tableName +
"]  Where [OrderId] In( Select [orderId] From [" + configInfo.TablePrefix + "Orders] Where  deliverStatus = 1  )\tgroup by [" +
tableName + "].productId  ORDER BY Sum([" + tableName + "].Amount) DESC";
                    break;
                default:
                    sql = " select  [" + tableName + "].productId,sum([" + tableName + "].amount) As [amount] ,sum([" + tableName + "].subtotal) As subTotal " +
              "\tFrom   [" + tableName + "]  \tgroup by [" + tableName + "].productId  ORDER BY Sum([" + tableName + "].Amount) DESC   ";
                    break;
            }
            // Goes through Query, so no parameters are bound.
            return Query(sql);
        }

        /// <summary>
        /// Combines the QuickSearch periods with the SaleCount totals: searchType picks day (1),
        /// week (2), month (3) or no period, and countType 0 adds the deliverStatus = 1 condition
        /// to the orders subquery.
        /// </summary>
        public DataSet SaleCount_QuickSearch(int searchType,int countType)     //快速查询销售情况下统计销售额
        {
            string sql = "";
            if (countType == 0)
            {
                switch (searchType)
                {
                    // The periods here use DateDiff(...) = 0 where QuickSearch uses < 1, so orders
                    // dated after now() are not counted.
                    case 1:     //本日
                        sql = "\tselect  [" + tableName + "].productId,sum([" + tableName + "].amount) As [amount] ,sum([" + tableName + "].subtotal) As subTotal From   [" + tableName +
                              "] Where [OrderId]\tIn( Select [orderId] From [" + configInfo.TablePrefix + "Orders] Where DateDiff('d',InputTime,now()) = 0  and deliverStatus = 1  )group by [" +
                              tableName + "].productId \t ORDER BY Sum([" + tableName + "].Amount) DESC";
                        break;
                    case 2:     //本周
                        sql = " select  [" + tableName + "].productId,sum([" + tableName + "].amount) As [amount] ,sum([" + tableName + "].subtotal) As subTotal From   [" + tableName +
                              "] Where [OrderId] In( Select [orderId] From [" + configInfo.TablePrefix + "Orders] Where DateDiff('ww',InputTime,now()) = 0  and deliverStatus = 1   ) group by [" +
                              tableName + "].productId  ORDER BY Sum([" + tableName + "].Amount) DESC";
                        break;
                    case 3:     //本月
                        sql = " select  [" + tableName + "].productId,sum([" + tableName + "].amount) As [amount] ,sum([" + tableName + "].subtotal) As subTotal\tFrom   [" + tableName +
                              "] \tWhere [OrderId]\tIn( Select [orderId] From [" + configInfo.TablePrefix + "Orders] Where DateDiff('m',InputTime,now()) = 0  and deliverStatus = 1   ) group by [" +
                              tableName + "].productId  ORDER BY Sum([" + tableName + "].Amount) DESC";
                        break;
                    // No period: gives the same totals as SaleCount with countType 0.
                    default:
                        sql = " select  [" + tableName + "].productId,sum([" + tableName + "].amount) As [amount] ,sum([" + tableName + "].subtotal) As subTotal\tFrom   [" + tableName +
                              "] \tWhere [OrderId]\tIn( Select [orderId] From [" + configInfo.TablePrefix + "Orders] Where deliverStatus = 1   ) group by [" +
                              tableName + "].productId  ORDER BY Sum([" + tableName + "].Amount) DESC";
                        break;
                }
            }
            else
            {
                switch (searchType)
                {
                    case 1:     //本日
                        sql = "\tselect  [" + tableName + "].productId,sum([" + tableName + "].amount) As [amount] ,sum([" + tableName + "].subtotal) As subTotal\tFrom   [" + tableName +
                              "] \tWhere [OrderId]\t\tIn( Select [orderId] From [" + configInfo.TablePrefix + "Orders] Where DateDiff('d',InputTime,now()) = 0 )\tgroup by [" +
                              tableName + "].productId \t ORDER BY Sum([" + tableName + "].Amount) DESC";
                        break;
                    case 2:     //本周
                        sql = " select  [" + tableName + "].productId,sum([" + tableName + "].amount) As [amount] ,sum([" + tableName + "].subtotal) As subTotal\tFrom   [" + tableName +
                              "] \tWhere [OrderId]\tIn( Select [orderId] From [" + configInfo.TablePrefix + "Orders] Where DateDiff('ww',InputTime,now()) = 0 )\tgroup by [" +
                              tableName + "].productId  ORDER BY Sum([" + tableName + "].Amount) DESC";
                        break;
                    case 3:     //本月
                        sql = " select  [" + tableName + "].productId,sum([" + tableName + "].amount) As [amount] ,sum([" + tableName + "].subtotal) As subTotal\tFrom   [" + tableName +
                              "] \tWhere [OrderId]\t\tIn( Select [orderId] From [" + configInfo.TablePrefix + "Orders] Where DateDiff('m',InputTime,now()) = 0 )\tgroup by [" +
                              tableName + "].productId \tORDER BY Sum([" + tableName + "].Amount) DESC";
                        break;
                    default:
                        // No period and no status condition: gives the same totals as SaleCount
                        // with any nonzero countType.
                        sql = " select  [" + tableName + "].productId,sum([" + tableName + "].amount) As [amount] ,sum([" + tableName + "].subtotal) As subTotal\tFrom   [" + tableName +
                              "] group by [" + tableName + "].productId  ORDER BY Sum([" + tableName + "].Amount) DESC";
                        break;
                }
            }

            return Query(sql);
        }

        /// <summary>
        /// Per-product totals for a keyword search. Only the exact text "inputtime" selects the
        /// date branch, with no lowercasing or trimming as in KeywordsSearch, and every other
        /// field, "username" included, searches product names. countType 0 also requires
        /// deliverStatus = 1 on the order.
        /// </summary>
        public DataSet SaleCount_KeywordsSearch(string field, string keywords, int countType)     //根据关键字查询
        {
            OleDbParameter[] param = new OleDbParameter[] {
                                         Database.MakeInParam("@keywords",OleDbType.VarWChar,50,keywords.ToLower())
                                              };
            string sql = "";
            if (countType == 0)
            {
                if (field == "inputtime")
                {
                    sql = "\tSelect [" + tableName + "].productId,sum([" + tableName + "].amount) As [amount] ,sum([" + tableName + "].subtotal) As subTotal From   [" + tableName +
                       "] \tWhere [OrderId]\tin (Select [orderId] From " + configInfo.TablePrefix + "orders Where  DateDiff('d',[InputTime],@keywords)=0 and deliverStatus = 1   ) group by [" + tableName + "].productId  ORDER BY Sum([" + tableName + "].Amount) DESC ";
                }
                else
                    sql = " Select [" + tableName + "].productId,sum([" + tableName + "].amount) As [amount] ,sum([" + tableName + "].subtotal) As subTotal From   [" + tableName + "] Where [productId] in (Select [productId] From " + configInfo.TablePrefix + "Products Where  [productName] like  '%' + @keywords + '%'  )\tand  [orderId] in (Select [orderId] From " + configInfo.TablePrefix + "orders Where  deliverStatus = 1  )\tgroup by [" + tableName + "].productId  ORDER BY Sum([" + tableName + "].Amount) DESC ";
            }
            else
            {
                if (field == "inputtime")
                {
                    sql = "\tSelect [" + tableName + "].productId,sum([" + tableName + "].amount) As [amount] ,sum([" + tableName + "].subtotal) As subTotal\tFrom   [" + tableName + "] \tWhere [OrderId]\tin (Select [orderId] From " + configInfo.TablePrefix + "orders Where  DateDiff('d',[InputTime],@keywords)=0  ) group by [" + tableName + "].productId  \tORDER BY Sum([" + tableName + "].Amount) DESC ";
                }
                else
                    sql = " Select [" + tableName + "].productId,sum([" + tableName + "].amount) As [amount] ,sum([" + tableName + "].subtotal) As subTotal From   [" + tableName + "] Where [productId] in (Select [productId] From " + configInfo.TablePrefix + "Products Where  [productName] like  '%' + @keywords + '%'  )\tgroup by [" + tableName + "].productId  ORDER BY Sum([" + tableName + "].Amount) DESC ";
            }


            // Each statement uses @keywords once, so the single parameter fills it whichever
            // branch was taken.
            DataSet ds = Database.ExecuteDataSet(sql, param);

            return ds;
        }
        #endregion

	 }
}
