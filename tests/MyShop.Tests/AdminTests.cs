/*
 * Tests the back-office business classes Config, Admin, Log and UserGroup. Each theory runs once
 * with "sql" and once with "access", passing that name to DatabaseFixture.Use first. The tests
 * call only public BLL methods and check their return values and out messages: an id or 1 on
 * success, 0 or -1 when a request is refused or fails. The xUnit "db" collection keeps these tests
 * from running in parallel with one another.
 */
using System;
using System.Data;
using MyShop.BLL;
using MyShop.Common;
using MyShop.Model;
using Xunit;

namespace MyShop.Tests
{
    /// <summary>
    /// 后台: 站点配置、管理员登录与管理、日志、用户组
    /// </summary>
    [Collection("db")]
    public class AdminTests
    {
        [Theory]
        [InlineData("sql")]
        [InlineData("access")]
        public void SiteConfigurationGovernsRegistration(string database)
        {
            DatabaseFixture.Use(database);
            Config config = new Config();
            // saved comes from its own GetModel call while model is edited, and the finally block
            // writes saved back so later tests see the original site settings.
            ConfigInfo saved = config.GetModel();
            ConfigInfo model = config.GetModel();
            string msg;
            try
            {
                model.SiteName = "Shop Two";
                model.EnableUserReg = 0;
                Assert.Equal(1, config.Update(model));
                Assert.Equal("Shop Two", config.GetModel().SiteName);
                Assert.Equal(-1, new User().Add(UserTests.NewUser("lily"), out msg));
                Assert.Contains("本站暂时不能注册", msg);

                model.EnableUserReg = 1;
                model.EnableMultiRegPerEmail = 0;
                config.Update(model);
                // second is given the address the test expects UserTests.NewUser to give mike, so
                // with one registration per email it is refused with 0 after mike succeeds.
                UserInfo second = UserTests.NewUser("nora");
                second.Email = "mike@example.com";
                Assert.True(new User().Add(UserTests.NewUser("mike"), out msg) > 0, msg);
                Assert.Equal(0, new User().Add(second, out msg));
                Assert.Contains("邮箱已经被其它用户注册使用", msg);
            }
            finally
            {
                config.Update(saved);
            }
        }

        [Theory]
        [InlineData("sql")]
        [InlineData("access")]
        public void AdminLogInAndAccounts(string database)
        {
            DatabaseFixture.Use(database);
            Admin admin = new Admin();
            string msg;
            foreach (string name in new string[] { "boss", "admin", "clerk", "temp", "guest" })
            {
                AdminInfo model = new AdminInfo();
                model.AdminName = name;
                model.Password = StringHelper.MD5("pw-" + name);
                Assert.True(admin.Add(model, out msg) > 0);
                Assert.Contains("添加成功", msg);
            }
            // Passwords are stored as the MD5 of "pw-" plus the name. Exist accepts the plain
            // text, or the hash when its third argument is true, and another user's password
            // fails.
            Assert.True(admin.Exist("boss", "pw-boss"));
            Assert.True(admin.Exist("boss", StringHelper.MD5("pw-boss"), true));
            Assert.False(admin.Exist("boss", "pw-clerk"));

            AdminInfo clerk = admin.GetModel("clerk");
            clerk.RoleName = "sales";
            Assert.Equal(1, admin.Update(clerk));
            Assert.Equal("sales", admin.GetModel(clerk.ID).RoleName);
            Assert.Equal(1, admin.Delete(clerk.ID));

            // Id 1 和 admin 不能删; DeleteAll 留下它们和当前管理员
            Assert.Equal(0, admin.Delete(1));
            Assert.Equal(0, admin.Delete(admin.GetModel("admin").ID));
            // After clerk is deleted, DeleteAll keeps Id 1, admin and temp, the current admin
            // passed in. Only if boss got Id 1 are these the three rows (boss, admin, temp)
            // counted below.
            admin.DeleteAll(admin.GetModel("temp").ID);
            Assert.Null(admin.GetModel("guest"));
            Assert.Equal(3, admin.GetDataSet().Tables[0].Rows.Count);
        }

        private static int AddLog(Log log, int type, string content, int days)
        {
            LogInfo model = new LogInfo();
            model.LogType = type;
            model.LogContent = content;
            // LogTime is stored as text in the current culture's format, shifted by days. For
            // example, -5 puts an entry five days back, past the two-day cut of
            // DeleteLogBeforeTwoDays.
            model.LogTime = DateTime.Now.AddDays(days).ToString();
            string msg;
            int id = log.Add(model, out msg);
            Assert.Contains("添加成功", msg);
            return id;
        }

        private static int[] Ids(DataSet ds)
        {
            return ContentRows.Ids(ds, "LogID").ToArray();
        }

        [Theory]
        [InlineData("sql")]
        [InlineData("access")]
        public void KeepAndSearchLogs(string database)
        {
            DatabaseFixture.Use(database);
            Log log = new Log();
            int login = AddLog(log, 1, "boss logged in", 0);
            int old = AddLog(log, 2, "error: disk full", -5);
            int recent = AddLog(log, 2, "error: timeout", 0);
            // Entries were added login, old, recent, so each expected array is in descending LogID
            // order. login is missing from the first two because it has type 1 and no "error"
            // text.
            Assert.Equal(new int[] { recent, old }, Ids(log.QuickSearchByLogType(2)));
            Assert.Equal(new int[] { recent, old }, Ids(log.KeywordsSearch("LogContent", "error")));
            Assert.Equal(new int[] { recent, old, login }, Ids(log.GetDataSetOrderByLogId()));

            LogInfo model = log.GetModel(login);
            model.LogContent = "boss logged out";
            Assert.Equal(1, log.Update(model));
            Assert.Equal("boss logged out", log.GetModel(login).LogContent);

            // Only old lies more than two days back, so it alone is removed.
            log.DeleteLogBeforeTwoDays();
            Assert.Equal(new int[] { recent, login }, Ids(log.GetDataSetOrderByLogId()));
            Assert.Equal(1, log.Delete(recent));
            Assert.Null(log.GetModel(recent));
        }

        /// <summary>
        /// SQL Server数据层添加失败时返回-1，要有错误提示
        /// </summary>
        [Fact]
        public void AddFailureIsReported()
        {
            DatabaseFixture.Use("sql");
            LogInfo model = new LogInfo();
            // A LogTime that is not a date is expected to make the insert fail. This failure case
            // runs only against the sql provider.
            model.LogTime = "not a date";
            string msg;
            Assert.Equal(-1, new Log().Add(model, out msg));
            Assert.Contains("系统发生错误", msg);
        }

        [Theory]
        [InlineData("sql")]
        [InlineData("access")]
        public void ManageUserGroups(string database)
        {
            DatabaseFixture.Use(database);
            UserGroup group = new UserGroup();
            string msg;
            UserGroupInfo model = new UserGroupInfo();
            model.GroupName = "VIP";
            int vip = group.Add(model, out msg);
            Assert.True(vip > 0);
            Assert.Contains("添加成功", msg);
            // A name of only a space counts as empty and is refused with 0.
            model.GroupName = " ";
            Assert.Equal(0, group.Add(model, out msg));
            Assert.Contains("请输入类型名称", msg);

            model = group.GetModel(vip);
            model.GroupName = "Gold";
            Assert.Equal(1, group.Update(model));
            Assert.Equal("Gold", group.GetModel(vip).GroupName);
            Assert.Equal(1, group.Delete(vip));
            Assert.Null(group.GetModel(vip));
        }
    }
}
