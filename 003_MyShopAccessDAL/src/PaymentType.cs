/*
 * Stores and reads payment types in an OLE DB table named TablePrefix + "PaymentType", or just
 * "PaymentType" when the prefix is blank. Add and Update bind PaymentTypeInfo fields as positional
 * parameters, while Delete, Exist and the filtered read append a raw WHERE condition. GetModel
 * converts a returned DataRow back into a PaymentTypeInfo. All statements go through the Database
 * helper, and its exceptions reach the caller.
 */
using System;
using System.Data;
using System.Data.OleDb;
using MyShop.Model;

namespace MyShop.AccessDAL
{
	public class PaymentType:MyShop.IDAL.IPaymentType
	{
		 private ConfigInfo configInfo = new ConfigInfo();

		private string tableName = "PaymentType";
	
        public PaymentType()
        {
            // A blank prefix keeps the name "PaymentType"; e.g. prefix "Shop_" gives
            // "Shop_PaymentType".
            if (!string.IsNullOrEmpty(configInfo.TablePrefix.Trim()))
                tableName = configInfo.TablePrefix + "PaymentType";
        }


	    /// <summary>
	    /// A null model returns 0, where the order-item Add returns -1, and no SQL is run.
	    /// </summary>
	    public int Add(PaymentTypeInfo model)
	    {
		    if(model==null)
		    {
			    return 0;
		    }
		    
			string sql="insert into "+tableName+"(typeName,intro,discount,isDefault,orderId,isDisabled) values(@typeName,@intro,@discount,@isDefault,@orderId,@isDisabled) ";
			// Positional binding: this order must match the column list in the INSERT, with
			// discount sent as a single-precision value.
			OleDbParameter[] param=new OleDbParameter[]{
					new OleDbParameter("@typeName",OleDbType.VarWChar),
					new OleDbParameter("@intro",OleDbType.VarWChar),
					new OleDbParameter("@discount",OleDbType.Single),
					new OleDbParameter("@isDefault",OleDbType.Integer),
					new OleDbParameter("@orderId",OleDbType.Integer),
					new OleDbParameter("@isDisabled",OleDbType.Integer)
                                            
                                        };
			param[0].Value=model.typeName;
			param[1].Value=model.intro;
			param[2].Value=model.discount;
			param[3].Value=model.isDefault;
			param[4].Value=model.orderId;
			param[5].Value=model.isDisabled;

			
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
	    /// An empty or whitespace filter deletes every payment type; a null filter throws when Trim
	    /// is called on it.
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
	    /// A null or empty filter asks whether the table has any row at all.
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

	    public DataSet GetDataSet(string  filter)
	    {
		    // A null or empty filter returns null rather than all rows.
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
        /// The row must have all seven columns or the indexer throws; values with empty text, such
        /// as DBNull, are skipped and leave the field at its default, e.g. a NULL intro leaves
        /// intro unset.
        /// </summary>
        public PaymentTypeInfo GetModel(DataRow dr)
	    {
		     if(dr==null)
		     return null;
		     PaymentTypeInfo model=new PaymentTypeInfo();
		      if(dr["typeId"].ToString()!="")
				model.typeId=Convert.ToInt32(dr["typeId"]);
		      if( dr["typeName"].ToString()!="")
				model.typeName=dr["typeName"].ToString();
		      if( dr["intro"].ToString()!="")
				model.intro=dr["intro"].ToString();
		      if(dr["discount"].ToString()!="")
				model.discount=Convert.ToSingle(dr["discount"]);
		      if(dr["isDefault"].ToString()!="")
				model.isDefault=Convert.ToInt32(dr["isDefault"]);
		      if(dr["orderId"].ToString()!="")
				model.orderId=Convert.ToInt32(dr["orderId"]);
		      if(dr["isDisabled"].ToString()!="")
				model.isDisabled=Convert.ToInt32(dr["isDisabled"]);
	     
			return model;
	    }
    
	    /// <summary>
	    /// Runs any SQL text it is given; null or empty text returns null.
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
	    /// Requires a filter and rewrites all six columns of every row it matches, returning the
	    /// helper's count.
	    /// </summary>
	    public int Update(PaymentTypeInfo model,string filter)
	    {
			if(string.IsNullOrEmpty(filter))
			{
				 throw new Exception("The 'filter' can not be null!");
			}
			int result;
			string sql="update "+tableName+" set typeName=@typeName,intro=@intro,discount=@discount,isDefault=@isDefault,orderId=@orderId,isDisabled=@isDisabled  where "+filter;
			// Same positional order as the SET list; the filter itself is appended as text, not
			// bound.
			OleDbParameter[] param=new OleDbParameter[]{
					new OleDbParameter("@typeName",OleDbType.VarWChar),
					new OleDbParameter("@intro",OleDbType.VarWChar),
					new OleDbParameter("@discount",OleDbType.Single),
					new OleDbParameter("@isDefault",OleDbType.Integer),
					new OleDbParameter("@orderId",OleDbType.Integer),
					new OleDbParameter("@isDisabled",OleDbType.Integer)
                                          };
			param[0].Value=model.typeName;
			param[1].Value=model.intro;
			param[2].Value=model.discount;
			param[3].Value=model.isDefault;
			param[4].Value=model.orderId;
			param[5].Value=model.isDisabled;
            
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

	 }
}
