/*
 * Stores and reads log entries in the log table through the shared Database helper, and purges old
 * entries. The constructor fixes the table name from the configured prefix, and every statement is
 * built by joining that name with either fixed column lists or a caller-supplied where condition.
 * Inserts and updates bind LogInfo fields as OleDb parameters filled by array index. Reads return
 * a DataSet that GetModel turns into LogInfo one row at a time. DeleteLogBeforeTwoDays reuses
 * Delete with a fixed date condition, so it follows the same rules as any other delete.
 */
#region

using System;
using System.Data;
using System.Data.OleDb;
using MyShop.IDAL;
using MyShop.Model;

#endregion

namespace MyShop.AccessDAL
{
    /// <summary>
    /// Log 数据访问
    /// </summary>
    public class Log : ILog
    {
        private ConfigInfo configInfo = new ConfigInfo();
        /// <summary>
        /// Name used when no prefix is configured; the constructor may replace it.
        /// </summary>
        private string tableName = "Obsavia_Log";

        #region 构造函数

        /// <summary>
        /// 默认构造函数
        /// </summary>
        public Log()
        {
            // TablePrefix must not be null, since Trim is called on it. A blank prefix keeps the
            // default name. Otherwise a prefix of Shop_ gives Shop_Log.
            if (!string.IsNullOrEmpty(configInfo.TablePrefix.Trim())) tableName = configInfo.TablePrefix + "Log";
        }

        #endregion

        #region ILog 成员

