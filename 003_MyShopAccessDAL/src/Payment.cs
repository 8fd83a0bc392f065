/*
 * Maps payment records between PaymentInfo objects and one table through the OleDb provider and
 * the shared Database helper. The constructor settles the table name from the configured prefix,
 * and every method builds SQL text against it. Add and Update fill typed parameter arrays by index
 * from the model. Delete, Exist and GetDataSet append caller-supplied filter text. GetModel
 * converts a returned DataRow back into a PaymentInfo, parsing numeric and currency columns from
 * their string forms.
 */
namespace MyShop.AccessDAL
{
	using System;
	using System.Data;
	using System.Data.SqlClient;
	using System.Text;
	using MyShop.Model;
	using MyShop.IDAL;
	using System.Data.OleDb;

	/// <summary>
	/// 数据访问类:Payment
	/// </summary>
	public class Payment : IPayment
	{
		#region IPayment 成员

		/// <summary>
		/// Read only by the constructor, to get the table prefix.
		/// </summary>
		private ConfigInfo configInfo=new ConfigInfo();
		private string tableName="Obsavia_Payment";
		public Payment()
		{
			// With prefix "Shop_" the table becomes "Shop_Payment"; an empty or whitespace prefix
			// keeps the default name.
			if(!string.IsNullOrEmpty(configInfo.TablePrefix.Trim()))
				this.tableName=configInfo.TablePrefix+"Payment";
		}


		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(PaymentInfo model)
		{
			// A null model returns -1 before any SQL is built.
			if(model==null)
			{
			    return -1;
			}
		
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into " + tableName + "(");
			strSql.Append("userName,orderId,paymentNum,eBankId,moneyPay,moneyTrue,payTime,status,eBankInfo,remark");
			strSql.Append(")");
			strSql.Append("  values(");
			strSql.Append("@userName,@orderId,@paymentNum,@eBankId,@moneyPay,@moneyTrue,@payTime,@status,@eBankInfo,@remark");
			strSql.Append(")  ");

			// Each parameter is created with only its name and type and is filled by index below.
			// OleDb binds text-command parameters by position, so index i must match the i-th
			// placeholder in the values list.
			OleDbParameter[] parameters = {
					new OleDbParameter("@userName", OleDbType.VarWChar),
					new OleDbParameter("@orderId", OleDbType.Integer),
					new OleDbParameter("@paymentNum", OleDbType.VarWChar),
					new OleDbParameter("@eBankId", OleDbType.Integer),
					new OleDbParameter("@moneyPay", OleDbType.Currency),
					new OleDbParameter("@moneyTrue", OleDbType.Currency),
					new OleDbParameter("@payTime", OleDbType.VarWChar),
					new OleDbParameter("@status", OleDbType.Integer),
					new OleDbParameter("@eBankInfo", OleDbType.VarWChar),
					new OleDbParameter("@remark", OleDbType.VarWChar)};
			// Index order follows the insert's column order, from userName at 0 to remark at 9.
			// payTime is sent as text, not as a date type.
			parameters[0].Value = model.UserName;
			parameters[1].Value = model.OrderId;
			parameters[2].Value = model.PaymentNum;
			parameters[3].Value = model.EBankId;
			parameters[4].Value = model.MoneyPay;
			parameters[5].Value = model.MoneyTrue;
			parameters[6].Value = model.PayTime;
			parameters[7].Value = model.Status;
			parameters[8].Value = model.EBankInfo;
			parameters[9].Value = model.Remark;

			int result = 0;
			try
			{
				// The result is whatever the helper writes to the out argument.
				Database.ExecuteNonQuery(CommandType.Text, out result, strSql.ToString(), parameters);
			}
			catch(Exception ex)
			{
				throw ex ;
			}
			return result;
		}


		/// <summary>
		/// 删除符合条件的记录
		/// </summary>
		public int Delete( string filter)
		{
            int result = -1;
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from " + this.tableName);
			// An empty or whitespace filter adds no where clause, so every payment row is deleted.
			// A null filter throws at Trim.
			if(!string.IsNullOrEmpty(filter.Trim()))
			{
				strSql.Append("  where  "+filter);
			}
			try
			{
			    result=Database.ExecuteNonQuery(strSql.ToString());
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
			bool result=false;
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select * from " + this.tableName);
			// Only a null or empty filter leaves out the where clause; the text is not trimmed
			// here.
			if(!string.IsNullOrEmpty(filter))
			{
				strSql.Append("  where  "+filter);
			}

			try
			{
			    // All matching rows are loaded, and any row at all makes the result true.
			    DataSet ds=Database.ExecuteDataSet(strSql.ToString());
				if(ds.Tables[0].Rows.Count>0)
				{
					result=true;
				}
			}
			catch(Exception ex)
			{
				throw ex;
			}
			return result;
		}


        /// <summary>
        /// 得到数据集
        /// </summary>
        public DataSet GetDataSet()
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select * from " + this.tableName);

            DataSet ds = new DataSet();
            try
            {
                ds = Database.ExecuteDataSet(strSql.ToString());
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return ds;
        }

        /// <summary>
        /// 得到数据集
        /// </summary>
        public DataSet GetDataSet(string filter)
        {
            // A null or empty filter returns null rather than an empty DataSet; anything in the
            // filter, including ordering, follows the where keyword.
            if (string.IsNullOrEmpty(filter))
            { 
                return null; 
            }
            StringBuilder strSql=new StringBuilder();
            strSql.Append("select * from " + this.tableName+ " where "+ filter);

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
		/// 得到一个MyShop.Model.PaymentInfo对象实体
		/// </summary>
        public PaymentInfo GetModel(DataRow dr)
		{
			// A null row gives a null model.
			if(dr==null)
			{
				return null;
			}
            PaymentInfo model=new PaymentInfo();
			// An empty string form means a NULL column, which leaves the property at its default.
			// Integer columns are converted from their string form.
			if(dr["PaymentId"].ToString()!="")
				{
					model.PaymentId=Convert.ToInt32(dr["PaymentId"].ToString());
				}
			if(dr["UserName"].ToString()!="")
				{
					model.UserName=dr["UserName"].ToString();
				}
			if(dr["OrderId"].ToString()!="")
				{
					model.OrderId=Convert.ToInt32(dr["OrderId"].ToString());
				}
			if(dr["PaymentNum"].ToString()!="")
				{
					model.PaymentNum=dr["PaymentNum"].ToString();
				}
			if(dr["EBankId"].ToString()!="")
				{
					model.EBankId=Convert.ToInt32(dr["EBankId"].ToString());
				}
			if(dr["MoneyPay"].ToString()!="")
				{
					// ToString and decimal.Parse both use the current culture, so the stored
					// currency value parses back to the same amount.
					model.MoneyPay=decimal.Parse(dr["MoneyPay"].ToString());               
				}
			if(dr["MoneyTrue"].ToString()!="")
				{
					model.MoneyTrue=decimal.Parse(dr["MoneyTrue"].ToString());               
				}
			if(dr["PayTime"].ToString()!="")
				{
					model.PayTime=dr["PayTime"].ToString();
				}
			if(dr["Status"].ToString()!="")
				{
					model.Status=Convert.ToInt32(dr["Status"].ToString());
				}
			if(dr["EBankInfo"].ToString()!="")
				{
					model.EBankInfo=dr["EBankInfo"].ToString();
				}
			if(dr["Remark"].ToString()!="")
				{
					model.Remark=dr["Remark"].ToString();
				}
			return model;
		}


		/// <summary>
		/// 根据sql 语句获取数据列表
		/// </summary>
		public DataSet Query(string sql)
		{
		    // Runs the caller's SQL unchanged; null or empty text returns null.
		    if(string.IsNullOrEmpty(sql)) return null;
		
		    DataSet ds=new DataSet();
		    try
		    {
		        ds=Database.ExecuteDataSet(sql);
		    }
		    catch(Exception ex)
		    {
		        throw ex;
		    }
		    return ds;
		}


		/// <summary>
		/// 更新一条数据
		/// </summary>
		public int Update(PaymentInfo model, string filter)
		{
			// A filter is required, so the update is never applied to the whole table.
			if(string.IsNullOrEmpty(filter))
			{
			    throw new Exception("The 'filter' can not be null!");
			}
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update " + tableName + " set ");
			strSql.Append("userName=@userName,orderId=@orderId,paymentNum=@paymentNum,eBankId=@eBankId,moneyPay=@moneyPay,moneyTrue=@moneyTrue,payTime=@payTime,status=@status,eBankInfo=@eBankInfo,remark=@remark");
			strSql.Append("  where " + filter);
			// Same positional array as Add, in the same order as the set clause; the filter
			// contributes no placeholders.
			OleDbParameter[] parameters = {
					new OleDbParameter("@userName", OleDbType.VarWChar),
					new OleDbParameter("@orderId", OleDbType.Integer),
					new OleDbParameter("@paymentNum", OleDbType.VarWChar),
					new OleDbParameter("@eBankId", OleDbType.Integer),
					new OleDbParameter("@moneyPay", OleDbType.Currency),
					new OleDbParameter("@moneyTrue", OleDbType.Currency),
					new OleDbParameter("@payTime", OleDbType.VarWChar),
					new OleDbParameter("@status", OleDbType.Integer),
					new OleDbParameter("@eBankInfo", OleDbType.VarWChar),
					new OleDbParameter("@remark", OleDbType.VarWChar)};
			parameters[0].Value = model.UserName;
			parameters[1].Value = model.OrderId;
			parameters[2].Value = model.PaymentNum;
			parameters[3].Value = model.EBankId;
			parameters[4].Value = model.MoneyPay;
			parameters[5].Value = model.MoneyTrue;
			parameters[6].Value = model.PayTime;
			parameters[7].Value = model.Status;
			parameters[8].Value = model.EBankInfo;
			parameters[9].Value = model.Remark;

			int result = 0;
			try
			{
                // The row count comes from the helper's return value.
                result = Database.ExecuteNonQuery(strSql.ToString(), parameters);
			}
			catch(Exception ex)
			{
				throw ex;
			}
			return result;
		}
		#endregion
	}
}
