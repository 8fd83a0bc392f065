using System;
using System.Configuration;
using System.Data.SqlClient;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using MyShop.DALFactory;
using StandIn;
using Xunit;

namespace MyShop.Tests
{
    /// <summary>
    /// 在新数据库上启动SQL Server替身，并为Access替身准备新的数据库文件
    /// </summary>
    public class DatabaseFixture : IDisposable
    {
        private TdsServer server;

        public DatabaseFixture()
        {
            string dir = AppContext.BaseDirectory;
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(ConfigurationManager.ConnectionStrings["MyShopSqlConnectionString"].ConnectionString);
            string databaseFile = Path.Combine(dir, "MyShopTests.db");
            // File.Delete does nothing when the file is absent, so a first run needs no clean-up.
            File.Delete(databaseFile);
            File.Delete(Path.Combine(dir, "MyShopTests.mdb"));
            // 取一个空闲端口，同时运行的几次测试互不干扰
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            // Keeps the host from the configured data source and replaces any port after the comma
            // with the free one.
            builder.DataSource = builder.DataSource.Split(',')[0] + "," + port;
            MyShop.SQLServerDAL.Database.connectionString = builder.ConnectionString;
            server = new TdsServer(port, databaseFile, Path.Combine(dir, "db", "MyShop.sql"));
            server.Start();
        }

        /// <summary>
        /// 让DataAccess装载指定数据库("sql"或"access")的数据层
        /// </summary>
        public static void Use(string database)
        {
            // Sets DataAccess's private static field path by name; any value other than "sql"
            // selects the Access layer.
            typeof(DataAccess).GetField("path", BindingFlags.NonPublic | BindingFlags.Static)
                .SetValue(null, database == "sql" ? "MyShop.SQLServerDAL" : "MyShop.AccessDAL");
        }

        public void Dispose()
        {
            server.Dispose();
        }
    }

    /// <summary>
    /// 用数据库的测试逐个运行，因为它们切换DataAccess的静态path
    /// </summary>
    [CollectionDefinition("db", DisableParallelization = true)]
    public class DatabaseCollection : ICollectionFixture<DatabaseFixture>
    {
    }
}
