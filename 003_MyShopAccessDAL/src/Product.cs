/*
 * Maps the product table of an OLE DB database to ProductInfo objects and back, for the IProduct
 * data-access contract. The constructor settles the table name once, and every query string reuses
 * it. Add and Update send a model's 40 values through positional OleDbParameter arrays, and
 * GetModel turns a returned DataRow back into a model. Most list methods build only a where
 * fragment and pass it to GetDataSet(string filter), which runs "select * from table where ..."
 * through the Database helper. The search methods instead bind the user's keywords as parameters.
 */
using System;
using System.Data;
using System.Data.OleDb;
using MyShop.Model;

namespace MyShop.AccessDAL
{
	/// <summary>
	/// 数据访问类:Product
	/// </summary>
	public class Product:MyShop.IDAL.IProduct
	{
		
        /// <summary>
        /// Read only in the constructor and in KeywordsSearch, where its TablePrefix names the
        /// producer, kind and category tables used in subqueries.
        /// </summary>
        private ConfigInfo configInfo = new ConfigInfo();
        /// <summary>
        /// Default table name, kept whenever the configured prefix is empty or only whitespace;
        /// every SQL string in the class starts from this field.
        /// </summary>
        private string tableName = "Obsavia_Products";
        public Product()
		{
            // The check trims the prefix, but the concatenation uses it untrimmed; for example, a
            // prefix of "Shop_" gives "Shop_Products".
            if (!string.IsNullOrEmpty(configInfo.TablePrefix.Trim()))
                tableName = configInfo.TablePrefix+"Products";
		}

