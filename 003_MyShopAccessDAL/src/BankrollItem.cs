/*
 * Reads and writes money transaction records in an Access table through OLE DB: user, client,
 * amount, currency, bank, income or payout code, order and payment references, and who logged each
 * record and from where. The constructor fixes the table name, and the interface methods build SQL
 * against it for the shared Database helper. Add and Update pass values as parameters, while
 * Delete, Exist and GetDataSet(string) append the caller's condition text after "where".
 * QuickSearch and KeywordsSearch build complete select statements themselves and call Database
 * directly, sorting newest ItemId first. GetModel converts one fetched DataRow back into a
 * BankrollItemInfo.
 */
using System;
using System.Data;
using System.Data.OleDb;
using MyShop.Model;

namespace MyShop.AccessDAL
{
    /// <summary>
    /// 数据层实现(支持Microsoft Access数据库)
    /// </summary> 
    public class BankrollItem : MyShop.IDAL.IBankrollItem	
    {
        /// <summary>
        /// Read only in the constructor; TablePrefix must not be null, because Trim is called on
        /// it.
        /// </summary>
        ConfigInfo configInfo = new ConfigInfo();
        /// <summary>
        /// Kept when the trimmed prefix is blank; a prefix such as "Shop_" gives
        /// "Shop_BankrollItem" instead.
        /// </summary>
        string tableName = "Obsavia_BankrollItem";
        #region 构造函数
        public BankrollItem()
        { 
            if (!string.IsNullOrEmpty(configInfo.TablePrefix.Trim())) //如果有表前缀
                tableName = configInfo.TablePrefix + "BankrollItem"; //增加表前缀参数
               
        }
        #endregion
		#region IBankrollItem 成员
		///<summary>
		/// 增加
		///</summary>
		public int Add(MyShop.Model.BankrollItemInfo model)
		{ 
            if (model == null)
            {
                // A null model returns -1 without any database call.
                return -1;
            }
            // Square brackets make Access read these names as plain column identifiers. The column
            // list, the values list and the parameter array below must all keep the same order.
            string strSql = "insert into " + this.tableName + "([userName],clientId,dateAndTime,[money],moneyType,currencyType,eBankId,[bank],income_payout,orderId,paymentId,[remark],[logTime],[inputer],[ip])  values(@userName,@clientId,@dateAndTime,@money,@moneyType,@currencyType,@eBankId,@bank,@income_payout,@orderId,@paymentId,@remark,@logTime,@inputer,@ip)   ";
            // Access binds by position, so these fifteen parameters pair with the fifteen
            // placeholders in order. Money and income_payout are sent as Currency, the ids and
            // type codes as Integer, and dateAndTime and logTime as text.
            OleDbParameter[] parameters = {
				new OleDbParameter("@userName",OleDbType.VarWChar),
				new OleDbParameter("@clientId",OleDbType.Integer),
				new OleDbParameter("@dateAndTime",OleDbType.VarWChar),
				new OleDbParameter("@money",OleDbType.Currency),
				new OleDbParameter("@moneyType",OleDbType.Integer),
				new OleDbParameter("@currencyType",OleDbType.Integer),
				new OleDbParameter("@eBankId",OleDbType.Integer),
				new OleDbParameter("@bank",OleDbType.VarWChar),
				new OleDbParameter("@income_payout",OleDbType.Currency),
				new OleDbParameter("@orderId",OleDbType.Integer),
				new OleDbParameter("@paymentId",OleDbType.Integer),
				new OleDbParameter("@remark",OleDbType.VarWChar),
				new OleDbParameter("@logTime",OleDbType.VarWChar),
				new OleDbParameter("@inputer",OleDbType.VarWChar),
				new OleDbParameter("@ip",OleDbType.VarWChar)};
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
                // The returned value is the one the helper writes to the out parameter.
                Database.ExecuteNonQuery(CommandType.Text, out result,strSql, parameters);
            }
            catch (Exception e) {
                throw e;
            }
            return result;
		}

