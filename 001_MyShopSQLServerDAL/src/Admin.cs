/*
 * Reads and writes rows of one admin table in SQL Server, whose name is fixed at construction from
 * a configured prefix. Add and Update send an AdminInfo's eleven fields as named parameters, while
 * Delete, Exist, GetDataSet and Query hand caller-written SQL text or WHERE clauses to the shared
 * Database helper. GetModel turns a row returned by those queries back into an AdminInfo and skips
 * NULL columns. The only state shared between calls is tableName, so the methods can be called in
 * any order once the object exists.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using MyShop.IDAL;
using MyShop.Model;

namespace MyShop.SQLServerDAL
{
    /// <summary>
    /// 数据访问类:Admin
    /// </summary>
    public class Admin : IAdmin
    {
        /// <summary>
        /// Read only in the constructor to pick the table name, and each Admin instance creates its
        /// own ConfigInfo.
        /// </summary>
        MyShop.Model.ConfigInfo configInfo = new MyShop.Model.ConfigInfo();
        /// <summary>
        /// Default table name, kept when the configured prefix is empty or only spaces. Every SQL
        /// string below concatenates this field, so it must be settled before any method runs.
        /// </summary>
        private string tableName = "Obsavia_Admin";

        public Admin()
        {
            // A prefix that is non-empty after trimming replaces the whole default, so the
            // default's own prefix is dropped. For example, TablePrefix "Shop_" yields the table
            // "Shop_Admin".
            if (!string.IsNullOrEmpty(configInfo.TablePrefix.Trim())) tableName = configInfo.TablePrefix + "Admin";
        }

        #region  基本方法

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(MyShop.Model.AdminInfo model)
        {
            // A null model returns -1 without touching the database. A failed insert returns the
            // same value, so callers cannot tell the two cases apart.
            if (model == null)
            {
                return -1;
            }
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into " + tableName + "(");
            strSql.Append("AdminName,UserName,Password,Purview,RoleName,LastLoginIP,LastLoginTime,LastLogoutTime,LoginTimes,RndPassword,EnableMultiLogin)");
            strSql.Append("  values(");
            strSql.Append("@AdminName,@UserName,@Password,@Purview,@RoleName,@LastLoginIP,@LastLoginTime,@LastLogoutTime,@LoginTimes,@RndPassword,@EnableMultiLogin) ");
            // The batch ends with SELECT @@IDENTITY, so its single result cell is the last
            // identity value produced in the session, which is normally the new row's ID. That is
            // why Add runs through ExecuteDataSet rather than ExecuteNonQuery.
            strSql.Append(";SELECT @@IDENTITY  ");
            // SqlClient binds these to the @ placeholders by name, but the Value assignments below
            // go by array index. Adding or reordering a column therefore means changing the array
            // and the indexes together.
            SqlParameter[] parameters = {
					new SqlParameter("@AdminName", SqlDbType.NVarChar),
					new SqlParameter("@UserName", SqlDbType.NVarChar),
					new SqlParameter("@Password", SqlDbType.NVarChar),
					new SqlParameter("@Purview", SqlDbType.Int),
					new SqlParameter("@RoleName", SqlDbType.NVarChar),
					new SqlParameter("@LastLoginIP", SqlDbType.NVarChar),
					new SqlParameter("@LastLoginTime", SqlDbType.DateTime),
					new SqlParameter("@LastLogoutTime", SqlDbType.DateTime),
					new SqlParameter("@LoginTimes", SqlDbType.Int),
					new SqlParameter("@RndPassword", SqlDbType.NVarChar),
					new SqlParameter("@EnableMultiLogin", SqlDbType.TinyInt)
					};
            parameters[0].Value = model.AdminName;
            parameters[1].Value = model.UserName;
            parameters[2].Value = model.Password;
            parameters[3].Value = model.Purview;
            parameters[4].Value = model.RoleName;
            parameters[5].Value = model.LastLoginIP;
            // LastLoginTime and LastLogoutTime are strings in the model, because GetModel fills
            // them through ToString. They are converted to DateTime when the command runs, so text
            // that won't parse makes the insert fail and Add return -1.
            parameters[6].Value = model.LastLoginTime;
            parameters[7].Value = model.LastLogoutTime;
            parameters[8].Value = model.LoginTimes;
            parameters[9].Value = model.RndPassword;
            parameters[10].Value = model.EnableMultiLogin;
            int result;
            try
            {
                // Reads the first cell of the first table. @@IDENTITY comes back as a numeric
                // value, and Convert.ToInt32 turns it into the new ID, so 42.0 becomes 42.
                result = Convert.ToInt32(Database.ExecuteDataSet(strSql.ToString(), parameters).Tables[0].Rows[0][0]);
            }
            catch
            {
                // Any exception, whether from SQL, a conversion or an empty result, is swallowed
                // here and reported only as -1.
                result = -1;
            }
            return result;
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public int Delete(string filter)
        {
            int result=-1;
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from " + tableName);
            // The filter is raw SQL text such as "ID=5". An empty or whitespace-only filter
            // appends no WHERE clause, so every row in the table is deleted. A null filter throws
            // at Trim before any SQL runs.
            if (!string.IsNullOrEmpty(filter.Trim()))
            {
                strSql.Append("  where  " + filter);
            }

            try
            {
                // Returns whatever Database.ExecuteNonQuery reports, because any exception is
                // rethrown and the initial -1 is always overwritten on success.
                result = Database.ExecuteNonQuery(strSql.ToString());
            }
            catch (Exception e)
            {
                throw e;
            }
            return result;
        }
        /// <summary>
        /// 是否存在记录
        /// </summary>
        /// <param name="filter"></param>
        /// <returns></returns>
        public bool Exist(string filter)
        {
            bool result = false;
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select * from " + tableName);

            // Unlike Delete, this method does not trim the filter. A null or empty filter simply
            // tests whether the table holds any row at all.
            if (!string.IsNullOrEmpty(filter))
            {
                strSql.Append("  where  " + filter);
            }

            try
            {
                // Every matching row and column is loaded only to test the count. One or more rows
                // gives true.
                DataSet dataSet = Database.ExecuteDataSet(strSql.ToString());
                if (dataSet.Tables[0].Rows.Count > 0)
                {
                    result = true;
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            return result;
        }
        /// <summary>
        /// 得到所有数据列表
        /// </summary>
        public DataSet GetDataSet()
        {

            StringBuilder strSql = new StringBuilder();
            // Returns every row and column of the table in no guaranteed order.
            strSql.Append("select * from " + tableName);
            DataSet ds = new DataSet();
            try
            {
                ds = Database.ExecuteDataSet(strSql.ToString());
            }
            catch (Exception e)
            {
                throw e;
            }
            return ds;
        }
        /// <summary>
        /// 得到所有数据列表
        /// </summary>
        public DataSet GetDataSet(string filter)
        {
            // A null or empty filter returns null rather than an empty DataSet, so callers must
            // check for null before reading Tables[0]. An empty filter never falls back to
            // returning all rows.
            if (string.IsNullOrEmpty(filter))
                return null;

            StringBuilder strSql = new StringBuilder();
            // The filter follows WHERE directly, so it may carry trailing clauses such as ORDER
            // BY, as the announcement search methods do.
            strSql.Append("select * from " + tableName + " where " + filter);
            DataSet ds = new DataSet();
            try
            {
                ds = Database.ExecuteDataSet(strSql.ToString());
            }
            catch (Exception e)
            {
                throw e;
            }
            return ds;
        }

        /// <summary>
        /// 用DataRow填充实体
        /// </summary>
        /// <param name="dr"></param>
        /// <returns></returns>
        public MyShop.Model.AdminInfo GetModel(DataRow dr)
        {
            if (dr == null)
                return null;
            MyShop.Model.AdminInfo model = new MyShop.Model.AdminInfo();

            // A database NULL arrives as DBNull, whose ToString is empty. Each test therefore
            // leaves the model's default for NULL columns and converts only real values.
            if (dr["ID"].ToString() != "")
                model.ID = Convert.ToInt32(dr["ID"]);

            if (dr["AdminName"].ToString() != "")
                model.AdminName = dr["AdminName"].ToString();

            if (dr["UserName"].ToString() != "")
                model.UserName = dr["UserName"].ToString();

            if (dr["Password"].ToString() != "")
                model.Password = dr["Password"].ToString();

            if (dr["Purview"].ToString() != "")
                model.Purview = Convert.ToInt32(dr["Purview"]);

            if (dr["RoleName"].ToString() != "")
                model.RoleName = dr["RoleName"].ToString();

            if (dr["LastLoginIP"].ToString() != "")
                model.LastLoginIP = dr["LastLoginIP"].ToString();

            // Dates are kept as strings in the current culture's format. Add and Update send that
            // same string back to DateTime parameters.
            if (dr["LastLoginTime"].ToString() != "")
                model.LastLoginTime = dr["LastLoginTime"].ToString();

            if (dr["LastLogoutTime"].ToString() != "")
                model.LastLogoutTime = dr["LastLogoutTime"].ToString();

            if (dr["LoginTimes"].ToString() != "")
                model.LoginTimes = Convert.ToInt32(dr["LoginTimes"]);

            if (dr["RndPassword"].ToString() != "")
                model.RndPassword = dr["RndPassword"].ToString();

            // The value is read into an int property here, although Add and Update send it as
            // TinyInt.
            if (dr["EnableMultiLogin"].ToString() != "")
                model.EnableMultiLogin = Convert.ToInt32(dr["EnableMultiLogin"]);
            return model;
        }


        /// <summary>
        /// 执行指定SQL语句
        /// </summary>
        /// <param name="sql">SQL语句</param>
        /// <returns>返回查询结果</returns>
        public DataSet Query(string sql)
        {
            // Runs the caller's SQL exactly as given, with no table name or parameters added. Null
            // or empty SQL returns null.
            if (string.IsNullOrEmpty(sql))
                return null;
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
        /// <summary>
        /// 更新一条数据
        /// </summary>
        /// <returns></returns>
        public int Update(MyShop.Model.AdminInfo model, string filter)
        {
            // Update rejects an empty filter with an exception, whereas Delete with an empty
            // filter acts on every row.
            if (string.IsNullOrEmpty(filter))
            {
                throw new Exception("The 'filter' can not be null!");
            }
            StringBuilder strSql = new StringBuilder();
            // Every column except ID is overwritten from the model, so fields left at their
            // defaults replace the stored values. To change one field, load the row through
            // GetModel first and then edit that field.
            strSql.Append("update " + tableName + " set ");
            strSql.Append("AdminName=@AdminName,");
            // Square brackets only quote these two identifiers. They name the same columns that
            // Add writes without brackets.
            strSql.Append("[UserName]=@UserName,");
            strSql.Append("[Password]=@Password,");
            strSql.Append("Purview=@Purview,");
            strSql.Append("RoleName=@RoleName,");
            strSql.Append("LastLoginIP=@LastLoginIP,");
            strSql.Append("LastLoginTime=@LastLoginTime,");
            strSql.Append("LastLogoutTime=@LastLogoutTime,");
            strSql.Append("LoginTimes=@LoginTimes,");
            strSql.Append("RndPassword=@RndPassword,");
            strSql.Append("EnableMultiLogin=@EnableMultiLogin ");
            strSql.Append(" where " + filter);
            // Unlike Add, these parameters are built through Database.MakeInParam, which also
            // takes a length for each field: 20 for the names, 32 for Password, 15 for
            // LastLoginIP, 16 for RndPassword and 0 for the dates.
            SqlParameter[] parameters = new SqlParameter[11];
            parameters[0] = MyShop.SQLServerDAL.Database.MakeInParam("@AdminName", SqlDbType.NVarChar, 20, model.AdminName);
            parameters[1] = MyShop.SQLServerDAL.Database.MakeInParam("@UserName", SqlDbType.NVarChar, 20, model.UserName);
            parameters[2] = MyShop.SQLServerDAL.Database.MakeInParam("@Password", SqlDbType.NVarChar, 32, model.Password);
            parameters[3] = MyShop.SQLServerDAL.Database.MakeInParam("@Purview", SqlDbType.Int, 4, model.Purview);
            parameters[4] = MyShop.SQLServerDAL.Database.MakeInParam("@RoleName", SqlDbType.NVarChar, 20, model.RoleName);
            parameters[5] = MyShop.SQLServerDAL.Database.MakeInParam("@LastLoginIP", SqlDbType.NVarChar, 15, model.LastLoginIP);
            parameters[6] = MyShop.SQLServerDAL.Database.MakeInParam("@LastLoginTime", SqlDbType.DateTime, 0, model.LastLoginTime);
            parameters[7] = MyShop.SQLServerDAL.Database.MakeInParam("@LastLogoutTime", SqlDbType.DateTime, 0, model.LastLogoutTime);
            parameters[8] = MyShop.SQLServerDAL.Database.MakeInParam("@LoginTimes", SqlDbType.Int, 4, model.LoginTimes);
            parameters[9] = MyShop.SQLServerDAL.Database.MakeInParam("@RndPassword", SqlDbType.NVarChar, 16, model.RndPassword);
            parameters[10] = MyShop.SQLServerDAL.Database.MakeInParam("@EnableMultiLogin", SqlDbType.TinyInt, 2, model.EnableMultiLogin);
            int result;
            try
            {
                // Returns Database.ExecuteNonQuery's result for the UPDATE. A filter that matches
                // no rows does not raise an error here.
                result = Database.ExecuteNonQuery(strSql.ToString(), parameters);
            }
            catch (Exception e)
            {
                throw e;
            }
            return result;
        }


        #endregion  基本方法
    }
}
