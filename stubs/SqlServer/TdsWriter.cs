// Stand-in for SQL Server: builds the TDS reply tokens (login, result sets, DONE, errors) that System.Data.SqlClient reads.
using System;
using System.Globalization;
using System.IO;
using System.Text;

namespace StandIn
{
    /// <summary>结果列在 TDS 中的类型: 整数类型的值是 INTN 的字节数,其余是 TDS 类型码。</summary>
    public enum TdsType
    {
        TinyInt = 1,
        SmallInt = 2,
        Int = 4,
        BigInt = 8,
        Bit = 0x68,
        Float = 0x6D,
        Money = 0x6E,
        DateTime = 0x6F,
        NVarChar = 0xE7
    }

    /// <summary>在内存中拼出一条 TDS 回复消息(令牌流),再由 <see cref="TdsServer"/> 分包发出。</summary>
    public class TdsWriter
    {
        /// <summary>令牌 DONE、DONEPROC、DONEINPROC</summary>
        public const byte Done = 0xFD, DoneProc = 0xFE, DoneInProc = 0xFF;
        /// <summary>DONE 状态位: 出错、行数有效、确认 attention</summary>
        public const int DoneError = 0x02, DoneCount = 0x10, DoneAttention = 0x20;
        private const int DoneSize = 13;
        private static readonly byte[] collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
        private static readonly DateTime baseDate = new DateTime(1900, 1, 1);
        private MemoryStream stream = new MemoryStream();
        private BinaryWriter writer;
        private int lastDone = -1;

        /// <summary>新的空回复。</summary>
        public TdsWriter()
        {
            writer = new BinaryWriter(stream);
        }

