// Stand-in for the Jet OLE DB provider (System.Data.OleDb) over SQLite: runs one Jet SQL statement,
// rewritten by SqliteDatabase.Rewrite, with the parameters bound by position.
using System.Collections.Generic;
using System.Data.Common;
using System.Globalization;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;
using StandIn;

namespace System.Data.OleDb
{
    /// <summary>
    /// One SQL statement against an OleDbConnection; results come back as typed in-memory rows.
    /// </summary>
    public sealed class OleDbCommand : DbCommand
    {
        private string commandText = "";
        private CommandType commandType = CommandType.Text;
        private int commandTimeout = 30;
        private bool designTimeVisible = true;
        private UpdateRowSource updatedRowSource = UpdateRowSource.Both;
        private OleDbConnection connection;
        private OleDbTransaction transaction;
        private OleDbParameterCollection parameters = new OleDbParameterCollection();

        public override string CommandText { get { return commandText; } set { commandText = value; } }
        public override int CommandTimeout { get { return commandTimeout; } set { commandTimeout = value; } }
        public override CommandType CommandType { get { return commandType; } set { commandType = value; } }
        public override bool DesignTimeVisible { get { return designTimeVisible; } set { designTimeVisible = value; } }
        public override UpdateRowSource UpdatedRowSource { get { return updatedRowSource; } set { updatedRowSource = value; } }
        protected override DbConnection DbConnection { get { return connection; } set { connection = (OleDbConnection)value; } }
        protected override DbParameterCollection DbParameterCollection { get { return parameters; } }
        protected override DbTransaction DbTransaction { get { return transaction; } set { transaction = (OleDbTransaction)value; } }

        /// <summary>
        /// This does nothing here, whereas System.Data.OleDb's Cancel tries to stop a command that
        /// is running on the provider.
        /// </summary>
        public override void Cancel()
        {
        }

        /// <summary>
        /// This does nothing here, whereas System.Data.OleDb's Prepare asks the provider to prepare
        /// the statement.
        /// </summary>
        public override void Prepare()
        {
        }

        protected override DbParameter CreateDbParameter()
        {
            return new OleDbParameter();
        }

        public override int ExecuteNonQuery()
        {
            using (SqliteCommand c = ToSqlite())
                return c.ExecuteNonQuery();
        }

        public override object ExecuteScalar()
        {
            using (DbDataReader r = ExecuteDbDataReader(CommandBehavior.Default))
                return r.Read() ? r.GetValue(0) : null;
        }

        /// <summary>
        /// Reads all rows, types each column from its declared type and values, and returns them as a reader.
        /// </summary>
        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            // Every row is read into a DataTable before a reader is returned, whereas the OleDb
            // data reader streams rows from the provider as they are read.
            DataTable t = new DataTable();
            using (SqliteCommand c = ToSqlite())
            using (SqliteDataReader r = c.ExecuteReader())
            {
                string[] decl = new string[r.FieldCount];
                for (int i = 0; i < decl.Length; i++)
                    decl[i] = r.GetDataTypeName(i).ToLowerInvariant();
                List<object[]> rows = new List<object[]>();
                while (r.Read())
                {
                    object[] v = new object[r.FieldCount];
                    r.GetValues(v);
                    rows.Add(v);
                }
                for (int i = 0; i < decl.Length; i++)
                {
                    string name = r.GetName(i);
                    for (int k = 1; t.Columns.Contains(name); k++)
                        name = r.GetName(i) + k;
                    t.Columns.Add(name, ColumnType(decl[i], rows, i));
                }
                DateTime d;
                foreach (object[] v in rows)
                {
                    for (int i = 0; i < v.Length; i++)
                    {
                        if (v[i] is string && t.Columns[i].DataType == typeof(DateTime) && SqliteDatabase.TryDate((string)v[i], out d))
                            v[i] = d;
                        else if (!(v[i] is DBNull))
                            v[i] = Convert.ChangeType(v[i], t.Columns[i].DataType, CultureInfo.InvariantCulture);
                    }
                    t.Rows.Add(v);
                }
            }
            // CloseConnection closes the connection as soon as reading ends, not when the returned
            // reader is closed as it does in ADO.NET.
            if ((behavior & CommandBehavior.CloseConnection) != 0)
                connection.Close();
            return t.CreateDataReader();
        }

        /// <summary>
        /// Column type like Jet's: text, DateTime, decimal (money), double or int, as the declared type and the values allow.
        /// </summary>
        private static Type ColumnType(string decl, List<object[]> rows, int i)
        {
            bool real = false, text = false, big = false, date = true;
            DateTime d;
            foreach (object[] row in rows)
            {
                object v = row[i];
                real |= v is double;
                text |= v is string;
                big |= v is long && (long)v != (int)(long)v;
                date &= v is DBNull || v is string && SqliteDatabase.TryDate((string)v, out d);
            }
            if (decl.Contains("char") || decl.Contains("text"))
                return typeof(string);
            if (decl.Contains("date") || decl.Contains("time"))
                return date ? typeof(DateTime) : typeof(string);
            if (text)
                return typeof(string);
            if (decl.Contains("money") || decl.Contains("dec") || decl.Contains("num"))
                return typeof(decimal);
            if (real || decl.Contains("float") || decl.Contains("real") || decl.Contains("doub"))
                return typeof(double);
            return big ? typeof(long) : typeof(int);
        }

        /// <summary>
        /// The SQLite command: one statement only (as Jet), rewritten, the n-th @name or ? marker bound to the n-th parameter.
        /// </summary>
        private SqliteCommand ToSqlite()
        {
            if (connection == null || connection.State != ConnectionState.Open)
                throw new InvalidOperationException("The command needs an open connection.");
            if (SqliteDatabase.SplitStatements(commandText).Count > 1)
                throw new InvalidOperationException("Characters found after end of SQL statement.");
            SqliteCommand c = connection.Inner.CreateCommand();
            c.Transaction = transaction == null ? null : transaction.Inner;
            c.CommandTimeout = commandTimeout;
            int n = 0;
            c.CommandText = Regex.Replace(SqliteDatabase.Rewrite(commandText), @"'(?:[^']|'')*'|\[[^\]]*\]|@\w+|\?", delegate(Match m)
            {
                if (m.Value[0] == '\'' || m.Value[0] == '[')
                    return m.Value;
                if (n >= parameters.Count)
                    throw new InvalidOperationException("No value given for one or more required parameters.");
                c.Parameters.AddWithValue("@p" + n, ((OleDbParameter)parameters[n]).BindValue());
                return "@p" + n++;
            });
            return c;
        }
    }
}
