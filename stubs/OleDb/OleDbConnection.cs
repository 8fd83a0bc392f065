// Stand-in for the Jet OLE DB provider (System.Data.OleDb) over SQLite: the Data Source file is a SQLite database,
// made from the tables of db/MyShop.sql when it does not exist yet; text written into its date/time columns is stored as a date.
using System.Collections.Generic;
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
            inner.CreateFunction<object, object>("jetdate", JetDate);
            AddDateTriggers(inner);
        }

        /// <summary>
        /// Text that reads as a date in the stored date form (SqliteDatabase.FormatDate); other values as they are.
        /// </summary>
        private static object JetDate(object v)
        {
            DateTime d;
            return v is string && SqliteDatabase.TryDate(v, out d) ? SqliteDatabase.FormatDate(d) : v;
        }

        /// <summary>
        /// Gives each date/time column triggers that store text written into it in the date form, as Jet converts it.
        /// </summary>
        private static void AddDateTriggers(SqliteConnection c)
        {
            List<string> sql = new List<string>();
            using (SqliteCommand cmd = c.CreateCommand())
            {
                cmd.CommandText = "SELECT m.name, p.name FROM sqlite_master m, pragma_table_info(m.name) p WHERE m.type = 'table'"
                    + " AND (p.type LIKE '%date%' OR p.type LIKE '%time%') AND NOT EXISTS (SELECT 1 FROM sqlite_master WHERE type = 'trigger')";
                using (SqliteDataReader r = cmd.ExecuteReader())
                {
                    while (r.Read())
                    {
                        string t = r.GetString(0), col = r.GetString(1), set = " WHEN jetdate(NEW.[" + col + "]) IS NOT NEW.[" + col + "] BEGIN UPDATE ["
                            + t + "] SET [" + col + "] = jetdate(NEW.[" + col + "]) WHERE rowid = NEW.rowid; END";
                        sql.Add("CREATE TRIGGER IF NOT EXISTS [" + t + "_" + col + "_i] AFTER INSERT ON [" + t + "]" + set);
                        sql.Add("CREATE TRIGGER IF NOT EXISTS [" + t + "_" + col + "_u] AFTER UPDATE OF [" + col + "] ON [" + t + "]" + set);
                    }
                }
                foreach (string s in sql)
                {
                    cmd.CommandText = s;
                    cmd.ExecuteNonQuery();
                }
            }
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