        /// <summary>登录成功: ENVCHANGE(排序规则、包大小)、LOGINACK(TDS 7.4)、DONE。</summary>
        public void WriteLogin(int packetSize)
        {
            writer.Write(new byte[] { 0xE3, 8, 0, 7, 5 });
            writer.Write(collation);
            writer.Write((byte)0);
            string size = packetSize.ToString(CultureInfo.InvariantCulture);
            writer.Write((byte)0xE3);
            writer.Write((ushort)(11 + 2 * size.Length));
            writer.Write((byte)4);
            WriteBString(size);
            WriteBString("4096");
            string program = "SqlServerStandIn";
            writer.Write((byte)0xAD);
            writer.Write((ushort)(10 + 2 * program.Length));
            writer.Write((byte)1);
            writer.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 });
            WriteBString(program);
            writer.Write(new byte[] { 16, 0, 0x03, 0xE8 });
            WriteDone(Done, 0, 0, 0);
        }

        /// <summary>COLMETADATA: 列名和类型;字符串列为 NVARCHAR(MAX)。</summary>
        public void WriteColumns(string[] names, TdsType[] types)
        {
            writer.Write((byte)0x81);
            writer.Write((ushort)names.Length);
            for (int i = 0; i < names.Length; i++)
            {
                writer.Write(0);
                // Every column is flagged nullable here, whatever its table declares, unlike SQL
                // Server, which reports the real nullability.
                writer.Write((ushort)0x0001);
                if (types[i] == TdsType.NVarChar)
                {
                    // String columns are always described as NVARCHAR(MAX) with one fixed
                    // collation, regardless of the declared type or length that SQL Server would
                    // report.
                    writer.Write(new byte[] { 0xE7, 0xFF, 0xFF });
                    writer.Write(collation);
                }
                else
                    writer.Write(new byte[] { (byte)((int)types[i] <= 8 ? 0x26 : (int)types[i]), Size(types[i]) });
                WriteBString(names[i].Length > 128 ? names[i].Substring(0, 128) : names[i]);
            }
        }

        /// <summary>ROW: 按列类型写出一行的值。</summary>
        public void WriteRow(TdsType[] types, object[] values)
        {
            writer.Write((byte)0xD1);
            for (int i = 0; i < types.Length; i++)
                WriteValue(types[i], values[i]);
        }

        private void WriteValue(TdsType type, object value)
        {
            CultureInfo inv = CultureInfo.InvariantCulture;
            bool isNull = value == null || value is DBNull;
            if (type == TdsType.NVarChar)
            {
                if (isNull)
                {
                    writer.Write(ulong.MaxValue);
                    return;
                }
                byte[] data = Encoding.Unicode.GetBytes(Convert.ToString(value, inv));
                writer.Write((ulong)data.Length);
                if (data.Length > 0)
                {
                    writer.Write(data.Length);
                    writer.Write(data);
                }
                writer.Write(0);
                return;
            }
            if (isNull)
            {
                writer.Write((byte)0);
                return;
            }
            writer.Write(Size(type));
            if (type == TdsType.Money)
            {
                long money = (long)Math.Round(Convert.ToDecimal(value, inv) * 10000m);
                writer.Write((int)(money >> 32));
                writer.Write((uint)money);
            }
            else if (type == TdsType.Float)
                writer.Write(Convert.ToDouble(value, inv));
            else if (type == TdsType.DateTime)
            {
                DateTime d = ToDate(value);
                writer.Write((d.Date - baseDate).Days);
                writer.Write((uint)Math.Round(d.TimeOfDay.TotalMilliseconds * 0.3));
            }
            else if (type == TdsType.Bit)
                writer.Write((byte)(Convert.ToInt64(value, inv) != 0 ? 1 : 0));
            else
                writer.Write(BitConverter.GetBytes(Convert.ToInt64(value, inv)), 0, (int)type);
        }

        /// <summary>定长类型的值的字节数。</summary>
        private static byte Size(TdsType type)
        {
            return (byte)((int)type <= 8 ? (int)type : type == TdsType.Bit ? 1 : 8);
        }

        /// <summary>日期按存储格式(yyyy-MM-dd HH:mm:ss)解析,不行再按当前区域。</summary>
        private static DateTime ToDate(object value)
        {
            string s = Convert.ToString(value, CultureInfo.InvariantCulture);
            DateTime d;
            if (DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.None, out d))
                return d;
            return DateTime.Parse(s, CultureInfo.CurrentCulture);
        }

        /// <summary>DONE / DONEPROC / DONEINPROC;先带 DONE_MORE,<see cref="ToArray"/> 去掉最后一个的。</summary>
        public void WriteDone(byte token, int status, int command, long count)
        {
            lastDone = (int)stream.Position;
            writer.Write(token);
            writer.Write((ushort)(status | 0x01));
            writer.Write((ushort)command);
            writer.Write(count);
        }

        /// <summary>RETURNSTATUS: 存储过程的返回值。</summary>
        public void WriteReturnStatus(int value)
        {
            writer.Write((byte)0x79);
            writer.Write(value);
        }

        /// <summary>ERROR(级别 16);先丢掉出错语句已写出的半截输出(最后一个 DONE 之后的部分)。</summary>
        public void WriteError(int number, string message)
        {
            writer.Flush();
            stream.SetLength(lastDone < 0 ? 0 : lastDone + DoneSize);
            stream.Position = stream.Length;
            if (message.Length > 4000)
                message = message.Substring(0, 4000);
            string server = "StandIn";
            writer.Write((byte)0xAA);
            writer.Write((ushort)(14 + 2 * message.Length + 2 * server.Length));
            writer.Write(number);
            writer.Write((byte)1);
            // Severity 16 and state 1 are fixed, and the line number written below is always 1,
            // whereas SQL Server reports the real values for the failing statement.
            writer.Write((byte)16);
            writer.Write((ushort)message.Length);
            writer.Write(Encoding.Unicode.GetBytes(message));
            WriteBString(server);
            WriteBString("");
            writer.Write(1);
        }

        /// <summary>整条回复;最后一个 DONE 不带 DONE_MORE(没有 DONE 时补一个)。</summary>
        public byte[] ToArray()
        {
            if (lastDone < 0)
                WriteDone(Done, 0, 0, 0);
            writer.Flush();
            byte[] data = stream.ToArray();
            data[lastDone + 1] &= 0xFE;
            return data;
        }

        /// <summary>B_VARCHAR: 字符数(1 字节)和 UCS-2 文本。</summary>
        private void WriteBString(string s)
        {
            writer.Write((byte)s.Length);
            writer.Write(Encoding.Unicode.GetBytes(s));
        }
    }
}