        /// <summary>
        /// 增加一条记录
        /// </summary>
        /// <returns>主键ID</returns>
        public int Add(LogInfo model)
        {
            // A null model returns -1 and sends nothing to the database.
            if (model == null)
                return -1;

            string sql =
                "insert into " + tableName +
                "(LogType,ChannelID,LogTime,UserName,UserIP,LogContent,ScriptName,PostString)" +
                "  values(@LogType,@ChannelID,@LogTime,@UserName,@UserIP,@LogContent,@ScriptName,@PostString)  ";
            // Created without sizes or values; the values are filled in by index just below.
            OleDbParameter[] parameters ={
                                             new OleDbParameter("@LogType", OleDbType.Integer),
                                             new OleDbParameter("@ChannelID", OleDbType.Integer),
                                             new OleDbParameter("@LogTime", OleDbType.DBTimeStamp),
                                             new OleDbParameter("@UserName", OleDbType.VarWChar),
                                             new OleDbParameter("@UserIP", OleDbType.VarWChar),
                                             new OleDbParameter("@LogContent", OleDbType.VarWChar),
                                             new OleDbParameter("@ScriptName", OleDbType.VarWChar),
                                             new OleDbParameter("@PostString", OleDbType.VarWChar)
                                         };
            // Indexes 0 to 7 must follow both this array and the column list of the insert.
            // Because OleDb binds by position, swapping two lines would silently store values in
            // each other's columns whenever their types are compatible.
            parameters[0].Value = model.LogType;
            parameters[1].Value = model.ChannelID;
            parameters[2].Value = model.LogTime;
            parameters[3].Value = model.UserName;
            parameters[4].Value = model.UserIP;
            parameters[5].Value = model.LogContent;
            parameters[6].Value = model.ScriptName;
            parameters[7].Value = model.PostString;
            int newID = 0;
            try
            {
                // The new ID is taken from the out argument and returned as is.
                Database.ExecuteNonQuery(CommandType.Text, out newID, sql, parameters);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return newID;
        }

        /// <summary>
        /// 删除记录
        /// </summary>
        public int Delete(string filter)
        {
            int rValue = -1;
            string sql = "delete from " + tableName;
            // filter must not be null. An empty or blank filter deletes every log row.
            if (!string.IsNullOrEmpty(filter.Trim()))
            {
                sql += "  where  " + filter;
            }

            try
            {
                rValue = Database.ExecuteNonQuery(sql);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return rValue;
        }

        /// <summary>
        /// 检查记录是否存在
        /// </summary>
        public bool Exist(string filter)
        {
            bool rValue = false;
            // Loads all matching rows just to see whether the first table holds at least one. An
            // empty filter tests whether the table has any row.
            string sql = "select * from " + tableName;
            if (!string.IsNullOrEmpty(filter))
            {
                sql += "  where  " + filter;
            }
            try
            {
                var ds = Database.ExecuteDataSet(sql);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    rValue = true;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return rValue;
        }

        /// <summary>
        /// 获取数据记录
        /// </summary>
        public DataSet GetDataSet()
        {
            // No where clause, so the whole log table is read into memory.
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

        /// <summary>
        /// 获取数据记录
        /// </summary>
        public DataSet GetDataSet(string filter)
        {
            // An empty or null filter returns null, not every row.
            if (string.IsNullOrEmpty(filter)) return null;

            string sql = "select * from " + tableName + " where " + filter;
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

        public LogInfo GetModel(DataRow dr)
        {
            if (dr == null)
                return null;

            LogInfo model = new LogInfo();

            // DBNull fields turn into empty strings and are skipped, so the model keeps its
            // defaults for them. The integer columns go through Convert.ToInt32.
            if (dr["LogID"].ToString() != "")
                model.LogID = Convert.ToInt32(dr["LogID"]);
            if (dr["LogType"].ToString() != "")
                model.LogType = Convert.ToInt32(dr["LogType"]);
            if (dr["ChannelID"].ToString() != "")
                model.ChannelID = Convert.ToInt32(dr["ChannelID"]);
            // LogTime is read back as text. A date value is formatted by ToString in the current
            // culture.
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
        /// 执行一个SQL查询语句
        /// </summary>
        /// <returns>查询结果数据集</returns>
        public DataSet Query(string sql)
        {
            // Runs arbitrary statement text against the same connection helper. Empty text returns
            // null.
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

        public int Update(LogInfo model, string filter)
        {
            // Without a filter the update would touch every row, so it is refused with an
            // exception. model must not be null.
            if (string.IsNullOrEmpty(filter))
            {
                throw (new Exception("The 'filter' can not be null!"));
            }

            int rValue;
            string sql;
            sql =
                "update " + tableName +
                " set  LogType=@LogType,ChannelID=@ChannelID,LogTime=@LogTime,UserName=@UserName,UserIP=@UserIP,LogContent=@LogContent,ScriptName=@ScriptName,PostString=@PostString  where " +
                filter;
            // Positions must match the order of the set clause, since OleDb ignores parameter
            // names.
            OleDbParameter[] parameters ={
                                             new OleDbParameter("@LogType", OleDbType.Integer),
                                             new OleDbParameter("@ChannelID", OleDbType.Integer),
                                             new OleDbParameter("@LogTime", OleDbType.DBTimeStamp),
                                             new OleDbParameter("@UserName", OleDbType.VarWChar),
                                             new OleDbParameter("@UserIP", OleDbType.VarWChar),
                                             new OleDbParameter("@LogContent", OleDbType.VarWChar),
                                             new OleDbParameter("@ScriptName", OleDbType.VarWChar),
                                             new OleDbParameter("@PostString", OleDbType.VarWChar)
                                         };
            // Same index mapping as in Add. Any reordering must be made here, in the array and in
            // the set clause together.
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
                rValue = Database.ExecuteNonQuery(sql, parameters);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return rValue;
        }

        #endregion

        /// <summary>
        /// 清理过期日志（2天前）
        /// </summary>
        public int DeleteLogBeforeTwoDays()
        {
            // DateDiff with 'd' counts day boundaries between logtime and now. An entry from day 1
            // checked on day 4 gives 3, which is over 2, so it is deleted. An entry from day 2
            // gives 2 and is kept. The result is whatever Delete returns.
            return Delete("  DateDiff('d',logtime,now()) > 2 ");
        }
    }
}
