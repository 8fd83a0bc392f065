/*
 * Stores and reads shopping-cart rows in a SQL Server table whose name is fixed once per instance
 * in the constructor from the configured prefix. Add and Update pass column values as typed
 * SqlParameters. Delete, Exist and the filtered GetDataSet append the caller's filter string as
 * the WHERE clause, so every filter must be valid T-SQL against this table's columns. Rows read
 * back through GetDataSet are turned into CartInfo objects one at a time by GetModel. QuickSearch
 * calls a prefixed stored procedure, and Admin_Shop_Cart_Delete builds an age filter and hands it
 * to Delete.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using System.Collections.Generic;   //泛型
using MyShop.Model;
using MyShop.IDAL;

namespace MyShop.SQLServerDAL
{
    public class Cart : ICart
    {
        //读取配置文件信息
        private ConfigInfo configInfo = new ConfigInfo();
        /// <summary>
        /// Kept only when the configured prefix is empty or whitespace; otherwise the constructor
        /// replaces it.
        /// </summary>
        private string tableName = "Obsavia_Cart";
        public Cart()
        {
            // The check trims the prefix but the concatenation does not, so a prefix such as
            // "shop_" gives the table "shop_Cart". TablePrefix must not be null, or Trim throws
            // before the instance exists.
            if (!string.IsNullOrEmpty(configInfo.TablePrefix.Trim()))
                tableName = configInfo.TablePrefix + "Cart";
        }


        #region ICart 成员

        /// <summary>
        /// Returns the new row's identity, or -1 both for a null model and for any exception,
        /// because the catch below swallows everything. cartItemId is not in the column list, so
        /// the database assigns it.
        /// </summary>
        public int Add(CartInfo model)
        {
            if (model == null)
            { return -1; }
            
            // The trailing SELECT @@IDENTITY makes the batch return a one-row, one-column result
            // set, which is where the new id is read from.
            string strSql = "insert into " + tableName + "(productId,cartId,quantity,updateTime,subtotal,presentId) "
                + "values(@productId,@cartId,@quantity,@updateTime,@subtotal,@presentId) ; SELECT @@IDENTITY  ";
            SqlParameter[] parm = {
                                      new SqlParameter("@productId",SqlDbType.Int),
                                      new SqlParameter("@cartId",SqlDbType.NVarChar),
                                      new SqlParameter("@quantity",SqlDbType.SmallInt),
                                      new SqlParameter("@updateTime",SqlDbType.DateTime),
                                      new SqlParameter("@subtotal",SqlDbType.Money),
                                      new SqlParameter("@presentId",SqlDbType.Int)

                    };
            parm[0].Value = model.ProductId;
            parm[1].Value = model.CartId;
            parm[2].Value = model.Quantity;
            // updateTime is always stamped with the application's current local time; any
            // UpdateTime already on the model is ignored.
            parm[3].Value = System.DateTime.Now;
            parm[4].Value = model.Subtotal;
            parm[5].Value = model.PrsentId;
            //执行插入
            int result = -1;
            try
            {
                // @@IDENTITY comes back as a numeric value, and Convert.ToInt32 turns it into the
                // int result.
                result = Convert.ToInt32(Database.ExecuteDataSet(strSql,parm).Tables[0].Rows[0][0]);
            }
            catch
            {
                result = -1;
            }
            return result;
        }

        /// <summary>
        /// An empty or whitespace filter deletes every row in the table, and a null filter throws
        /// from Trim. Returns the number of rows deleted.
        /// </summary>
        public int Delete(string filter)
        {
            int result = -1;
            string strSql = "delete from "+ tableName;
            if (!string.IsNullOrEmpty(filter.Trim()))
            {
                strSql += "  where  " + filter;
            }

            try
            {
                result = Database.ExecuteNonQuery(strSql);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return result;
        }

        /// <summary>
        /// Loads every matching row and reports whether there was at least one. The filter rules
        /// are the same as in Delete: blank means the whole table, and null throws.
        /// </summary>
        public bool Exist(string filter)
        {
            bool result = false;
            string strSql = "select * from " + tableName;
            if (!string.IsNullOrEmpty(filter.Trim()))
            {
                strSql += "  where  " + filter;
            }
            try
            {
                DataSet ds = Database.ExecuteDataSet(strSql);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    result = true;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return result;

        }

        /// <summary>
        /// Returns the whole table. Errors from Database reach the caller.
        /// </summary>
        public DataSet GetDataSet()
        {
            string strSql = "select * from " + tableName;
            DataSet ds = new DataSet();
            try
            {
                ds = Database.ExecuteDataSet(strSql);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return ds;
        }

        /// <summary>
        /// Unlike Delete and Exist, an empty filter returns null here rather than every row. A
        /// whitespace-only filter is not caught by this check and is still appended.
        /// </summary>
        public DataSet GetDataSet(string filter)
        {
            if (string.IsNullOrEmpty(filter))
            { return null; }
            string strSql = "select * from " + tableName + " where " + filter;
            DataSet ds = new DataSet();
            try
            {
                ds = Database.ExecuteDataSet(strSql);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return ds;
        }

        /// <summary>
        /// DBNull.Value.ToString() is "", so every NULL column leaves its model property at its
        /// default. A column missing from the row throws from the indexer. DataRow names fall back
        /// to a case-insensitive match, so "ProductId" reads the same column as "productId".
        /// </summary>
        public CartInfo GetModel(DataRow dr)
        {
            if (dr == null)
                return null;
            CartInfo model = new CartInfo();
            if (dr["cartItemId"].ToString() != "")
                model.CartItemId = Convert.ToInt32(dr["cartItemId"]);
            if (dr["productId"].ToString() != "")
                model.ProductId = Convert.ToInt32(dr["ProductId"]);
            if (dr["cartId"].ToString() != "")
                model.CartId = dr["cartId"].ToString();
            if (dr["quantity"].ToString() != "")
                model.Quantity = Convert.ToInt32(dr["quantity"].ToString());
            // updateTime is kept as its string form, whose format follows the current culture.
            if (dr["updateTime"].ToString() != "")
                model.UpdateTime = dr["updateTime"].ToString();
            if (dr["subtotal"].ToString() != "")
                model.Subtotal = Convert.ToDecimal(dr["subtotal"].ToString());
            if (dr["presentId"].ToString() != "")
                model.PrsentId = Convert.ToInt32(dr["presentId"].ToString());
 
            return model;

        }

        /// <summary>
        /// Runs any SQL text as given, not limited to this table; null or empty text returns null.
        /// </summary>
        public DataSet Query(string sql)
        {
            if (string.IsNullOrEmpty(sql)) {return null;}
           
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
        /// The filter is required, so the WHERE clause is never dropped. All six columns are
        /// overwritten, and updateTime is reset to now. Returns the number of rows changed, which
        /// is 0 when the filter matches nothing.
        /// </summary>
        public int Update(CartInfo model, string filter)
        {
            if (string.IsNullOrEmpty(filter))
            {
                throw new Exception("The 'filter' can not be null!");
            }

            string strSql = "update " + tableName + " set "+
                "" +
                " productId=@productId,"+
 " cartId=@cartId,"+
  " quantity=@quantity,"+
   " updateTime=@updateTime,"+
    " subtotal=@subtotal,"+
     " presentId=@presentId "+
                "" +
                " where " + filter;
            SqlParameter[] parm = {                                       
                                     new SqlParameter("@productId",SqlDbType.Int),
                                      new SqlParameter("@cartId",SqlDbType.NVarChar),
                                      new SqlParameter("@quantity",SqlDbType.SmallInt),
                                      new SqlParameter("@updateTime",SqlDbType.DateTime),
                                      new SqlParameter("@subtotal",SqlDbType.Money),
                                      new SqlParameter("@presentId",SqlDbType.Int)
                                  };
            parm[0].Value = model.ProductId;
            parm[1].Value = model.CartId;
            parm[2].Value = model.Quantity;
            parm[3].Value = System.DateTime.Now;
            parm[4].Value = model.Subtotal;
            parm[5].Value = model.PrsentId;
            int result = -1;
            try
            {
                result = Database.ExecuteNonQuery(strSql, parm);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return result;
        }

        #endregion
        //一键搜索数据库
        public DataSet QuickSearch(int searchType)
        {
            // searchType reaches the procedure as @type. The procedure name is the raw prefix plus
            // "CartQuickSearch" with no fallback to the default, so an empty prefix calls
            // "CartQuickSearch".
            SqlParameter[] parm =  { 
                                      Database.MakeInParam("@type",SqlDbType.Int,4,searchType)
                                  };
            DataSet ds;
            Database.RunProc(configInfo.TablePrefix + "CartQuickSearch", parm, out ds);
            return ds; 
        }
        //根据时间删除购物车
        public int Admin_Shop_Cart_Delete(int type)
        {
            string filter;
            // DATEDIFF counts boundaries crossed, not whole spans elapsed. Type 0 removes carts
            // last updated on an earlier calendar day, 1 on an earlier week, and 2 in an earlier
            // month. Any other value needs more than three month boundaries: updated on Jan 31 and
            // today May 1 gives DATEDIFF(m) = 4, so the cart is deleted.
            switch (type)
            {
                case 0:
                    filter = " DateDiff(d,updateTime,getdate()) > 0 ";
                    break;
                case 1:
                    filter = " DateDiff(wk,updateTime,getdate()) > 0  ";
                    break;
                case 2:
                    filter = "  DateDiff(m,updateTime,getdate()) > 0 ";
                    break;
                default:
                    filter = "  DateDiff(m,updateTime,getdate()) > 3 ";
                    break;
            }
            // The filter is never blank, so Delete always applies a WHERE clause; the result is
            // the number of carts removed.
            return Delete(filter);
        }
    }

}
