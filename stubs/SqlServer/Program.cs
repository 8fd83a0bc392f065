// Stand-in for SQL Server: the console entry point of the TDS server (TdsServer) that hands SQL to SQLite.
using System;
using System.Globalization;
using System.IO;
using System.Threading;

namespace StandIn
{
    /// <summary>命令行入口: SqlServerStandIn [端口 [SQLite 文件 [脚本]]],一直运行直到进程被结束。</summary>
    public static class Program
    {
        /// <summary>参数: 端口(默认 14330)、SQLite 文件(默认 MyShop.db)、脚本(默认程序旁的 db/MyShop.sql)。</summary>
        static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0], CultureInfo.InvariantCulture) : 14330;
            string file = args.Length > 1 ? args[1] : "MyShop.db";
            string script = args.Length > 2 ? args[2] : Path.Combine(AppContext.BaseDirectory, "db", "MyShop.sql");
            TdsServer server = new TdsServer(port, file, script);
            server.Start();
            Console.WriteLine("SQL Server stand-in listening on 127.0.0.1:" + port);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
