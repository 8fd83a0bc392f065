/*
 * Reads and writes order rows in an Access table through OLE DB, using the shared Database helper.
 * Add and Update bind all 23 order fields as positional parameters. The query methods all end in
 * GetDataSet(string), which places a condition after WHERE, so any ORDER BY they need travels
 * inside that condition string. KeywordsSearch only lets column names from columnNames into the
 * SQL text. DeleteOrderByOrderId and AddUserExp reach across to the OrderItem and User classes:
 * the first removes an order's items before the order itself, and the second credits the summed
 * item experience to the order's client.
 */
using System;
using System.Data;
using System.Data.OleDb;
using MyShop.IDAL;
using MyShop.Model;

namespace MyShop.AccessDAL
{
    /// <summary>
    /// 数据层:订单
    /// </summary>
    public class Order : IOrder
    {
        /// <summary>
        /// Read only in the constructor, to choose the table name.
        /// </summary>
        ConfigInfo configInfo = new ConfigInfo();
        /// <summary>
        /// Every statement in the class uses this table name unless a prefix is configured.
        /// </summary>
        private string tableName = "Obsavia_Order";
        /// <summary>
        /// The whitelist of columns that KeywordsSearch may name in SQL. When a caller's field
        /// matches an entry, the entry is returned in the spelling written here.
        /// </summary>
        private static readonly string[] columnNames = { "orderId", "orderNum", "userName", "clientId", "moneyTotal", "moneyGoods", "needInvoice", "invoiced", "remark", "inputTime", "contacterName", "address", "zipCode", "mobile", "phone", "email", "paymentType", "deliverType", "status", "presentExp", "chargeDeliver", "invoiceContent", "DeliverStatus", "MoneyReceipt" };

        /// <summary>
        /// Strips surrounding spaces and square brackets, then matches the rest against
        /// columnNames. For example, " [UserName] " resolves to "userName". Null or unknown names
        /// return null, so they never reach the SQL text.
        /// </summary>
        private static string GetColumnName(string field)
        {
            if (field == null) return null;
            string name = field.Trim().TrimStart('[').TrimEnd(']').Trim();
            foreach (string column in columnNames)
            {
                // Case is ignored, so "EMAIL" resolves to "email".
                if (string.Equals(column, name, StringComparison.OrdinalIgnoreCase)) return column;
            }
            return null;
        }

        public Order()
        {
            // With a prefix, the table becomes prefix plus "orders". For example, "Shop_" gives
            // "Shop_orders", not a name ending in "Order".
            if (!string.IsNullOrEmpty(configInfo.TablePrefix.Trim())) tableName = configInfo.TablePrefix + "orders";
        }

        #region IOrder 成员

