/*
 * Stores and searches invoice records in one Access table, using the same pattern as the other
 * data classes here. The constructor settles the table name from ConfigInfo.TablePrefix. Add and
 * Update bind twelve ordered OLE DB parameters taken from an InvoiceItemInfo, and GetModel reads a
 * DataRow back into that model. Filter-based methods put caller-supplied where text into the SQL
 * unchanged. QuickSearch chooses a fixed condition by number. KeywordsSearch matches on the
 * invoice's own columns or, through orderId subqueries, on the related order or delivery rows.
 * Both searches return the newest invoiceId first.
 */
namespace MyShop.AccessDAL
{
	using System;
	using System.Data;
	using System.Data.OleDb;
	using MyShop.IDAL;
	using MyShop.Model; 
	
	/// <summary>
	/// IInvoiceItem interface 的Access数据访问构件
	/// </summary>
	public class InvoiceItem : IInvoiceItem
	{
		/// <summary>
		/// Also used by KeywordsSearch to name the Orders and DeliverItem tables that its
		/// subqueries read.
		/// </summary>
		ConfigInfo configInfo = new ConfigInfo(); 
		private string tableName = "Obsavia_InvoiceItem";	//表名称		
		
		public InvoiceItem()
		{
			// A prefix of "shop_" gives "shop_InvoiceItem", and an empty or all-space prefix keeps
			// the default. A null TablePrefix throws here.
			if(!string.IsNullOrEmpty(configInfo.TablePrefix.Trim()))
       		   tableName = configInfo.TablePrefix + "InvoiceItem"; 
		}
		
