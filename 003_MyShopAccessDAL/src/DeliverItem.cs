/*
 * Reads and writes delivery records in one Access table through the shared Database helper, using
 * OLE DB parameters for field values. The constructor fixes the table name once from
 * ConfigInfo.TablePrefix, and every later statement is built on that name. Add and Update copy a
 * DeliverItemInfo into nine ordered parameters, and GetModel turns a fetched DataRow back into
 * one. Delete, Exist and the GetDataSet overloads put the caller's filter text into the SQL as a
 * where clause. QuickSearch and KeywordsSearch map a numeric search type or a field name to a
 * fixed where clause, and both sort by deliverId, newest first.
 */
namespace MyShop.AccessDAL
{
	using System;
	using System.Data;
	using System.Data.OleDb;
	using MyShop.IDAL;
	using MyShop.Model; 
	
	/// <summary>
	/// IDeliverItem interface 的Access数据访问构件
	/// </summary>
	public class DeliverItem : IDeliverItem
	{
		/// <summary>
		/// Read for TablePrefix twice: once in the constructor to name this table, and again in
		/// KeywordsSearch to name the Orders table used in its subqueries.
		/// </summary>
		ConfigInfo configInfo = new ConfigInfo();		
		/// <summary>
		/// Default name, kept only when the configured prefix is blank.
		/// </summary>
		private string tableName = "Obsavia_DeliverItem";	//表名称
		
		
		public DeliverItem()
		{
			// A prefix of "shop_" gives the table "shop_DeliverItem", while an empty or all-space
			// prefix keeps the default name. A null TablePrefix throws at Trim, so no instance can
			// be built.
			if(!string.IsNullOrEmpty(configInfo.TablePrefix.Trim()))
       		   tableName = configInfo.TablePrefix + "DeliverItem"; 
		}

