/*
 * Reads and writes the user table through OLE DB by building SQL text around a table name that is
 * fixed when the object is constructed, then passing it to the shared Database helper. Add and
 * Update bind every model field as a parameter. Delete, Exist and the GetDataSet overloads append
 * a caller-supplied condition after a literal "where". Query is the common path for ad-hoc selects
 * and backs GetUserList. GetModel turns a fetched DataRow back into a UserInfo. Deleting by id
 * removes the user row first and only then walks that user's orders through Order, deleting each
 * one.
 */
using System;
using System.Data;
using System.Data.OleDb;
using MyShop.Model;

namespace MyShop.AccessDAL
{
    /// <summary>
    /// 表Users的数据操作C#类
    /// 版本:1.0.0.0
    /// 更新时间:2006-7-1
    /// </summary>
    public class User: MyShop.IDAL.IUser
    {
        #region 共有变量(该表默认表名、前缀和字段名等)
        /// <summary>
        /// Supplies the table prefix, used both for this table's name in the constructor and for
        /// the joined user-group table in GetUserList.
        /// </summary>
        MyShop.Model.ConfigInfo configInfo = new MyShop.Model.ConfigInfo();
        /// <summary>
        /// Kept only when the configured prefix is blank; otherwise the constructor replaces it.
        /// </summary>
        private string tableName = "Obsavia_Users";
        public User()
        {
            // A blank or whitespace-only prefix keeps the default name; any other prefix gives
            // prefix + "Users", e.g. prefix "Shop_" gives "Shop_Users".
            if (!string.IsNullOrEmpty(configInfo.TablePrefix.Trim()))
                tableName = configInfo.TablePrefix + "Users";
        }

        #endregion

        #region 该数据层公用方法

        /// <summary>
        /// 添加一条Users记录。
        /// </summary>
        /// <param name="model">Users实体类</param>
        /// <returns>返回影响结果</returns>
        public int Add(UserInfo model)
        {
            // A null model inserts nothing and reports 0 affected rows.
            if (model == null)
                return 0;


            // The column list and the values list must stay aligned: 21 columns here, matched one
            // to one by the 21 placeholders that follow.
            string sql;
            sql = "insert into " + tableName + "(";
            sql += "username,";
            sql += "nickname,";
            sql += "userpassword,";
            sql += "realname,";
            sql += "groupid,";
            sql += "gender,";
            sql += "question,";
            sql += "answer,";
            sql += "email,";
            sql += "regtime,";
            sql += "address,";
            sql += "icq,";
            sql += "qq,";
            sql += "yahoo,";
            sql += "msn,";
            sql += "islocked,";
            sql += "balance,";
            sql += "userExp,lastLoginIP,loginTimes,lastLoginTime";
            sql += ") values(";
            sql += "@username,";
            sql += "@nickname,";
            sql += "@userpassword,";
            sql += "@realname,";
            sql += "@groupid,";
            sql += "@gender,";
            sql += "@question,";
            sql += "@answer,";
            sql += "@email,";
            sql += "@regtime,";
            sql += "@address,";
            sql += "@icq,";
            sql += "@qq,";
            sql += "@yahoo,";
            sql += "@msn,";
            sql += "@islocked,";
            sql += "@balance,";
            sql += "@userExp,@LastLoginIP,@LoginTimes,@LastLoginTime";
            sql += ") ";

            // OLE DB binds text-command parameters by position, not by name, so this array must
            // keep exactly the order of the placeholders in the SQL. The sizes passed to
            // MakeInParam are maximum lengths, e.g. 32 for the password and 15 for the IP text.
            OleDbParameter[] param = new OleDbParameter[] {
				Database.MakeInParam("@username", OleDbType.VarWChar, 20, model.UserName),
				Database.MakeInParam("@nickname", OleDbType.VarWChar, 20,model.NickName),
				Database.MakeInParam("@userpassword", OleDbType.VarWChar, 32,model.UserPassword),
				Database.MakeInParam("@realname", OleDbType.VarWChar, 20,model.RealName),
				Database.MakeInParam("@groupid", OleDbType.Integer, 4, model.GroupId),
				Database.MakeInParam("@gender", OleDbType.Integer, 4, model.Gender),
				Database.MakeInParam("@question", OleDbType.VarWChar, 50, model.Question),
				Database.MakeInParam("@answer", OleDbType.VarWChar, 50, model.Answer),
				Database.MakeInParam("@email", OleDbType.VarWChar, 50, model.Email),
				Database.MakeInParam("@regtime", OleDbType.DBTimeStamp, 8, model.Regtime),
				Database.MakeInParam("@address", OleDbType.VarWChar, 255, model.Address),
				Database.MakeInParam("@icq", OleDbType.VarWChar, 50, model.Icq),
				Database.MakeInParam("@qq", OleDbType.VarWChar, 50, model.Qq),
				Database.MakeInParam("@yahoo", OleDbType.VarWChar, 50, model.Yahoo),
				Database.MakeInParam("@msn", OleDbType.VarWChar, 50, model.Msn),
				Database.MakeInParam("@islocked", OleDbType.Integer, 4, model.Islocked),
				Database.MakeInParam("@balance", OleDbType.Currency, 8, model.Balance),
				Database.MakeInParam("@userExp", OleDbType.Integer, 4, model.UserExp),

				Database.MakeInParam("@LastLoginIP", OleDbType.VarWChar, 15, model.LastLoginIP),
				Database.MakeInParam("@LoginTimes", OleDbType.Integer, 4, model.LoginTimes),
				Database.MakeInParam("@LastLoginTime", OleDbType.DBTimeStamp, 8, model.LastLoginTime)
			};

            // Receives the affected-row count through the out argument of this ExecuteNonQuery
            // overload, unlike the return-value overloads used by the other methods.
            int result = 0;
            try
            {
                Database.ExecuteNonQuery(CommandType.Text, out result, sql, param);
            }
            catch (Exception ex)
            {
                throw(ex);
            }
            return result;

        }