		#region IInvoiceItem interface members
		/// <summary>
		/// 增加一条数据
		/// </summary>
		/// <param name="model">一个InvoiceItemInfo model</param>
		public int Add(InvoiceItemInfo model)
		{
			// A null model yields -1 and no insert.
			if(model == null)
			{
				return -1;
			}
		
			string strSql = "insert into " + tableName + "(clientID,userName,orderID,invoiceType,invoiceNum,invoiceTitle,invoiceContent,invoiceDate,totalMoney,drawer,inputer,inputTime)  values(@clientID,@userName,@orderID,@invoiceType,@invoiceNum,@invoiceTitle,@invoiceContent,@invoiceDate,@totalMoney,@drawer,@inputer,@inputTime)  ";
			// These parameters are bound by position, so their order must follow the placeholder
			// order in the insert. invoiceDate and inputTime are typed DBTimeStamp, and totalMoney
			// is typed Currency.
			OleDbParameter[] parameters = {
				new OleDbParameter("@clientID", OleDbType.Integer), new OleDbParameter("@userName", OleDbType.VarWChar), new OleDbParameter("@orderID", OleDbType.Integer), new OleDbParameter("@invoiceType", OleDbType.Integer), new OleDbParameter("@invoiceNum", OleDbType.VarWChar), new OleDbParameter("@invoiceTitle", OleDbType.VarWChar), new OleDbParameter("@invoiceContent", OleDbType.VarWChar), new OleDbParameter("@invoiceDate", OleDbType.DBTimeStamp), new OleDbParameter("@totalMoney", OleDbType.Currency), new OleDbParameter("@drawer", OleDbType.VarWChar), new OleDbParameter("@inputer", OleDbType.VarWChar), new OleDbParameter("@inputTime", OleDbType.DBTimeStamp)};
		
			parameters[0].Value = model.ClientID;
			parameters[1].Value = model.UserName;
			parameters[2].Value = model.OrderID;
			parameters[3].Value = model.InvoiceType;
			parameters[4].Value = model.InvoiceNum;
			parameters[5].Value = model.InvoiceTitle;
			parameters[6].Value = model.InvoiceContent;
			parameters[7].Value = model.InvoiceDate;
			parameters[8].Value = model.TotalMoney;
			parameters[9].Value = model.Drawer;
			parameters[10].Value = model.Inputer;
			parameters[11].Value = model.InputTime;

			// Add returns whatever the helper writes to this out argument.
			int ret = 0;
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

			// A null filter throws at Trim. A blank filter removes every invoice row.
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
			// Only null or empty skips the where clause, and the text is not trimmed as it is in
			// Delete. Any row returned makes the result true.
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
			// Unfiltered and unsorted.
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
            // A blank filter gives null, not the full table.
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
		/// 根据DataRow构建一个Model实例(如果记录不存在返回null)
		/// </summary>
        /// <param name="dr">数据记录</param>
		public InvoiceItemInfo GetModel(DataRow dr)
		{
            // Empty text from a database null leaves the default value in place. int.Parse and
            // decimal.Parse throw on text that isn't a number.
            if (dr == null) return null;

            InvoiceItemInfo model = new InvoiceItemInfo();

            if (dr["invoiceID"].ToString() != "")
                model.InvoiceID = int.Parse(dr["invoiceID"].ToString());

            if (dr["clientID"].ToString() != "")
                model.ClientID = int.Parse(dr["clientID"].ToString());

            if (dr["userName"].ToString() != "")
                model.UserName = dr["userName"].ToString();

            if (dr["orderID"].ToString() != "")
                model.OrderID = int.Parse(dr["orderID"].ToString());

            if (dr["invoiceType"].ToString() != "")
                model.InvoiceType = int.Parse(dr["invoiceType"].ToString());

            if (dr["invoiceNum"].ToString() != "")
                model.InvoiceNum = dr["invoiceNum"].ToString();

            if (dr["invoiceTitle"].ToString() != "")
                model.InvoiceTitle = dr["invoiceTitle"].ToString();

            if (dr["invoiceContent"].ToString() != "")
                model.InvoiceContent = dr["invoiceContent"].ToString();

            // Both date columns, invoiceDate and inputTime, are stored in the model as text.
            if (dr["invoiceDate"].ToString() != "")
                model.InvoiceDate = dr["invoiceDate"].ToString();

            // The money value goes to text and back through decimal.Parse, and both steps use the
            // current culture.
            if (dr["totalMoney"].ToString() != "")
                model.TotalMoney = decimal.Parse(dr["totalMoney"].ToString());

            if (dr["drawer"].ToString() != "")
                model.Drawer = dr["drawer"].ToString();

            if (dr["inputer"].ToString() != "")
                model.Inputer = dr["inputer"].ToString();

            if (dr["inputTime"].ToString() != "")
                model.InputTime = dr["inputTime"].ToString();

			return model;
		}

		/// <summary>
        /// 按指定SQL语句查询
        /// </summary>
        /// <param name="sql">SQL语句</param>
		public DataSet Query(string sql)
		{
            // Runs the caller's statement as written. Null or empty text gives null.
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
		/// <param name="model">一个InvoiceItemInfo model</param>
		public int Update(InvoiceItemInfo model, string filter)
		{
            // A missing filter would update the whole table, so it is rejected with a plain
            // Exception.
            if (string.IsNullOrEmpty(filter))
            {
                throw new Exception("The 'filter' can not be null!");
            }
           
            int result;
            // Every listed column is rewritten from the model, so a partly filled model overwrites
            // stored data with defaults.
            string strSql = "update " + tableName + " set clientID=@clientID,userName=@userName,orderID=@orderID,invoiceType=@invoiceType,invoiceNum=@invoiceNum,invoiceTitle=@invoiceTitle,invoiceContent=@invoiceContent,invoiceDate=@invoiceDate,totalMoney=@totalMoney,drawer=@drawer,inputer=@inputer,inputTime=@inputTime  where " + filter;
			// The array order must match the set list, because values bind by position.
			// invoiceDate and inputTime travel as DBTimeStamp even though the model holds them as
			// strings.
			OleDbParameter[] parameters = {
				new OleDbParameter("@clientID", OleDbType.Integer), new OleDbParameter("@userName", OleDbType.VarWChar), new OleDbParameter("@orderID", OleDbType.Integer), new OleDbParameter("@invoiceType", OleDbType.Integer), new OleDbParameter("@invoiceNum", OleDbType.VarWChar), new OleDbParameter("@invoiceTitle", OleDbType.VarWChar), new OleDbParameter("@invoiceContent", OleDbType.VarWChar), new OleDbParameter("@invoiceDate", OleDbType.DBTimeStamp), new OleDbParameter("@totalMoney", OleDbType.Currency), new OleDbParameter("@drawer", OleDbType.VarWChar), new OleDbParameter("@inputer", OleDbType.VarWChar), new OleDbParameter("@inputTime", OleDbType.DBTimeStamp)};
		
			parameters[0].Value = model.ClientID;
			parameters[1].Value = model.UserName;
			parameters[2].Value = model.OrderID;
			parameters[3].Value = model.InvoiceType;
			parameters[4].Value = model.InvoiceNum;
			parameters[5].Value = model.InvoiceTitle;
			parameters[6].Value = model.InvoiceContent;
			parameters[7].Value = model.InvoiceDate;
			parameters[8].Value = model.TotalMoney;
			parameters[9].Value = model.Drawer;
			parameters[10].Value = model.Inputer;
			parameters[11].Value = model.InputTime;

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

        /// <summary>
        /// 快速查询信息,返回DataSet
        /// </summary>
        /// <param name="searchType">查询类型</param>
        public DataSet QuickSearch(int searchType)
        {
            string sqlStr;
            string sql = "Select * From " + tableName + " ";
            string by_sql = "";

            //快速搜索 
            switch (searchType)
            {
                case 1: //最近10天录入的
                    // Day boundaries from InputTime to now. Input 9 days ago gives 9 and matches,
                    // and input 10 days ago gives 10 and doesn't.
                    by_sql = " Where   DateDiff('d',InputTime,now()) < 10 ";
                    break;
                case 2: //本月录入的
                    // A difference of 0 months means the same calendar month. An entry on the
                    // 31st, viewed on the 1st of the next month, gives 1 and is left out.
                    by_sql = " Where DateDiff('m',InputTime,now()) = 0 ";
                    break;
                case 3: //发票
                    // Cases 3, 4 and 5 select on the stored invoiceType codes 0, 1 and 2.
                    by_sql = " Where  invoiceType= 0 ";
                    break;
                case 4: //收据
                    by_sql = " Where  invoiceType= 1 ";
                    break;
                case 5: //其他
                    by_sql = " Where  invoiceType= 2 ";
                    break;

            }

            // An unlisted searchType adds no condition, so every invoice is returned, highest
            // invoiceId first.
            sqlStr = sql + by_sql + " order by [invoiceId] Desc ";
            return Database.ExecuteDataSet(sqlStr);
        }

        /// <summary>
        /// 根据关键字查询订单Map查询
        /// </summary>
        /// <param name="field">查询字段</param>
        /// <param name="keywords">查询关键字</param>
        public DataSet KeywordsSearch(string field, string keywords)
        {
            // The keyword is lower-cased and bound once per branch, which keeps positional binding
            // correct. Null arguments throw a NullReferenceException.
            OleDbParameter[] paramsData ={ 
            Database.MakeInParam("@keywords", OleDbType.VarWChar, 50, keywords.ToLower())};
            
            string sqlStr;
            string sql = "Select * From " + tableName + " ";
            string by_sql = "";

            //关键字查询
            switch (field.ToLower())
            {
                case "contactername":
                    // Matches invoices whose order has a matching contactername in the Orders
                    // table named by TablePrefix.
                    by_sql = " where orderId in ( Select [orderId] From [" + configInfo.TablePrefix + "Orders] \tWhere   contactername like '%' + @keywords + '%'  )";
                    break;
                case "expresscompany":
                    // The courier fields live on delivery rows. An invoice matches when any
                    // delivery for the same orderId matches, so one order with several deliveries
                    // can still match only once per invoice.
                    by_sql = " where orderId in ( Select [orderId] From [" + configInfo.TablePrefix + "DeliverItem] \tWhere  expresscompany like '%' + @keywords + '%'  )";
                    break;
                case "expressnumber":
                    by_sql = " where orderId in ( Select [orderId] From [" + configInfo.TablePrefix + "DeliverItem] \tWhere  expressnumber like '%' + @keywords + '%'  )  ";
                    break;
                case "handlername":
                    by_sql = " where orderId in ( Select [orderId] From [" + configInfo.TablePrefix + "DeliverItem] \tWhere  handlername like '%' + @keywords + '%'  )  ";
                    break;
                case "invoicedate":
                    // Matches invoices dated on the keyword's calendar day, so the keyword must be
                    // text that Access can read as a date.
                    by_sql = " Where DateDiff('d',@keywords,invoiceDate) = 0 ";
                    break;
                default:
                    // Any other field name falls back to the invoice's own userName column, not to
                    // the Orders table.
                    by_sql = " Where  [userName] like '%' + @keywords + '%'";
                    break;

            }
            sqlStr = sql + by_sql + " order by [invoiceId] Desc ";
            return Database.ExecuteDataSet(sqlStr, paramsData);

        }
        #endregion				
	}
}
