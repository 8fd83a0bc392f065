/*
 * Stores and reads shopping-cart rows in an Access table through OLE DB, with every statement run
 * by the shared Database helper. Add and Update bind model values as positional parameters.
 * Delete, Exist and GetDataSet(string) put a caller-supplied SQL condition after WHERE, so callers
 * must pass valid Access SQL text. GetModel turns rows from those DataSets back into CartInfo
 * objects. QuickSearch and Admin_Shop_Cart_Delete build calendar-window filters with Access
 * DateDiff over updateTime, which Add and Update always stamp with the current time.
 */
using System;
using System.Data;
using System.Data.OleDb;
using MyShop.IDAL;
using MyShop.Model;

namespace MyShop.AccessDAL
{
    /// <summary>
    /// 数据层：Cart
    /// </summary>
    public class Cart : ICart
    {
        /// <summary>
        /// Read only in the constructor, to choose the table name.
        /// </summary>
        ConfigInfo configInfo = new ConfigInfo();
        /// <summary>
        /// Every statement in the class targets this table. The name is kept when no prefix is
        /// configured and replaced otherwise.
        /// </summary>
        private string tableName = "Obsavia_Cart";

        public Cart()
        {
            // Only the trimmed prefix is tested for emptiness, but the untrimmed prefix is what
            // gets joined, so prefix "Shop_" gives table "Shop_Cart".
            if (!string.IsNullOrEmpty(configInfo.TablePrefix.Trim())) tableName = configInfo.TablePrefix + "Cart";
        }

        #region ICart 成员

        public int Add(CartInfo model)
        {		//增加购物车记录：产品ID，购物车ID，数量
            // A null model writes nothing and returns 0 instead of throwing.
            if (model == null)
            {
                return 0;
            }
            else
            {
                // The @ names only aid reading, because OLE DB text commands bind parameters by
                // position. The parameters array and the value assignments below must therefore
                // follow this column list's order exactly.
                string sqlInsert = "insert into " + tableName + "(productId,cartId,quantity,updateTime,subtotal,presentId) values(@productId,@cartId,@quantity,@updateTime,@subtotal,@presentId) ";
                OleDbParameter[] parameters = {
											   new OleDbParameter("@productId",OleDbType.Integer),
											   new OleDbParameter("@cartId",OleDbType.VarWChar),
											   new OleDbParameter("@quantity",OleDbType.Integer),
											   new OleDbParameter("@updateTime",OleDbType.Date),
											   new OleDbParameter("@subtotal",OleDbType.Currency),
											   new OleDbParameter("@presentId",OleDbType.Integer)};
                parameters[0].Value = model.ProductId;
                parameters[1].Value = model.CartId;
                parameters[2].Value = model.Quantity;
                // The model's UpdateTime is ignored, and the row is stamped with the current time.
                // QuickSearch and Admin_Shop_Cart_Delete therefore measure a row's age from its
                // last write.
                parameters[3].Value = DateTime.Now.ToString();
                parameters[4].Value = model.Subtotal;
                parameters[5].Value = model.PrsentId;

                int result = 0;
                try
                {
                    // The affected-row count comes back through the out argument, not through the
                    // helper's return value.
                    Database.ExecuteNonQuery(CommandType.Text, out result, sqlInsert, parameters);
                    return result;
                }
                catch (Exception E) { throw E; }
            }
        }

        public int Delete(string filter)
        {
            int result = -1;
            string sqlDelete = "delete from " + tableName;
            // A blank or whitespace-only filter drops the WHERE clause, so every cart row is
            // deleted. A null filter throws, because Trim is called on it.
            if (!string.IsNullOrEmpty(filter.Trim()))
            {
                sqlDelete = sqlDelete + "  where  " + filter;
            }
            try
            {
                result = Database.ExecuteNonQuery(sqlDelete);
            }
            catch (Exception E)
            { throw E; }
            return result;
        }

        public bool Exist(string filter)
        {
            bool result = false;
            string sqlExist = "select * from " + tableName;
            // With no filter, any row in the table makes the result true.
            if (!string.IsNullOrEmpty(filter.Trim()))
            {
                sqlExist = sqlExist + "  where  " + filter;
            }
            try
            {
                DataSet ds = Database.ExecuteDataSet(sqlExist);
                // Only the first table of the returned DataSet is inspected.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    result = true;
                }
            }
            catch (Exception E)
            {
                throw E;
            }
            return result;
        }

        public DataSet GetDataSet()
        {
            string sqlGetDataSet = "select * from " + tableName;
            DataSet ds = new DataSet();
            try
            {
                ds = Database.ExecuteDataSet(sqlGetDataSet);
            }
            catch (Exception E)
            { throw E; }
            return ds;
        }

        public DataSet GetDataSet(string filter)
        {
            // Unlike Delete and Exist, an empty filter returns null here rather than all rows, so
            // callers must check for null.
            if (string.IsNullOrEmpty(filter)) return null;
            string sqlGetDataSet = "select * from " + tableName + " where " + filter;
            DataSet ds = new DataSet();
            try
            {
                ds = Database.ExecuteDataSet(sqlGetDataSet);
            }
            catch (Exception E)
            { throw E; }
            return ds;
        }

