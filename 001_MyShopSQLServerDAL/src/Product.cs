/*
 * Reads and writes product rows in one SQL Server table, whose name is fixed when the object is
 * built from a configured prefix. Add and Update bind all forty ProductInfo fields as typed
 * SqlParameters. Delete, Exist and most reads instead append caller-supplied filter text verbatim
 * after a where clause. The many GetDataSet overloads and the GetNew, GetHot, GetElite and
 * SalePlace helpers only compose filter or query strings and funnel into GetDataSet(string) or
 * Query, so every read yields a DataSet whose rows GetModel can turn into ProductInfo objects.
 * QuickSearch and the three-argument KeywordsSearch call stored procedures whose names also carry
 * the prefix.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using MyShop.IDAL;
using MyShop.Model;

namespace MyShop.SQLServerDAL
{
	/// <summary>
	/// Product 的摘要说明。
	/// </summary>
	public class Product:IProduct
	{



		/// <summary>
		/// Field initializers run before the constructor body, so this ConfigInfo already exists
		/// when the constructor reads TablePrefix; the stored-procedure methods read the same
		/// prefix from it later.
		/// </summary>
		ConfigInfo configInfo = new ConfigInfo();
		/// <summary>
		/// 表格名
		/// </summary>
		private string tableName = "Obsavia_Products";
		/// <summary>
		/// Replaces the default table name with prefix plus "Products" whenever TablePrefix holds
		/// any non-whitespace text; for example, a prefix of "shop_" gives "shop_Products".
		/// </summary>
		public  Product()
		{
			//读取表格名
			if(!string.IsNullOrEmpty(configInfo.TablePrefix.Trim()))
				tableName = configInfo.TablePrefix+"Products";
		}


       
	    #region IProduct 成员


	    /// <summary>
	    /// 添加一条数据记录，并返回主键
	    /// </summary>
	    /// <param name="model">单行记录</param>
	    /// <returns></returns>
		public int Add(MyShop.Model.ProductInfo model)
		{
			// A null model returns -1 without touching the database, the same value a failed
			// insert returns, so callers see both cases alike.
			if(model==null)
			{
				return -1;
			}
			int ret ;
			// The insert and SELECT @@IDENTITY run as one batch, so the new key comes back as the
			// first cell of the first result table; placeholders in the SQL text are matched to
			// parameters by name.
			string sql="insert into " + tableName + "(productName,productNum,productKindId,productModel,producerId,trademarkName,productIntro,productExplain,productThumb,productType,price,priceOriginal,priceMember,unit,onTop,isElite,hits,stocks,enableSale,discount,presentExp,barCode,productStandard,presentId,categoryId,ProductPhoto,InputTime,isHot,deleted,inputer,buyTimes,UpdateTime,CreateTime,Keywords,CommentCount,Weight,Price_Market,OrderNum,AlarmNum,Stars)  values(@productName,@productNum,@productKindId,@productModel,@producerId,@trademarkName,@productIntro,@productExplain,@productThumb,@productType,@price,@priceOriginal,@priceMember,@unit,@onTop,@isElite,@hits,@stocks,@enableSale,@discount,@presentExp,@barCode,@productStandard,@presentId,@categoryId,@ProductPhoto,@InputTime,@ishot,@deleted,@inputer,@buyTimes,@UpdateTime,@CreateTime,@Keywords,@CommentCount,@Weight,@Price_Market,@OrderNum,@AlarmNum,@stars) ; SELECT @@IDENTITY  ";
			// NVarChar parameters are created without a size, so ADO.NET infers each size from the
			// assigned value; the position of each entry is what the index-based Value assignments
			// below rely on, so inserting an entry mid-array shifts every later index.
			SqlParameter[] parameters = {
										   new SqlParameter("@productName", SqlDbType.NVarChar),
										   new SqlParameter("@productNum", SqlDbType.NVarChar),
										   new SqlParameter("@productKindId", SqlDbType.Int),
										   new SqlParameter("@productModel", SqlDbType.NVarChar),
										   new SqlParameter("@producerId", SqlDbType.Int),
										   new SqlParameter("@trademarkName", SqlDbType.NVarChar),
										   new SqlParameter("@productIntro", SqlDbType.NVarChar),
										   new SqlParameter("@productExplain", SqlDbType.NVarChar),
										   new SqlParameter("@productThumb", SqlDbType.NVarChar),
										   new SqlParameter("@productType", SqlDbType.Int),
										   new SqlParameter("@price", SqlDbType.Money),
										   new SqlParameter("@priceOriginal", SqlDbType.Money),
										   new SqlParameter("@priceMember", SqlDbType.Money),
										   new SqlParameter("@unit", SqlDbType.NVarChar),
										   new SqlParameter("@onTop", SqlDbType.Int),
										   new SqlParameter("@isElite", SqlDbType.Int),
										   new SqlParameter("@hits", SqlDbType.Int),
										   new SqlParameter("@stocks", SqlDbType.Int),
										   new SqlParameter("@enableSale", SqlDbType.Int),
										   new SqlParameter("@discount", SqlDbType.Float),
										   new SqlParameter("@presentExp", SqlDbType.Int),
										   new SqlParameter("@barCode", SqlDbType.NVarChar),
										   new SqlParameter("@productStandard", SqlDbType.NVarChar),
										   new SqlParameter("@presentId", SqlDbType.Int),
										   new SqlParameter("@categoryId", SqlDbType.Int),
										    new SqlParameter("@productPhoto", SqlDbType.NVarChar),
										    new SqlParameter("@inputTime", SqlDbType.DateTime),
										    new SqlParameter("@ishot", SqlDbType.SmallInt),
										    new SqlParameter("@Deleted", SqlDbType.Int),
										    new SqlParameter("@Inputer", SqlDbType.NVarChar),
										    new SqlParameter("@BuyTimes", SqlDbType.Int),
										    new SqlParameter("@UpdateTime", SqlDbType.NVarChar),
										    new SqlParameter("@CreateTime", SqlDbType.NVarChar),
										    new SqlParameter("@Keywords", SqlDbType.NVarChar),
										    new SqlParameter("@CommentCount", SqlDbType.Int),
										    new SqlParameter("@Weight ", SqlDbType.Float),
										    new SqlParameter("@Price_Market", SqlDbType.Money),
										    new SqlParameter("@OrderNum", SqlDbType.Int),
										    new SqlParameter("@AlarmNum", SqlDbType.Int),
										    new SqlParameter("@stars", SqlDbType.Int)};

			// Each index feeds the parameter declared at the same position; for example, index 10
			// is @price (Money) and takes model.Price, and index 39 is @stars.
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
			parameters[28].Value = model.Deleted;
			parameters[29].Value = model.Inputer;
			parameters[30].Value = model.BuyTimes;
			// UpdateTime and CreateTime are sent as NVarChar text rather than DateTime, matching
			// GetModel, which reads them back as strings.
			parameters[31].Value = model.UpdateTime;
			parameters[32].Value = model.CreateTime;
			parameters[33].Value = model.Keywords;
			parameters[34].Value = model.CommentCount;
			parameters[35].Value = model.Weight;
			parameters[36].Value = model.Price_Market;
			parameters[37].Value = model.OrderNum;
			parameters[38].Value = model.AlarmNum;
			parameters[39].Value = model.Stars;
			try
			{
				// The identity value sits at table 0, row 0, column 0 of the returned DataSet, and
				// Convert.ToInt32 turns it into the returned key; for example, a new identity of
				// 57 returns 57.
				ret = Convert.ToInt32(Database.ExecuteDataSet(sql,parameters).Tables[0].Rows[0][0]);
			}
			catch
			{

				// Any exception is swallowed and reported as -1, whether it comes from the insert
				// itself, an empty result or the conversion.
				ret= -1;
			}
			return ret;
		}
        /// <summary>
        /// 删除数据
        /// </summary>
        /// <param name="filter">参数</param>
        /// <returns></returns>
	    public int Delete(string filter)
		{
			
			// Once execution succeeds, this holds whatever Database.ExecuteNonQuery returned;
			// because the catch rethrows, -1 is never returned after a failure.
			int row=-1;
			string sql="delete from "+tableName;

			// filter must not be null, because Trim is called on it, and a blank filter leaves the
			// statement without a where clause, so every row in the table is deleted. The text
			// goes in verbatim: "productId=5" gives "delete from <table>  where  productId=5".
			if(!string.IsNullOrEmpty(filter.Trim()))
			{
				sql+="  where  "+filter;
			}

			try
			{
				row=Database.ExecuteNonQuery(sql);
			}
			catch(Exception ex)
			{
				throw ex;
			}
			return row;
			

		}
             /// <summary>
	    /// 检查键值是否存在数据表里，参数为字段：如"Uid=2and UserName='admin'"
        /// </summary>
        /// <param name="filter">参数</param>
        /// <returns></returns>
        public bool Exist(string filter)
        {
			
			bool result=false;
			string sql="select * from "+tableName;

			// Unlike Delete, null is accepted here and means no where clause, so the result then
			// says whether the table has any row at all.
			if(!string.IsNullOrEmpty(filter))
			{
				sql+="  where  "+filter;
			}
            
			try
			{
				// All matching rows are fetched and counted; the result is true when at least one
				// comes back, so the filter "productId=3" gives true exactly when that product's
				// row exists.
				DataSet ds= Database.ExecuteDataSet(sql);
				if(ds.Tables[0].Rows.Count>0)
				{
					result=true;
				}
				else
				{
					result=false;
				}
				
			}
			catch(Exception ex)
			{
				throw ex;
			}
			return	result;
        }
        /// <summary>
        /// 取所有记录
        /// </summary>
        /// <returns></returns>
        public DataSet GetDataSet()
        {
            // Returns the whole table with no filter or ordering; the empty DataSet created first
            // is replaced by the query result.
            string sql = "select * from " + tableName;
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
		/// 按条件取记录
		/// </summary>
		/// <returns></returns>
		public DataSet GetDataSet(string filter)
		{
			// A null or empty filter returns null rather than all rows, so the parameterless
			// overload is the way to read everything. Because the filter is the last text in the
			// statement, callers can end it with an order by clause, as the bool overloads below
			// do.
			if(string.IsNullOrEmpty(filter))return null;
			string sql = "select * from " + tableName+ " where "+filter;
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
		/// 根据行取对象
		/// </summary>
		/// <param name="dr">行</param>
		/// <returns></returns>
		public MyShop.Model.ProductInfo GetModel(DataRow dr)
		{
			if(dr==null)return null;
			
			// A column is copied only when its text form is non-empty. DBNull.ToString() returns
			// an empty string, so nulls are skipped and the property keeps the default ProductInfo
			// gives it; an empty-string text column is skipped the same way. Every column named
			// here must exist in the row's table or the indexer throws, so rows from a select * on
			// this table are expected.
			ProductInfo model  = new ProductInfo();
            if (dr["productId"].ToString() != "")
                model.ProductId = Convert.ToInt32(dr["productId"]);
            if (dr["productName"].ToString() != "")
                model.ProductName = dr["productName"].ToString();
            if (dr["productNum"].ToString() != "")
                model.ProductNum = dr["productNum"].ToString();
            if (dr["productKindId"].ToString() != "")
                model.ProductKindId = Convert.ToInt32(dr["productKindId"]);
            if (dr["productModel"].ToString() != "")
                model.ProductModel = dr["productModel"].ToString();
            if (dr["producerId"].ToString() != "")
                model.ProducerId = Convert.ToInt32(dr["producerId"]);
            if (dr["trademarkName"].ToString() != "")
                model.TrademarkName = dr["trademarkName"].ToString();
            if (dr["productIntro"].ToString() != "")
                model.ProductIntro = dr["productIntro"].ToString();
            if (dr["productExplain"].ToString() != "")
                model.ProductExplain = dr["productExplain"].ToString();
            if (dr["productThumb"].ToString() != "")
                model.ProductThumb = dr["productThumb"].ToString();
            if (dr["productType"].ToString() != "")
                model.ProductType = Convert.ToInt32(dr["productType"]);
            if (dr["price"].ToString() != "")
                model.Price = Convert.ToDecimal(dr["price"]);
            if (dr["priceOriginal"].ToString() != "")
                model.PriceOriginal = Convert.ToDecimal(dr["priceOriginal"]);
            if (dr["priceMember"].ToString() != "")
                model.PriceMember = Convert.ToDecimal(dr["priceMember"]);
            if (dr["unit"].ToString() != "")
                model.Unit = dr["unit"].ToString();
            if (dr["onTop"].ToString() != "")
                model.OnTop = Convert.ToInt32(dr["onTop"]);
            if (dr["isElite"].ToString() != "")
                model.IsElite = Convert.ToInt32(dr["isElite"]);
            if (dr["hits"].ToString() != "")
                model.Hits = Convert.ToInt32(dr["hits"]);
            if (dr["stocks"].ToString() != "")
                model.Stocks = Convert.ToInt32(dr["stocks"]);
            if (dr["enableSale"].ToString() != "")
                model.EnableSale = Convert.ToInt32(dr["enableSale"]);
            // discount and Weight are read as single-precision values, while Add and Update send
            // them as SqlDbType.Float, which is double precision.
            if (dr["discount"].ToString() != "")
                model.Discount = Convert.ToSingle(dr["discount"]);
            if (dr["presentExp"].ToString() != "")
                model.PresentExp = Convert.ToInt32(dr["presentExp"]);
            if (dr["barCode"].ToString() != "")
                model.BarCode = dr["barCode"].ToString();
            if (dr["productStandard"].ToString() != "")
                model.ProductStandard = dr["productStandard"].ToString();
            if (dr["presentId"].ToString() != "")
                model.PresentId = Convert.ToInt32(dr["presentId"]);
            if (dr["categoryId"].ToString() != "")
                model.CategoryId = Convert.ToInt32(dr["categoryId"]);
            if (dr["productPhoto"].ToString() != "")
                model.ProductPhoto = dr["productPhoto"].ToString();
            // InputTime is parsed from its string form, so Convert.ToDateTime applies the current
            // culture's date format to that text.
            if (dr["InputTime"].ToString() != "")
                model.InputTime = Convert.ToDateTime(dr["InputTime"].ToString());
            // The test reads "isHot" and the value reads "ishot"; DataRow lookup falls back to a
            // case-insensitive match when no exact-case column exists, so both resolve to the same
            // column.
            if (dr["isHot"].ToString() != "")
                model.IsHot = Convert.ToInt32(dr["ishot"]);
            if (dr["Deleted"].ToString() != "")
                model.Deleted = Convert.ToInt32(dr["Deleted"]);
            if (dr["Inputer"].ToString() != "")
                model.Inputer = dr["Inputer"].ToString();
            if (dr["BuyTimes"].ToString() != "")
                model.BuyTimes = Convert.ToInt32(dr["BuyTimes"]);
            // UpdateTime and CreateTime stay strings here, mirroring how Add and Update store them
            // as NVarChar.
            if (dr["UpdateTime"].ToString() != "")
                model.UpdateTime = dr["UpdateTime"].ToString();
            if (dr["CreateTime"].ToString() != "")
                model.CreateTime = dr["CreateTime"].ToString();
            if (dr["Keywords"].ToString() != "")
                model.Keywords = dr["Keywords"].ToString();
            if (dr["CommentCount"].ToString() != "")
                model.CommentCount = Convert.ToInt32(dr["CommentCount"]);
            if (dr["Weight"].ToString() != "")
                model.Weight = Convert.ToSingle(dr["Weight"]);
            if (dr["Price_Market"].ToString() != "")
                model.Price_Market = Convert.ToDecimal(dr["Price_Market"]);
            if (dr["OrderNum"].ToString() != "")
                model.OrderNum = Convert.ToInt32(dr["OrderNum"]);
            if (dr["AlarmNum"].ToString() != "")
                model.AlarmNum = Convert.ToInt32(dr["AlarmNum"]);
            if (dr["stars"].ToString() != "")
                model.Stars = Convert.ToInt32(dr["stars"]);

			return model;

		}

		/// <summary>
		/// 执行查询语句，返回DataSet
		/// </summary>
		/// <param name="sql">sql</param>
		/// <returns></returns>
		public DataSet Query(string sql)
		{
			// Runs the given SQL text unchanged and returns its DataSet, or null for null or empty
			// text; SalePlace, GetNew, GetHot and GetElite pass their finished statements through
			// here.
			if( string.IsNullOrEmpty(sql))return null;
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
        /// 修改记录
        /// </summary>
        /// <param name="model">单行信息</param>
        /// <param name="filter">参数</param>
        /// <returns></returns>
	    public int Update(MyShop.Model.ProductInfo model,string filter)
		{
			// A filter is required so the statement always has a where clause; an empty or null
			// filter throws before any SQL is built.
			if(string.IsNullOrEmpty(filter))
			{
				throw new Exception("The 'filter' can not be null!");
			}

			int ret;
			// All forty columns are overwritten from the model, so any field left at its default
			// replaces the stored value. To change only some fields, load the row through GetModel
			// first. productId is not in the set list and never changes.
			string sql="update " + tableName + " set productName=@productName,productNum=@productNum,productKindId=@productKindId,productModel=@productModel,producerId=@producerId,trademarkName=@trademarkName,productIntro=@productIntro,productExplain=@productExplain,productThumb=@productThumb,productType=@productType,price=@price,priceOriginal=@priceOriginal,priceMember=@priceMember,unit=@unit,onTop=@onTop,isElite=@isElite,hits=@hits,stocks=@stocks,enableSale=@enableSale,discount=@discount,presentExp=@presentExp,barCode=@barCode,productStandard=@productStandard,presentId=@presentId,categoryId=@categoryId,productPhoto=@productPhoto,InputTime=@InputTime,ishot=@ishot,Deleted=@Deleted,Inputer=@Inputer,BuyTimes=@BuyTimes,UpdateTime=@UpdateTime,CreateTime=@CreateTime,Keywords=@Keywords,CommentCount=@CommentCount,Weight =@Weight ,Price_Market=@Price_Market,OrderNum=@OrderNum,AlarmNum=@AlarmNum,stars=@stars  where "+ filter;
			SqlParameter[] parameters = {
										   new SqlParameter("@productName", SqlDbType.NVarChar),
										   new SqlParameter("@productNum", SqlDbType.NVarChar),
										   new SqlParameter("@productKindId", SqlDbType.Int),
										   new SqlParameter("@productModel", SqlDbType.NVarChar),
										   new SqlParameter("@producerId", SqlDbType.Int),
										   new SqlParameter("@trademarkName", SqlDbType.NVarChar),
										   new SqlParameter("@productIntro", SqlDbType.NVarChar),
										   new SqlParameter("@productExplain", SqlDbType.NVarChar),
										   new SqlParameter("@productThumb", SqlDbType.NVarChar),
										   new SqlParameter("@productType", SqlDbType.Int),
										   new SqlParameter("@price", SqlDbType.Money),
										   new SqlParameter("@priceOriginal", SqlDbType.Money),
										   new SqlParameter("@priceMember", SqlDbType.Money),
										   new SqlParameter("@unit", SqlDbType.NVarChar),
										   new SqlParameter("@onTop", SqlDbType.Int),
										   new SqlParameter("@isElite", SqlDbType.Int),
										   new SqlParameter("@hits", SqlDbType.Int),
										   new SqlParameter("@stocks", SqlDbType.Int),
										   new SqlParameter("@enableSale", SqlDbType.Int),
										   new SqlParameter("@discount", SqlDbType.Float),
										   new SqlParameter("@presentExp", SqlDbType.Int),
										   new SqlParameter("@barCode", SqlDbType.NVarChar),
										   new SqlParameter("@productStandard", SqlDbType.NVarChar),
										   new SqlParameter("@presentId", SqlDbType.Int),
										   new SqlParameter("@categoryId", SqlDbType.Int),
										   new SqlParameter("@productPhoto", SqlDbType.NVarChar),
										   new SqlParameter("@inputTime", SqlDbType.DateTime),
										   new SqlParameter("@ishot", SqlDbType.SmallInt),
										   new SqlParameter("@Deleted", SqlDbType.Int),
										   new SqlParameter("@Inputer", SqlDbType.NVarChar),
										   new SqlParameter("@BuyTimes", SqlDbType.Int),
										   new SqlParameter("@UpdateTime", SqlDbType.NVarChar),
										   new SqlParameter("@CreateTime", SqlDbType.NVarChar),
										   new SqlParameter("@Keywords", SqlDbType.NVarChar),
										   new SqlParameter("@CommentCount", SqlDbType.Int),
										   new SqlParameter("@Weight ", SqlDbType.Float),
										   new SqlParameter("@Price_Market", SqlDbType.Money),
										   new SqlParameter("@OrderNum", SqlDbType.Int),
										   new SqlParameter("@AlarmNum", SqlDbType.Int),
										   new SqlParameter("@stars", SqlDbType.Int)};

			// Uses the same index-to-field mapping as Add; both arrays and their SQL texts have to
			// change together when a column is added or removed.
			parameters[0].Value =model.ProductName ;
			parameters[1].Value =model.ProductNum ;
			parameters[2].Value =model.ProductKindId ;
			parameters[3].Value =model.ProductModel ;
			parameters[4].Value =model.ProducerId ;
			parameters[5].Value =model.TrademarkName ;
			parameters[6].Value =model.ProductIntro ;
			parameters[7].Value =model.ProductExplain ;
			parameters[8].Value =model.ProductThumb ;
			parameters[9].Value =model.ProductType ;
			parameters[10].Value =model.Price ;
			parameters[11].Value =model.PriceOriginal ;
			parameters[12].Value =model.PriceMember ;
			parameters[13].Value =model.Unit ;
			parameters[14].Value =model.OnTop ;
			parameters[15].Value =model.IsElite ;
			parameters[16].Value =model.Hits ;
			parameters[17].Value =model.Stocks ;
			parameters[18].Value =model.EnableSale ;
			parameters[19].Value =model.Discount ;
			parameters[20].Value =model.PresentExp ;
			parameters[21].Value =model.BarCode ;
			parameters[22].Value =model.ProductStandard ;
			parameters[23].Value =model.PresentId ;
			parameters[24].Value =model.CategoryId ;
			parameters[25].Value =model.ProductPhoto ;
			parameters[26].Value =model.InputTime ;
			parameters[27].Value =model.IsHot ;
			parameters[28].Value =model.Deleted ;
			parameters[29].Value =model.Inputer ;
			parameters[30].Value =model.BuyTimes ;
			parameters[31].Value =model.UpdateTime ;
			parameters[32].Value =model.CreateTime ;
			parameters[33].Value =model.Keywords ;
			parameters[34].Value =model.CommentCount ;
			parameters[35].Value =model.Weight ;
			parameters[36].Value =model.Price_Market ;
			parameters[37].Value =model.OrderNum ;
			parameters[38].Value =model.AlarmNum ;
			parameters[39].Value =model.Stars ;
			try
			{
				// The returned value is whatever Database.ExecuteNonQuery reports for the update,
				// normally the number of rows the filter matched.
				ret = Database.ExecuteNonQuery(sql, parameters);
			}
			catch (Exception ex)
			{
				throw ex;

			}
			return ret;
		}

		/// <summary>
		/// 快速查询
		/// </summary>
		/// <param name="searchType">0：产品搜索 1；推荐产品 2：最新产品 3：热销产品 4 精品产品 5 待销产品　6　缺货产品 7　下架产品 8 回收站</param>
		/// <param name="deleted">false:正常 true 为删除</param>
		/// <returns></returns>
		public DataSet QuickSearch(int searchType,bool deleted)
		{
			// deleted travels as the lower-case text "true" or "false", not as a bit. Unlike the
			// inline queries, the procedure name uses the raw TablePrefix, so an empty prefix
			// calls "ProductsQuickSearch" rather than anything built from the default table name.
			SqlParameter[] param={
								Database.MakeInParam("@type",SqlDbType.Int,4,searchType),
								Database.MakeInParam("@deleted",SqlDbType.NVarChar,20,deleted.ToString().ToLower())
								};
			DataSet ds;
			// The result set comes back through the out parameter, and whatever RunProc assigns to
			// ds is returned unchanged.
			Database.RunProc(configInfo.TablePrefix + "ProductsQuickSearch", param,out ds);
			return ds;
		}

		/// <summary>
		/// 按关键词搜索
		/// </summary>
		/// <param name="field">所搜字段</param>
		/// <param name="keywords">关键词</param>
		/// <param name="deleted">是否删除</param>
		/// <returns></returns>
		public DataSet KeywordsSearch(string field, string keywords, bool deleted)
		{


			    // field and keywords are lower-cased and bound as NVarChar of size 50, and a null
			    // field or keywords throws on ToLower before any call. The procedure name follows
			    // the same raw-prefix rule as QuickSearch.
			    SqlParameter[] param={
								Database.MakeInParam("@field",SqlDbType.NVarChar,50,field.ToLower()),
								Database.MakeInParam("@keywords",SqlDbType.NVarChar,50,keywords.ToLower()),
								Database.MakeInParam("@deleted",SqlDbType.NVarChar,20,deleted.ToString().ToLower())
								};
			    DataSet ds;
                Database.RunProc(configInfo.TablePrefix + "ProductsKeywordsSearch", param, out ds);
			    return ds;
		}
		
		/// <summary>
		/// 关键字词搜索
		/// </summary>
		/// <param name="keywords"></param>
		/// <returns></returns>
		public DataSet KeywordsSearch(string keywords)
		{
			
			// Blank keywords return null without querying, and null keywords throw on Trim.
			if(string.IsNullOrEmpty(keywords.Trim()))return null;
			SqlParameter[] param={
								 Database.MakeInParam("@keywords",SqlDbType.NVarChar,50,keywords.ToLower())
								 };
			// The keyword stays a bound parameter and is wrapped in % on the server, so "lamp"
			// matches any product or trademark name containing lamp. Only rows with enableSale=1
			// and Deleted=0 are returned.
			string sql=" select *  from "+tableName+" where   (productName like '%'+@keywords+'%' or trademarkName like '%'+@keywords+'%') and enableSale=1 and Deleted=0 ";
			
			return Database.ExecuteDataSet(sql,param);

		}
		
		/// <summary>
		/// 销售排行榜，产品详情
		/// </summary>
		/// <param name="count"></param>
		/// <returns></returns>
		public DataSet SalePlace(int count)
		{

			// count is placed straight into TOP and must not be negative; count 10 returns the ten
			// on-sale, non-deleted products with the highest BuyTimes. Unlike GetNew, zero is not
			// special-cased, and TOP 0 returns an empty table.
			string sql=" select Top "+count.ToString()+" * from "+tableName+" where  enableSale=1  and Deleted=0   order by BuyTimes desc  ";

			
			
			return Query(sql);

		}
		
		/// <summary>
		/// 最新产品，产品详情
		/// </summary>
		/// <returns></returns>
		public DataSet GetNew(int count)
		{
			// Zero returns null instead of an empty DataSet.
			if(count==0)return null;
			string sql ;
			// A count of exactly 9999 drops TOP, so every matching row is returned. Any other
			// count, for example 5, returns five rows ordered by onTop descending, then by the
			// highest productId within each onTop value.
			if(count==9999)
				sql =" select  * from "+tableName+" where enableSale=1  and Deleted=0  order by  onTop Desc , productId desc ";
			else
				sql =" select top "+count+" * from "+tableName+" where enableSale=1  and Deleted=0  order by  onTop Desc , productId desc ";
			
			return Query(sql);

		}
		/// <summary>
		/// 热销产品，产品详情
		/// </summary>
		/// <returns></returns>
		public DataSet GetHot(int count)
		{
			// Uses the same count rules as GetNew (null for 0, no TOP for 9999), restricted to
			// rows with ishot=1.
			if(count==0)return null;
			string sql;
			if(count==9999)
				sql =" select  * from "+tableName+" where enableSale=1 and ishot=1  and Deleted=0   order by  onTop Desc ,productId desc ";
			else
				sql =" select top "+count+" * from "+tableName+" where enableSale=1 and ishot=1  and Deleted=0   order by  onTop Desc ,productId desc ";
			
			
			return Query(sql);
		}
		
		/// <summary>
		/// 精品产品，产品详情
		/// </summary>
		/// <returns></returns>
		public DataSet GetElite(int count)
		{
			// Uses the same count rules as GetNew, restricted to rows with isElite=1.
			if(count==0)return null;
			string sql ;
			if(count==9999)
				sql =" select  * from "+tableName+" where enableSale=1 and isElite=1  and Deleted=0 order by  onTop Desc , productId desc ";
			else
				sql =" select top "+count+" * from "+tableName+" where enableSale=1 and isElite=1  and Deleted=0 order by  onTop Desc , productId desc ";
			
			return Query(sql);
		}


		/// <summary>
		/// 根据发售，删除状态取产品
		/// </summary>
		/// <param name="enableSale">false:待售 true:已发售</param>
		/// <param name="deleted">false:暂用 true 为删除</param>
		/// <returns></returns>
		public DataSet GetDataSet(bool enableSale,bool deleted)
		{
			// The booleans become 1 or 0 to compare with integer columns; enableSale=true with
			// deleted=false builds "[EnableSale] = 1 and [deleted] =0  order by   onTop Desc ,
			// productId desc".
			int intEnableSale=enableSale==true? 1:0;
			int  intdeleted=deleted==true? 1:0;
			// The order by rides inside the filter text, which works only because
			// GetDataSet(string) puts the filter after where with nothing following it.
			string filter="  [EnableSale] = "+intEnableSale + " and [deleted] ="+intdeleted+"  order by   onTop Desc , productId desc ";
			
			return GetDataSet(filter);
		}
		
		
		/// <summary>
		/// 根据产品类别，分类取数据集
		/// </summary>
		/// <param name="productKindId"></param>
		/// <param name="categoryId"></param>
		/// <returns></returns>
		public DataSet GetDataSet(int productKindId,int categoryId)
		{
			// A non-positive productKindId returns null; categoryId is not checked, so passing 0
			// matches only rows whose categoryId is 0.
			if( productKindId<=0 )return null;
			return GetDataSet("productKindId="+productKindId + " and  categoryId="+categoryId);
		}
		
		/// <summary>
		/// 根据产品类别，分类，发售，删除状态取产品
		/// </summary>
		/// <param name="productKindId"></param>
		/// <param name="categoryId"></param>
		/// <param name="enableSale">false:待售 true:已发售</param>
		/// <param name="deleted">false:暂用 true 为删除</param>
		/// <returns></returns>
		public DataSet GetDataSet(int productKindId,int categoryId ,bool enableSale,bool deleted)
		{
			if( productKindId<=0 )return null;
			int intEnableSale=enableSale==true? 1:0;
			int  intdeleted=deleted==true? 1:0;
			// Orders only by onTop, so products sharing an onTop value come back in no guaranteed
			// order, unlike the productId tiebreak in GetDataSet(bool,bool).
			string filter="[productKindId]="+productKindId + " and [categoryId]="+categoryId+" and [EnableSale] = "+intEnableSale + " and [deleted] ="+intdeleted+" order by   onTop Desc ";
			return GetDataSet(filter);
		}
		
		/// <summary>
		/// 返回指定产品类别的产品集
		/// </summary>
		/// <param name="productKindId">产品类别</param>
		/// <returns></returns>
		public DataSet GetDataSetByProductKindId(int productKindId)
		{
			if( productKindId<=0 )return null;
			// Returns every product of the kind, whatever its sale or deleted state.
			string filter="productKindId="+productKindId;
			return GetDataSet(filter);
		}
		
		/// <summary>
		/// 返回指定产品类别的产品集
		/// </summary>
		/// <param name="productKindId">产品类别</param>
		/// <param name="deleted">false:暂用 true 为删除</param>
		/// <returns></returns>
		public DataSet GetDataSetByProductKindId(int productKindId,bool deleted)
		{
			if( productKindId<=0 )return null;
		int  intdeleted=deleted==true? 1:0;
			// Adds only the deleted condition, so products of the kind come back whether or not
			// they are on sale.
			string filter="productKindId="+productKindId + " and [deleted] ="+intdeleted;
			return GetDataSet(filter);
		}
		
		/// <summary>
		///  返回指定产品类别的产品集
		/// </summary>
		/// <param name="productKindId"></param>
		/// <param name="enableSale">false:待售 true:已发售</param>
		/// <param name="deleted">false:暂用 true 为删除</param>
		/// <returns></returns>
		public DataSet GetDataSetByProductKindId(int productKindId ,bool enableSale,bool deleted)
		{
			if( productKindId<=0 )return null;
			int intEnableSale=enableSale==true? 1:0;
			int  intdeleted=deleted==true? 1:0;
			// Same filter shape and onTop-only ordering as the four-argument GetDataSet, without
			// the category condition.
			string filter="[productKindId]="+productKindId  +" and [EnableSale] = "+intEnableSale + " and [deleted] ="+intdeleted+" order by   onTop Desc ";
			return GetDataSet(filter);
		}
		
		/// <summary>
		/// 返回指定产品系列的产品集
		/// </summary>
		/// <param name="categoryId">产品系列</param>
		/// <returns></returns>
		public DataSet GetDataSetByCategoryId(int categoryId)
		{
			// The category overloads mirror the productKindId ones: categoryId must be positive or
			// null is returned.
			if( categoryId<=0) return null;
			string filter="  categoryId="+categoryId;
			return GetDataSet(filter);
		}
		
		/// <summary>
		/// 返回指定产品系列的产品集
		/// </summary>
		/// <param name="categoryId">产品系列</param>
		/// <param name="deleted">false:暂用 true 为删除</param>
		/// <returns></returns>
		public DataSet GetDataSetByCategoryId(int categoryId,bool deleted)
		{
			if( categoryId<=0 )return null;
			int  intdeleted=deleted==true? 1:0;
			// Adds only the deleted condition, so products in the category come back whether or
			// not they are on sale.
			string filter="  categoryId="+categoryId + " and [deleted] ="+intdeleted;
			return GetDataSet(filter);
		}
		
		/// <summary>
		/// 返回指定产品系列的产品集
		/// </summary>
		/// <param name="categoryId">产品系列</param>
		/// <param name="enableSale">false:待售 true:已发售</param>
		/// <param name="deleted">false:暂用 true 为删除</param>
		/// <returns></returns>
		public DataSet GetDataSetByCategoryId(int categoryId,bool enableSale,bool deleted)
		{
			if( categoryId<=0 )return null;
			int intEnableSale=enableSale==true? 1:0;
			int  intdeleted=deleted==true? 1:0;
			// Orders by onTop alone, so products sharing an onTop value come back in no guaranteed
			// order.
			string filter="  categoryId="+categoryId +" and [EnableSale] = "+intEnableSale + " and [deleted] ="+intdeleted+" order by   onTop Desc ";
			return GetDataSet(filter);
		}

		#endregion

	}
}
