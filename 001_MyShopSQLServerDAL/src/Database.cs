/*
 * Runs SQL text and stored procedures against SQL Server. Every call opens a fresh connection from
 * one configured connection string and closes it when the call returns. Every public method
 * funnels through PrepareCommand, which opens the connection, builds the command and attaches the
 * non-null parameters. The result is then read as an affected-row count, a single value as text, a
 * DataSet or a procedure return value. MakeInParam builds the input parameters these methods take.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;

namespace MyShop.SQLServerDAL
{
    /// <summary>
    /// SQL Server 数据库访问类
    /// </summary>
    public sealed class Database : AbstractDatabase
    {
        /// <summary>
        /// Read once, when the type is first used. If the MyShopSqlConnectionString entry is absent
        /// from configuration, the indexer returns null and the type initializer throws, so every
        /// method of the class fails.
        /// </summary>
        public static string connectionString = ConfigurationManager.ConnectionStrings["MyShopSqlConnectionString"].ConnectionString;

        public Database() { }

        #region ExecuteNonQuery命令
        /// <summary>
        /// 对数据库执行增删改操作，返回受影响的行数。
        /// </summary>
        /// <param name="commandText">Sql命令。</param>
        public static int ExecuteNonQuery(string commandText)
        {
            SqlParameter[] parameters = null;
            return ExecuteNonQuery(commandText, parameters);
        }

        /// <summary>
        /// 对数据库执行带参数的增删改操作，返回受影响的行数。
        /// </summary>
        /// <param name="commandText">Sql命令。</param>
        /// <param name="parameters">执行所需的参数。</param>
        public static int ExecuteNonQuery(string commandText, SqlParameter[] parameters)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                SqlCommand cmd = PrepareCommand(connection, CommandType.Text, commandText, parameters);
                int retval = cmd.ExecuteNonQuery();
                // A SqlParameter can belong to only one parameter collection at a time, so
                // clearing it here lets the caller reuse the same objects in a later command.
                cmd.Parameters.Clear();
                return retval;
            }
        }
        #endregion

        #region ExecuteScalar命令
        /// <summary>
        /// 执行SQL语句，返回表中第一条记录的第一个字段，无记录时返回空字符串。
        /// </summary>
        /// <param name="commandText">Sql命令</param>
        public static string ExecuteScalar(string commandText)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                // ExecuteScalar yields null when the query returns no rows. A NULL first field
                // comes back as DBNull, whose ToString is also empty, so both cases give the
                // caller an empty string.
                object obj = PrepareCommand(connection, CommandType.Text, commandText, null).ExecuteScalar();
                if (obj == null)
                {
                    return "";
                }
                return obj.ToString();
            }
        }
        #endregion

        #region ExecuteDataSet命令
        /// <summary>
        /// 执行SQL语句，将所得结果集填充到DataSet中
        /// </summary>
        /// <param name="commandText">SQL语句</param>
        public static DataSet ExecuteDataSet(string commandText)
        {
            SqlParameter[] parameters = null;
            return ExecuteDataSet(commandText, parameters);
        }

        /// <summary>
        /// 执行带参数的SQL语句，将所得结果集填充到DataSet中
        /// </summary>
        /// <param name="commandText">SQL语句</param>
        /// <param name="parameters">执行所需的参数。</param>
        public static DataSet ExecuteDataSet(string commandText, SqlParameter[] parameters)
        {
            // Null or empty text returns null without touching the database, so callers must check
            // for null before reading Tables.
            if (string.IsNullOrEmpty(commandText))
                return null;
            return ExecuteDataSet(CommandType.Text, commandText, parameters);
        }

        /// <summary>
        /// 执行SQL语句或存储过程，将所得结果集填充到DataSet中
        /// </summary>
        private static DataSet ExecuteDataSet(CommandType commandType, string commandText, SqlParameter[] parameters)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                SqlCommand cmd = PrepareCommand(connection, commandType, commandText, parameters);
                using (SqlDataAdapter da = new SqlDataAdapter(cmd))
                {
                    DataSet ds = new DataSet();
                    // Fill finds the connection already open and leaves it open; the outer using
                    // closes it. Each result set becomes its own table, named Table, Table1 and so
                    // on.
                    da.Fill(ds);
                    cmd.Parameters.Clear();
                    return ds;
                }
            }
        }
        #endregion

        #region RunProc执行存储过程
        /// <summary>
        /// 执行存储过程，返回存储过程的返回值(RETURN)
        /// </summary>
        /// <param name="procName">存储过程名称</param>
        /// <param name="parameters">存储过程参数</param>
        public static int RunProc(string procName, SqlParameter[] parameters)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                SqlCommand cmd = PrepareCommand(connection, CommandType.StoredProcedure, procName, parameters);
                // Added after the caller's parameters. SQL Server returns 0 when the procedure
                // ends without an explicit RETURN value.
                SqlParameter returnValue = cmd.Parameters.Add("ReturnValue", SqlDbType.Int);
                returnValue.Direction = ParameterDirection.ReturnValue;
                cmd.ExecuteNonQuery();
                cmd.Parameters.Clear();
                // The local reference still holds the value even though Clear has detached the
                // parameter from the command.
                return (int)returnValue.Value;
            }
        }

        /// <summary>
        /// 执行存储过程，将所得结果集填充到DataSet中
        /// </summary>
        /// <param name="procName">存储过程名称</param>
        /// <param name="parameters">存储过程参数</param>
        /// <param name="ds">结果集</param>
        public static void RunProc(string procName, SqlParameter[] parameters, out DataSet ds)
        {
            // Shares the private overload with ExecuteDataSet, but uses the stored-procedure
            // command type and skips the empty-text check.
            ds = ExecuteDataSet(CommandType.StoredProcedure, procName, parameters);
        }
        #endregion

        #region MakeInParam返回一个参数
        /// <summary>
        /// 返回输入参数对象，Size大于0时才设置长度
        /// </summary>
        public static SqlParameter MakeInParam(string ParamName, SqlDbType DbType, int Size, object Value)
        {
            SqlParameter param;
            // A Size of 0 or below leaves the size unset, for example MakeInParam("@Id",
            // SqlDbType.Int, 0, 5) for a fixed-width type.
            if (Size > 0)
                param = new SqlParameter(ParamName, DbType, Size);
            else
                param = new SqlParameter(ParamName, DbType);
            param.Value = Value;
            return param;
        }
        #endregion

        #region 内部方法：PrepareCommand
        /// <summary>
        /// 打开连接，生成命令并附加参数，未分配值的参数以DBNull.Value代替
        /// </summary>
        private static SqlCommand PrepareCommand(SqlConnection connection, CommandType commandType, string commandText, SqlParameter[] parameters)
        {
            // Opening the connection here means the caller owns it and must dispose it, which
            // every caller does through its using block.
            connection.Open();
            SqlCommand command = new SqlCommand(commandText, connection);
            command.CommandType = commandType;
            if (parameters != null)
            {
                foreach (SqlParameter p in parameters)
                {
                    if (p != null)
                    {
                        // This writes DBNull into the caller's own parameter object, so that
                        // object keeps DBNull if it is used again.
                        if (p.Value == null)
                        {
                            p.Value = DBNull.Value;
                        }
                        command.Parameters.Add(p);
                    }
                }
            }
            return command;
        }
        #endregion
    }
}