		///<summary>
		/// 更新
		///</summary>
		public int Update(MyShop.Model.BankrollItemInfo model,string filter) { 
            // Refusing an empty filter keeps this method from issuing an update with no where
            // clause, which would rewrite every row.
            if (string.IsNullOrEmpty(filter))
            {
                throw new Exception("The 'filter' can not be null!");
            }

            int ret;

            // The set list follows the same parameter order as Add; the filter is appended as a
            // complete condition, such as "ItemId=12".
            string strSql = "update " + this.tableName + " set  [userName]=@userName,clientId=@clientId,dateAndTime=@dateAndTime,[money]=@money,moneyType=@moneyType,currencyType=@currencyType,eBankId=@eBankId,[bank]=@bank,income_payout=@income_payout,orderId=@orderId,paymentId=@paymentId,[remark]=@remark,logTime=@logTime,[inputer]=@inputer,ip=@ip  where " + filter ;
			OleDbParameter[] parameters = {
				new OleDbParameter("@userName",OleDbType.VarWChar),
				new OleDbParameter("@clientId",OleDbType.Integer),
				new OleDbParameter("@dateAndTime",OleDbType.VarWChar),
				new OleDbParameter("@money",OleDbType.Currency),
				new OleDbParameter("@moneyType",OleDbType.Integer),
				new OleDbParameter("@currencyType",OleDbType.Integer),
				new OleDbParameter("@eBankId",OleDbType.Integer),
				new OleDbParameter("@bank",OleDbType.VarWChar),
				new OleDbParameter("@income_payout",OleDbType.Currency),
				new OleDbParameter("@orderId",OleDbType.Integer),
				new OleDbParameter("@paymentId",OleDbType.Integer),
				new OleDbParameter("@remark",OleDbType.VarWChar),
				new OleDbParameter("@logTime",OleDbType.VarWChar),
				new OleDbParameter("@inputer",OleDbType.VarWChar),
				new OleDbParameter("@ip",OleDbType.VarWChar)};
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

            try
            {
                ret = Database.ExecuteNonQuery(strSql, parameters);
            }
            catch (Exception e)
            {
                throw e;
            }
            return ret;
        }

		///<summary>
		/// 删除
		///</summary>
		public int Delete(string  filter) { 
            int result = -1;

            string strSql = "delete from " + this.tableName;
            // filter must not be null, because Trim runs first; a blank filter deletes every row.
            if (!string.IsNullOrEmpty(filter.Trim()))
            {
                strSql += "  where  " + filter;
            }

            try
            {
                result = Database.ExecuteNonQuery(strSql);
            }
            catch (Exception e)
            {
                throw e;
            }
            return result;
        }