        public int Add(OrderInfo model)
        {
            // A null model writes nothing and returns 0.
            if (model == null)
            {
                return 0;
            }
            else
            {
                // OLE DB binds these parameters by position, not by @ name. The column list, the
                // parameters array and the value assignments must stay in the same order, so a new
                // column has to be inserted at the same place in all three.
                string sqlInsert = "insert into " + tableName + "(orderNum,userName,clientId,moneyTotal,moneyGoods,needInvoice,invoiced,remark,inputTime,contacterName,address,zipCode,mobile,phone,email,paymentType,deliverType,[status],presentExp,chargeDeliver,invoiceContent,DeliverStatus,MoneyReceipt)  values(@orderNum,@userName,@clientId,@moneyTotal,@moneyGoods,@needInvoice,@invoiced,@remark,@inputTime,@contacterName,@address,@zipCode,@mobile,@phone,@email,@paymentType,@deliverType,@status,@presentExp,@chargeDeliver,@invoiceContent,@DeliverStatus,@MoneyReceipt)";
                OleDbParameter[] parameters = {					
                                                  new OleDbParameter("@orderNum",OleDbType.VarWChar),
                                                  new OleDbParameter("@userName",OleDbType.VarWChar),
                                                  new OleDbParameter("@clientId",OleDbType.Integer),
                                                  new OleDbParameter("@moneyTotal",OleDbType.Currency),
                                                  new OleDbParameter("@moneyGoods",OleDbType.Currency),
                                                  new OleDbParameter("@needInvoice",OleDbType.Integer),
                                                  new OleDbParameter("@invoiced",OleDbType.Integer),
                                                  new OleDbParameter("@remark",OleDbType.VarWChar),
                                                  new OleDbParameter("@inputTime",OleDbType.Date),
                                                  new OleDbParameter("@contacterName",OleDbType.VarWChar),
                                                  new OleDbParameter("@address",OleDbType.VarWChar),
                                                  new OleDbParameter("@zipCode",OleDbType.VarWChar),
                                                  new OleDbParameter("@mobile",OleDbType.VarWChar),
                                                  new OleDbParameter("@phone",OleDbType.VarWChar),
                                                  new OleDbParameter("@email",OleDbType.VarWChar),
                                                  new OleDbParameter("@paymentType",OleDbType.Integer),
                                                  new OleDbParameter("@deliverType",OleDbType.Integer),
                                                  new OleDbParameter("@status",OleDbType.Integer),
                                                  new OleDbParameter("@presentExp",OleDbType.Integer),
												  new OleDbParameter("@chargeDeliver",OleDbType.Currency),
												  new OleDbParameter("@invoiceContent",OleDbType.VarWChar),
                                                  new OleDbParameter("@DeliverStatus",OleDbType.Integer),
                                                  new OleDbParameter("@MoneyReceipt",OleDbType.Currency)};
                // Index n here must match the nth column above; for example, index 17 fills
                // [status].
                parameters[0].Value = model.orderNum;
                parameters[1].Value = model.UserName;
                parameters[2].Value = model.clientId;
                parameters[3].Value = model.moneyTotal;
                parameters[4].Value = model.moneyGoods;
                parameters[5].Value = model.needInvoice;
                parameters[6].Value = model.invoiced;
                parameters[7].Value = model.remark;
                // Unlike the cart timestamp, the order time comes from the model, so the caller
                // decides what inputTime is stored.
                parameters[8].Value = model.inputTime;
                parameters[9].Value = model.contacterName;
                parameters[10].Value = model.address;
                parameters[11].Value = model.zipCode;
                parameters[12].Value = model.mobile;
                parameters[13].Value = model.phone;
                parameters[14].Value = model.email;
                parameters[15].Value = model.paymentType;
                parameters[16].Value = model.deliverType;
                parameters[17].Value = model.status;
                parameters[18].Value = model.presentExp;
                parameters[19].Value = model.chargeDeliver;
                parameters[20].Value = model.invoiceContent;
                parameters[21].Value = model.DeliverStatus;
                parameters[22].Value = model.MoneyReceipt;

                int result = 0;
                try
                {
                    // The affected-row count comes back through the out argument.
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
            // A blank or whitespace-only filter drops the WHERE clause, so every order row is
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
            // This check does not trim, unlike Delete. Null or empty tests the whole table.
            if (!string.IsNullOrEmpty(filter))
            {
                sqlExist = sqlExist + "  where  " + filter;
            }
            try
            {
                DataSet ds = Database.ExecuteDataSet(sqlExist);
                // Only the first table of the result is inspected, and one matching row is enough.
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
            // Returns all orders with no ORDER BY, so row order is whatever the provider returns.
            string sqlGetDataSet = "select * from " + tableName;
            DataSet ds = new DataSet();
            try
            {
                ds = Database.ExecuteDataSet(sqlGetDataSet);
            }
            catch (Exception E)
            {
                throw E;
            }
            return ds;
        }

        public DataSet GetDataSet(string filter)
        {
            // An empty filter returns null. Because this method only adds WHERE, callers such as
            // QuickSearch put their ORDER BY inside the filter string.
            if (string.IsNullOrEmpty(filter)) return null;
            string sqlGetDataSet = "select * from " + tableName + " where " + filter;
            DataSet ds = new DataSet();
            try
            {
                ds = Database.ExecuteDataSet(sqlGetDataSet);
            }
            catch (Exception E)
            {
                throw E;
            }
            return ds;
        }

        public OrderInfo GetModel(DataRow dr)
        {
            if (dr == null) return null;
            OrderInfo model = new OrderInfo();
            // NULL columns convert to an empty string and are skipped, leaving the model's
            // defaults. The flag and type columns are narrowed to Int16 and the money columns to
            // decimal.
            if (dr["orderId"].ToString() != "") model.orderId = Convert.ToInt32(dr["orderId"].ToString());
            if (dr["orderNum"].ToString() != "") model.orderNum = dr["orderNum"].ToString();
            if (dr["userName"].ToString() != "") model.UserName = dr["userName"].ToString();
            if (dr["clientId"].ToString() != "") model.clientId = Convert.ToInt32(dr["clientId"].ToString());
            if (dr["moneyTotal"].ToString() != "") model.moneyTotal = Convert.ToDecimal(dr["moneyTotal"].ToString());
            if (dr["moneyGoods"].ToString() != "") model.moneyGoods = Convert.ToDecimal(dr["moneyGoods"].ToString());
            if (dr["needInvoice"].ToString() != "") model.needInvoice = Convert.ToInt16(dr["needInvoice"]);
            if (dr["invoiced"].ToString() != "") model.invoiced = Convert.ToInt16(dr["invoiced"]);
            if (dr["remark"].ToString() != "") model.remark = dr["remark"].ToString();
            if (dr["inputTime"].ToString() != "") model.inputTime = dr["inputTime"].ToString();
            if (dr["contacterName"].ToString() != "") model.contacterName = dr["contacterName"].ToString();
            if (dr["address"].ToString() != "") model.address = dr["address"].ToString();
            if (dr["zipCode"].ToString() != "") model.zipCode = dr["zipCode"].ToString();
            if (dr["mobile"].ToString() != "") model.mobile = dr["mobile"].ToString();
            if (dr["phone"].ToString() != "") model.phone = dr["phone"].ToString();
            if (dr["email"].ToString() != "") model.email = dr["email"].ToString();
            if (dr["paymentType"].ToString() != "") model.paymentType = Convert.ToInt16(dr["paymentType"].ToString());
            if (dr["deliverType"].ToString() != "") model.deliverType = Convert.ToInt16(dr["deliverType"].ToString());
            if (dr["status"].ToString() != "") model.status = Convert.ToInt16(dr["status"].ToString());
            if (dr["presentExp"].ToString() != "") model.presentExp = Convert.ToInt32(dr["presentExp"].ToString());
            if (dr["chargeDeliver"].ToString() != "") model.chargeDeliver = Convert.ToDecimal(dr["chargeDeliver"].ToString());
            if (dr["invoiceContent"].ToString() != "") model.invoiceContent = dr["invoiceContent"].ToString();
            if (dr["DeliverStatus"].ToString() != "") model.DeliverStatus = Convert.ToInt32(dr["DeliverStatus"].ToString());
            // The lowercase "moneyReceipt" still finds the MoneyReceipt column, because DataRow
            // lookup by name falls back to a case-insensitive match.
            if (dr["moneyReceipt"].ToString() != "") model.MoneyReceipt = Convert.ToDecimal(dr["moneyReceipt"].ToString());
            return model;
        }

        public DataSet Query(string sql)
        {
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

        public int Update(OrderInfo model, string filter)
        {
            // Refusing an empty filter keeps Update from rewriting every order.
            if (string.IsNullOrEmpty(filter))
            {
                throw new Exception("The 'filter' can not be null!");
            }
            int result;
            // The SET list must follow the parameters array order, because binding is positional.
            string sqlUpdate = "update " + tableName + " set  orderNum=@orderNum,userName=@userName,clientId=@clientId,moneyTotal=@moneyTotal,moneyGoods=@moneyGoods,needInvoice=@needInvoice,invoiced=@invoiced,remark=@remark,inputTime=@inputTime,contacterName=@contacterName,address=@address,zipCode=@zipCode,mobile=@mobile,phone=@phone,email=@email,paymentType=@paymentType,deliverType=@deliverType,status=@status,presentExp=@presentExp,chargeDeliver=@chargeDeliver,invoiceContent=@invoiceContent,DeliverStatus=@DeliverStatus,MoneyReceipt=@MoneyReceipt  where " + filter;
            OleDbParameter[] parameters = { 
                                           new OleDbParameter("@orderNum",OleDbType.VarWChar),
                                           new OleDbParameter("@userName",OleDbType.VarWChar),
                                           new OleDbParameter("@clientId",OleDbType.Integer),
                                           new OleDbParameter("@moneyTotal",OleDbType.Currency),
                                           new OleDbParameter("@moneyGoods",OleDbType.Currency),
                                           new OleDbParameter("@needInvoice",OleDbType.Integer),
                                           new OleDbParameter("@invoiced",OleDbType.Integer),
                                           new OleDbParameter("@remark",OleDbType.VarWChar),
                                           new OleDbParameter("@inputTime",OleDbType.Date),
                                           new OleDbParameter("@contacterName",OleDbType.VarWChar),
                                           new OleDbParameter("@address",OleDbType.VarWChar),
                                           new OleDbParameter("@zipCode",OleDbType.VarWChar),
                                           new OleDbParameter("@mobile",OleDbType.VarWChar),
                                           new OleDbParameter("@phone",OleDbType.VarWChar),
                                           new OleDbParameter("@email",OleDbType.VarWChar),
                                           new OleDbParameter("@paymentType",OleDbType.Integer),
                                           new OleDbParameter("@deliverType",OleDbType.Integer),
                                           new OleDbParameter("@status",OleDbType.Integer),
                                           new OleDbParameter("@presentExp",OleDbType.Integer),
										   new OleDbParameter("@chargeDeliver",OleDbType.Currency),
										   new OleDbParameter("@invoiceContent",OleDbType.VarWChar),
                                           new OleDbParameter("@DeliverStatus",OleDbType.Integer),
                                           new OleDbParameter("@MoneyReceipt",OleDbType.Currency)};
            parameters[0].Value = model.orderNum;
            parameters[1].Value = model.UserName;
            parameters[2].Value = model.clientId;
            parameters[3].Value = model.moneyTotal;
            parameters[4].Value = model.moneyGoods;
            parameters[5].Value = model.needInvoice;
            parameters[6].Value = model.invoiced;
            parameters[7].Value = model.remark;
            // The stored order time is overwritten with whatever the model carries. For a model
            // from GetModel, that is the original time in string form.
            parameters[8].Value = model.inputTime;
            parameters[9].Value = model.contacterName;
            parameters[10].Value = model.address;
            parameters[11].Value = model.zipCode;
            parameters[12].Value = model.mobile;
            parameters[13].Value = model.phone;
            parameters[14].Value = model.email;
            parameters[15].Value = model.paymentType;
            parameters[16].Value = model.deliverType;
            parameters[17].Value = model.status;
            parameters[18].Value = model.presentExp;
            parameters[19].Value = model.chargeDeliver;
            parameters[20].Value = model.invoiceContent;
            parameters[21].Value = model.DeliverStatus;
            parameters[22].Value = model.MoneyReceipt;

            try
            {
                // This helper overload returns the affected-row count directly.
                result = Database.ExecuteNonQuery(sqlUpdate, parameters);
            }
            catch (Exception E)
            { throw E; }
            return result;
        }

        public DataSet QuickSearch(int searchType)
        {
            // Holds both the condition and its ORDER BY, because GetDataSet(string) places the
            // whole string after WHERE.
            string strWhere = "";
            int listAll = 0;
            // DateDiff('d', inputTime, now()) counts midnights passed, so an order from two days
            // ago gives 2. Case 2 (< 11) therefore covers today plus the ten days before, and case
            // 3 (< 31) covers today plus thirty days.
            switch (searchType)
            {
                case 1:	//今日订单
                    strWhere = "  DateDiff('d',inputTime,now()) = 0 order by InputTime Desc ";
                    break;
                case 2:	//近10天的
                    strWhere = "  DateDiff('d',inputTime,now()) < 11  order by InputTime Desc ";
                    break;
                case 3:	//近1个月
                    strWhere = "  DateDiff('d',inputTime,now()) < 31  order by InputTime Desc ";
                    break;
                case 4:	//未处理的
                    strWhere = " status=1  order by InputTime Desc ";
                    break;
                case 5:	//未付款
                    strWhere = "  MoneyReceipt=0  order by InputTime Desc ";
                    break;
                case 6:	//已部份付款
                    // Matches orders that are paid in part, such as a MoneyReceipt of 40 against a
                    // moneyTotal of 100. Both unpaid (0) and fully paid orders are excluded.
                    strWhere = "  MoneyReceipt< moneyTotal and MoneyReceipt > 0 order by InputTime Desc  ";
                    break;
                case 7:	//未发货					
                    strWhere = "  DeliverStatus =1 order by InputTime Desc  ";
                    break;
                case 8:	//已发货
                    strWhere = " DeliverStatus =2 order by InputTime Desc  ";
                    break;
                case 9:	//需要发票的订单
                    strWhere = " invoiced = 0 and needInvoice = 1 order by InputTime Desc  ";
                    break;
                case 10:	//没有发货的订单
                    // Matches every DeliverStatus value except 3, including 1 and 2.
                    strWhere = "  DeliverStatus <>3  order by InputTime Desc ";
                    break;
                case 11:	//已经发货的订单
                    strWhere = " DeliverStatus = 3  order by InputTime Desc ";
                    break;
                // Cases 12 and 13 build the same filters as cases 8 and 11.
                case 12:	//已经发货的订单
                    strWhere = "  DeliverStatus = 2  order by InputTime Desc  ";
                    break;
                case 13:	//已收到货的订单
                    strWhere = " DeliverStatus = 3 order by InputTime Desc  ";
                    break;
                default:
                    // The flag sends any other value to the unfiltered GetDataSet, whose result
                    // has no ORDER BY.
                    listAll = 1;
                    break;
            }
            if (listAll == 1) return GetDataSet();
            else
                return GetDataSet(strWhere);
        }

        public DataSet KeywordsSearch(string field, string keywords)
        {
            string strWhere = "";
            DateTime date;
            // The field is resolved through the whitelist. An unknown field returns null before
            // any SQL is built.
            string column = GetColumnName(field);
            if (column == null)
            {
                return null;
            }
            // Single quotes are doubled so the keyword stays inside the string literal; for
            // example, O'Neil becomes '%O''Neil%'. A null keyword becomes empty, which gives like
            // '%%'.
            strWhere = " [" + column + "]  like '%" + (keywords ?? "").Replace("'", "''") + "%'  order by InputTime Desc ";
            // For the order-time column, the LIKE text match is replaced with a same-day
            // comparison.
            if (column.ToLower() == "inputtime")
            {
                // A keyword that does not parse as a date returns null instead of falling back to
                // a text match.
                if (!DateTime.TryParse(keywords, out date))
                {
                    return null;
                }
                // The date is written with the invariant culture in year-month-day form, so the
                // SQL text does not depend on the server's culture. DateDiff = 0 keeps orders
                // placed on that calendar day.
                strWhere = "  DateDiff('d',inputTime,'" + date.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture) + "') = 0 order by InputTime Desc ";
            }
            return GetDataSet(strWhere);
        }

        /// <summary>
        /// 删除订单
        /// </summary>
        /// <param name="orderId">订单ID</param>
        public int DeleteOrderByOrderId(int orderId)
        {
            // The order's items are deleted first and their count is discarded. The value returned
            // is the number of rows removed from the orders table.
            MyShop.AccessDAL.OrderItem orderitem = new OrderItem();
            orderitem.Delete(" [orderId]  = " + orderId.ToString());
            return Delete(" [orderId]  = " + orderId.ToString());
        }

        /// <summary>
        /// 增加用户经验值
        /// </summary>
        public int AddUserExp(int orderId)
        {
            int clientId = -1;
            // The order is looked up by id, and -1 is returned when it does not exist.
            DataSet dsOrder = GetDataSet(" [orderId] = " + orderId);
            if (dsOrder.Tables[0].Rows.Count == 0) return -1;
            // A clientId that fails to parse leaves 0, which the next check turns into -1, so
            // orders without a positive clientId grant nothing.
            int.TryParse(dsOrder.Tables[0].Rows[0]["clientId"].ToString(), out clientId);
            if (clientId < 1) return -1;
            AccessDAL.OrderItem orderItem = new OrderItem();
            DataSet ds = orderItem.GetDataSet(" [orderId] =" + orderId);
            int exp = 0;
            // Sums presentExp across the order's item rows; for example, items worth 5 and 10 give
            // 15. The order row's own presentExp column is not used.
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                exp += Convert.ToInt32(dr["presentExp"]);
            }
            //给用户加经验
            AccessDAL.User user = new User();
            // The order's clientId is used as the user's userId. The method returns -1 when no
            // such user exists.
            DataSet dsUser = user.GetDataSet(" [userId] = " + clientId);
            if (dsUser.Tables[0].Rows.Count == 0) return -1;
            UserInfo userinfo = user.GetModel(dsUser.Tables[0].Rows[0]);
            // The sum is added to the total just read and written back through User.Update with
            // the same userId filter. The method returns the amount added, not the new total.
            userinfo.UserExp += exp;
            user.Update(userinfo, " [userId] = " + clientId);
            return exp;
        }

        /// <summary>
        /// 按日期排序,以便批量发货
        /// </summary>
        public DataSet GetDataSetOrderByDate()
        {
            // "[orderId] > 0" gives GetDataSet a non-empty condition, so the ORDER BY can follow
            // its WHERE. An empty filter would make it return null.
            return GetDataSet(" [orderId] > 0  Order By [InputTime] Desc ");
        }

        /// <summary>
        /// 按用户ID显示今天的订单
        /// </summary>
        public DataSet GetTodayOrder(int userId)
        {
            // The userId is compared with the order's ClientId column, and only orders placed
            // today are returned, newest first.
            return GetDataSet("   DateDiff('d',inputTime,now()) = 0 and [ClientId]=" + userId + " order by InputTime Desc ");
        }

        #endregion


    }
}
