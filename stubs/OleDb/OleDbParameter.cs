// Stand-in for the Jet OLE DB provider (System.Data.OleDb) over SQLite: a parameter, bound by position.
using System.Data.Common;
using System.Globalization;
using StandIn;

namespace System.Data.OleDb
{
    /// <summary>
    /// A command parameter; its name is not used for binding (Jet binds by position).
    /// </summary>
    public sealed class OleDbParameter : DbParameter
    {
        private string parameterName = "";
        private OleDbType oleDbType = OleDbType.VarWChar;
        private DbType dbType = DbType.String;
        private int size;
        private object value;
        private ParameterDirection direction = ParameterDirection.Input;
        private bool isNullable;
        private string sourceColumn = "";
        private bool sourceColumnNullMapping;

        public OleDbParameter()
        {
        }

        public OleDbParameter(string name, object value)
        {
            this.parameterName = name;
            this.value = value;
        }

        public OleDbParameter(string name, OleDbType dataType)
        {
            this.parameterName = name;
            this.oleDbType = dataType;
        }

        public OleDbParameter(string name, OleDbType dataType, int size)
            : this(name, dataType)
        {
            this.size = size;
        }

        /// <summary>
        /// The OLE DB type; DBTimeStamp and Date make string values bind as dates.
        /// </summary>
        public OleDbType OleDbType { get { return oleDbType; } set { oleDbType = value; } }
        public override DbType DbType { get { return dbType; } set { dbType = value; } }
        public override ParameterDirection Direction { get { return direction; } set { direction = value; } }
        public override bool IsNullable { get { return isNullable; } set { isNullable = value; } }
        public override string ParameterName { get { return parameterName; } set { parameterName = value; } }
        /// <summary>
        /// Maximum length of a string value; longer strings are cut when bound.
        /// </summary>
        public override int Size { get { return size; } set { size = value; } }
        public override string SourceColumn { get { return sourceColumn; } set { sourceColumn = value; } }
        public override bool SourceColumnNullMapping { get { return sourceColumnNullMapping; } set { sourceColumnNullMapping = value; } }
        public override object Value { get { return value; } set { this.value = value; } }

        public override void ResetDbType()
        {
            dbType = DbType.String;
        }

        /// <summary>
        /// The value handed to SQLite: NULL, dates as SqliteDatabase.FormatDate text, strings cut to Size.
        /// </summary>
        internal object BindValue()
        {
            if (value == null || value is DBNull)
                return DBNull.Value;
            // an Integer parameter takes a fraction as a rounded whole number, as OLE DB's DBTYPE_I4 does
            if (oleDbType == OleDbType.Integer && (value is decimal || value is double || value is float))
                return Convert.ToInt32(value, CultureInfo.InvariantCulture);
            if (value is DateTime)
                return SqliteDatabase.FormatDate((DateTime)value);
            string s = value as string;
            if (s == null)
                return value;
            DateTime d;
            if ((oleDbType == OleDbType.DBTimeStamp || oleDbType == OleDbType.Date) && SqliteDatabase.TryDate(s, out d))
                return SqliteDatabase.FormatDate(d);
            return size > 0 && s.Length > size ? s.Substring(0, size) : s;
        }
    }
}