        public CartInfo GetModel(DataRow dr)
        {
            if (dr == null) return null;
            CartInfo model = new CartInfo();
            // DBNull turns into an empty string, so NULL columns are skipped and keep the model's
            // default. DataRow name lookup falls back to a case-insensitive match, which lets
            // "ProductId" find the productId column.
            if (dr["cartItemId"].ToString() != "") model.CartItemId = Convert.ToInt32(dr["cartItemId"]);
            if (dr["productId"].ToString() != "") model.ProductId = Convert.ToInt32(dr["ProductId"]);
            if (dr["cartId"].ToString() != "") model.CartId = dr["cartId"].ToString();
            if (dr["quantity"].ToString() != "") model.Quantity = Convert.ToInt32(dr["quantity"].ToString());
            // The timestamp is kept in the provider's string form and is not parsed back into a
            // date.
            if (dr["updateTime"].ToString() != "") model.UpdateTime = dr["updateTime"].ToString();
            if (dr["subtotal"].ToString() != "") model.Subtotal = Convert.ToDecimal(dr["subtotal"].ToString());
            if (dr["presentId"].ToString() != "") model.PrsentId = Convert.ToInt32(dr["presentId"].ToString());
            return model;
        }

        public DataSet Query(string sql)
        {
            // Runs a complete SQL statement as given. A null or empty statement returns null
            // without touching the database.
            if (string.IsNullOrEmpty(sql)) return null;
            DataSet result = new DataSet();
            try
            {
                result = Database.ExecuteDataSet(sql);
            }
            catch (Exception E)
            {
                throw E;
            }
            return result;
        }

        public int Update(CartInfo model, string filter)
        {
            // Refusing an empty filter keeps Update from rewriting every row in the table.
            if (string.IsNullOrEmpty(filter))
            {
                throw new Exception("The 'filter' can not be null!");
            }
            int result;
            // The same positional binding rule as Add applies: the parameters below must follow
            // this SET order.
            string sqlUpdate = "update " + tableName + " set  productId=@productId,cartId=@cartId,quantity=@quantity,updateTime=@updateTime,subtotal=@subtotal,presentId=@presentId  where " + filter;
            OleDbParameter[] parameters = { new OleDbParameter("@productId",OleDbType.Integer),
											   new OleDbParameter("@cartId",OleDbType.VarWChar),
											   new OleDbParameter("@quantity",OleDbType.Integer),
											   new OleDbParameter("@updateTime",OleDbType.Date),
											   new OleDbParameter("@subtotal",OleDbType.Currency),
											   new OleDbParameter("@presentId",OleDbType.Integer)};
            parameters[0].Value = model.ProductId;
            parameters[1].Value = model.CartId;
            parameters[2].Value = model.Quantity;
            // As in Add, every update resets the row's timestamp to the current time.
            parameters[3].Value = DateTime.Now.ToString();
            parameters[4].Value = model.Subtotal;
            parameters[5].Value = model.PrsentId;
            try
            {
                result = Database.ExecuteNonQuery(sqlUpdate, parameters);
            }
            catch (Exception E)
            { throw E; }
            return result;
        }

        public DataSet QuickSearch(int searchType)
        {
            string sql = "";
            // DateDiff counts the day, week or month boundaries between updateTime and now, so 0
            // means the same calendar day, week or month. A row written late yesterday gives
            // DateDiff('d') = 1 and is left out of case 1.
            switch (searchType)
            {
                case 1: 	//查看今日购物车
                    sql = "	Select *  From  " + tableName + "  Where   DateDiff('d',updateTime,now())=0	order by [CartId] Desc ";
                    break;
                case 2: 	//查看本周购物车
                    sql = " Select * From  " + tableName + "  	Where DateDiff('ww',updateTime,now()) =0  order by [CartId] Desc  ";
                    break;
                case 3: 	//查看本月购物车
                    sql = " Select *  From " + tableName + "  	Where DateDiff('m',updateTime,now()) =0	order by [CartId] Desc ";
                    break;
                default:
                    // Any other value lists every cart row, highest CartId first.
                    sql = " Select * From [" + tableName + "] order by [CartId] Desc ";
                    break;
            }
            return Query(sql);
        }

        public int Admin_Shop_Cart_Delete(int type)
        {
            string strWhere;
            // Cases 0 to 2 delete rows whose DateDiff is above 0, which keeps only the current
            // day, week or month. The default keeps three month boundaries: a row four calendar
            // months back gives DateDiff('m') = 4 and is deleted.
            switch (type)
            {
                case 0:	//删除今天以前的购物车记录
                    strWhere = " DateDiff('d',updateTime,now()) > 0 ";
                    break;
                case 1: 	//删除本周以前的购物车记录
                    strWhere = " DateDiff('ww',updateTime,now()) > 0  ";
                    break;
                case 2:	//删除本月以前的购物车记录			
                    strWhere = "  DateDiff('m',updateTime,now()) > 0 ";
                    break;
                default:	//删除3个月前的购物车记录
                    strWhere = "  DateDiff('m',updateTime,now()) > 3 ";
                    break;
            }
            // The filter is never empty here, so this call never reaches Delete's
            // delete-everything branch.
            return Delete(strWhere);
        }
        #endregion
    }
}