		#region  成员方法

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(MyShop.Model.ProductInfo model)
		{
			// A null model inserts nothing and returns 0 without touching the database.
			if(model == null)
            {
                return 0;
            }
            // The column list, the values list and the parameter array below must stay in the same
            // order and hold the same count (40), so adding a column means editing all three
            // together.
            string strSql = "insert into "+tableName+"(productName,productNum,productKindId,productModel,producerId,trademarkName,productIntro,productExplain,productThumb,productType,price,priceOriginal,priceMember,unit,onTop,isElite,hits,stocks,enableSale,discount,presentExp,barCode,productStandard,presentId,categoryId,ProductPhoto,InputTime,isHot,deleted,inputer,buyTimes,UpdateTime,CreateTime,Keywords,CommentCount,Weight,Price_Market,OrderNum,AlarmNum,Stars)  values(@productName,@productNum,@productKindId,@productModel,@producerId,@trademarkName,@productIntro,@productExplain,@productThumb,@productType,@price,@priceOriginal,@priceMember,@unit,@onTop,@isElite,@hits,@stocks,@enableSale,@discount,@presentExp,@barCode,@productStandard,@presentId,@categoryId,@ProductPhoto,@InputTime,@ishot,@deleted,@inputer,@buyTimes,@UpdateTime,@CreateTime,@Keywords,@CommentCount,@Weight,@Price_Market,@OrderNum,@AlarmNum,@stars) ";

            // OLE DB binds text-command parameters by position, not by name, so only the order of
            // this array links each value to its placeholder; the names here serve only as labels.
            OleDbParameter[] parameters = {
					new OleDbParameter("@productName", OleDbType.VarWChar),
					new OleDbParameter("@productNum", OleDbType.VarWChar),
					new OleDbParameter("@productKindId", OleDbType.Integer),
					new OleDbParameter("@productModel", OleDbType.VarWChar),
					new OleDbParameter("@producerId", OleDbType.Integer),
					new OleDbParameter("@trademarkName", OleDbType.VarWChar),
					new OleDbParameter("@productIntro", OleDbType.VarWChar),
					new OleDbParameter("@productExplain", OleDbType.VarWChar),
					new OleDbParameter("@productThumb", OleDbType.VarWChar),
					new OleDbParameter("@productType", OleDbType.Integer),
					new OleDbParameter("@price", OleDbType.Currency),
					new OleDbParameter("@priceOriginal", OleDbType.Currency),
					new OleDbParameter("@priceMember", OleDbType.Currency),
					new OleDbParameter("@unit", OleDbType.VarWChar),
					new OleDbParameter("@onTop", OleDbType.Integer),
					new OleDbParameter("@isElite", OleDbType.Integer),
					new OleDbParameter("@hits", OleDbType.Integer),
					new OleDbParameter("@stocks", OleDbType.Integer),
					new OleDbParameter("@enableSale", OleDbType.Integer),
					new OleDbParameter("@discount", OleDbType.Single),
					new OleDbParameter("@presentExp", OleDbType.Integer),
					new OleDbParameter("@barCode", OleDbType.VarWChar),
					new OleDbParameter("@productStandard", OleDbType.VarWChar),
					new OleDbParameter("@presentId", OleDbType.Integer),
					new OleDbParameter("@categoryId", OleDbType.Integer),
					new OleDbParameter("@productPhoto", OleDbType.VarWChar),
					new OleDbParameter("@inputTime", OleDbType.Date),
					new OleDbParameter("@ishot", OleDbType.Integer),
					new OleDbParameter("@Deleted",      OleDbType.Integer),
					new OleDbParameter("@Inputer",      OleDbType.VarWChar),
					new OleDbParameter("@BuyTimes",OleDbType.Integer),
					new OleDbParameter("@UpdateTime",OleDbType.VarWChar),
					new OleDbParameter("@CreateTime",OleDbType.VarWChar),
					new OleDbParameter("@Keywords",OleDbType.VarWChar),
					new OleDbParameter("@CommentCount",OleDbType.Integer),
					new OleDbParameter("@Weight ",OleDbType.Single),
					new OleDbParameter("@Price_Market",OleDbType.Currency),
					new OleDbParameter("@OrderNum",OleDbType.Integer),
					new OleDbParameter("@AlarmNum",OleDbType.Integer),
					new OleDbParameter("@stars",OleDbType.Integer)};
			
			// Each index matches the parameter declared at the same position above; for example,
			// index 26 is InputTime and is bound as OleDbType.Date, while UpdateTime and
			// CreateTime at 31 and 32 travel as text.
			parameters[0].Value = model.ProductName;
			parameters[1].Value = model.ProductNum;
			parameters[2].Value = model.ProductKindId;
			parameters[3].Value = model.ProductModel;
			parameters[4].Value = model.ProducerId;
			parameters[5].Value = model.TrademarkName;
			parameters[6].Value = model.ProductIntro;
			parameters[7].Value = model.ProductExplain;
			parameters[8].Value = model.ProductThumb;
			parameters[9].Value = model.ProductType;
			parameters[10].Value = model.Price;
			parameters[11].Value = model.PriceOriginal;
			parameters[12].Value = model.PriceMember;
			parameters[13].Value = model.Unit;
			parameters[14].Value = model.OnTop;
			parameters[15].Value = model.IsElite;
			parameters[16].Value = model.Hits;
			parameters[17].Value = model.Stocks;
			parameters[18].Value = model.EnableSale;
			parameters[19].Value = model.Discount;
			parameters[20].Value = model.PresentExp;
			parameters[21].Value = model.BarCode;
			parameters[22].Value = model.ProductStandard;
			parameters[23].Value = model.PresentId;
			parameters[24].Value = model.CategoryId;
			parameters[25].Value = model.ProductPhoto;
			parameters[26].Value = model.InputTime;
			parameters[27].Value = model.IsHot;
			parameters[28].Value=model.Deleted;
			parameters[29].Value=model.Inputer;
			parameters[30].Value=model.BuyTimes;
			parameters[31].Value=model.UpdateTime;
			parameters[32].Value=model.CreateTime;
			parameters[33].Value=model.Keywords;
			parameters[34].Value=model.CommentCount;
			parameters[35].Value=model.Weight;
			parameters[36].Value=model.Price_Market;
			parameters[37].Value=model.OrderNum;
			parameters[38].Value=model.AlarmNum;
			parameters[39].Value=model.Stars;
			// newID is an out argument, so the language requires the Database helper to assign it;
			// the initial 0 never reaches the caller once the call returns.
			int newID=0;
			try
			{
				// Any exception from the helper is caught and thrown again, so callers see the
				// failure and no id is returned.
				Database.ExecuteNonQuery(CommandType.Text,out newID,strSql,parameters);
			}
			catch(Exception ex)
			{
				throw ex;
			}
			// Returns whatever value the helper wrote to its out argument for this insert.
			return newID;
		}

