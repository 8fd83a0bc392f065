// Stand-in for the Jet OLE DB provider (System.Data.OleDb) over SQLite: the Data Source file is a SQLite database,
// made from the tables of db/MyShop.sql when it does not exist yet.
using System.Data.Common;
using System.IO;
using Microsoft.Data.Sqlite;
using StandIn;

namespace System.Data.OleDb
{
    /// <summary>
    /// A connection to the database file named by Data Source (relative to the program's folder).
    /// </summary>
    public sealed class OleDbConnection : DbConnection
    {
        private string connectionString = "";
        private SqliteConnection inner;

        public OleDbConnection()
        {
        }

        public OleDbConnection(string connectionString)
        {
            this.connectionString = connectionString;
        }

        public override string ConnectionString { get { return connectionString; } set { connectionString = value; } }
        public override string Database { get { return ""; } }
        public override string ServerVersion { get { return inner.ServerVersion; } }
        public override ConnectionState State { get { return inner == null ? ConnectionState.Closed : ConnectionState.Open; } }
        internal SqliteConnection Inner { get { return inner; } }

        /// <summary>
        /// The Data Source of the connection string.
        /// </summary>
        public override string DataSource
        {
            get
            {
                DbConnectionStringBuilder b = new DbConnectionStringBuilder();
                b.ConnectionString = connectionString;
                object v;
                return b.TryGetValue("Data Source", out v) ? Convert.ToString(v) : "";
            }
        }

        public override void Open()
        {
            if (inner != null)
                throw new InvalidOperationException("The connection is already open.");
            inner = SqliteDatabase.Open(Path.Combine(AppContext.BaseDirectory, DataSource),
                Path.Combine(AppContext.BaseDirectory, "db", "MyShop.sql"));
        }

        public override void Close()
        {
            if (inner != null)
                inner.Dispose();
            inner = null;
        }

        public override void ChangeDatabase(string databaseName)
        {
            throw new NotSupportedException();
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            return new OleDbTransaction(this, inner.BeginTransaction(isolationLevel));
        }

        protected override DbCommand CreateDbCommand()
        {
            OleDbCommand c = new OleDbCommand();
            c.Connection = this;
            return c;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                Close();
            base.Dispose(disposing);
        }
    }
}
