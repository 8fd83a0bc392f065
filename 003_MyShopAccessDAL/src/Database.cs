/*
 * Static OLE DB helpers that execute SQL against the database named by the
 * MyShopAccessConnectionString configuration entry. Each family (plain non-query,
 * identity-returning non-query, scalar, DataSet) is a chain of overloads. The short forms fill in
 * CommandType.Text and a null parameter array. The connection-string form opens a new connection
 * inside a using block. The connection form builds the command through PrepareCommand and runs it.
 * PrepareCommand opens a closed connection itself and reports that through mustCloseConnection, so
 * a caller-supplied connection ends in the state it arrived in. MakeParam and its wrappers build
 * parameters for these calls.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Configuration;

namespace MyShop.AccessDAL
{
    /// <summary>
    /// Database 的摘要说明
    /// </summary>
    public sealed class Database : MyShop.IDAL.AbstractDatabase
    {
        /// <summary>
        /// Read once, when the class is first used; every overload that takes no connection relies
        /// on it.
        /// </summary>
        public static string connectionString = ConfigurationManager.ConnectionStrings["MyShopAccessConnectionString"].ConnectionString;

        public Database() { }

        #region ExecuteNonQuery命令
        /// <summary>
        /// 对数据库执行增删改操作，返回受影响的行数。
        /// </summary>
        /// <remarks>
        /// 		给ExecuteNonQuery传递连接和oleDb命令
        /// 		示例：  
        ///  int result = ExecuteNonQuery(connString, System.Data.CommandType.StoredProcedure, "PublishOrders");
        /// 		执行增删改操作。
        /// 		使用示例：  
        /// 		int result = Database.ExecuteNonQuery("SubjectInfoList");
        /// 	</remarks>
        /// <param name="commandText">存储过程名称或oleDb命令。</param>
        /// <returns>返回受影响的行数。</returns> 
        public static int ExecuteNonQuery(string commandText)
        {
            // The typed null array selects the array overload, and PrepareCommand skips a null
            // array, so no parameters are attached.
            OleDbParameter[] parameters = null;
            return ExecuteNonQuery(commandText, parameters);
        }

        /// <summary>
        /// 对数据库执行增删改操作，返回受影响的行数。
        /// </summary>
        /// <remarks>
        /// 		给ExecuteNonQuery传递连接和oleDb命令
        /// 		示例：  
        ///  int result = ExecuteNonQuery(connString, System.Data.CommandType.StoredProcedure, "PublishOrders");
        /// 		执行增删改操作。
        /// 		使用示例：  
        /// 		int result = Database.ExecuteNonQuery("SubjectInfoList");
        /// 	</remarks>
        /// <param name="commandText">存储过程名称或oleDb命令。</param>
        /// <returns>返回受影响的行数。</returns> 
        public static int ExecuteNonQuery(string commandText, OleDbParameter[] parameters)
        {
            // Plain SQL text is assumed; use the CommandType overload for stored procedures.
            return ExecuteNonQuery(CommandType.Text, commandText, parameters);
        }

        /// <summary>
        /// 对数据库执行增删改操作，返回受影响的行数。
        /// </summary>
        /// <remarks>
        /// 		给ExecuteNonQuery传递连接和oleDb命令
        /// 		示例：  
        ///  int result = ExecuteNonQuery(connString, System.Data.CommandType.StoredProcedure, "PublishOrders");
        /// 		执行增删改操作。
        /// 		使用示例：  
        /// 		int result = Database.ExecuteNonQuery(CommandType.Text, "UPDATE Admin SET NewPassword = @Password , Salt = @Salt WHERE UserName = @UserName", database.MakeInParam("@UserName", OleDbType.VarChar, 100, adminInfo.UserName), database.MakeInParam("@Password", OleDbType.VarChar, 100, adminInfo.Password), database.MakeInParam("@Salt", OleDbType.VarChar, 100, adminInfo.Salt));
        ///			或
        /// 		int result = Database.ExecuteNonQuery(CommandType.StoredProcedure, "SubjectInfoList");
        /// 	</remarks>
        /// <param name="commandType">存储过程或oleDb命令类型。</param>
        /// <param name="commandText">存储过程名称或oleDb命令。</param>
        /// <param name="commandParameters">执行命令所需的参数集合。</param>
        /// <returns>返回受影响的行数。</returns>
        public static int ExecuteNonQuery(CommandType commandType, string commandText, params OleDbParameter[] commandParameters)
        {
            // Checked on every call because the field is public, not readonly, and can be
            // reassigned at run time.
            if (string.IsNullOrEmpty(connectionString))
                throw new ArgumentNullException("connectionString");
            // Opened here, so PrepareCommand finds it open and leaves closing to the using block,
            // which also closes it if execution throws.
            using (OleDbConnection connection = new OleDbConnection(connectionString))
            {
                connection.Open();
                return ExecuteNonQuery(connection, commandType, commandText, commandParameters);
            }
        }


        /// <summary>
        /// 针对1个连接执行增删改操作，返回受影响的行数。
        /// </summary>
        /// <remarks>
        /// e.g.:  
        ///  int result = ExecuteNonQuery(connection, System.Data.CommandType.StoredProcedure, "PublishOrders");
        /// </remarks>
        /// <param name="connection">OleDbConnection数据库连接</param>
        /// <param name="commandType">SQL类型</param>
        /// <param name="commandText">SQL语句</param>
        /// <param name="commandParameters">OleDbCommand参数</param>
        /// <returns>返回受影响的行数，如果大等于0表示成功执行，-1执行失败</returns>
        /// 
        public static int ExecuteNonQuery(OleDbConnection connection, CommandType commandType, string commandText, params OleDbParameter[] commandParameters)
        {
            if (connection == null) throw new ArgumentNullException("connection");
            OleDbCommand cmd = new OleDbCommand();
            bool mustCloseConnection = false;
            PrepareCommand(cmd, connection, null, commandType, commandText, commandParameters, out mustCloseConnection);
            // Clearing detaches the parameters from this command; an OleDbParameter can belong to
            // only one parameter collection, so callers can then reuse the same objects in another
            // command.
            int retval = cmd.ExecuteNonQuery();
            cmd.Parameters.Clear();
            // True only when PrepareCommand had to open the connection, so a connection the caller
            // opened stays open.
            if (mustCloseConnection)
                connection.Close();
            return retval;
        }
        
        /// <summary>
        /// 对数据库执行增删改操作，返回受影响的行数
        /// </summary>
        /// <remarks>
        /// e.g.:  
        ///  int result = ExecuteNonQuery(connString, CommandType.StoredProcedure, out int intIdentity, "PublishOrders");
        /// </remarks>
        /// <param name="commandType">存储过程或oleDb命令类型。</param>
        /// <param name="intIdentity">存储所插入记录的ID</param>
        /// <param name="commandText">存储过程名称或oleDb命令。</param>
        /// <param name="commandParameters">执行命令所需的参数集合。</param>
        /// <returns>返回受影响的行数。</returns>
        public static int ExecuteNonQuery(CommandType commandType, out int intIdentity, string commandText, params OleDbParameter[] commandParameters)
        {
            // Uses the shared static connection string.
            return ExecuteNonQuery(connectionString, commandType, out intIdentity, commandText, commandParameters);
        }

        /// <summary>
        /// 对数据库执行增删改操作，返回受影响的行数
        /// </summary>
        /// <remarks>
        /// e.g.:  
        ///  int result = ExecuteNonQuery(connString, CommandType.StoredProcedure, out intIdentity, "PublishOrders");
        /// </remarks>
        /// <param name="connectionString">数据库连接字符串</param>
        /// <param name="commandType">存储过程或oleDb命令类型。</param>
        /// <param name="intIdentity">存储所插入记录的ID</param>
        /// <param name="commandText">存储过程名称或oleDb命令。</param>
        /// <param name="commandParameters">执行命令所需的参数集合。</param>
        /// <returns>返回受影响的行数。</returns>
        public static int ExecuteNonQuery(string connectionString, CommandType commandType, out int intIdentity, string commandText, params OleDbParameter[] commandParameters)
        {
            if (string.IsNullOrEmpty(connectionString))
                throw new ArgumentNullException("connectionString");
            using (OleDbConnection connection = new OleDbConnection(connectionString))
            {
                // Both statements that follow run on this one connection, which the identity
                // lookup depends on.
                connection.Open();
                return ExecuteNonQuery(connection, commandType, out intIdentity, commandText, commandParameters);
            }
        }

        /// <summary>
        /// 针对1个连接执行增删改操作，返回受影响的行数。
        /// </summary>
        /// <remarks>
        /// e.g.:  
        ///  int result = ExecuteNonQuery(connection, System.Data.CommandType.StoredProcedure, out intIdentity, "PublishOrders");
        /// </remarks>
        /// <param name="connection">OleDbConnection数据库连接</param>
        /// <param name="commandType">存储过程或oleDb命令类型。</param>
        /// <param name="intIdentity">存储所插入记录的ID</param>
        /// <param name="commandText">存储过程名称或oleDb命令。</param>
        /// <param name="commandParameters">执行命令所需的参数集合。</param>
        /// <returns>返回受影响的行数，如果大等于0表示成功执行，-1执行失败</returns>
        /// 
        public static int ExecuteNonQuery(OleDbConnection connection, CommandType commandType, out int intIdentity, string commandText, params OleDbParameter[] commandParameters)
        {
            if (connection == null) throw new ArgumentNullException("connection");
            OleDbCommand cmd = new OleDbCommand();
            bool mustCloseConnection = false;
            PrepareCommand(cmd, connection, null, commandType, commandText, commandParameters, out mustCloseConnection);
            int retval = cmd.ExecuteNonQuery();
            cmd.Parameters.Clear();
            // The same command object is reused for a second statement, so its type is forced back
            // to Text in case the first one was a stored procedure.
            cmd.CommandType = CommandType.Text;
            // Must run on the same connection as the insert, since @@identity reports the last
            // identity value generated on that connection; a new connection would not see it.
            cmd.CommandText = "SELECT @@identity";
            intIdentity = Convert.ToInt32(cmd.ExecuteScalar());
            if (mustCloseConnection)
                connection.Close();
            // The out value holds the identity, while the return value is still the row count of
            // the first statement.
            return retval;
        }
        #endregion

        #region ExecuteScalar命令
        /// <remarks>
        /// 执行SQL语句，返回表中第一条记录的第一个字段，给ExecuteScalar传递连接和OleDb命令
        /// 示例：int result = ExecuteScalar(connString,CommandType.Text, cmdText);
        /// </remarks>
        /// <param name="commandText">OleDb命令</param>
        /// <returns>返回表中第一条记录的第一个字段。</returns> 
        public static string ExecuteScalar(string commandText)
        {
            object obj = ExecuteScalar(CommandType.Text, commandText);
            // ExecuteScalar gives null when the query returns no rows, and that becomes an empty
            // string; a NULL field arrives as DBNull, whose ToString also yields an empty string.
            if (obj == null)
            {
                return "";
            }
            return obj.ToString();
        }

        /// <remarks>
        /// 执行SQL语句，返回表中第一条记录的第一个字段，给ExecuteScalar传递连接和OleDb命令
        /// 示例：int result = ExecuteScalar(connString,CommandType.Text, cmdText);
        /// </remarks>
        /// <param name="commandType">sql类型</param>
        /// <param name="commandText">OleDb命令</param>
        /// <returns>返回表中第一条记录的第一个字段。</returns> 

        public static object ExecuteScalar(CommandType commandType, string commandText)
        {
            // Typed null so the params overload receives a null array and attaches nothing.
            OleDbParameter[] parameters = null;
            return ExecuteScalar(commandType, commandText, parameters);
        }

        public static object ExecuteScalar(CommandType commandType, string commandText, params OleDbParameter[] commandParameters)
        {
            if (string.IsNullOrEmpty(connectionString))
                throw new ArgumentNullException("connectionString");
            using (OleDbConnection connection = new OleDbConnection(connectionString))
            {
                connection.Open();
                return ExecuteScalar(connection, commandType, commandText, commandParameters);
            }
        }

        /// <summary>		 
        /// 用现有的数据库连接执行一个sql命令（不返回数据集）
        /// </summary>
        /// <param name="connection">一个现有的数据库连接</param>
        /// <param name="commandType">Sql命令类型</param>
        /// <param name="commandText">Sql语句</param>
        /// <param name="commandParameters">执行命令所需的参数集合。</param>
        /// <returns>返回表中第一条记录的第一个字段。</returns>
        public static object ExecuteScalar(OleDbConnection connection, CommandType commandType, string commandText, params OleDbParameter[] commandParameters)
        {
            if (connection == null) throw new ArgumentNullException("connection");
            OleDbCommand cmd = new OleDbCommand();
            bool mustCloseConnection = false;
            PrepareCommand(cmd, connection, null, commandType, commandText, commandParameters, out mustCloseConnection);
            // Only the first column of the first row is returned; any other rows and columns are
            // ignored.
            object retval = cmd.ExecuteScalar();
            cmd.Parameters.Clear();
            if (mustCloseConnection)
                connection.Close();
            return retval;
        }
        #endregion

        #region ExecuteDataSet命令
        /// <remarks>
        /// 执行SQL语句或存储过程，将所得结果集填充到DataSet中
        /// 示例：DataSet ds = ExecuteDataSet("SELECT * FROM authors");
        /// </remarks>
        /// <param name="commandText">SQL语句</param>
        public static DataSet ExecuteDataSet(string commandText)
        {
            // Typed null array, skipped later by PrepareCommand.
            OleDbParameter[] parameters = null;
            return ExecuteDataSet(commandText, parameters);
        }

        /// <remarks>
        /// 执行SQL语句或存储过程，将所得结果集填充到DataSet中
        /// 示例：DataSet ds = ExecuteDataSet("SELECT * FROM authors");
        /// </remarks>
        /// <param name="commandText">SQL语句</param>
        /// <param name="parameters">执行所需的参数。</param>
        public static DataSet ExecuteDataSet(string commandText, OleDbParameter[] parameters)
        {
            // Empty text returns null here, before PrepareCommand would throw
            // ArgumentNullException for it.
            if (string.IsNullOrEmpty(commandText))
                return null;
            return ExecuteDataSet(CommandType.Text, commandText, parameters);
        }

        /// <summary>
        /// 执行SQL语句或存储过程，将所得结果集填充到DataSet中
        /// </summary>
        /// <remarks>
        /// e.g.:  
        ///  DataSet ds=ExecuteDataSet(connString, CommandType.StoredProcedure, "PublishOrders");
        /// </remarks>
        /// <param name="commandType">Sql命令类型</param>
        /// <param name="commandText">Sql语句</param>
        /// <param name="commandParameters">执行命令所需的参数集合。</param>
        /// <returns>包含结果的DataSet</returns>
        public static DataSet ExecuteDataSet(CommandType commandType, string commandText, params OleDbParameter[] commandParameters)
        {
            if (string.IsNullOrEmpty(connectionString))
                throw new ArgumentNullException("connectionString");
            using (OleDbConnection connection = new OleDbConnection(connectionString))
            {
                // PrepareCommand therefore sees an open connection and leaves closing to this
                // using block.
                connection.Open();
                return ExecuteDataSet(connection, commandType, commandText, commandParameters);
            }
        }

        /// <summary>
        /// 执行SQL语句或存储过程，将所得结果集填充到DataSet中
        /// </summary>
        /// <remarks>
        /// e.g.:  
        ///  DataSet ds=ExecuteDataSet(connection, CommandType.StoredProcedure, "PublishOrders");
        /// </remarks>
        /// <param name="connection">数据库连接</param>
        /// <param name="commandType">Sql命令类型，存储过程，SQL命令</param>
        /// <param name="commandText">Sql语句</param>
        /// <param name="commandParameters">执行命令所需的参数集合。</param>
        /// <returns>包含结果的DataSet</returns>
        public static DataSet ExecuteDataSet(OleDbConnection connection, CommandType commandType, string commandText, params OleDbParameter[] commandParameters)
        {
            if (connection == null) throw new ArgumentNullException("connection");
            OleDbCommand cmd = new OleDbCommand();
            bool mustCloseConnection = false;
            PrepareCommand(cmd, connection, null, commandType, commandText, commandParameters, out mustCloseConnection);
            // The adapter fills from an already open connection and leaves it open; each result
            // set becomes one table, named Table, Table1 and so on.
            using (OleDbDataAdapter da = new OleDbDataAdapter(cmd))
            {
                DataSet ds = new DataSet();
                da.Fill(ds);
                cmd.Parameters.Clear();
                if (mustCloseConnection)
                    connection.Close();
                return ds;
            }
        }
        #endregion

        #region MakeInParam返回一个参数
        /// <summary>
        /// 返回参数对象
        /// </summary>
        public static OleDbParameter MakeInParam(string ParamName, OleDbType DbType, int Size, object Value)
        {
            // Input parameter; a null Value is later turned into DBNull by AttachParameters.
            return MakeParam(ParamName, DbType, Size, ParameterDirection.Input, Value);
        }


        /// <summary>
        /// 返回存储过程输出参数对象
        /// </summary>
        public static OleDbParameter MakeOutParam(string ParamName, OleDbType DbType, int Size)
        {
            // Value stays unset, so the provider fills it in after execution.
            return MakeParam(ParamName, DbType, Size, ParameterDirection.Output, null);
        }

        /// <summary>
        /// 返回参数
        /// </summary>
        public static OleDbParameter MakeParam(string ParamName, OleDbType DbType, Int32 Size, ParameterDirection Direction, object Value)
        {
            OleDbParameter param;
            // A positive Size is applied, e.g. VarChar with 100 gives a 100-character parameter; 0
            // or a negative Size leaves the size to the provider.
            if (Size > 0)
                param = new OleDbParameter(ParamName, DbType, Size);
            else
                param = new OleDbParameter(ParamName, DbType);
            param.Direction = Direction;
            // The assignment is skipped only for an output parameter with no value; every other
            // direction gets the value, even when it is null.
            if (!(Direction == ParameterDirection.Output && Value == null))
                param.Value = Value;
            return param;
        }
        #endregion

        #region 内部方法：PrepareCommand和AttachParameters
        /// <summary>
        /// 预处理用户提供的命令，数据库连接/事务/命令类型/参数
        /// </summary>
        private static void PrepareCommand(OleDbCommand command, OleDbConnection connection, OleDbTransaction transaction, CommandType commandType, string commandText, OleDbParameter[] commandParameters, out bool mustCloseConnection)
        {
            if (command == null) throw new ArgumentNullException("command");
            // Null or empty text is refused before anything touches the connection.
            if (commandText == null || commandText.Length == 0) throw new ArgumentNullException("commandText");
            // Handles callers that pass a closed connection; the out flag tells them to close it
            // again after execution.
            if (connection.State != ConnectionState.Open)
            {
                mustCloseConnection = true;
                connection.Open();
            }
            else
            {
                mustCloseConnection = false;
            }

            command.Connection = connection;
            command.CommandText = commandText;

            if (transaction != null)
            {
                // A transaction whose Connection is null has already been committed or rolled back
                // and cannot be attached.
                if (transaction.Connection == null)
                    throw new System.ArgumentException("The transaction was rollbacked or commited, please provide an open transaction.", "transaction");
                command.Transaction = transaction;
            }
            command.CommandType = commandType;

            // A null array attaches nothing, which is how the parameterless overloads run.
            if (commandParameters != null)
            {
                AttachParameters(command, commandParameters);
            }
            return;
        }


        /// <summary>
        /// 将参数集合添加到命令
        /// </summary>
        private static void AttachParameters(OleDbCommand command, OleDbParameter[] commandParameters)
        {
            if (command == null) throw new ArgumentNullException("command");
            if (commandParameters != null)
            {
                foreach (OleDbParameter p in commandParameters)
                {
                    // Null entries in the array are skipped rather than added.
                    if (p != null)
                    {
                        // 检查未分配值的输入参数,将其分配以DBNull.Value.
                        if ((p.Direction == ParameterDirection.InputOutput || p.Direction == ParameterDirection.Input) &&
                            (p.Value == null))
                        {
                            p.Value = DBNull.Value;
                        }
                        // Output and ReturnValue parameters are added unchanged, keeping any unset
                        // Value.
                        command.Parameters.Add(p);
                    }
                }
            }
        }
        #endregion

    }
}
