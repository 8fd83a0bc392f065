/*
 * Manages shopping cart rows through the object from DataAccess.CreateCart. It validates input,
 * prices each line from its product, and turns ids into SQL filter strings. Adding an item either
 * merges it into an existing row with the same cartId and productId, or computes a subtotal and
 * inserts a new row. Member pricing depends on product type, and the same rules run again when one
 * line or a whole cart is re-priced through Update. Text values are placed inside quoted literals
 * after EscapeSql doubles their single quotes.
 */
using System;
using System.Data;
using MyShop.Model;

namespace MyShop.BLL
{
	/// <summary>
	/// Cart 的摘要说明。
	/// </summary>
	public class Cart
	{
		/// <summary>
		/// Starts as a blank ConfigInfo and is replaced in the constructor by what Config.GetModel
		/// returns.
		/// </summary>
		MyShop.Model.ConfigInfo configInfo = new MyShop.Model.ConfigInfo();
		/// <summary>
		/// Default table name, replaced by the configured prefix plus Cart when TablePrefix is not
		/// blank; a prefix of P_ gives P_Cart.
		/// </summary>
		string tableName = "Obsavia_Cart";
        /// <summary>
        /// Every read and write in this class goes through this object; the factory decides which
        /// implementation it is.
        /// </summary>
        private readonly MyShop.IDAL.ICart dal = MyShop.DALFactory.DataAccess.CreateCart();

		public Cart()
		{
			Config config = new Config();
			configInfo = config.GetModel();
			// TablePrefix is trimmed only for the blank test; the untrimmed prefix is what gets
			// joined to Cart.
			if( !string.IsNullOrEmpty(configInfo.TablePrefix.Trim()) )tableName = configInfo.TablePrefix + "Cart";
		}

		/// <summary>
		/// Doubles each single quote so a value can sit inside a quoted SQL literal, e.g. O'Neil
		/// becomes O''Neil; null stays null.
		/// </summary>
		private static string EscapeSql(string value)
		{
			return value == null ? null : value.Replace("'", "''");
		}

		#region 重写的方法
		
