// Stand-in for the Jet OLE DB provider (System.Data.OleDb) over SQLite: a transaction on a connection.
using System.Data.Common;
using Microsoft.Data.Sqlite;

namespace System.Data.OleDb
{
    /// <summary>
    /// A SQLite transaction; Connection is null once committed or rolled back.
    /// </summary>
    public sealed class OleDbTransaction : DbTransaction
    {
        private OleDbConnection connection;
        private SqliteTransaction inner;

        internal OleDbTransaction(OleDbConnection connection, SqliteTransaction inner)
        {
            this.connection = connection;
            this.inner = inner;
        }

        public new OleDbConnection Connection { get { return connection; } }
        protected override DbConnection DbConnection { get { return connection; } }
        public override IsolationLevel IsolationLevel { get { return inner.IsolationLevel; } }
        internal SqliteTransaction Inner { get { return inner; } }

        public override void Commit()
        {
            inner.Commit();
            connection = null;
        }

        public override void Rollback()
        {
            inner.Rollback();
            connection = null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                inner.Dispose();
            connection = null;
            base.Dispose(disposing);
        }
    }
}
