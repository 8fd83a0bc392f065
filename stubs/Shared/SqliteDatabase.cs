// Stand-in: part of the stand-ins for SQL Server and the Jet OLE DB provider (System.Data.OleDb);
// it hands their SQL to SQLite (Microsoft.Data.Sqlite): builds the database from the T-SQL script,
// registers datediff and rewrites what both dialects have and SQLite lacks.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace StandIn
{
    /// <summary>
    /// Opens SQLite files made from the T-SQL script and translates SQL for SQLite.
    /// </summary>
    public static class SqliteDatabase
    {
        private static readonly object createLock = new object();
        private const RegexOptions IC = RegexOptions.IgnoreCase;

        /// <summary>
        /// Opens the SQLite file; a new file gets the tables and INSERTs of the T-SQL script. Registers the functions.
        /// </summary>
        public static SqliteConnection Open(string file, string scriptPath)
        {
            SqliteConnectionStringBuilder b = new SqliteConnectionStringBuilder();
            b.DataSource = file;
            SqliteConnection c = new SqliteConnection(b.ToString());
            lock (createLock)
            {
                bool isNew = !File.Exists(file) || new FileInfo(file).Length == 0;
                c.Open();
                AddFunctions(c);
                if (isNew)
                {
                    try
                    {
                        CreateFromScript(c, File.ReadAllText(scriptPath));
                    }
                    catch
                    {
                        c.Close();
                        SqliteConnection.ClearPool(c);
                        File.Delete(file);
                        throw;
                    }
                }
            }
            return c;
        }

        /// <summary>
        /// Splits a T-SQL script, comments dropped, into its batches (lines that are just GO).
        /// </summary>
        public static string[] SplitBatches(string script)
        {
            return Regex.Split(StripComments(script), @"^[ \t]*GO[ \t]*\r?$", IC | RegexOptions.Multiline);
        }

        /// <summary>
        /// Runs the CREATE TABLE statements of the batches that are not procedures, then the INSERTs.
        /// </summary>
        private static void CreateFromScript(SqliteConnection c, string script)
        {
            List<string> tables = new List<string>();
            List<string> inserts = new List<string>();
            foreach (string batch in SplitBatches(script))
            {
                if (Regex.IsMatch(batch, @"^\s*CREATE\s+PROC", IC))
                    continue;
                foreach (string s in SplitStatements(batch))
                {
                    string t = Rewrite(Translate(s));
                    if (Regex.IsMatch(t, @"^CREATE\s+TABLE\b", IC))
                        tables.Add(t);
                    else if (Regex.IsMatch(t, @"^INSERT\b", IC))
                        inserts.Add(t);
                }
            }
            tables.AddRange(inserts);
            using (SqliteTransaction tx = c.BeginTransaction())
            {
                foreach (string t in tables)
                {
                    SqliteCommand cmd = c.CreateCommand();
                    cmd.Transaction = tx;
                    cmd.CommandText = t;
                    cmd.ExecuteNonQuery();
                }
                tx.Commit();
            }
        }

        /// <summary>
        /// T-SQL table definitions to SQLite, keeping the declared type names.
        /// </summary>
        private static string Translate(string s)
        {
            return Masked(s, delegate(string m, List<string> lits)
            {
                m = Regex.Replace(m, @"(?<![\w@])N(?=\x01)", "");
                m = Regex.Replace(m, @"\bint\s+IDENTITY\s*\(\s*\d+\s*,\s*\d+\s*\)\s+PRIMARY\s+KEY",
                    "INTEGER PRIMARY KEY AUTOINCREMENT", IC);
                return Regex.Replace(m, @"(?<![\[\w])(nvarchar|varchar|nchar|ntext)(\s*\(\s*(\d+|max)\s*\))?(?![\w\]])", "$0 COLLATE NOCASE", IC);
            });
        }

        /// <summary>
        /// Registers datediff(part, a, b) with SQL Server semantics.
        /// </summary>
        public static void AddFunctions(SqliteConnection c)
        {
            c.CreateFunction<object, object, object, object>("datediff", DateDiff);
        }

        private static object DateDiff(object part, object a, object b)
        {
            DateTime x, y;
            if (!TryDate(a, out x) || !TryDate(b, out y) || part == null || part is DBNull)
                return null;
            switch (Convert.ToString(part, CultureInfo.InvariantCulture).ToLowerInvariant())
            {
                case "d": case "dd": case "day":
                    return (long)(y.Date - x.Date).TotalDays;
                case "wk": case "ww": case "week":
                    return (long)(y.Date.AddDays(-(int)y.DayOfWeek) - x.Date.AddDays(-(int)x.DayOfWeek)).TotalDays / 7;
                case "m": case "mm": case "month":
                    return (long)((y.Year - x.Year) * 12 + y.Month - x.Month);
                case "hh": case "h": case "hour":
                    return (long)(y.Date.AddHours(y.Hour) - x.Date.AddHours(x.Hour)).TotalHours;
                default:
                    throw new NotSupportedException("datediff part " + part);
            }
        }

        /// <summary>
        /// Parses date text in the current culture's form or the invariant one.
        /// </summary>
        public static bool TryDate(object v, out DateTime d)
        {
            d = DateTime.MinValue;
            if (v == null || v is DBNull)
                return false;
            string s = Convert.ToString(v, CultureInfo.InvariantCulture);
            return DateTime.TryParse(s, CultureInfo.CurrentCulture, DateTimeStyles.None, out d)
                || DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.None, out d);
        }

        /// <summary>
        /// Splits a batch on ';' outside '...' literals and [...] names; drops empty pieces.
        /// </summary>
        public static List<string> SplitStatements(string sql)
        {
            List<string> list = new List<string>();
            StringBuilder sb = new StringBuilder();
            char quote = '\0';
            foreach (char ch in sql)
            {
                if (quote != '\0')
                {
                    if (ch == quote)
                        quote = '\0';
                }
                else if (ch == '\'')
                    quote = '\'';
                else if (ch == '[')
                    quote = ']';
                else if (ch == ';')
                {
                    Add(list, sb);
                    continue;
                }
                sb.Append(ch);
            }
            Add(list, sb);
            return list;
        }

        private static void Add(List<string> list, StringBuilder sb)
        {
            string s = sb.ToString().Trim();
            if (s.Length > 0)
                list.Add(s);
            sb.Length = 0;
        }

        /// <summary>
        /// Drops -- and /* */ comments outside '...' literals.
        /// </summary>
        public static string StripComments(string sql)
        {
            return Regex.Replace(sql, @"('[^']*')|--[^\n]*|/\*.*?\*/", delegate(Match m)
            {
                return m.Groups[1].Success ? m.Value : "";
            }, RegexOptions.Singleline);
        }

        /// <summary>
        /// Applies f to the SQL with its '...' literals (other than '%') replaced by \x01n\x01 marks, then puts them back.
        /// </summary>
        private delegate string MaskedEdit(string masked, List<string> literals);

        private static string Masked(string sql, MaskedEdit f)
        {
            List<string> lits = new List<string>();
            string m = Regex.Replace(sql, @"'(?:[^']|'')*'", delegate(Match x)
            {
                if (x.Value == "'%'")
                    return x.Value;
                lits.Add(x.Value);
                return "\x01" + (lits.Count - 1) + "\x01";
            });
            m = f(m, lits);
            return Regex.Replace(m, @"\x01(\d+)\x01", delegate(Match x) { return lits[int.Parse(x.Groups[1].Value)]; });
        }

        /// <summary>
        /// Rewrites getdate()/now(), DateDiff parts, TOP n, '%' + x + '%', Delete * From, @@identity and SCOPE_IDENTITY() for SQLite.
        /// </summary>
        public static string Rewrite(string sql)
        {
            return Masked(sql, delegate(string m, List<string> lits)
            {
                m = Regex.Replace(m, @"\b(getdate|now)\s*\(\s*\)", "datetime('now','localtime')", IC);
                m = Regex.Replace(m, @"\bdatediff\s*\(\s*(\w+|\x01\d+\x01)\s*,", delegate(Match x)
                {
                    string p = x.Groups[1].Value;
                    if (p[0] == '\x01')
                        p = lits[int.Parse(p.Trim('\x01'))].Trim('\'');
                    return "datediff('" + p + "',";
                }, IC);
                m = Regex.Replace(m, @"'%'\s*\+\s*(@\w+|\x01\d+\x01)\s*\+\s*'%'", "'%' || $1 || '%'");
                m = Regex.Replace(m, @"\bdelete\s+\*\s+from\b", "Delete From", IC);
                m = Regex.Replace(m, @"@@identity\b|\bscope_identity\s*\(\s*\)", "last_insert_rowid()", IC);
                MatchCollection tops = Regex.Matches(m, @"\bselect\s+top\s*(\(\s*\d+\s*\)|\d+)\s*", IC);
                for (int i = tops.Count - 1; i >= 0; i--)
                {
                    Match t = tops[i];
                    int end = t.Index + t.Length, depth = 0;
                    while (end < m.Length && depth >= 0 && !(depth == 0 && m[end] == ';'))
                    {
                        depth += m[end] == '(' ? 1 : m[end] == ')' ? -1 : 0;
                        end++;
                    }
                    if (depth < 0)
                        end--;
                    while (end > t.Index + t.Length && char.IsWhiteSpace(m[end - 1]))
                        end--;
                    string n = t.Groups[1].Value.Trim('(', ')', ' ');
                    m = m.Substring(0, t.Index + 6) + " " + m.Substring(t.Index + t.Length, end - t.Index - t.Length)
                        + " LIMIT " + n + m.Substring(end);
                }
                return m;
            });
        }

        /// <summary>
        /// The text form in which DateTime values are stored and bound: "yyyy-MM-dd HH:mm:ss".
        /// </summary>
        public static string FormatDate(DateTime d)
        {
            return d.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }
    }
}
