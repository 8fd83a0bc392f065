// Stand-in for the Jet OLE DB provider (System.Data.OleDb) over SQLite: fills a DataSet from a command.
using System.Data.Common;

namespace System.Data.OleDb
{
    /// <summary>
    /// Fills DataSets through its SelectCommand (DbDataAdapter does the work).
    /// </summary>
    public sealed class OleDbDataAdapter : DbDataAdapter
    {
        public OleDbDataAdapter(OleDbCommand selectCommand)
        {
            SelectCommand = selectCommand;
        }
    }
}
