/*
 * Stores and reads order rows in SQL Server for the IOrder contract, sending every statement
 * through the Database helper. The constructor fixes the table name once from the configured
 * prefix. Every ad-hoc query method appends a caller-supplied T-SQL fragment after a where
 * keyword, and that fragment may end in an order by clause. Inserts and the experience update run
 * stored procedures named by prefix, while Update runs a parameterized statement built here.
 * QuickSearch, KeywordsSearch and the date helpers turn search choices into such fragments for
 * GetDataSet(filter), and GetModel turns a returned row back into an OrderInfo.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.SqlClient;

namespace MyShop.SQLServerDAL
{
    public class Order : MyShop.IDAL.IOrder
    {
        /// <summary>
        /// Each Order instance creates its own ConfigInfo; its TablePrefix sets the table name and
        /// is also prepended, unchecked, to the stored procedure names in Add and AddUserExp.
        /// </summary>
        MyShop.Model.ConfigInfo configInfo = new MyShop.Model.ConfigInfo();
        /// <summary>
        /// Kept as the table name only when the configured prefix is blank after trimming.
        /// </summary>
        private string tableName = "Obsavia_Order";
        public Order()
        {
            // A non-blank prefix replaces the whole default name: for example, a prefix of "shop_"
            // gives "shop_orders". Whitespace-only prefixes keep the default.
            if (!string.IsNullOrEmpty(configInfo.TablePrefix.Trim()))
                tableName = configInfo.TablePrefix + "orders";
        }
        #region IOrder 成员

        public int Add(MyShop.Model.OrderInfo model)
        {
            // A null model gives -1 without touching the database.
            if (model == null) return -1;
            // Parameter order matters because values are assigned by index below: index 0 is
            // @orderNum and index 22 is @MoneyReceipt. Adding a column means extending this array,
            // the assignments and the stored procedure together.
            SqlParameter[] sp = new SqlParameter[]{
				new SqlParameter("@orderNum", SqlDbType.NVarChar),
				new SqlParameter("@userName", SqlDbType.NVarChar),
				new SqlParameter("@clientId", SqlDbType.Int),
				new SqlParameter("@moneyTotal", SqlDbType.Money),
				new SqlParameter("@moneyGoods", SqlDbType.Money),
				new SqlParameter("@needInvoice",SqlDbType.SmallInt),
				new SqlParameter("@invoiced",SqlDbType.SmallInt),
				new SqlParameter("@remark", SqlDbType.NVarChar),
				new SqlParameter("@inputTime", SqlDbType.DateTime),
				new SqlParameter("@contacterName", SqlDbType.NVarChar),
				new SqlParameter("@address", SqlDbType.NVarChar),
				new SqlParameter("@zipCode",SqlDbType.NVarChar),
				new SqlParameter("@mobile",SqlDbType.NVarChar),
				new SqlParameter("@phone", SqlDbType.NVarChar),
				new SqlParameter("@email", SqlDbType.NVarChar),
				new SqlParameter("@paymentType",SqlDbType.SmallInt),
				new SqlParameter("@deliverType",SqlDbType.SmallInt),
				new SqlParameter("@status", SqlDbType.SmallInt),
				new SqlParameter("@presentExp",SqlDbType.Int),
				new SqlParameter("@chargeDeliver", SqlDbType.Money),
                new SqlParameter("@invoiceContent",SqlDbType.NVarChar),
                new SqlParameter("@DeliverStatus",SqlDbType.Int),
                new SqlParameter("@MoneyReceipt",SqlDbType.Money)};

            sp[0].Value = model.orderNum;
            sp[1].Value = model.UserName;
            sp[2].Value = model.clientId;
            sp[3].Value = model.moneyTotal;
            sp[4].Value = model.moneyGoods;
            sp[5].Value = model.needInvoice;
            sp[6].Value = model.invoiced;
            sp[7].Value = model.remark;
            sp[8].Value = model.inputTime;
            sp[9].Value = model.contacterName;
            sp[10].Value = model.address;
            sp[11].Value = model.zipCode;
            sp[12].Value = model.mobile;
            sp[13].Value = model.phone;
            sp[14].Value = model.email;
            sp[15].Value = model.paymentType;
            sp[16].Value = model.deliverType;
            sp[17].Value = model.status;
            sp[18].Value = model.presentExp;
            sp[19].Value = model.chargeDeliver;
            sp[20].Value = model.invoiceContent;
            sp[21].Value = model.DeliverStatus;
            sp[22].Value = model.MoneyReceipt;

            try
            {
                DataSet ds;
                // The procedure name is the raw prefix plus "createorder", even when the prefix is
                // blank and the table name fell back to the default.
                Database.RunProc(configInfo.TablePrefix + "createorder", sp, out ds);
                // The result is the first column of the first row of the first result set the
                // procedure returns, converted to int. If the procedure returns no rows, the
                // indexer throws.
                return Convert.ToInt32(ds.Tables[0].Rows[0][0]);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public int Delete(string filter)
        {
            int result = -1;
            string sql = "delete from " + tableName;
            // The filter must not be null, because Trim is called on it. An empty or
            // whitespace-only filter leaves the where clause off, so every row of the order table
            // is deleted.
            if (!string.IsNullOrEmpty(filter.Trim()))
            {
                sql = sql + "  where  " + filter;
            }
            try
            {
                // Returns whatever Database.ExecuteNonQuery reports for the delete.
                result = Database.ExecuteNonQuery(sql);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return result;
        }

        public bool Exist(string filter)
        {
            bool result = false;
            string sql = "select * from " + tableName;
            // A null or empty filter turns this into a check for whether the table holds any row
            // at all.
            if (!string.IsNullOrEmpty(filter))
            {
                sql = sql + "  where  " + filter;
            }
            try
            {
                // All matching rows are fetched, and only their count is used.
                DataSet ds = Database.ExecuteDataSet(sql);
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

        public DataSet GetDataSet()
        {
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

        public DataSet GetDataSet(string filter)
        {
            // An empty filter gives null rather than the whole table; callers wanting every row
            // use the overload without parameters.
            if (string.IsNullOrEmpty(filter)) return null;

            // Everything after where comes from the caller, so a filter such as "status=1 order by
            // InputTime Desc" both restricts and sorts the rows.
            string sql = "select  *  from  " + tableName + " where " + filter;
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
        /// Expects a row whose table has every column read below; a missing column makes the
        /// DataRow indexer throw.
        /// </summary>
        public MyShop.Model.OrderInfo GetModel(System.Data.DataRow dr)
        {
            if (dr == null) return null;

            MyShop.Model.OrderInfo model = new MyShop.Model.OrderInfo();

            // DBNull converts to an empty string, so a null column skips its assignment and the
            // model keeps its default for that field. Numbers are parsed from their string form.
            if (dr["orderId"].ToString() != "") model.orderId = Convert.ToInt32(dr["orderId"].ToString());
            if (dr["orderNum"].ToString() != "") model.orderNum = dr["orderNum"].ToString();
            if (dr["userName"].ToString() != "") model.UserName = dr["userName"].ToString();
            if (dr["clientId"].ToString() != "") model.clientId = Convert.ToInt32(dr["clientId"].ToString());
            if (dr["moneyTotal"].ToString() != "") model.moneyTotal = Convert.ToDecimal(dr["moneyTotal"].ToString());
            if (dr["moneyGoods"].ToString() != "") model.moneyGoods = Convert.ToDecimal(dr["moneyGoods"].ToString());
            if (dr["needInvoice"].ToString() != "") model.needInvoice = Convert.ToInt16(dr["needInvoice"]);
            if (dr["invoiced"].ToString() != "") model.invoiced = Convert.ToInt16(dr["invoiced"]);
            if (dr["remark"].ToString() != "") model.remark = dr["remark"].ToString();
            // inputTime is copied as the database's string rendering of the datetime, not as a
            // DateTime.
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
            if (dr["moneyReceipt"].ToString() != "") model.MoneyReceipt = Convert.ToDecimal(dr["moneyReceipt"].ToString());
            return model;
        }

        public System.Data.DataSet Query(string sql)
        {
            // Runs any complete SQL text the caller passes; null or empty text gives null.
            if (string.IsNullOrEmpty(sql)) return null;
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

        public int Update(MyShop.Model.OrderInfo model, string filter)
        {
            // An empty filter is refused, so every update carries a where clause and cannot reach
            // the whole table without one.
            if (string.IsNullOrEmpty(filter))
            {
                throw new Exception("The 'filter' can not be null!");
            }
            int result;
            // Every column listed is overwritten from the model, so fields the caller left unset
            // are written as their current model values.
            string sql = "update " + tableName
                        + " set "

                        + "  orderNum=@orderNum,"
                        + "  userName=@userName,"
                        + "  clientId=@clientId,"
                        + "  moneyTotal=@moneyTotal,"
                        + "  moneyGoods=@moneyGoods,"
                        + "  needInvoice=@needInvoice,"
                        + "  invoiced=@invoiced,"
                        + "  remark=@remark,"
                        + "  inputTime=@inputTime,"
                        + "  contacterName=@contacterName,"
                        + "  address=@address,"
                        + "  zipCode=@zipCode,"
                        + "  mobile=@mobile,"
                        + "  phone=@phone,"
                        + "  email=@email,"
                        + "  paymentType=@paymentType,"
                        + "  deliverType=@deliverType,"
                        + "  status=@status,"
                        + "  presentExp=@presentExp,"
                        + "  chargeDeliver=@chargeDeliver,"
                        + "  invoiceContent=@invoiceContent,"
                        + "   DeliverStatus=@DeliverStatus,"
                        + "   MoneyReceipt=@MoneyReceipt "


                        + "  where " + filter;
            // Same order as the insert parameters; the index assignments below depend on it.
            SqlParameter[] sp = new SqlParameter[]{
				new SqlParameter("@orderNum", SqlDbType.NVarChar),
				new SqlParameter("@userName", SqlDbType.NVarChar),
				new SqlParameter("@clientId", SqlDbType.Int),
				new SqlParameter("@moneyTotal", SqlDbType.Money),
				new SqlParameter("@moneyGoods", SqlDbType.Money),
				new SqlParameter("@needInvoice", SqlDbType.SmallInt),
				new SqlParameter("@invoiced", SqlDbType.SmallInt),
				new SqlParameter("@remark", SqlDbType.NVarChar),
				new SqlParameter("@inputTime", SqlDbType.DateTime),
				new SqlParameter("@contacterName", SqlDbType.NVarChar),
				new SqlParameter("@address", SqlDbType.NVarChar),
				new SqlParameter("@zipCode", SqlDbType.NVarChar),
				new SqlParameter("@mobile", SqlDbType.NVarChar),
				new SqlParameter("@phone", SqlDbType.NVarChar),
				new SqlParameter("@email", SqlDbType.NVarChar),
				new SqlParameter("@paymentType", SqlDbType.SmallInt),
				new SqlParameter("@deliverType", SqlDbType.SmallInt),
				new SqlParameter("@status", SqlDbType.SmallInt),
				new SqlParameter("@presentExp", SqlDbType.Int),
				new SqlParameter("@chargeDeliver", SqlDbType.Money),
                new SqlParameter("@invoiceContent",SqlDbType.NVarChar),
                new SqlParameter("@DeliverStatus",SqlDbType.Int),
                new SqlParameter("@MoneyReceipt",SqlDbType.Money)
                  };

            sp[0].Value = model.orderNum;
            sp[1].Value = model.UserName;
            sp[2].Value = model.clientId;
            sp[3].Value = model.moneyTotal;
            sp[4].Value = model.moneyGoods;
            sp[5].Value = model.needInvoice;
            sp[6].Value = model.invoiced;
            sp[7].Value = model.remark;
            sp[8].Value = model.inputTime;
            sp[9].Value = model.contacterName;
            sp[10].Value = model.address;
            sp[11].Value = model.zipCode;
            sp[12].Value = model.mobile;
            sp[13].Value = model.phone;
            sp[14].Value = model.email;
            sp[15].Value = model.paymentType;
            sp[16].Value = model.deliverType;
            sp[17].Value = model.status;
            sp[18].Value = model.presentExp;
            sp[19].Value = model.chargeDeliver;
            sp[20].Value = model.invoiceContent;
            sp[21].Value = model.DeliverStatus;
            sp[22].Value = model.MoneyReceipt;

            try
            {
                // Returns the value from Database.ExecuteNonQuery for the update.
                result = Database.ExecuteNonQuery(sql, sp);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return result;
        }
        ///<summary>
        ///快速搜索（订单）
        ///</summary>
        ///<param name="searchType">筛选类型：1=当天订单 2=10天内订单 3=1个月内订单 4=已确认订单 5=未付款 6=已部分付款 7=未发货 8=已发货 9=缺开发票 10=未完成(非已签收或已评价) 11=已签收 12=配送中 13=已签收</param>
        ///<returns>订单集</returns>
        public DataSet QuickSearch(int searchType)
        {
            string filter = "";
            // Set to 1 only by the default branch, which lists the table without a filter.
            int listAll = 0;

            switch (searchType)
            {
                case 1:
                    // datediff(d, ...) counts midnight boundaries between inputTime and now, so 0
                    // means the order was entered on the current calendar day.
                    filter = "  datediff(d,inputTime,getdate()) = 0 order by InputTime Desc ";
                    break;
                case 2:
                    // A result below 11 covers today plus the ten previous calendar days, so 0
                    // through 10 day boundaries match.
                    filter = "  datediff(d,inputTime,getdate()) < 11  order by InputTime Desc ";
                    break;
                case 3:
                    filter = "  datediff(d,inputTime,getdate()) < 31  order by InputTime Desc ";
                    break;
                case 4:
                    filter = " status=1  order by InputTime Desc ";
                    break;
                case 5:
                    filter = "  MoneyReceipt=0  order by InputTime Desc ";
                    break;
                case 6:
                    // Matches orders whose received amount is strictly between zero and the order
                    // total; fully paid and unpaid orders are both left out.
                    filter = "  MoneyReceipt< moneyTotal and MoneyReceipt > 0 order by InputTime Desc  ";
                    break;
                case 7:
                    filter = "  DeliverStatus =1 order by InputTime Desc  ";
                    break;
                case 8:
                    // Cases 8 and 12 build the same DeliverStatus = 2 filter, and cases 11 and 13
                    // build the same DeliverStatus = 3 filter.
                    filter = " DeliverStatus =2 order by InputTime Desc  ";
                    break;
                case 9:
                    filter = " invoiced = 0 and needInvoice = 1 order by InputTime Desc  ";
                    break;
                case 10:
                    // Rows whose DeliverStatus is NULL do not satisfy != 3, so they are not
                    // returned.
                    filter = "  DeliverStatus !=3  order by InputTime Desc ";
                    break;
                case 11:
                    filter = " DeliverStatus = 3  order by InputTime Desc ";
                    break;
                case 12:
                    filter = "  DeliverStatus = 2  order by InputTime Desc  ";
                    break;
                case 13:
                    filter = " DeliverStatus = 3 order by InputTime Desc  ";
                    break;
                default:
                    // Any searchType outside 1 to 13, such as 0 or 14, falls here.
                    listAll = 1;
                    break;
            }

            if (listAll == 1)
                return GetDataSet();
            return GetDataSet(filter);
        }
        ///<summary>
        ///关键字搜索（订单）
        ///</summary>
        ///<param name="field">字段名：OrderNum=订单号 MoneyTotal=订单总金额 MoneyGoods=商品总金额 Remark=订单备注 InputTime=下单时间 ConsigneeName=接收人姓名 
        ///Address=收货地址 IdnNo=身份证 ZipCode=邮编区号 Mobile=手机 Phone=固话 Email=Email Admin=客服确认人名称 StatusTime=订单状态变更时间 UpdateTime=最近订单操作时间 PayTime=支付时间 
        ///SendTime=发货时间 ServiceId=负责客服id ServiceName=负责客服名称 Express=快递单号 InvoiceContent=发票内容
        ///</param>
        ///<param name="keywords">关健字</param>
        ///<returns>订单集</returns>
        public DataSet KeywordsSearch(string field, string keywords)
        {
            // The column name is bracketed with any ] doubled, and single quotes in the keywords
            // are doubled inside the '%...%' substring pattern. A null keyword becomes an empty
            // pattern that matches every non-null value of the field.
            string filter = " [" + field.Replace("]", "]]") + "]  like '%" + (keywords ?? "").Replace("'", "''") + "%'  order by InputTime Desc ";

            // The field name is compared case-insensitively, so "InputTime" and "inputtime" both
            // take the date path, and the LIKE filter built above is replaced.
            if (field.ToLower() == "inputtime")
            {
                DateTime date;
                // The keywords are parsed with the current culture, and text that is not a date
                // gives null instead of a query.
                if (!DateTime.TryParse(keywords, out date))
                {
                    return null;
                }

                // Only the date part is formatted, with the invariant culture, so a keyword with a
                // time of day still matches every order entered on that calendar day.
                filter = "  datediff(d,inputTime,'" + date.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture) + "') = 0 order by InputTime Desc ";
            }

            return GetDataSet(filter);
        }
        ///<summary>
        ///删除整张订单
        ///</summary>
        ///<param name="orderId">订单号</param>
        public int DeleteOrderByOrderId(int orderId)
        {
            // Item rows for the order are removed before the order row itself, using the same
            // [orderId] predicate.
            OrderItem orderItemDAL = new OrderItem();

            // The item delete count is discarded. The two deletes are separate calls, so if the
            // second throws, the items are already gone.
            orderItemDAL.Delete(" [orderId]  = " + orderId);
            // The returned count covers only the order table.
            return Delete(" [orderId]  = " + orderId);
        }

        /// <summary>
        /// 更新用户经验（订单）
        /// </summary>
        /// <param name="orderId">订单号</param>
        public int AddUserExp(int orderId)
        {
            // Passes the order id as a 4-byte int input parameter.
            SqlParameter[] sp = new SqlParameter[] 
            {
                Database.MakeInParam("@orderId", SqlDbType.Int, 4, orderId)
            };
            
            // The procedure name is the raw prefix plus "AddUserExp", and its return value is
            // handed back unchanged.
            return Database.RunProc(configInfo.TablePrefix + "AddUserExp",sp);
        }

        ///<summary>
        ///根据下单时间顺序获取订单数据集
        ///</summary>
        ///<returns>订单</returns>
        public DataSet GetDataSetOrderByDate()
        {
            // The OrderId > 0 predicate gives GetDataSet(filter) a non-empty where clause, which
            // it needs to avoid returning null. The rows come back newest first.
            return GetDataSet(" [OrderId] > 0 Order By [InputTime] Desc ");
        }

        ///<summary>
        ///根据客户端查询当日订单
        ///</summary>
        ///<returns>订单</returns>
        public DataSet GetTodayOrder(int userId)
        {
            // The userId is matched against the ClientId column and combined with the same day
            // test as QuickSearch case 1, so only today's orders for that client are returned.
            return GetDataSet("   DateDiff(d,inputTime,getdate()) = 0 and [ClientId]=" + userId + " order by InputTime Desc ");
        }
        #endregion
    }
}
