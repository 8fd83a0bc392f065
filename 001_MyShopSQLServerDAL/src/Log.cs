/*
 * Reads and writes system log rows in a SQL Server table whose name is fixed when the object is
 * built: the default name, or the configured table prefix followed by "Log". Add and Update send
 * the LogInfo fields as typed parameters, while Delete, Exist and the filtered GetDataSet paste
 * the caller's filter text straight after WHERE. Add appends SELECT @@IDENTITY to its insert so
 * the same batch returns the new row's key. GetModel turns a returned DataRow back into a LogInfo,
 * and DeleteLogBeforeTwoDays is simply Delete with a fixed date condition.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using MyShop.Model;
using MyShop.IDAL;

namespace MyShop.SQLServerDAL
{
	/// <summary>
	/// 系统日志
	/// </summary>
    public class Log : MyShop.IDAL.ILog
	{
      
         /// <summary>
         /// Used only by the constructor to read TablePrefix; a new ConfigInfo is made for every
         /// Log instance.
         /// </summary>
         ConfigInfo configInfo = new MyShop.Model.ConfigInfo();

        /// <summary>
        /// Kept when the configured prefix is empty or all whitespace.
        /// </summary>
        string tableName = "Obsavia_Log";

        public Log()
        {
            // Whitespace is trimmed only for this test; a non-blank prefix is prepended as is, so
            // a prefix of "Shop_" gives the table "Shop_Log".
            if (!string.IsNullOrEmpty(configInfo.TablePrefix.Trim()))
                tableName = configInfo.TablePrefix + "Log";
        }


        #region ILog 成员

        /// <summary>
        /// Returns the identity value of the inserted row, or -1 when the model is null or anything
        /// in the insert or read-back fails.
        /// </summary>
        public int Add(MyShop.Model.LogInfo model)
        {
            if (model == null)
            {
                return -1;
            }
            int result;
            // The identity query runs in the same batch, so its value is the first cell of the
            // first table in the DataSet that comes back.
            string sql = @"insert into " + tableName + @"(LogType,ChannelID,LogTime,UserName,UserIP,LogContent,ScriptName,PostString)  values(@LogType,@ChannelID,@LogTime,@UserName,@UserIP,@LogContent,@ScriptName,@PostString); SELECT @@IDENTITY  ";

            // The indexes used below must match this order; adding a column means adding it here,
            // in the SQL and in the assignments at the same position.
            SqlParameter[] parameters = {
			    new SqlParameter("@LogType",SqlDbType.Int)
			    ,new SqlParameter("@ChannelID",SqlDbType.Int)
			    ,new SqlParameter("@LogTime",SqlDbType.DateTime)
			    ,new SqlParameter("@UserName",SqlDbType.NVarChar)
			    ,new SqlParameter("@UserIP",SqlDbType.NVarChar)
			    ,new SqlParameter("@LogContent",SqlDbType.NVarChar)
			    ,new SqlParameter("@ScriptName",SqlDbType.NVarChar)
			    ,new SqlParameter("@PostString",SqlDbType.NVarChar)};
            parameters[0].Value = model.LogType;
            parameters[1].Value = model.ChannelID;
            // The model value is assigned as it is; GetModel fills LogTime from the column's
            // string form, so a round trip passes the time through text.
            parameters[2].Value = model.LogTime;
            parameters[3].Value = model.UserName;
            parameters[4].Value = model.UserIP;
            parameters[5].Value = model.LogContent;
            parameters[6].Value = model.ScriptName;
            parameters[7].Value = model.PostString;

            try
            {
                // A database error, an empty result or a value that cannot be converted all fall
                // into the catch, so callers only ever see -1 and no exception.
                result = Convert.ToInt32(Database.ExecuteDataSet(sql, parameters).Tables[0].Rows[0][0]);
            }
            catch
            {
                result = -1;
            }

            return result;
        }

        /// <summary>
        /// A null filter throws on Trim before any SQL is built, while an empty or whitespace
        /// filter leaves out WHERE and deletes every row in the table.
        /// </summary>
        public int Delete(string filter)
        {
            int result = -1;
            string sql = "delete from " + tableName;
            if (!string.IsNullOrEmpty(filter.Trim()))
            {
                sql += "  where  " + filter;
            }
            try
            {
                // Returns whatever Database.ExecuteNonQuery returns; any exception is passed on to
                // the caller.
                result = Database.ExecuteNonQuery(sql);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return result;
        }

        /// <summary>
        /// True when the query returns at least one row; a null or empty filter checks whether the
        /// table has any rows at all.
        /// </summary>
        public bool Exist(string filter)
        {
            bool result = false;
            string sql = "select * from " + tableName;
            if (!string.IsNullOrEmpty(filter))
            {
                sql += "  where  " + filter;
            }
            try
            {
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

        /// <summary>
        /// Loads every row of the log table; the empty DataSet created first is always replaced or
        /// an exception is rethrown.
        /// </summary>
        public DataSet GetDataSet()
        {
            string sql = "select * from " + tableName;
            DataSet ds = new DataSet();
            try
            {
                ds = Database.ExecuteDataSet(sql);
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
            return ds;
        }

        /// <summary>
        /// A null or empty filter returns null rather than the whole table, unlike Exist and the
        /// parameterless overload.
        /// </summary>
        public DataSet GetDataSet(string filter)
        {
            if (string.IsNullOrEmpty(filter))
                return null;
            string sql = "select * from " + tableName + " where " + filter;
            DataSet ds = new DataSet();
            try
            {
                ds = Database.ExecuteDataSet(sql);
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
            return ds;
        }

        /// <summary>
        /// Empty column text, which is also what a DBNull value gives from ToString, leaves that
        /// property at the value LogInfo's constructor gave it; a NULL ChannelID, for example, is
        /// skipped instead of failing Convert.ToInt32.
        /// </summary>
        public MyShop.Model.LogInfo GetModel(DataRow dr)
        {
            if (dr == null)
                return null;
            MyShop.Model.LogInfo model = new MyShop.Model.LogInfo();
            

            if (dr["LogID"].ToString() != "")
                model.LogID = Convert.ToInt32(dr["LogID"]);
            if (dr["LogType"].ToString() != "")
                model.LogType = Convert.ToInt32(dr["LogType"]);
            if (dr["ChannelID"].ToString() != "")
                model.ChannelID = Convert.ToInt32(dr["ChannelID"]);
            if (dr["LogTime"].ToString() != "")
                model.LogTime = dr["LogTime"].ToString();
            if (dr["UserName"].ToString() != "")
                model.UserName = dr["UserName"].ToString();
            if (dr["UserIP"].ToString() != "")
                model.UserIP = dr["UserIP"].ToString();
            if (dr["LogContent"].ToString() != "")
                model.LogContent = dr["LogContent"].ToString();
            if (dr["ScriptName"].ToString() != "")
                model.ScriptName = dr["ScriptName"].ToString();
            if (dr["PostString"].ToString() != "")
                model.PostString = dr["PostString"].ToString();

            return model;
        }

        /// <summary>
        /// Runs the caller's whole SQL text without using tableName, so it can read any table; null
        /// or empty text returns null.
        /// </summary>
        public DataSet Query(string sql)
        {
            if (string.IsNullOrEmpty(sql))
                return null;
            DataSet ds = new DataSet();
            try
            {
                ds = Database.ExecuteDataSet(sql);
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
            return ds;
        }

        /// <summary>
        /// Overwrites all eight columns of every row matching the filter, so the model must carry
        /// the full record and not only changed fields; an empty filter throws so that an update
        /// never runs without a WHERE clause.
        /// </summary>
        public int Update(MyShop.Model.LogInfo model, string filter)
        {
            if (string.IsNullOrEmpty(filter))
            {
                throw new Exception("The 'filter' can not be null!");
            }
            int result;
            string sql = @"update " + tableName + @" set  LogType=@LogType,ChannelID=@ChannelID,LogTime=@LogTime,UserName=@UserName,UserIP=@UserIP,LogContent=@LogContent,ScriptName=@ScriptName,PostString=@PostString  where " + filter;

            SqlParameter[] parameters = {
			    new SqlParameter("@LogType",SqlDbType.Int)
			    ,new SqlParameter("@ChannelID",SqlDbType.Int)
			    ,new SqlParameter("@LogTime",SqlDbType.DateTime)
			    ,new SqlParameter("@UserName",SqlDbType.NVarChar)
			    ,new SqlParameter("@UserIP",SqlDbType.NVarChar)
			    ,new SqlParameter("@LogContent",SqlDbType.NVarChar)
			    ,new SqlParameter("@ScriptName",SqlDbType.NVarChar)
			    ,new SqlParameter("@PostString",SqlDbType.NVarChar)};
            parameters[0].Value = model.LogType;
            parameters[1].Value = model.ChannelID;
            parameters[2].Value = model.LogTime;
            parameters[3].Value = model.UserName;
            parameters[4].Value = model.UserIP;
            parameters[5].Value = model.LogContent;
            parameters[6].Value = model.ScriptName;
            parameters[7].Value = model.PostString;

            try
            {
                result = Database.ExecuteNonQuery(sql, parameters);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return result;
        }

        #endregion

        /// <summary>
        ///  删除两天之前的所有日志
        /// </summary>
        /// <returns></returns>
        public int DeleteLogBeforeTwoDays()
        {
            // datediff with d counts calendar-day boundaries, so only rows more than two
            // boundaries back are deleted: if today is the 10th, a row from the 7th gives 3 and is
            // removed, a row from the 8th gives 2 and stays.
            return this.Delete("  datediff(d,logtime,getdate()) > 2 ");
        }
    }
}