        /// <summary>
        /// 更新一条Users记录。
        /// </summary>
        /// <param name="model">Users实体类</param>
        /// <param name="filter">条件(例:where LoginName='"+loginName+"'"或"where LoginName=@LoginName";)</param>
        /// <returns>返回影响结果</returns>
        public int Update(UserInfo model, string filter)
        {
            // Update refuses a null or empty condition, so it cannot rewrite every row by
            // accident.
            if (string.IsNullOrEmpty(filter))
            {
                throw new Exception("The 'filter' can not be null!");
            }
            int result;
            // The filter is placed after a literal "where", so it must be a bare condition such as
            // "[userId] = 5". Every column except userid is overwritten from the model, so fields
            // left unset on the model are written back as they stand.
            string sql = "update " + tableName + " set " +
                " [username]=@username," +
                " nickname=@nickname," +
                "[userpassword]=@userpassword," +
                " realname=@realname," +
                " [groupid]=@groupid," +
                " gender = @gender," +
                "[question]=@question," +
                " [answer] =@answer," +
                " email=@email," +
                " regtime =@regtime," +
                "address=@address," +
                "icq =@icq," +
                "qq =@qq," +
                "yahoo=@yahoo," +
                "msn= @msn," +
                "islocked=@islocked," +
                "balance=@balance," +
                "userExp=@userExp,LastLoginIP=@LastLoginIP,LoginTimes=@LoginTimes,LastLoginTime=@LastLoginTime" +
                "  where " + filter;
            // Same order as the set list above, which also matches Add; any change to one list
            // must be made to the other and to the SQL.
            OleDbParameter[] param = new OleDbParameter[] {
				Database.MakeInParam("@username", OleDbType.VarWChar, 20, model.UserName),
				Database.MakeInParam("@nickname", OleDbType.VarWChar, 20,model.NickName),
				Database.MakeInParam("@userpassword", OleDbType.VarWChar, 32,model.UserPassword),
				Database.MakeInParam("@realname", OleDbType.VarWChar, 20,model.RealName),
				Database.MakeInParam("@groupid", OleDbType.Integer, 4, model.GroupId),
				Database.MakeInParam("@gender", OleDbType.Integer, 4, model.Gender),
				Database.MakeInParam("@question", OleDbType.VarWChar, 50, model.Question),
				Database.MakeInParam("@answer", OleDbType.VarWChar, 50, model.Answer),
				Database.MakeInParam("@email", OleDbType.VarWChar, 50, model.Email),
				Database.MakeInParam("@regtime", OleDbType.DBTimeStamp, 8, model.Regtime),
				Database.MakeInParam("@address", OleDbType.VarWChar, 255, model.Address),
				Database.MakeInParam("@icq", OleDbType.VarWChar, 50, model.Icq),
				Database.MakeInParam("@qq", OleDbType.VarWChar, 50, model.Qq),
				Database.MakeInParam("@yahoo", OleDbType.VarWChar, 50, model.Yahoo),
				Database.MakeInParam("@msn", OleDbType.VarWChar, 50, model.Msn),
				Database.MakeInParam("@islocked", OleDbType.Integer, 4, model.Islocked),
				Database.MakeInParam("@balance", OleDbType.Currency, 8, model.Balance),
				Database.MakeInParam("@userExp", OleDbType.Integer, 4, model.UserExp),
				Database.MakeInParam("@LastLoginIP", OleDbType.VarWChar, 15, model.LastLoginIP),
				Database.MakeInParam("@LoginTimes", OleDbType.Integer, 4, model.LoginTimes),
				Database.MakeInParam("@LastLoginTime", OleDbType.DBTimeStamp, 8, model.LastLoginTime)
			};
            try
            {
                // This overload returns the affected-row count directly.
                result = Database.ExecuteNonQuery(sql, param);
            }
            catch (Exception ex)
            {
                throw (ex);
            }
            return result;
        }
        /// <summary>
        /// 根据条件删除数据
        /// </summary>
        /// <param name="filter">条件(例:where LoginName='"+loginName+"'")</param>
        /// <returns>返回影响结果</returns>
        public int Delete(string filter)
        {
            int result = -1;
            string sql = "delete from " + tableName;
            // Unlike Update, a blank condition is accepted here and drops the where clause, so
            // every row in the table is deleted. A null filter throws at Trim.
            if (!String.IsNullOrEmpty(filter.Trim()))
            {
                sql += "  where  " + filter;
            }
            try
            {
                result = Database.ExecuteNonQuery(sql);
            }
            catch (Exception ex)
            {
                throw (ex);
            }
            return result;
        }