		///<summary>
		/// 判断是否存在
		///</summary>
		public bool Exist(string filter)
		{ 
			bool retValue = false;

            string strSql = "select * from " + this.tableName;
            DataSet ds;
            // Trim runs before the check, so filter must not be null; a blank filter asks whether
            // the table has any row at all.
            if (!string.IsNullOrEmpty(filter.Trim()))
            {
                strSql += "  where  " + filter;
            }

            try
            {
                ds = Database.ExecuteDataSet(strSql);
                // True when the first result table holds at least one row.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    retValue = true;
                }
            }
            catch (Exception e) {
                throw e;
            }
            return retValue; 

        }

		///<summary>
		/// 取得记录集
		///</summary>
		public DataSet GetDataSet() { 
            string strSql = "select * from " + this.tableName;

            DataSet ds = new DataSet();

            try
            {
                ds = Database.ExecuteDataSet(strSql);
            }
            catch (Exception e)
            {
                throw e;
            }
            return ds;
		}

		///<summary>
		/// 取得记录集(按类型)
		///</summary>
		public DataSet GetDataSet(string filter) {
            // Returns null rather than an empty DataSet for a null or empty filter.
            if (string.IsNullOrEmpty(filter)) return null;

            string strSql = "select * from " + this.tableName + " where " + filter;

            DataSet ds = new DataSet();

            try
            {
                ds = Database.ExecuteDataSet(strSql);
            }
            catch (Exception e)
            {
                throw e;
            }
            return ds;
		}

		///<summary>
		/// 返回实例
		///</summary>
		public MyShop.Model.BankrollItemInfo GetModel( DataRow dr)
		{ 
            if (dr == null) return null;

			MyShop.Model.BankrollItemInfo model=new MyShop.Model.BankrollItemInfo(); 
  
			// Each column is read only when its string form is non-empty, so DBNull columns keep
			// the model's defaults. int.Parse and decimal.Parse use the current culture, the same
			// one ToString used. The row must contain all sixteen columns.
			if(dr["ItemId"].ToString()!="") model.ItemId = int.Parse(dr["ItemId"].ToString());
			if(dr["UserName"].ToString()!="") model.UserName = dr["UserName"].ToString();
			if(dr["ClientId"].ToString()!="") model.ClientId = int.Parse(dr["ClientId"].ToString());
			if(dr["DateAndTime"].ToString()!="") model.DateAndTime = dr["DateAndTime"].ToString();
			if(dr["Money"].ToString()!="") model.Money = decimal.Parse(dr["Money"].ToString());
			if(dr["MoneyType"].ToString()!="") model.MoneyType = int.Parse(dr["MoneyType"].ToString());
			if(dr["CurrencyType"].ToString()!="") model.CurrencyType = int.Parse(dr["CurrencyType"].ToString());
			if(dr["EBankId"].ToString()!="") model.EBankId = int.Parse(dr["EBankId"].ToString());
			if(dr["Bank"].ToString()!="") model.Bank = dr["Bank"].ToString();
			// Parsed with int.Parse, so the column's text must be a whole number.
			if(dr["Income_payout"].ToString()!="") model.Income_payout = int.Parse(dr["Income_payout"].ToString());
			if(dr["OrderId"].ToString()!="") model.OrderId = int.Parse(dr["OrderId"].ToString());
			if(dr["PaymentId"].ToString()!="") model.PaymentId = int.Parse(dr["PaymentId"].ToString());
			if(dr["Remark"].ToString()!="") model.Remark = dr["Remark"].ToString();
			if(dr["LogTime"].ToString()!="") model.LogTime = dr["LogTime"].ToString();
			if(dr["Inputer"].ToString()!="") model.Inputer = dr["Inputer"].ToString();
			if(dr["Ip"].ToString()!="") model.Ip = dr["Ip"].ToString();
 
			return model;
		}

		///<summary>
		/// 执行查询语句
		///</summary>
		public DataSet Query(string sql) {
            // Null or empty SQL gives null; any other text runs unchanged.
            if (string.IsNullOrEmpty(sql)) return null;

            DataSet ds = new DataSet();
            try
            {
                ds = Database.ExecuteDataSet(sql);
            }
            catch (Exception e)
            {
                throw e;
            }
            return ds;
		}

		#endregion 
		
		#region 成员方法


        /// <summary>
        /// 快速搜索
        /// </summary>
        public DataSet QuickSearch(int searchType)
        {
            // The full statement is built here and sent straight to Database, so this method never
            // gets the null result that GetDataSet(string) returns for an empty filter.
            string strSql = "Select * From " + this.tableName + " ";
            string strWhere = "";

            // Any searchType outside 1 to 5 leaves strWhere empty, so the whole table is returned,
            // still newest ItemId first.
            switch (searchType)
            {
                case 1:  //10天内
                    // DateDiff counts day boundaries: a record from 9 days ago gives 9 and is
                    // kept, while one from 10 days ago gives 10 and is not. Future-dated records
                    // give negative values and also pass.
                    strWhere = " Where   DateDiff('d',DateAndTime,now()) < 10 ";
                    break;
                case 2:  //1个月内
                    // "< 1" keeps records from the current calendar month, and any dated later,
                    // rather than the last 30 days.
                    strWhere = " Where DateDiff('m',DateAndTime,now()) < 1 ";
                    break;
                case 3:  //充值
                    // Types 3 to 5 filter on the Income_Payout code rather than on a date.
                    strWhere = " Where  Income_Payout= 1 ";
                    break;
                case 4:  //提现
                    strWhere = " Where  Income_Payout= 2 ";
                    break;
                case 5:  //消费
                    strWhere = " Where  Income_Payout= 2 ";
                    break;

            }

            strSql += strWhere + " order by [ItemId] Desc ";

            return Database.ExecuteDataSet(strSql);
        }

        /// <summary>
        /// 关键字搜索
        /// </summary>
        public DataSet KeywordsSearch(string field, string keywords)
        {
            // The keyword is lowercased and sent as a parameter through MakeInParam with size 50,
            // so quotes in it need no escaping. Both keywords and field must not be null, because
            // ToLower is called on each.
            OleDbParameter[] parameters = {
				Database .MakeInParam ("@keywords",OleDbType.VarWChar,50,keywords.ToLower ())
				};

            string strSql = "Select * From " + this.tableName + " ";
            string strWhere = "";
            // field is compared in lower case: "BankName" searches the bank column and
            // "DateAndTime" the date. Any other value, including an unknown name, searches
            // userName.
            switch (field.ToLower())
            {
                case "bankname":
                    // In Access SQL, '%' + @keywords + '%' concatenates into a contains-pattern.
                    // Each branch uses @keywords exactly once, which keeps positional binding to
                    // the single parameter correct.
                    strWhere = " Where   Bank like '%' + @keywords + '%' ";
                    break;
                case "dateandtime":
                    // Here the keyword text is read as a date, and DateDiff('d') = 0 keeps records
                    // on that same calendar day.
                    strWhere = " Where DateDiff('d',DateAndTime,@keywords) = 0  ";
                    break;
                default:
                    strWhere =" Where  [userName] like '%' + @keywords + '%' ";
                    break;
            }

            strSql += strWhere + " order by [ItemId] Desc ";

            return Database.ExecuteDataSet(strSql, parameters);
        } 
		#endregion 
    }
}
