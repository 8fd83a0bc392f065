// Stand-in for the Jet OLE DB provider (System.Data.OleDb) over SQLite: the parameter types the Access DAL uses.
namespace System.Data.OleDb
{
    /// <summary>
    /// OLE DB data types of parameters (values as the OLE DB DBTYPE codes).
    /// </summary>
    public enum OleDbType
    {
        SmallInt = 2,
        Integer = 3,
        Single = 4,
        Double = 5,
        Currency = 6,
        Date = 7,
        UnsignedTinyInt = 17,
        DBTimeStamp = 135,
        VarChar = 200,
        VarWChar = 202
    }
}
