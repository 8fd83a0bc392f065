// Stand-in for SQL Server: runs batches, sp_executesql and the script's stored procedures on SQLite
// (Microsoft.Data.Sqlite) and writes the results as TDS tokens.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace StandIn
{
    /// <summary>在唯一的 SQLite 连接上执行请求;调用方按请求加锁,所以同一批里的 @@IDENTITY 是对的。</summary>
    public class SqlRunner : IDisposable
    {
        private const RegexOptions IC = RegexOptions.IgnoreCase;
        private SqliteConnection connection;
        private Dictionary<string, List<string>> procedureBodies = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);

        /// <summary>连接和 T-SQL 脚本;脚本中以 GO 分隔的 CREATE PROCEDURE 批按名称保存。</summary>
        public SqlRunner(SqliteConnection connection, string script)
        {
            this.connection = connection;
            foreach (string batch in SqliteDatabase.SplitBatches(script))
            {
                Match m = Regex.Match(batch, @"^\s*CREATE\s+PROC(?:EDURE)?\s+([\w.\[\]]+)(.*?)^\s*AS\s*$(.*)",
                    IC | RegexOptions.Multiline | RegexOptions.Singleline);
                if (!m.Success)
                    continue;
                // Only the body after AS is kept and the parameter list in group 2 is dropped, so
                // defaults declared there never apply and an omitted parameter binds as NULL,
                // unlike SQL Server, which uses the default.
                procedureBodies[ProcedureName(m.Groups[1].Value)] = SqliteDatabase.SplitStatements(m.Groups[3].Value);
            }
        }

        /// <summary>SQLBatch: 每条语句的结果后跟一个 DONE(增删改带行数)。</summary>
        public void RunBatch(string sql, TdsWriter writer)
        {
            RunStatements(SqliteDatabase.SplitStatements(SqliteDatabase.StripComments(sql)), NewArguments(), writer, TdsWriter.Done);
        }

        /// <summary>RPC: sp_executesql(语句、声明、参数)或按名称执行存储过程;然后 RETURNSTATUS 和 DONEPROC。</summary>
        public void RunRpc(string name, List<string> names, List<object> values, TdsWriter writer)
        {
            bool text = string.Equals(name, "sp_executesql", StringComparison.OrdinalIgnoreCase);
            Dictionary<string, object> args = NewArguments();
            for (int i = text ? 2 : 0; i < names.Count; i++)
            {
                string key = names[i].Trim();
                args[key.StartsWith("@") ? key : "@" + key] = values[i];
            }
            int status = 0;
            if (text)
                RunStatements(SqliteDatabase.SplitStatements(SqliteDatabase.StripComments((string)values[0])), args, writer, TdsWriter.DoneInProc);
            else
                status = RunProcedure(name, args, writer);
            writer.WriteReturnStatus(status);
            writer.WriteDone(TdsWriter.DoneProc, 0, 0, 0);
        }

        /// <summary>关闭 SQLite 连接并清掉连接池,文件随后可删。</summary>
        public void Dispose()
        {
            connection.Close();
            SqliteConnection.ClearPool(connection);
            connection.Dispose();
        }

        /// <summary>执行存储过程体,返回 RETURN 的值(没有 RETURN 为 0)。</summary>
        private int RunProcedure(string name, Dictionary<string, object> args, TdsWriter writer)
        {
            List<string> body;
            if (!procedureBodies.TryGetValue(ProcedureName(name), out body))
                throw new InvalidOperationException("Could not find stored procedure '" + name + "'.");
            return RunStatements(body, args, writer, TdsWriter.DoneInProc);
        }

        /// <summary>
        /// 依次执行语句: SET 忽略,RETURN expr 按 SELECT expr 求值并结束,EXEC 执行过程,
        /// 其余交给 SQLite;@@ROWCOUNT 为上一条语句影响(或返回)的行数。
        /// </summary>
        private int RunStatements(List<string> statements, Dictionary<string, object> args, TdsWriter writer, byte done)
        {
            int count = 0;
            foreach (string statement in statements)
            {
                string sql = Regex.Replace(statement, @"@@rowcount\b", count.ToString(CultureInfo.InvariantCulture), IC);
                string word = FirstWord(sql);
                // SET statements are skipped entirely here, so SET NOCOUNT or SET @x = ... has no
                // effect, unlike SQL Server, which applies them.
                if (word == "SET")
                    continue;
                if (word == "RETURN")
                {
                    string expression = sql.Trim().Substring(6).Trim();
                    object value = expression.Length == 0 ? null : FirstRow("SELECT " + expression, args)[0];
                    return value == null || value is DBNull ? 0 : Convert.ToInt32(value, CultureInfo.InvariantCulture);
                }
                if (word == "EXEC" || word == "EXECUTE")
                    Exec(sql, writer);
                else
                    count = Execute(sql, args, writer, done);
            }
            return 0;
        }

        /// <summary>批中的 exec name: 执行不带参数的存储过程(本项目只有 exec GetUserList)。</summary>
        private void Exec(string sql, TdsWriter writer)
        {
            // Only the procedure name is taken, so any arguments written after it are ignored and
            // its parameters bind as NULL, whereas SQL Server passes them or reports a missing
            // required parameter.
            Match m = Regex.Match(sql, @"^\s*EXEC(?:UTE)?\s+([\w.\[\]]+)", IC);
            writer.WriteReturnStatus(RunProcedure(m.Groups[1].Value, NewArguments(), writer));
            writer.WriteDone(TdsWriter.DoneProc, 0, 0, 0);
        }

        /// <summary>执行一条语句: 有列的写出结果集,INSERT/UPDATE/DELETE 写带行数的 DONE;返回行数。</summary>
        private int Execute(string sql, Dictionary<string, object> args, TdsWriter writer, byte done)
        {
            using (SqliteCommand command = CreateCommand(sql, args))
            using (SqliteDataReader reader = command.ExecuteReader())
            {
                if (reader.FieldCount > 0)
                    return WriteResult(reader, writer, done);
                string word = FirstWord(sql);
                int code = word == "INSERT" ? 0xC3 : word == "DELETE" ? 0xC4 : word == "UPDATE" ? 0xC5 : 0;
                int count = code == 0 ? 0 : reader.RecordsAffected;
                writer.WriteDone(done, code == 0 ? 0 : TdsWriter.DoneCount, code, count);
                return count;
            }
        }

        /// <summary>读出所有行,定列类型,写 COLMETADATA、ROW 和 DONE(行数不计入受影响行数)。</summary>
        private static int WriteResult(SqliteDataReader reader, TdsWriter writer, byte done)
        {
            int n = reader.FieldCount;
            string[] names = new string[n];
            string[] declared = new string[n];
            for (int i = 0; i < n; i++)
            {
                names[i] = reader.GetName(i);
                declared[i] = reader.GetDataTypeName(i).ToLowerInvariant();
            }
            List<object[]> rows = new List<object[]>();
            while (reader.Read())
            {
                object[] row = new object[n];
                reader.GetValues(row);
                rows.Add(row);
            }
            TdsType[] types = new TdsType[n];
            for (int i = 0; i < n; i++)
                types[i] = ColumnType(declared[i], rows, i);
            writer.WriteColumns(names, types);
            foreach (object[] row in rows)
                writer.WriteRow(types, row);
            writer.WriteDone(done, 0, 0xC1, rows.Count);
            return rows.Count;
        }

        /// <summary>
        /// 列类型: 表中声明的类型;INTEGER 主键、int 列和表达式(SQLite 报 INTEGER/REAL/TEXT/BLOB)看值:
        /// 有文本为 NVARCHAR,有小数为 FLOAT,超出 Int32 为 BIGINT,否则 INT;全为 NULL 的表达式为 NVARCHAR。
        /// </summary>
        private static TdsType ColumnType(string declared, List<object[]> rows, int column)
        {
            switch (declared)
            {
                case "smallint": return TdsType.SmallInt;
                case "tinyint": return TdsType.TinyInt;
                case "bigint": return TdsType.BigInt;
                case "bit": return TdsType.Bit;
                // Decimal and numeric columns go out as MONEY here, with four decimal places,
                // unlike SQL Server, which reports them as DECIMAL with their own precision and
                // scale.
                case "money": case "smallmoney": case "decimal": case "numeric": return TdsType.Money;
                case "float": case "real": return TdsType.Float;
                case "datetime": case "smalldatetime": case "date": return TdsType.DateTime;
                case "int": case "integer": case "blob": case "": break;
                default: return TdsType.NVarChar;
            }
            bool text = false, real = false, big = false, whole = false;
            foreach (object[] row in rows)
            {
                object v = row[column];
                text |= v is string || v is byte[];
                real |= v is double;
                whole |= v is long;
                big |= v is long && ((long)v > int.MaxValue || (long)v < int.MinValue);
            }
            if (text)
                return TdsType.NVarChar;
            if (real)
                return TdsType.Float;
            if (big)
                return TdsType.BigInt;
            return whole || declared.StartsWith("int") ? TdsType.Int : TdsType.NVarChar;
        }

        /// <summary>执行查询,返回第一行(没有行时全为 null)。</summary>
        private object[] FirstRow(string sql, Dictionary<string, object> args)
        {
            using (SqliteCommand command = CreateCommand(sql, args))
            using (SqliteDataReader reader = command.ExecuteReader())
            {
                object[] row = new object[reader.FieldCount];
                if (reader.Read())
                    reader.GetValues(row);
                return row;
            }
        }

        /// <summary>改写成 SQLite 的 SQL,并把文本中出现的每个 @name 按名称(不分大小写)绑定,没有的绑 NULL。</summary>
        private SqliteCommand CreateCommand(string sql, Dictionary<string, object> args)
        {
            SqliteCommand command = connection.CreateCommand();
            command.CommandText = SqliteDatabase.Rewrite(sql);
            HashSet<string> bound = new HashSet<string>(StringComparer.Ordinal);
            foreach (Match m in Regex.Matches(Regex.Replace(command.CommandText, @"'[^']*'", ""), @"(?<![@\w])@\w+"))
            {
                if (!bound.Add(m.Value))
                    continue;
                object value;
                args.TryGetValue(m.Value, out value);
                // An @name with no matching argument binds as NULL in this stub, whereas SQL
                // Server rejects a variable that was never declared.
                command.Parameters.AddWithValue(m.Value, value ?? DBNull.Value);
            }
            return command;
        }

        private static Dictionary<string, object> NewArguments()
        {
            return new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>过程名去掉 [ ] 和 dbo. 前缀。</summary>
        private static string ProcedureName(string name)
        {
            return Regex.Replace(name.Replace("[", "").Replace("]", "").Trim(), @"^dbo\.", "", IC);
        }

        private static string FirstWord(string sql)
        {
            return Regex.Match(sql, @"^\s*(\w*)").Groups[1].Value.ToUpperInvariant();
        }
    }
}
