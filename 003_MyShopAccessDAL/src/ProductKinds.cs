/*
 * Maps product-kind records between ProductKindsInfo objects and one table through the OleDb
 * provider and the shared Database helper. The constructor settles the table name, and every
 * method builds SQL text against it. Add and Update bind four positional parameters. Delete, Exist
 * and GetDataSet append caller-supplied filter text, and GetModel turns a returned DataRow back
 * into a ProductKindsInfo.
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
	/// 数据访问类:ProductKinds
	/// </summary>
	public class ProductKinds : IProductKinds
	{
		#region IProductKinds 成员
		/// <summary>
		/// Read only by the constructor, to get the table prefix.
		/// </summary>
		private ConfigInfo configInfo=new ConfigInfo();
		private string tableName="Obsavia_ProductKinds";
		public ProductKinds()
		{
			// With prefix "Shop_" the table becomes "Shop_ProductKinds"; an empty or whitespace
			// prefix keeps the default.
			if(!string.IsNullOrEmpty(configInfo.TablePrefix.Trim()))
				this.tableName=configInfo.TablePrefix+"ProductKinds";
		}

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(ProductKindsInfo model)
		{
			if(model==null)
			{
			    // A null model returns 0 before any SQL is built.
			    return 0;
			}
		
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into " + tableName + "(");
			strSql.Append("ProductKindName,productKindIntro,IsDisabled,OrderId");
			strSql.Append(") values(");
			strSql.Append("@ProductKindName,@productKindIntro,@IsDisabled,@OrderId");  
            strSql.Append(")   ");

			// Bound by position, so the names may differ in casing from the placeholders. Only the
			// order ProductKindName, productKindIntro, IsDisabled, OrderId must match.
			OleDbParameter[] parameters = {
			        new OleDbParameter("@ProductKindName", OleDbType.VarWChar),
                    new OleDbParameter("@ProductKindIntro", OleDbType.VarWChar),
					new OleDbParameter("@IsDisabled", OleDbType.Integer),
                    new OleDbParameter("@OrderId", OleDbType.Integer)
					};
		    parameters[0].Value = model.ProductKindName;
			parameters[1].Value = model.ProductKindIntro;
			parameters[2].Value = model.IsDisabled;
			parameters[3].Value = model.OrderId;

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
			// An empty or whitespace filter deletes every row; a null filter throws at Trim.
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
			// The filter is trimmed before the check, so a whitespace-only filter tests the whole
			// table; a null filter throws at Trim.
			if(!string.IsNullOrEmpty(filter.Trim()))
			{
				strSql.Append("  where  "+filter);
			}

			try
			{
			    DataSet ds=Database.ExecuteDataSet(strSql.ToString());
				// Any row at all in the loaded result makes the record count as existing.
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
            // A null or empty filter returns null instead of a DataSet.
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
		/// 得到一个MyShop.Model.ProductKindsInfo对象实体
		/// </summary>
        public ProductKindsInfo GetModel(DataRow dr)
		{
			// A null row gives a null model.
			if(dr==null)
			{
				return null;
			}
            ProductKindsInfo model=new ProductKindsInfo();
			// DBNull.ToString() is empty, so NULL columns leave the model's defaults in place.
			if(dr["ProductKindId"].ToString()!="")
				{
					model.ProductKindId=Convert.ToInt32(dr["ProductKindId"]);
				}
			if(dr["ProductKindName"].ToString()!="")
				{
					model.ProductKindName=dr["ProductKindName"].ToString();
				}
			if(dr["ProductKindIntro"].ToString()!="")
				{
					model.ProductKindIntro=dr["ProductKindIntro"].ToString();
				}
			
			// The column is looked up as OrderID; DataRow name lookup falls back to a
			// case-insensitive match, so a column named OrderId is found.
			if(dr["OrderID"].ToString()!="")
				{
					model.OrderId=Convert.ToInt32(dr["OrderID"]);
				}
			if(dr["IsDisabled"].ToString()!="")
				{
					model.IsDisabled=Convert.ToInt32(dr["IsDisabled"]);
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
		public int Update(ProductKindsInfo model, string filter)
		{
			// A filter is required, so the update cannot reach every row; a missing filter throws
			// before any SQL is built.
			if(string.IsNullOrEmpty(filter))
			{
			    throw new Exception("The 'filter' can not be null!");
			}
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update " + tableName + " set ");
			strSql.Append("ProductKindName=@ProductKindName,productKindIntro=@productKindIntro,IsDisabled=@IsDisabled,OrderId=@OrderId");
			strSql.Append("  where " + filter);

			// Same positional order as the set clause above; the filter adds no placeholders.
			OleDbParameter[] parameters = {
			        new OleDbParameter("@ProductKindName", OleDbType.VarWChar),
                    new OleDbParameter("@ProductKindIntro", OleDbType.VarWChar),
					new OleDbParameter("@IsDisabled", OleDbType.Integer),
                    new OleDbParameter("@OrderId", OleDbType.Integer)
					};
		    parameters[0].Value = model.ProductKindName;
			parameters[1].Value = model.ProductKindIntro;
			parameters[2].Value = model.IsDisabled;
			parameters[3].Value = model.OrderId;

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
