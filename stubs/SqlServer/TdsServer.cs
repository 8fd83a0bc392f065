// Stand-in for SQL Server: a loopback TCP server that speaks enough of TDS 7.4 (MS-TDS) for System.Data.SqlClient
// and hands the SQL to SQLite through SqlRunner.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace StandIn
{
    /// <summary>在 127.0.0.1 上监听的 TDS 服务器;每个连接一个后台线程(会话),所有请求共用一个 SQLite 连接,逐个执行。</summary>
    public class TdsServer : IDisposable
    {
        /// <summary>PRELOGIN 回复: VERSION 16.0.1000、ENCRYPTION=2(不支持加密)、INSTOPT、MARS=0。</summary>
        private static readonly byte[] preLoginReply =
        {
            0x00, 0x00, 0x15, 0x00, 0x06, 0x01, 0x00, 0x1B, 0x00, 0x01, 0x02, 0x00, 0x1C, 0x00, 0x01,
            0x04, 0x00, 0x1D, 0x00, 0x01, 0xFF, 0x10, 0x00, 0x03, 0xE8, 0x00, 0x00, 0x02, 0x00, 0x00
        };

        private int port;
        private string databaseFile;
        private string scriptPath;
        private TcpListener listener;
        private SqlRunner runner;
        private List<TcpClient> clients = new List<TcpClient>();

        /// <summary>端口、SQLite 文件(新文件按脚本建表)和 T-SQL 脚本(其中的存储过程每次启动都读取)。</summary>
        public TdsServer(int port, string databaseFile, string scriptPath)
        {
            this.port = port;
            this.databaseFile = databaseFile;
            this.scriptPath = scriptPath;
        }

        /// <summary>打开数据库,在 127.0.0.1:port 上开始监听;连接在后台线程上处理。</summary>
        public void Start()
        {
            runner = new SqlRunner(SqliteDatabase.Open(databaseFile, scriptPath), File.ReadAllText(scriptPath));
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Thread thread = new Thread(Accept);
            thread.IsBackground = true;
            thread.Start();
        }

        /// <summary>停止监听,断开现有连接,关闭数据库。</summary>
        public void Dispose()
        {
            if (listener != null)
                listener.Stop();
            lock (clients)
            {
                foreach (TcpClient client in clients)
                    client.Close();
                clients.Clear();
            }
            if (runner != null)
            {
                lock (runner)
                {
                    runner.Dispose();
                }
            }
        }

        private void Accept()
        {
            try
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    client.NoDelay = true;
                    lock (clients)
                    {
                        clients.Add(client);
                    }
                    Thread thread = new Thread(Serve);
                    thread.IsBackground = true;
                    thread.Start(client);
                }
            }
            catch (Exception)
            {
                // 监听已停止
            }
        }

        /// <summary>一个会话: 读一条消息,回一条消息,直到连接关闭。</summary>
        private void Serve(object state)
        {
            TcpClient client = (TcpClient)state;
            int packetSize = 4096;
            try
            {
                NetworkStream stream = client.GetStream();
                while (true)
                {
                    byte type;
                    byte[] message = ReadMessage(stream, out type);
                    TdsWriter reply = new TdsWriter();
                    // Every LOGIN7 is accepted here without checking the user name, password or
                    // database, unlike SQL Server, which authenticates the login; only the packet
                    // size at offset 8 is used.
                    if (type == 0x10)
                        reply.WriteLogin(BitConverter.ToInt32(message, 8));
                    else if (type == 0x06)
                        reply.WriteDone(TdsWriter.Done, TdsWriter.DoneAttention, 0, 0);
                    else if (type != 0x12)
                        Execute(type, message, reply);
                    Send(stream, type == 0x12 ? preLoginReply : reply.ToArray(), packetSize);
                    if (type == 0x10)
                        packetSize = BitConverter.ToInt32(message, 8);
                }
            }
            catch (Exception)
            {
                // 连接已关闭
            }
            finally
            {
                client.Close();
                lock (clients)
                {
                    clients.Remove(client);
                }
            }
        }

        /// <summary>读一条完整消息(把各包拼起来,直到状态位 0x01)。</summary>
        private static byte[] ReadMessage(Stream stream, out byte type)
        {
            MemoryStream message = new MemoryStream();
            byte[] header = new byte[8];
            do
            {
                stream.ReadExactly(header, 0, 8);
                byte[] body = new byte[((header[2] << 8) | header[3]) - 8];
                stream.ReadExactly(body, 0, body.Length);
                message.Write(body, 0, body.Length);
            }
            while ((header[1] & 0x01) == 0);
            type = header[0];
            return message.ToArray();
        }

        /// <summary>把回复分成不超过包大小的 TDS 包(类型 0x04)发出。</summary>
        private static void Send(Stream stream, byte[] payload, int packetSize)
        {
            int offset = 0;
            byte id = 1;
            do
            {
                int n = Math.Min(packetSize - 8, payload.Length - offset);
                byte[] packet = new byte[n + 8];
                packet[0] = 0x04;
                packet[1] = (byte)(offset + n == payload.Length ? 1 : 0);
                packet[2] = (byte)((n + 8) >> 8);
                packet[3] = (byte)(n + 8);
                packet[6] = id++;
                Buffer.BlockCopy(payload, offset, packet, 8, n);
                stream.Write(packet, 0, packet.Length);
                offset += n;
            }
            while (offset < payload.Length);
        }

        /// <summary>SQLBatch(0x01)或 RPC(0x03);出错时写 ERROR 和带 DONE_ERROR 的 DONE,连接照常可用。</summary>
        private void Execute(byte type, byte[] message, TdsWriter reply)
        {
            try
            {
                int start = BitConverter.ToInt32(message, 0);
                // All sessions share one SQLite connection and run one request at a time under
                // this lock, unlike SQL Server, where each connection has its own session state
                // and requests run concurrently.
                lock (runner)
                {
                    if (type == 0x01)
                        runner.RunBatch(Encoding.Unicode.GetString(message, start, message.Length - start), reply);
                    else if (type == 0x03)
                        RunRpc(new BinaryReader(new MemoryStream(message, start, message.Length - start)), reply);
                    else
                        throw new NotSupportedException("TDS message type " + type + " is not supported.");
                }
            }
            catch (Exception e)
            {
                // Every failure is reported as error number 50000 with the exception text, rather
                // than the specific number SQL Server would send.
                reply.WriteError(50000, e.Message);
                reply.WriteDone(type == 0x03 ? TdsWriter.DoneProc : TdsWriter.Done, TdsWriter.DoneError, 0, 0);
            }
        }

        /// <summary>RPC: 过程名(或编号 10 = sp_executesql)、选项,然后各参数(名称、状态、TYPE_INFO、值)。</summary>
        private void RunRpc(BinaryReader reader, TdsWriter reply)
        {
            ushort length = reader.ReadUInt16();
            string name;
            if (length == 0xFFFF)
            {
                ushort id = reader.ReadUInt16();
                // Procedure ids other than 10 become a name such as "#11" that no stored body
                // matches, so the call fails, while SQL Server runs those system procedures.
                name = id == 10 ? "sp_executesql" : "#" + id;
            }
            else
                name = ReadChars(reader, length);
            reader.ReadUInt16();
            List<string> names = new List<string>();
            List<object> values = new List<object>();
            while (reader.BaseStream.Position < reader.BaseStream.Length)
            {
                names.Add(ReadChars(reader, reader.ReadByte()));
                // The status flags byte is read and ignored, so an output parameter never gets a
                // value sent back, unlike SQL Server, which returns it after the call.
                reader.ReadByte();
                values.Add(ReadValue(reader));
            }
            runner.RunRpc(name, names, values, reply);
        }

        /// <summary>读一个参数的 TYPE_INFO 和值,转成绑定给 SQLite 的值(NULL 为 null,日期为 FormatDate 文本)。</summary>
        private static object ReadValue(BinaryReader reader)
        {
            byte type = reader.ReadByte();
            if (type == 0xE7 || type == 0xEF)
            {
                ushort max = reader.ReadUInt16();
                reader.ReadBytes(5);
                if (max == 0xFFFF)
                    return ReadPlp(reader);
                ushort n = reader.ReadUInt16();
                return n == 0xFFFF ? null : Encoding.Unicode.GetString(reader.ReadBytes(n));
            }
            if (type == 0x63)
            {
                reader.ReadInt32();
                reader.ReadBytes(5);
                int n = reader.ReadInt32();
                return n == -1 ? null : Encoding.Unicode.GetString(reader.ReadBytes(n));
            }
            reader.ReadByte();
            byte scale = 0;
            if (type == 0x6C || type == 0x6A)
            {
                reader.ReadByte();
                scale = reader.ReadByte();
            }
            byte size = reader.ReadByte();
            if (size == 0)
                return null;
            byte[] b = reader.ReadBytes(size);
            switch (type)
            {
                case 0x26:
                    return size == 1 ? b[0] : size == 2 ? BitConverter.ToInt16(b, 0) : size == 4 ? BitConverter.ToInt32(b, 0) : BitConverter.ToInt64(b, 0);
                case 0x68:
                    return b[0] != 0 ? 1L : 0L;
                case 0x6D:
                    return size == 4 ? BitConverter.ToSingle(b, 0) : BitConverter.ToDouble(b, 0);
                case 0x6E:
                    long money = size == 4 ? BitConverter.ToInt32(b, 0) : ((long)BitConverter.ToInt32(b, 0) << 32) | BitConverter.ToUInt32(b, 4);
                    return (double)(money / 10000m);
                case 0x6C:
                case 0x6A:
                    byte[] m = new byte[12];
                    Buffer.BlockCopy(b, 1, m, 0, Math.Min(12, size - 1));
                    decimal d = new decimal(BitConverter.ToInt32(m, 0), BitConverter.ToInt32(m, 4), BitConverter.ToInt32(m, 8), b[0] == 0, scale);
                    return (double)d;
                case 0x6F:
                    return SqliteDatabase.FormatDate(new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(b, 0))
                        .AddMilliseconds(Math.Round(BitConverter.ToUInt32(b, 4) / 0.3)));
                default:
                    throw new NotSupportedException("Parameter type 0x" + type.ToString("X2") + " is not supported.");
            }
        }

        /// <summary>PLP 值: 8 字节总长(全 1 为 NULL),若干块(4 字节长度+数据),长度 0 结束。</summary>
        private static string ReadPlp(BinaryReader reader)
        {
            if (reader.ReadUInt64() == ulong.MaxValue)
                return null;
            MemoryStream data = new MemoryStream();
            int chunk;
            while ((chunk = reader.ReadInt32()) != 0)
                data.Write(reader.ReadBytes(chunk), 0, chunk);
            return Encoding.Unicode.GetString(data.ToArray());
        }

        private static string ReadChars(BinaryReader reader, int count)
        {
            return Encoding.Unicode.GetString(reader.ReadBytes(2 * count));
        }
    }
}