        /// <summary>
        /// 是否存在
        /// </summary>
        /// <param name="filter">条件(例:where LoginName='"+loginName+"'")</param>
        /// <returns>是否存在</returns>
        public bool Exist(string filter)
        {
            bool result = false;
            string sql = "select * from " + tableName;
            // Same rule as Delete: a blank condition asks whether the table has any row at all,
            // and a null filter throws at Trim.
            if (!String.IsNullOrEmpty(filter.Trim()))
            {
                sql += "  where  " + filter;
            }
            try
            {
                // Fetches every matching row and only counts them; Tables[0] is the single result
                // table of the select.
                DataSet ds = Database.ExecuteDataSet(sql);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    result = true;
                }
            }
            catch (Exception ex)
            {
                throw (ex);
            }
            return result;
        }

        /// <summary>
        /// 获取全部Users数据
        /// </summary>
        /// <returns>Users DataSet</returns>
        public DataSet GetDataSet()
        {
            // Unfiltered select of all columns and all rows.
            string sql = "select * from " + tableName;
            // This empty DataSet is replaced by the helper's result when the query succeeds.
            DataSet ds = new DataSet();
            try
            {
                ds = Database.ExecuteDataSet(sql);
            }
            catch (Exception ex)
            {
                throw (ex);
            }
            return ds;
        }

        /// <summary>
        /// 根据条件获取Users数据
        /// </summary>
        /// <param name="filter">条件</param>
        /// <returns>Users DataSet</returns>
        public DataSet GetDataSet(string filter)
        {
            // A null or empty condition returns null rather than all rows; callers that need
            // everything use the parameterless overload.
            if (string.IsNullOrEmpty(filter))
                return null;
            string sql = "select * from " + tableName + " where " + filter;

            DataSet ds = new DataSet();
            try
            {
                ds = Database.ExecuteDataSet(sql);
            }
            catch (Exception ex)
            {
                throw (ex);
            }
            return ds;
        }