		#region IDeliverItem interface members
		/// <summary>
		/// 增加一条数据
		/// </summary>
		/// <param name="model">一个DeliverItemInfo model</param>
		public int Add(DeliverItemInfo model)
		{
			// A null model returns -1 without touching the database, so callers can't tell it
			// apart from a result that ret might carry.
			if(model == null)
			{
				return -1;
			}
		
			string strSql = "insert into " + tableName + "(orderID,deliverDate,deliverDirection,handlerName,expressCompany,expressNumber,inputer,remark,received)  values(@orderID,@deliverDate,@deliverDirection,@handlerName,@expressCompany,@expressNumber,@inputer,@remark,@received)  ";
			// OLE DB binds these by position, not by name, so the array order must match the
			// placeholder order in the column list above. A column added to one and not the other
			// shifts every later value into the wrong field.
			OleDbParameter[] parameters = {
				new OleDbParameter("@orderID", OleDbType.Integer), new OleDbParameter("@deliverDate", OleDbType.VarWChar), new OleDbParameter("@deliverDirection", OleDbType.Integer), new OleDbParameter("@handlerName", OleDbType.VarWChar), new OleDbParameter("@expressCompany", OleDbType.VarWChar), new OleDbParameter("@expressNumber", OleDbType.VarWChar), new OleDbParameter("@inputer", OleDbType.VarWChar), new OleDbParameter("@remark", OleDbType.VarWChar), new OleDbParameter("@received", OleDbType.Integer)};
		
			parameters[0].Value = model.OrderID;
			parameters[1].Value = model.DeliverDate;
			parameters[2].Value = model.DeliverDirection;
			parameters[3].Value = model.HandlerName;
			parameters[4].Value = model.ExpressCompany;
			parameters[5].Value = model.ExpressNumber;
			parameters[6].Value = model.Inputer;
			parameters[7].Value = model.Remark;
			parameters[8].Value = model.Received;

			// Holds whatever Database.ExecuteNonQuery writes to its out argument, and that value
			// is what Add returns.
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

			// A null filter throws a NullReferenceException at Trim. An empty or all-space filter
			// adds no where clause, so every row in the table is deleted.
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
			// Unlike Delete, a null filter is allowed here. Only a null or empty filter leaves the
			// where clause off, and then the check is just whether the table has any row.
			if(!string.IsNullOrEmpty(filter))
			{
				strSql = strSql + "  where  " + filter ;
			}
			
			try
			{
				// Every matching row is loaded only so it can be counted, so a broad filter on a
				// large table costs a full read.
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
			// Whole table, with no sort order.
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
            // An empty filter returns null rather than the whole table, so callers must check for
            // null before reading Tables[0].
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
		public DeliverItemInfo GetModel(DataRow dr)
		{
            // A database null converts to an empty string through ToString, so each null column is
            // skipped and that property keeps its DeliverItemInfo default. int.Parse throws on any
            // non-integer text in the numeric columns.
            if (dr == null) return null;

            DeliverItemInfo model = new DeliverItemInfo();

            if (dr["DeliverID"].ToString() != "")
                model.DeliverID = int.Parse(dr["DeliverID"].ToString());

            if (dr["OrderID"].ToString() != "")
                model.OrderID = int.Parse(dr["OrderID"].ToString());

            // The date is kept as its text form, not as a DateTime.
            if (dr["DeliverDate"].ToString() != "")
                model.DeliverDate = dr["DeliverDate"].ToString();

            if (dr["DeliverDirection"].ToString() != "")
                model.DeliverDirection = int.Parse(dr["DeliverDirection"].ToString());

            if (dr["HandlerName"].ToString() != "")
                model.HandlerName = dr["HandlerName"].ToString();

            if (dr["ExpressCompany"].ToString() != "")
                model.ExpressCompany = dr["ExpressCompany"].ToString();

            if (dr["ExpressNumber"].ToString() != "")
                model.ExpressNumber = dr["ExpressNumber"].ToString();

            if (dr["Inputer"].ToString() != "")
                model.Inputer = dr["Inputer"].ToString();

            if (dr["Remark"].ToString() != "")
                model.Remark = dr["Remark"].ToString();

            // Read through Convert.ToInt16, not the int.Parse used for the other numeric columns.
            if (dr["Received"].ToString() != "")
                model.Received = Convert.ToInt16(dr["Received"]);

			return model;
		}

		/// <summary>
        /// 按指定SQL语句查询
        /// </summary>
        /// <param name="sql">SQL语句</param>
		public DataSet Query(string sql)
		{
            // Runs any statement text as given. Null or empty text returns null instead of a
            // DataSet.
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
		/// <param name="model">一个DeliverItemInfo model</param>
		public int Update(DeliverItemInfo model, string filter)
		{
            // Without a filter the statement would update every row, so a missing filter stops
            // here before any SQL is built.
            if (string.IsNullOrEmpty(filter))
            {
                throw new Exception("The 'filter' can not be null!");
            }
           
            int result;
            // All nine columns are overwritten from the model, so any field the caller left unset
            // writes its default over the stored value. A null model throws a
            // NullReferenceException when the parameters are filled.
            string strSql = "update " + tableName + " set orderID=@orderID,deliverDate=@deliverDate,deliverDirection=@deliverDirection,handlerName=@handlerName,expressCompany=@expressCompany,expressNumber=@expressNumber,inputer=@inputer,remark=@remark,received=@received  where " + filter;
			OleDbParameter[] parameters = {
				new OleDbParameter("@orderID", OleDbType.Integer), new OleDbParameter("@deliverDate", OleDbType.VarWChar), new OleDbParameter("@deliverDirection", OleDbType.Integer), new OleDbParameter("@handlerName", OleDbType.VarWChar), new OleDbParameter("@expressCompany", OleDbType.VarWChar), new OleDbParameter("@expressNumber", OleDbType.VarWChar), new OleDbParameter("@inputer", OleDbType.VarWChar), new OleDbParameter("@remark", OleDbType.VarWChar), new OleDbParameter("@received", OleDbType.Integer)};
		
			parameters[0].Value = model.OrderID;
			parameters[1].Value = model.DeliverDate;
			parameters[2].Value = model.DeliverDirection;
			parameters[3].Value = model.HandlerName;
			parameters[4].Value = model.ExpressCompany;
			parameters[5].Value = model.ExpressNumber;
			parameters[6].Value = model.Inputer;
			parameters[7].Value = model.Remark;
			parameters[8].Value = model.Received;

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
                // DateDiff('d') counts day boundaries from DeliverDate to now. A date 3 days ago
                // gives 3 and matches, and a date 10 days ago gives 10 and doesn't.
                case 1: //最近10天添加的
                    by_sql = " Where   DateDiff('d',DeliverDate,now()) < 10";
                    break;
                case 2: //最近1月添加的
                    // DateDiff('m') counts month boundaries, not elapsed days. A date on the last
                    // day of the previous month gives 1 and is left out, so in effect this case
                    // keeps the current calendar month.
                    by_sql = " Where DateDiff('m',DeliverDate,now()) < 1";
                    break;
                case 3: //发商品
                    // Cases 3 and 4 select on the stored DeliverDirection codes 1 and 2.
                    by_sql = " Where  DeliverDirection= 1";
                    break;
                case 4: //退商品
                    by_sql = " Where  DeliverDirection= 2";
                    break;

            }

            // Any other searchType, 0 included, leaves by_sql empty, so the result is the whole
            // table, highest deliverId first.
            sqlStr = sql + by_sql + " order by [deliverId] Desc ";
            return Database.ExecuteDataSet(sqlStr);
        }

        /// <summary>
        /// 根据关键字查询订单Map查询
        /// </summary>
        /// <param name="field">查询字段</param>
        /// <param name="keywords">查询关键字</param>
        public DataSet KeywordsSearch(string field, string keywords)
        {
            // The only parameter, and each branch below uses @keywords exactly once, so positional
            // binding stays correct. The keyword is lower-cased and declared with size 50. A null
            // keywords or field throws a NullReferenceException.
            OleDbParameter[] paramsData ={ 
            Database.MakeInParam("@keywords", OleDbType.VarWChar, 50, keywords.ToLower())};

            string sqlStr;
            string sql = "Select * From " + tableName + " ";
            string by_sql = "";
            //关键字查询
            switch (field.ToLower())
            {
                case "contactername":
                    // Matches deliveries whose order has a matching contactername. The Orders
                    // table name is built straight from TablePrefix, so a prefix of "shop_" reads
                    // [shop_Orders].
                    by_sql = " where orderId in ( Select [orderId] From [" + configInfo.TablePrefix + "Orders] \tWhere   contactername like '%' + @keywords + '%'  ) ";
                    break;
                case "expresscompany":
                    by_sql = " Where  expresscompany like '%' + @keywords + '%' ";
                    break;
                case "expressnumber":
                    by_sql = " Where  expressnumber like '%' + @keywords + '%' ";
                    break;
                case "handlername":
                    by_sql = " Where  handlername like '%' + @keywords + '%' ";
                    break;
                case "deliverdate":
                    // DateDiff('d') equal to 0 means the same calendar day, so the keyword must be
                    // text that Access can read as a date.
                    by_sql = " Where DateDiff('d',@keywords,DeliverDate) = 0 ";
                    break;
                default:
                    // Any unlisted field name, in any letter case, searches the userName of the
                    // related order.
                    by_sql = " where orderId in ( Select [orderId] From [" + configInfo.TablePrefix + "Orders] \tWhere   userName like '%' + @keywords + '%'  ) ";
                    break;
            }
            sqlStr = sql + by_sql + " order by [deliverId] Desc ";

            return Database.ExecuteDataSet(sqlStr, paramsData);
        } 
        #endregion
	}
}