		/// <summary>
		/// 增加一条数据
		/// </summary>
		protected int Add(MyShop.Model.CartInfo model)
		{
			// A null model inserts nothing and reports 0.
			if(model == null) return 0;
			return dal.Add(model);
		}
		/// <summary>
		/// 根据条件删除户
		/// </summary>
		/// <param name="filter">筛选条件 如 where name = name</param>
		/// <returns></returns>
		public int Delete(string filter)
		{
			// Only null or empty is rejected; the filter is passed on untrimmed.
			if (string.IsNullOrEmpty(filter))return 0;
			return dal.Delete(filter);
		}
		/// <summary>
		/// 是否存在数据,返回是否存在，如果传入的值为空将强人返回false
		/// </summary>
		/// <param name="filter">筛选条件 如 where name = name</param>
		/// <returns>是否存在</returns>
		public bool Exist(string filter)
		{
			// The filter must not be null because it is trimmed first; a blank filter reports
			// false without a query.
			filter = filter.Trim();
			if( string.IsNullOrEmpty(filter) )return false;
			return dal.Exist(filter);
		}
		/// <summary>
		/// 得到数据集
		/// </summary>
		/// <returns></returns>
		public DataSet GetDataSet()
		{
			return dal.GetDataSet();
		}
		/// <summary>
		/// 得到数据集
		/// </summary>
		/// <param name="filter">筛选条件 如 where name = name</param>
		/// <returns></returns>
		public DataSet GetDataSet(string filter)
		{
			// A blank filter yields null rather than an empty DataSet, so callers that index
			// Tables[0] check for null first.
			filter = filter.Trim();
			if( string.IsNullOrEmpty(filter) )return null;
			return dal.GetDataSet(filter);
		}
		/// <summary>
		/// 得到对象实体
		/// </summary>
		/// <param name="dr">数据行</param>
		/// <returns></returns>
        public MyShop.Model.CartInfo GetModel(DataRow dr)
		{
			// A null row maps to null without calling the data layer.
			if( dr==null )return null;
			return dal.GetModel(dr);
		}
		/// <summary>
		/// 执行查询语句，返回DataSet
		/// </summary>
		/// <param name="sql"> Sql 语句</param>
		/// <returns>DataSet</returns>
		private DataSet Query(string sql)
		{
			// Blank SQL returns null; otherwise the statement goes to the data layer as is.
			sql = sql.Trim();
			if( string.IsNullOrEmpty(sql) )return null;
			return dal.Query(sql);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		/// <param name="model">对象实体</param>
		/// <param name="filter">筛选条件 如 where name = name</param>
		/// <returns>受影响的行数</returns>
		protected int Update(MyShop.Model.CartInfo model,string filter)
		{
			// Both a model and a non-blank filter are required; if either is missing, 0 rows are
			// reported.
			if(model == null)return 0;
			filter = filter.Trim();
			if( string.IsNullOrEmpty(filter) )return 0;
			return dal.Update(model,filter);
		}
        /// <summary>
        /// Prices a new line at the regular product price: Subtotal = Quantity × Price, so 3 items
        /// at 12.50 give 37.50. Unlike the public overload, it neither merges with an existing row
        /// nor applies member prices.
        /// </summary>
        protected int Add(MyShop.Model.CartInfo model, out string msg)
		{
			msg = "";
			if( model == null )
			{
				msg = "<li>数据不能为空</li>";
				return 0;
			}
			// Only zero is rejected; the sign of the quantity is not checked.
			if( model.Quantity == 0 )
			{
				msg = "<li>数量不能为０</li>";
				return 0;
			}
			Product product = new Product();
			MyShop.Model.ProductInfo productModel = product.GetModel(model.ProductId);
			// An unknown product returns 0 and leaves msg empty.
			if( productModel == null )return 0;
			model.Subtotal = model.Quantity*productModel.Price;
			return Add(model);
		}
		/// <summary>
		/// Public entry for putting an item in a cart. If the cart already holds the product, the
		/// requested quantity is added to the stored one and the line is re-priced through Update.
		/// Otherwise the subtotal is computed here and a new row is inserted. Returns the data
		/// layer's result, or 0 with msg set for a null model or a zero quantity.
		/// </summary>
		public int Add(MyShop.Model.CartInfo model,out string msg,bool isMember)
		{
			msg = "";
			if( model == null )
			{
				msg = "<li>数据不能为空</li>";
				return 0;
			}
			if( model.Quantity == 0 )
			{
				msg = "<li>数量不能为０</li>";
				return 0;
			}

			if( model.Quantity > int.MaxValue )model.Quantity= int.MaxValue;
			// cartId and productId together identify a line; a stored quantity of 2 plus a
			// requested 3 updates that row to 5 instead of inserting a second row.
			if( Exist(" cartId='"+EscapeSql(model.CartId)+"' and productId="+model.ProductId) )
			{
				DataSet ds = GetDataSet(" cartId='"+EscapeSql(model.CartId)+"' and productId="+model.ProductId);
				int tmp = model.Quantity;//标记已经存在的数量
				// The incoming model is replaced by the stored row so its CartItemId is known for
				// the update; only the requested quantity survives, in tmp.
				model = GetModel(ds.Tables[0].Rows[0]);
				model.Quantity += tmp;    
				// Update recomputes the subtotal from the current product price and returns 0 if
				// the summed quantity is not positive.
				return Update(model.CartItemId,model.Quantity,isMember);
			}


			Product product = new Product();
			MyShop.Model.ProductInfo productModel = product.GetModel(model.ProductId);
			// An unknown product adds nothing and returns 0 with msg left empty.
			if( productModel == null )return 0;
			if( isMember )
			{
				// Members start from the regular Price; product type 4 and any type not listed
				// below keep it.
				decimal price = productModel.Price;
				switch( productModel.ProductType )
				{
					case 1: //普通商品
					case 2:
						// Types 1 and 2 use PriceMember when it is set, so Price 100 with
						// PriceMember 90 gives 90; a PriceMember of 0 means the regular price.
						if( productModel.PriceMember!= 0 )price = productModel.PriceMember;
						else price = productModel.Price;
						break;
					case 3: //最低1折销售
						// When PriceMember is set, type 3 takes the lower of PriceMember and
						// Price.
						if( productModel.PriceMember!= 0 )
						{
							if( productModel.PriceMember <= productModel.Price) price = productModel.PriceMember;
							else price = productModel.Price;
						}
						else
						{		//原价打折的结果如果大于现价则原价出售否则参加打折出售
							// Without a member price, type 3 takes the lower of PriceOriginal ×
							// Discount and Price. With PriceOriginal 100 and Discount 0.8, the
							// discounted 80 beats a Price of 90, but a Price of 70 beats 80.
							if( productModel.PriceOriginal*Convert.ToDecimal(productModel.Discount)>=productModel.Price )
								price = productModel.Price;
							else price = productModel.PriceOriginal * Convert.ToDecimal(productModel.Discount);
						}
						break;
					case 4://免费
						break;
				}
				// Subtotal is the line total, e.g. 4 × 80 = 320.
				model.Subtotal = model.Quantity*price;
			}
			else
			{						
				// Non-members always pay the regular Price.
				model.Subtotal = model.Quantity*productModel.Price;
			}
			return Add(model);
		}
		/// <summary>
		/// 删除一条数据
		/// </summary>
		public int Delete(int cartItemId)
		{
			if(string.IsNullOrEmpty(cartItemId.ToString()))return 0;
			// The id is numeric, so it is joined to the filter without quotes.
			string filter = " cartItemId =" + cartItemId ;
			return Delete(filter);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		/// <param name="model">对象实体</param>
		/// <returns>受影响的行数</returns>
		protected int Update(MyShop.Model.CartInfo model)
		{
			if( model == null )
			{
				return 0;
			}
			// Targets the row whose cartItemId matches the model; every other field is taken from
			// the model as is.
			string filter = " cartItemId=" + model.CartItemId ;
			return Update(model,filter);
		}
		/// <summary>
		/// 更新购物车一条数据
		/// </summary>
		/// <param name="cartItemId">购物车ID</param>
		/// <param name="quantity">数量</param>
		/// <returns>受影响的行数</returns>
		public int Update(int cartItemId,int quantity,bool isMember)
		{
			// Re-prices one stored line: it loads the row, sets the new quantity, recomputes
			// Subtotal with the same type rules as Add, and writes the row back. A quantity of
			// zero or less leaves the row unchanged and returns 0.
			if( quantity <= 0 )return 0;//如果数量为0那么不允许修改
			// A separate Cart instance does the lookup, and constructing it reads the
			// configuration again.
			Cart cart = new Cart();
			MyShop.Model.CartInfo model = cart.GetModel( cartItemId );
			if( model == null )return 0;
			model.Quantity = quantity;

			Product product = new Product();
			MyShop.Model.ProductInfo productModel = product.GetModel(model.ProductId );
			// If the product no longer exists, the line is left as it was and 0 is returned.
			if( productModel == null )return 0;
			if( isMember )
			{
				decimal price= productModel.Price;
                switch (productModel.ProductType)
                {
                    case 1: //普通商品
                    case 2:
                        if (productModel.PriceMember != 0) price = productModel.PriceMember;
                        else price = productModel.Price;
                        break;
                    case 3: //最低1折销售
                        if (productModel.PriceMember != 0)
                        {
                            if (productModel.PriceMember <= productModel.Price) price = productModel.PriceMember;
                            else price = productModel.Price;
                        }
                        else
                        {		//原价打折的结果如果大于现价则原价出售否则参加打折出售
                            if (productModel.PriceOriginal * Convert.ToDecimal(productModel.Discount) >= productModel.Price)
                                price = productModel.Price;
                            else price = productModel.PriceOriginal * Convert.ToDecimal(productModel.Discount);
                        }
                        break;
                    case 4://免费
                        break;
                }

                // Same member pricing as in Add; a type 3 product with PriceMember 120 and Price
                // 100 is charged at 100 each.
                model.Subtotal = model.Quantity * price;
			}
			else
			{						
				// Non-members pay the regular Price.
				model.Subtotal = model.Quantity*productModel.Price;
			}
			return Update(model);
		}
		#endregion
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		/// <param name="cartItemId">购物车项ID</param>
		/// <returns>对象实体</returns>
		public MyShop.Model.CartInfo GetModel(int cartItemId)
		{
			// Returns the model of the first matching row, or null when nothing matches.
			DataSet ds = GetDataSet(" cartItemId=" + cartItemId);
			if( ds!=null && ds.Tables[0].Rows.Count>0 )return GetModel(ds.Tables[0].Rows[0]);
			return null;
		}
		/// <summary>
		/// 更新一个cartId中的所有ItemID
		/// </summary>
		/// <param name="cartId">cartID</param>
		/// <returns></returns>
		public bool Update(string cartId,bool isMember)
		{
			// Re-prices every line of a cart. Returns false for an empty id or a cart with no
			// rows, and true otherwise, whatever each line's update returns.
			if(string.IsNullOrEmpty(cartId))return false;
			
			Cart cart = new Cart();
			DataSet ds = cart.GetDataSet(" cartId='"+EscapeSql(cartId)+"'");
			if(ds.Tables[0].Rows.Count==0)return false;
				foreach(DataRow dr in ds.Tables[0].Rows)
				{
					// Stored quantities are reused, so only prices change; lines whose quantity is
					// 0 or less are skipped by Update.
					Update(Convert.ToInt32(dr["cartItemId"].ToString()),Convert.ToInt32(dr["quantity"].ToString()),isMember);
				}
				return true;
		}
		/// <summary>
		/// 得到当前cartId购物车中的所有商品
		/// </summary>
		/// <param name="cartId">cartId</param>
		/// <returns>数据集</returns>
		public DataSet GetCartDataset(string cartId)
		{
			// Unlike the other lookups, the id is lowercased and passed through ReplaceBadSQL
			// instead of EscapeSql before it is quoted; cartId must not be null because it is
			// trimmed.
			cartId = MyShop.Common.DataSecurity.ReplaceBadSQL(cartId.Trim().ToLower());
			if(string.IsNullOrEmpty(cartId)) return null;
			return GetDataSet(" cartId='" + cartId + "'");
		}
		/// <summary>
		/// 当前cartId下的商品数列
		/// </summary>
		/// <param name="cartId">cartId</param>
		/// <returns>商品行数</returns>
		public int RowsCount(string cartId)
		{
			DataSet ds = GetCartDataset( cartId );
			// A null result and an empty result both count as 0 lines.
			if(ds == null || ds.Tables[0].Rows.Count == 0 )return 0;
			return ds.Tables[0].Rows.Count;
		}
		#region
		/// <summary>
		/// 快速搜索
		/// </summary>
		/// <param name="searchType">搜索类型</param>
		/// <returns></returns>
		public DataSet QuickSearch(int searchType)
		{
			return dal.QuickSearch(searchType);
		}
		#endregion

        public DataSet GetDateSetOrderByIdDesc()
        {
            // cartItemId > 0 matches every row with a positive id, and the trailing order by lists
            // the highest ids first.
            return GetDataSet(" cartItemId > 0 order by CartItemId Desc ");
        }

        #region 维护

        /// <summary>
        /// (Admin)购物车维护
        /// </summary>
        /// <param name="type">消除类型</param>
        /// <returns>受影响的行数</returns>
        public int Admin_Shop_Cart_Delete(int type)
        {
            return dal.Admin_Shop_Cart_Delete(type);
        }

        #endregion
	}
}