        /// <summary>
        /// 根据DataRow生成Users对象
        /// </summary>
        /// <param name="dr">DataRow</param>
        /// <returns>Users对象</returns>
        public UserInfo GetModel(DataRow dr)
        {
            // A null row yields a null model.
            if (dr == null)
                return null;
            UserInfo model = new UserInfo();

            // Each column is copied only when its text form is non-empty. DBNull converts to "",
            // so a null database value leaves the UserInfo default in place; for example, a null
            // groupid leaves GroupId untouched.
            if (dr["userid"].ToString() != "")
                model.UserId = Convert.ToInt32(dr["userid"]);
            if (dr["username"].ToString() != "")
                model.UserName = dr["username"].ToString();
            if (dr["nickname"].ToString() != "")
                model.NickName = dr["nickname"].ToString();
            if (dr["userpassword"].ToString() != "")
                model.UserPassword = dr["userpassword"].ToString();
            if (dr["realname"].ToString() != "")
                model.RealName = dr["realname"].ToString();
            if (dr["groupid"].ToString() != "")
                model.GroupId = Convert.ToInt32(dr["groupid"]);
            if (dr["gender"].ToString() != "")
                model.Gender = Convert.ToInt32(dr["gender"]);
            // DataRow column lookup by name ignores case here, so "Question" in the check and
            // "question" in the read refer to the same column.
            if (dr["Question"].ToString() != "")
                model.Question = dr["question"].ToString();
            if (dr["Answer"].ToString() != "")
                model.Answer = dr["answer"].ToString();
            if (dr["Email"].ToString() != "")
                model.Email = dr["email"].ToString();
            // The timestamp is stored on the model as the text produced by ToString, not as a
            // DateTime.
            if (dr["Regtime"].ToString() != "")
                model.Regtime = dr["regtime"].ToString();
            if (dr["Address"].ToString() != "")
                model.Address = dr["address"].ToString();
            if (dr["Icq"].ToString() != "")
                model.Icq = dr["icq"].ToString();
            if (dr["qq"].ToString() != "")
                model.Qq = dr["qq"].ToString();
            if (dr["Yahoo"].ToString() != "")
                model.Yahoo = dr["yahoo"].ToString();
            if (dr["msn"].ToString() != "")
                model.Msn = dr["msn"].ToString();
            if (dr["Islocked"].ToString() != "")
                model.Islocked = Convert.ToInt32(dr["islocked"]);
            // Currency values are read back through Convert.ToDecimal to fill Balance.
            if (dr["Balance"].ToString() != "")
                model.Balance = Convert.ToDecimal(dr["balance"]);
            if (dr["UserExp"].ToString() != "")
                model.UserExp = Convert.ToInt32(dr["userExp"]);
            if (dr["LastLoginIP"].ToString() != "")
                model.LastLoginIP = dr["LastLoginIP"].ToString();
            if (dr["LoginTimes"].ToString() != "")
                model.LoginTimes = Convert.ToInt32(dr["LoginTimes"]);
            if (dr["LastLoginTime"].ToString() != "")
                model.LastLoginTime = dr["LastLoginTime"].ToString();

            return model;
        }

        /// <summary>
        /// 执行一个查询语句，返回一个包含查询结果的DataSet。
        /// </summary>
        /// <param name="sql">要执行的查询SQL文本命令</param>
        /// <returns>包含结果的DataSet</returns>
        public DataSet Query(string sql)
        {
            // A null or empty statement returns null without touching the database.
            if (string.IsNullOrEmpty(sql))
                return null;
            DataSet ds = new DataSet();
            try
            {
                ds = Database.ExecuteDataSet(sql);
            }
            catch (Exception ex)
            {
                throw(ex);
            }
            return ds;

        }

        #endregion

        #region 该数据层特有方法

        /// <summary>
        /// 取得用户列表
        /// </summary>
        /// <returns></returns>
        public DataSet GetUserList()
        {
            // The left join keeps users that have no matching group row; for those users GroupId
            // and GroupName come back as DBNull. The group table name is built from the same
            // prefix plus "userGroup".
            return Query("  select  " + tableName + ".* ," + configInfo.TablePrefix + "userGroup.GroupId," + configInfo.TablePrefix + "userGroup.GroupName from " + tableName + "  left join  " + configInfo.TablePrefix + "userGroup on " + tableName + ".groupId = " + configInfo.TablePrefix + "userGroup.groupId ");
        }

        /// <summary>
        /// 根据用户ID删除用户，同时删除该用户订单信息
        /// </summary>
        /// <param name="userId">用户ID</param>
        /// <returns></returns>
        public int Delete(int userId)
        {
            // The numeric id is formatted straight into the command text, and the table and column
            // names are bracketed.
            int result = Database.ExecuteNonQuery(" Delete * From [" + tableName + "] Where [userId] = " + userId);
            // If no user row was removed, the method returns -1 and leaves orders untouched.
            if (result < 1) return -1;

            // Orders are removed only after the user row is gone, with one DeleteOrderByOrderId
            // call for each order found.
            Order order = new Order();
            // Orders are matched where clientId equals the user id.
            DataSet ds = order.GetDataSet(" [clientId] = " + userId);
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                order.DeleteOrderByOrderId(Convert.ToInt32(dr["orderId"]));
            }
            // Returns the count of user rows deleted, not the number of orders removed.
            return result;
        }
        #endregion
    }
}