		/// <summary>
		/// 删除数据
		/// </summary>
		public int Delete(string filter)
		{
			
			// Holds the helper's return value; -1 is never returned, because the assignment inside
			// try either succeeds or the method throws.
			int result = -1;
			string strSql = "delete from "+tableName;
			// A filter that is empty or only whitespace adds no where clause, so every row in the
			// table is deleted. A non-blank filter is appended verbatim as the where condition.
			if(!string.IsNullOrEmpty(filter.Trim()))
			{
				strSql+="  where  "+filter;
			} 
			try
			{
			   result = Database.ExecuteNonQuery(strSql);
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
			bool returnValue=false;
			// Fetches the matching rows and counts them, so the cost grows with the number of
			// matches; an empty or null filter checks whether the table has any rows at all.
			string strSql="select * from "+ tableName;
			if(!string.IsNullOrEmpty(filter))
			{
				strSql+="  where  "+filter;
			} 
			
			try
			{
				DataSet Ds= Database.ExecuteDataSet(strSql);
				// Only the first table of the returned DataSet is inspected; one or more rows
				// means true.
				if (Ds.Tables[0].Rows.Count>0 )
				{
					returnValue =true;
				}
			}
			catch(Exception ex)
			{
				throw ex;
			}
			
			return returnValue;
		}

		/// <summary>
		/// 获取DataSet
		/// </summary>
		public DataSet GetDataSet()
		{	
			// Returns every row of the product table in its stored order, with no filter or sort.
			string strSql="select * from "+ tableName;
			DataSet Ds= new DataSet();
			try
			{
				Ds= Database.ExecuteDataSet(strSql);
			}
			catch(Exception ex)
			{
				throw ex;
			}
			return Ds;	
		}

		/// <summary>
		/// 获得符合条件的数据集
		/// </summary>
		public DataSet GetDataSet(string filter)
		{
			// A null or empty filter returns null rather than the whole table; callers that want
			// every row use the parameterless overload.
			if(string.IsNullOrEmpty(filter))
				return null;

			// The filter is placed directly after "where", so it may carry a trailing "order by",
			// as QuickSearch and the list methods below do.
			string strSql = "select * from "+ tableName + " where " + filter;
			DataSet Ds= new DataSet();
			try
			{
				Ds= Database.ExecuteDataSet(strSql);
			}
			catch(Exception ex)
			{
				throw ex;
			}
			return Ds;
			
		}

		/// <summary>
		/// 根据datarow获取模型
		/// </summary>
		public MyShop.Model.ProductInfo GetModel(DataRow dr)
		{
			// Every column named below must exist in the row's table, or the DataRow indexer
			// throws; a row from "select *" on this table supplies them all.
			if(dr == null)
				return null;
			MyShop.Model.ProductInfo model=new MyShop.Model.ProductInfo();

			// Each field is copied only when the column's text form is not empty; database nulls,
			// which are DBNull, are skipped this way, so the model keeps its default for those
			// properties.
			if(dr["productId"].ToString()!="")
				model.ProductId=Convert.ToInt32(dr["productId"]);
			if(dr["productName"].ToString()!="")
				model.ProductName=dr["productName"].ToString();
			if(dr["productNum"].ToString()!="")
				model.ProductNum=dr["productNum"].ToString();
			if(dr["productKindId"].ToString()!="")
				model.ProductKindId=Convert.ToInt32(dr["productKindId"]);
			if(dr["productModel"].ToString()!="")
				model.ProductModel=dr["productModel"].ToString();
			if(dr["producerId"].ToString()!="")
				model.ProducerId=Convert.ToInt32(dr["producerId"]);
			if(dr["trademarkName"].ToString()!="")
				model.TrademarkName=dr["trademarkName"].ToString();
			if(dr["productIntro"].ToString()!="")
				model.ProductIntro=dr["productIntro"].ToString();
			if(dr["productExplain"].ToString()!="")
				model.ProductExplain=dr["productExplain"].ToString();
			if(dr["productThumb"].ToString()!="")
				model.ProductThumb=dr["productThumb"].ToString();
			if(dr["productType"].ToString()!="")
				model.ProductType=Convert.ToInt32(dr["productType"]);
			if(dr["price"].ToString()!="")
				model.Price=Convert.ToDecimal(dr["price"]);
			if(dr["priceOriginal"].ToString()!="")
				model.PriceOriginal=Convert.ToDecimal(dr["priceOriginal"]);
			if(dr["priceMember"].ToString()!="")
				model.PriceMember=Convert.ToDecimal(dr["priceMember"]);
			if(dr["unit"].ToString()!="")
				model.Unit=dr["unit"].ToString();
			if(dr["onTop"].ToString()!="")
				model.OnTop=Convert.ToInt32(dr["onTop"]);
			if(dr["isElite"].ToString()!="")
				model.IsElite=Convert.ToInt32(dr["isElite"]);
			if(dr["hits"].ToString()!="")
				model.Hits=Convert.ToInt32(dr["hits"]);
			if(dr["stocks"].ToString()!="")
				model.Stocks=Convert.ToInt32(dr["stocks"]);
			if(dr["enableSale"].ToString()!="")
				model.EnableSale=Convert.ToInt32(dr["enableSale"]);
			if(dr["discount"].ToString()!="")
				model.Discount=Convert.ToSingle(dr["discount"]);
			if(dr["presentExp"].ToString()!="")
				model.PresentExp=Convert.ToInt32(dr["presentExp"]);
			if(dr["barCode"].ToString()!="")
				model.BarCode=dr["barCode"].ToString();
			if(dr["productStandard"].ToString()!="")
				model.ProductStandard=dr["productStandard"].ToString();
			if(dr["presentId"].ToString()!="")
				model.PresentId=Convert.ToInt32(dr["presentId"]);
			if(dr["categoryId"].ToString()!="")
				model.CategoryId=Convert.ToInt32(dr["categoryId"]);
			if(dr["productPhoto"].ToString()!="")
				model.ProductPhoto=dr["productPhoto"].ToString();
			// InputTime is parsed from its string form, so the conversion follows the current
			// culture's date format.
			if(dr["InputTime"].ToString()!="")
				model.InputTime=Convert.ToDateTime(dr["InputTime"].ToString());
			// DataRow lookups by column name ignore case by default, so isHot and ishot resolve to
			// the same column.
			if(dr["isHot"].ToString()!="")
				model.IsHot = Convert.ToInt32(dr["ishot"]);
			if(dr["Deleted"].ToString()!="")
				model.Deleted=Convert.ToInt32(dr["Deleted"]);
			if(dr["Inputer"].ToString()!="")
				model.Inputer=dr["Inputer"].ToString();
			if(dr["BuyTimes"].ToString()!="")
				model.BuyTimes=Convert.ToInt32(dr["BuyTimes"]);
			if(dr["UpdateTime"].ToString()!="")
				model.UpdateTime=dr["UpdateTime"].ToString();
			if(dr["CreateTime"].ToString()!="")
				model.CreateTime=dr["CreateTime"].ToString();
			if(dr["Keywords"].ToString()!="")
				model.Keywords=dr["Keywords"].ToString();
			if(dr["CommentCount"].ToString()!="")
				model.CommentCount=Convert.ToInt32(dr["CommentCount"]);
			if(dr["Weight"].ToString()!="")
				model.Weight=Convert.ToSingle(dr["Weight"]);
			if(dr["Price_Market"].ToString()!="")
				model.Price_Market=Convert.ToDecimal(dr["Price_Market"]);
			if(dr["OrderNum"].ToString()!="")
				model.OrderNum=Convert.ToInt32(dr["OrderNum"]);
			if(dr["AlarmNum"].ToString()!="")
				model.AlarmNum=Convert.ToInt32(dr["AlarmNum"]);
			if(dr["stars"].ToString()!="")
				model.Stars=Convert.ToInt32(dr["stars"]);
			return model;
			
		}

		/// <summary>
		/// 根据Sql语句返回数据集
		/// </summary>
		public DataSet Query(string sql)
		{
			// Runs any complete SQL string as given; null or empty returns null. SalePlace,
			// GetNew, GetHot and GetElite route their statements through here.
			if(string.IsNullOrEmpty(sql))
				return null;
			DataSet Ds = new DataSet();
			try
			{
				Ds=Database.ExecuteDataSet(sql);
			}

			catch(Exception ex)
			{
				throw ex;
			}
			return Ds;
			
		}

		/// <summary>
		/// 更新一条数据
		/// </summary>
		public int Update(MyShop.Model.ProductInfo model,string filter)
		{
			// An empty filter is refused with an exception, so this method can never rewrite every
			// row in one call.
			if(string.IsNullOrEmpty(filter))
			{
				throw new Exception("The 'filter' can not be null!");
			}
			int result;
			// Every column is overwritten from the model, including hits, stocks and BuyTimes, so
			// callers must pass a fully loaded model (for example one from GetModel) to avoid
			// resetting fields.
			string strSql="update "+tableName+" set productName=@productName,productNum=@productNum,productKindId=@productKindId,productModel=@productModel,producerId=@producerId,trademarkName=@trademarkName,productIntro=@productIntro,productExplain=@productExplain,productThumb=@productThumb,productType=@productType,price=@price,priceOriginal=@priceOriginal,priceMember=@priceMember,unit=@unit,onTop=@onTop,isElite=@isElite,hits=@hits,stocks=@stocks,enableSale=@enableSale,discount=@discount,presentExp=@presentExp,barCode=@barCode,productStandard=@productStandard,presentId=@presentId,categoryId=@categoryId,productPhoto=@productPhoto,InputTime=@InputTime,ishot=@ishot,Deleted=@Deleted,Inputer=@Inputer,BuyTimes=@BuyTimes,UpdateTime=@UpdateTime,CreateTime=@CreateTime,Keywords=@Keywords,CommentCount=@CommentCount,Weight =@Weight ,Price_Market=@Price_Market,OrderNum=@OrderNum,AlarmNum=@AlarmNum,stars=@stars "
						+"  where "+filter;

			// As in Add, binding is by position: this array must follow the order of the set list
			// above one-for-one, and the filter adds no parameters.
			OleDbParameter[] parameters = {
                        new OleDbParameter("@productName", OleDbType.VarWChar),
					    new OleDbParameter("@productNum", OleDbType.VarWChar),
					    new OleDbParameter("@productKindId", OleDbType.Integer),
					    new OleDbParameter("@productModel", OleDbType.VarWChar),
					    new OleDbParameter("@producerId", OleDbType.Integer),
					    new OleDbParameter("@trademarkName", OleDbType.VarWChar),
					    new OleDbParameter("@productIntro", OleDbType.VarWChar),
					    new OleDbParameter("@productExplain", OleDbType.VarWChar),
					    new OleDbParameter("@productThumb", OleDbType.VarWChar),
					    new OleDbParameter("@productType", OleDbType.Integer),
					    new OleDbParameter("@price", OleDbType.Currency),
					    new OleDbParameter("@priceOriginal", OleDbType.Currency),
					    new OleDbParameter("@priceMember", OleDbType.Currency),
					    new OleDbParameter("@unit", OleDbType.VarWChar),
					    new OleDbParameter("@onTop", OleDbType.Integer),
					    new OleDbParameter("@isElite", OleDbType.Integer),
					    new OleDbParameter("@hits", OleDbType.Integer),
					    new OleDbParameter("@stocks", OleDbType.Integer),
					    new OleDbParameter("@enableSale", OleDbType.Integer),
					    new OleDbParameter("@discount", OleDbType.Single),
					    new OleDbParameter("@presentExp", OleDbType.Integer),
					    new OleDbParameter("@barCode", OleDbType.VarWChar),
					    new OleDbParameter("@productStandard", OleDbType.VarWChar),
					    new OleDbParameter("@presentId", OleDbType.Integer),
					    new OleDbParameter("@categoryId", OleDbType.Integer),
					    new OleDbParameter("@productPhoto", OleDbType.VarWChar),
					    new OleDbParameter("@inputTime", OleDbType.Date),
					    new OleDbParameter("@ishot", OleDbType.Integer),
					    new OleDbParameter("@Deleted",OleDbType.Integer),
					    new OleDbParameter("@Inputer",OleDbType.VarWChar),
					    new OleDbParameter("@BuyTimes",OleDbType.Integer),
					    new OleDbParameter("@UpdateTime",OleDbType.VarWChar),
					    new OleDbParameter("@CreateTime",OleDbType.VarWChar),
					    new OleDbParameter("@Keywords",OleDbType.VarWChar),
					    new OleDbParameter("@CommentCount",OleDbType.Integer),
					    new OleDbParameter("@Weight ",OleDbType.Single),
					    new OleDbParameter("@Price_Market",OleDbType.Currency),
					    new OleDbParameter("@OrderNum",OleDbType.Integer),
					    new OleDbParameter("@AlarmNum",OleDbType.Integer),
					    new OleDbParameter("@stars",OleDbType.Integer)};
			
			parameters[0].Value = model.ProductName;
			parameters[1].Value = model.ProductNum;
			parameters[2].Value = model.ProductKindId;
			parameters[3].Value = model.ProductModel;
			parameters[4].Value = model.ProducerId;
			parameters[5].Value = model.TrademarkName;
			parameters[6].Value = model.ProductIntro;
			parameters[7].Value = model.ProductExplain;
			parameters[8].Value = model.ProductThumb;
			parameters[9].Value = model.ProductType;
			parameters[10].Value = model.Price;
			parameters[11].Value = model.PriceOriginal;
			parameters[12].Value = model.PriceMember;
			parameters[13].Value = model.Unit;
			parameters[14].Value = model.OnTop;
			parameters[15].Value = model.IsElite;
			parameters[16].Value = model.Hits;
			parameters[17].Value = model.Stocks;
			parameters[18].Value = model.EnableSale;
			parameters[19].Value = model.Discount;
			parameters[20].Value = model.PresentExp;
			parameters[21].Value = model.BarCode;
			parameters[22].Value = model.ProductStandard;
			parameters[23].Value = model.PresentId;
			parameters[24].Value = model.CategoryId;
			parameters[25].Value = model.ProductPhoto;
			parameters[26].Value = model.InputTime;
			parameters[27].Value = model.IsHot;
			parameters[28].Value=model.Deleted;
			parameters[29].Value=model.Inputer;
			parameters[30].Value=model.BuyTimes;
			parameters[31].Value=model.UpdateTime;
			parameters[32].Value=model.CreateTime;
			parameters[33].Value=model.Keywords;
			parameters[34].Value=model.CommentCount;
			parameters[35].Value=model.Weight;
			parameters[36].Value=model.Price_Market;
			parameters[37].Value=model.OrderNum;
			parameters[38].Value=model.AlarmNum;
			parameters[39].Value=model.Stars;
			try
			{
				// Returns the helper's result for the update, read here as the number of affected
				// rows.
				result = Database.ExecuteNonQuery(strSql,parameters);
			}
			catch(Exception ex)
			{
				throw ex;
			}
			return result;
		}
		
		/// <summary>
		/// 快速搜索
		/// </summary>
		public DataSet QuickSearch(int searchType,bool deleted)
		{
	
			// Converts the flag to 0 or 1, so every case compares the Deleted column with a
			// numeric literal.
			int delete=deleted ? 1:0;
			string strWhere ="";
			// Each case builds a where clause plus a sort, selecting a preset product list. Types
			// 1–2 filter on sale status, 3–5 on productType, 6–8 on stock levels, 9–11 on the flag
			// columns and 12 sorts by hits; every one also filters on Deleted.
			switch(searchType)
			{
				case 1:     strWhere ="   [EnableSale] = 1 and Deleted = "+delete+" order by [productId] Desc   ";
					
					break;
				case 2:     strWhere ="   [EnableSale] = 0 and Deleted =  "+delete+"  order by [productId] Desc ";
					break;
				case 3:     strWhere ="  [productType] = 1  and Deleted =  "+delete+" order by [productId] Desc   ";
					break;
				case 4:     strWhere ="  [productType] = 2  and Deleted = "+delete+"  order by [productId] Desc ";
					break;
				case 5:     strWhere ="[productType] = 3  and Deleted = "+delete+"  order by [productId] Desc  ";
					break;
				// Treats stock already taken by orders as unavailable. For example, stocks 10,
				// orderNum 4 and alarmNum 6 give 10 - 4 = 6 <= 6, so the row matches here but not
				// in case 7, where 10 <= 6 is false.
				case 6:    strWhere =" [stocks]-[orderNum] <= [alarmNum]  and Deleted = "+delete+" \torder by [productId] Desc  ";
					break;
				case 7:    strWhere =" [stocks] <= [alarmNum]  and Deleted = "+delete+"  order by [productId] Desc  ";
					break;									
				case 8:    strWhere =" [stocks] = 0  and Deleted = "+delete	+"    order by [productId] Desc   ";
					break;
				case 9:    strWhere ="[onTop] = 1  and Deleted = "+delete+"  order by [productId] Desc  ";
					break;
				case 10:   strWhere =" [isHot]=1  and Deleted = "+delete+" order by [productId] Desc  ";
					break;
				case 11:   strWhere =" [isElite]=1  and Deleted =  "+delete+" order by [productId] Desc   ";
					break;
				// The only preset that ranks by popularity (hits) instead of newest productId
				// first.
				case 12:   strWhere =" Deleted =  "+delete+"  order by [hits] Desc   ";
					break;
				// Any other searchType, including 0 and negatives, lists all rows with the given
				// Deleted value, newest first.
				default:
					strWhere ="  Deleted = "+delete+" order by [productId] Desc ";
					break;
						
			}
			// strWhere is never empty here, so GetDataSet(filter) always runs a query and never
			// returns null.
			return GetDataSet(strWhere);
		}

		/// <summary>
        /// 关键字搜索产品记录
        /// </summary>
		public DataSet KeywordsSearch(string field,string keywords,bool deleted)
		{
		    // The keywords are lower-cased and bound as a VarWChar parameter of size 50, so the
		    // text is matched through the parameter and not written into the SQL.
		    OleDbParameter[] parameters = {Database.MakeInParam("@keywords",OleDbType.VarWChar,50,keywords.ToLower())};
			int delete = deleted ? 1 : 0;
			string strSql="";
			// The field name is compared exactly, so it must arrive in lower case. Four names
			// search a column of the product table directly, and the bracketed column name is
			// taken from field itself.
			if(field=="productname"||field=="productintro"||field=="trademarkname"||field=="productexplain")
			{
				strSql = "Select * From "+tableName+"   Where  ["+field+"] like '%' + @keywords + '%' and  [Deleted] = "+delete +" order by [productId] Desc ";
			}
			else if(field=="producername")
			{
				// Producer, kind and category searches match names in another table and keep
				// products whose id appears in the subquery result. These table names use
				// configInfo.TablePrefix directly, without the default fallback the constructor
				// applies.
				strSql = " Select * From  "+tableName+" where ProducerId  \tin( Select [producerId] From ["+ configInfo.TablePrefix+"Producers] Where producername like '%' + @keywords + '%' )  and  Deleted = "+delete+" order by [productId] Desc ";
			}
			else if(field=="productkindname")
			{
				strSql=" Select * From "+tableName+" where [productKindId] in( Select [productKindId] From ["+ configInfo.TablePrefix+"productKinds] where [productKindName] like '%' + @keywords + '%' ) and  Deleted =  "+delete+" order by [productId] Desc ";
			}
			else
			{
				// Any unrecognised field value, including null, falls through to a search by
				// category name.
				strSql=" Select * From "+tableName+" where [CategoryId]  in( Select [CategoryId] From ["+ configInfo.TablePrefix+"ProductCategory] where [CategoryName] like '%' + @keywords + '%' ) and  Deleted ="+delete+"\torder by [productId] Desc    ";
			}
			
			DataSet Ds = Database.ExecuteDataSet(strSql,parameters);

			return Ds;
		}
		
		
		/// <summary>
        /// 搜索（前台）
        /// </summary>
		public DataSet KeywordsSearch(string keywords)
		{
			// A blank search term returns null. The term is lower-cased before binding, as in the
			// other overload.
			if(string.IsNullOrEmpty(keywords.Trim()))
				return null;
			// The same text is bound twice because the statement has two placeholders and OLE DB
			// fills them by position; one parameter cannot serve both.
			OleDbParameter[] parameters = {Database.MakeInParam("@keywords",OleDbType.VarWChar,50,keywords.ToLower()),Database.MakeInParam("@keywords2",OleDbType.VarWChar,50,keywords.ToLower())};
									    
			// Only products that are on sale and not deleted are returned, with no explicit
			// ordering.
			string strSql=" select *  from "+tableName+" where   (productName like '%' + @keywords + '%' or trademarkName like '%' + @keywords2 + '%') and enableSale=1 and Deleted=0 ";


			return Database.ExecuteDataSet(strSql,parameters);
		
		}


		/// <summary>
		/// 促销产品
		/// </summary>
		public DataSet SalePlace(int count)
		{
			// Returns the count best-selling products by BuyTimes among on-sale, undeleted rows;
			// unlike the methods below, count is not checked, so 0 is passed straight into the TOP
			// clause.
			string sql = " select Top "+count.ToString()+" * from "+tableName+" where  enableSale=1  and Deleted=0   order by BuyTimes desc  ";
			return Query(sql);
		}
		
		/// <summary>
		/// 最新产品
		/// </summary>
		public DataSet GetNew(int count)
		{
			// A count of 0 returns null instead of running a query.
			if(count==0)
				return null;

			// Pinned products (higher onTop) come first, then newer rows by descending productId.
			string sql=" select top "+count+" * from "+tableName+" where enableSale=1  and Deleted=0  order by  onTop Desc , productId desc ";
			return Query(sql);
			
		}

		/// <summary>
		/// 热卖产品
		/// </summary>
		public DataSet GetHot(int count)
		{
			if(count==0)
				return null;

			// Same shape as GetNew, restricted to rows flagged ishot=1.
			string sql=" select top "+count+" * from "+tableName+" where enableSale=1 and ishot=1  and Deleted=0   order by  onTop Desc ,productId desc ";
			return Query(sql);
			
			
		}

		/// <summary>
		/// 精品
		/// </summary>
		public DataSet GetElite(int count)
		{
			if(count==0)
				return null;

			// Same shape as GetNew, restricted to rows flagged isElite=1.
			string sql=" select top "+count+" * from "+tableName+" where enableSale=1 and isElite=1  and Deleted=0 order by  onTop Desc , productId desc ";
			return Query(sql);
		}
		
		/// <summary>
		/// 获得指定属性的产品列表
		/// </summary>
		public DataSet GetDataSet(bool enableSale,bool deleted)
		{
			int	sale = enableSale ? 1 : 0;
			int delete = deleted ? 1 : 0;

			// Lists all products with the given sale and deleted flags, pinned first, then newest.
			string strWhere="  [EnableSale] = "+sale+" and [deleted] ="+delete +"  order by   onTop Desc , productId desc ";
			return GetDataSet(strWhere);
		}

		/// <summary>
		/// 获得指定类别，系列的产品列表
		/// </summary>
		public DataSet GetDataSet(int productKindId,int categoryId)
		{
			// A kind id of 0 or less returns null. categoryId is not checked, so 0 matches only
			// rows whose categoryId is 0.
			if(productKindId <= 0)
				return null;

			string strWhere="productKindId="+productKindId+" and  categoryId="+categoryId;
			return GetDataSet(strWhere);
			
		}

		/// <summary>
		/// 获得指定类别，系列，销售，删除的产品列表
		/// </summary>
		public DataSet GetDataSet(int productKindId,int categoryId,bool enableSale,bool deleted)
		{
			if(productKindId <= 0)
				return null;

			int sale=enableSale ? 1 :0;
			int delete = deleted ? 1 : 0;

			// Sorts by onTop only, so rows with equal onTop come back in no guaranteed order.
			string strWhere="[productKindId]="+productKindId+" and [categoryId]="+categoryId+" and [EnableSale] = "+sale+" and [deleted] ="+ delete +" order by   onTop Desc ";
			return GetDataSet(strWhere);
			
		}


		/// <summary>
		///  获得指定产品种类的产品列表
		/// </summary>
		public DataSet GetDataSetByProductKindId(int productKindId)
		{
			// Non-positive ids return null; otherwise every product of the kind is returned
			// regardless of the sale and deleted flags.
			if(productKindId<=0)
				return null;

			string strWhere="productKindId="+productKindId;
			return GetDataSet(strWhere);
			
		}

		/// <summary>
		///  获得指定产品种类的产品列表
		/// </summary>
		public DataSet GetDataSetByProductKindId(int productKindId,bool deleted)
		{
			if(productKindId <= 0)
				return null;

			int delete = deleted ? 1 : 0;
			// Adds the deleted flag to the kind filter; no sort is applied.
			string strWhere="productKindId="+productKindId+" and [deleted] ="+delete;
			return GetDataSet(strWhere);
			
		}

		/// <summary>
		///  获得指定产品种类的产品列表
		/// </summary>
		public DataSet GetDataSetByProductKindId(int productKindId,bool enableSale,bool deleted)
		{
			if(productKindId<=0)
				return null;

			int sale = enableSale ? 1 :0;
			int delete = deleted ? 1 : 0;
			// Filters on kind, sale and deleted flags, sorted by onTop only.
			string strWhere="[productKindId]="+productKindId+" and [EnableSale] = "+sale+" and [deleted] ="+ delete +" order by   onTop Desc ";
			return GetDataSet(strWhere);
			
		}


		/// <summary>
		///  获得指定系列的产品列表
		/// </summary>
		public DataSet GetDataSetByCategoryId(int categoryId)
		{
			// Non-positive ids return null; otherwise every product in the category is returned
			// regardless of the sale and deleted flags.
			if(categoryId <= 0)
				return null;

			string strWhere="  categoryId="+categoryId;
			return GetDataSet(strWhere);
			
		}

		/// <summary>
		///  获得指定系列的产品列表
		/// </summary>
		public DataSet GetDataSetByCategoryId(int categoryId,bool deleted)
		{
			if(categoryId<=0)
				return null;

			int delete = deleted ? 1 : 0;
			// Adds the deleted flag to the category filter, with no sort.
			string strWhere="  categoryId="+categoryId+" and [deleted] ="+ delete;
			return GetDataSet(strWhere);
			
		}

		/// <summary>
		///  获得指定系列的产品列表
		/// </summary>
		public DataSet GetDataSetByCategoryId(int categoryId,bool enableSale,bool deleted)
		{
			if(categoryId <= 0)
				return null;

			int sale = enableSale ? 1 : 0;
			int delete = deleted ? 1 : 0;
			// Same filters as the kind version above, keyed on categoryId and sorted by onTop
			// only.
			string strWhere="  categoryId="+categoryId+" and [EnableSale] = "+sale+" and [deleted] ="+ delete +" order by   onTop Desc ";
			return GetDataSet(strWhere);
			
		}
		#endregion  成员方法

	}
}
