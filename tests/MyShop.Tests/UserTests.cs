/*
 * Exercises the User business class on both the SQL Server and Access backends chosen by
 * DatabaseFixture.Use, covering registration, login checks, password change, profile edits, member
 * listing, search and deletion. Each test picks a backend first and then creates its users through
 * NewUser, so every user starts with the password secret1. Because the class is in the db
 * collection, xUnit never runs its tests in parallel with other tests in that collection, which
 * share the same database state.
 */
using System;
using System.Collections.Generic;
using System.Data;
using MyShop.BLL;
using MyShop.Model;
using Xunit;

namespace MyShop.Tests
{
    /// <summary>
    /// 用户: 注册、登录、改密码、修改资料、查找、会员列表与搜索、删除
    /// </summary>
    [Collection("db")]
    public class UserTests
    {
        internal static UserInfo NewUser(string name)
        {
            UserInfo model = new UserInfo();
            model.UserName = name;
            model.UserPassword = "secret1";
            model.Email = name + "@example.com";
            model.Question = "q";
            model.Answer = "a";
            return model;
        }

        /// <summary>
        /// Reads the username column of the first table in row order, so search results can be
        /// checked with Contains or compared as an array.
        /// </summary>
        private static List<string> Names(DataSet ds)
        {
            List<string> names = new List<string>();
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                names.Add(dr["username"].ToString());
            }
            return names;
        }

        [Theory]
        [InlineData("sql")]
        [InlineData("access")]
        public void RegisterAndLogIn(string database)
        {
            DatabaseFixture.Use(database);
            User user = new User();
            string msg;
            // The backend prefix gives each run its own names, for example sqlAlice and
            // accessAlice.
            string first = database + "Alice", second = database + "Bob";
            Assert.True(user.Add(NewUser(first), out msg) > 0, msg);
            Assert.True(user.Add(NewUser(second), out msg) > 0, msg);
            // msg now holds only the second registration's result, so the success text is checked
            // there.
            Assert.Contains("注册成功", msg);

            Assert.True(user.Exist(first, "secret1"));
            // Logging in with the upper-cased name still succeeds, so Exist matches the name
            // without regard to case.
            Assert.True(user.Exist(second.ToUpper(), "secret1"));
            Assert.False(user.Exist(first, "wrong11"));

            // A duplicate name returns 0, the same code as a validation failure, and only the
            // message tells them apart.
            Assert.Equal(0, user.Add(NewUser(first), out msg));
            Assert.Contains("用户名已经被注册", msg);
        }

        [Fact]
        public void RegisterRefusals()
        {
            DatabaseFixture.Use("sql");
            User user = new User();
            string msg;
            // A null model is refused with 0 before any field is checked.
            Assert.Equal(0, user.Add(null, out msg));
            Assert.Contains("数据不用为空", msg);

            // One model breaks three rules at once, and all three messages appear in msg, so Add
            // reports every failure instead of stopping at the first.
            UserInfo model = NewUser("ab c");
            model.UserPassword = "a b";
            model.Email = "none";
            Assert.Equal(0, user.Add(model, out msg));
            Assert.Contains("用户名中不允许包含空格", msg);
            Assert.Contains("用户密码长度不得小于6", msg);
            Assert.Contains("用户电子邮箱格式不对", msg);

            // A reserved name returns -1, unlike the 0 used for the other refusals.
            Assert.Equal(-1, user.Add(NewUser("admin"), out msg));
            Assert.Contains("该用户名被禁止注册", msg);
        }

        [Theory]
        [InlineData("sql")]
        [InlineData("access")]
        public void ChangePassword(string database)
        {
            DatabaseFixture.Use(database);
            User user = new User();
            string msg;
            user.Add(NewUser("carol"), out msg);
            Assert.False(user.ChangePassword("carol", "wrong11", "another1", out msg));
            Assert.Contains("旧密码输入不正确", msg);
            // A new password under six characters is refused even when the old one is correct.
            Assert.False(user.ChangePassword("carol", "secret1", "short", out msg));
            Assert.Contains("密码长度须不小于６", msg);

            Assert.True(user.ChangePassword("carol", "secret1", "another1", out msg), msg);
            // After a successful change only the new password logs in.
            Assert.True(user.Exist("carol", "another1"));
            Assert.False(user.Exist("carol", "secret1"));
        }

        [Theory]
        [InlineData("sql")]
        [InlineData("access")]
        public void EditProfile(string database)
        {
            DatabaseFixture.Use(database);
            User user = new User();
            string msg;
            user.Add(NewUser("dave"), out msg);
            // GetModel by name already has Regtime filled in from registration, which the test
            // requires before overwriting it.
            UserInfo model = user.GetModel("dave");
            Assert.False(string.IsNullOrEmpty(model.Regtime));
            // 一个早先注册的用户: 修改资料不改注册时间
            model.Regtime = "2001-02-03 04:05:06";
            // The single-argument Update returns an int, 1 here, while the overload with out msg
            // returns a bool and reports validation messages.
            Assert.Equal(1, user.Update(model));
            model.Email = "dave@example.org";
            model.RealName = "Dave";
            model.LastLoginIP = "10.0.0.9";
            model.LoginTimes = 7;
            Assert.True(user.Update(out msg, model), msg);

            UserInfo saved = user.GetModel(model.UserId);
            Assert.Equal("Dave", saved.RealName);
            Assert.Equal("dave@example.org", saved.Email);
            Assert.Equal("10.0.0.9", saved.LastLoginIP);
            Assert.Equal(7, saved.LoginTimes);
            // Regtime is stored and returned as text, so it is parsed before being compared with
            // the expected date.
            Assert.Equal(new DateTime(2001, 2, 3, 4, 5, 6), DateTime.Parse(saved.Regtime));

            // Two invalid fields produce two messages from one call.
            model.Email = "bad";
            model.Question = "";
            Assert.False(user.Update(out msg, model));
            Assert.Contains("Email格式不正确", msg);
            Assert.Contains("密码保护问题不能为空", msg);
        }

        [Theory]
        [InlineData("sql")]
        [InlineData("access")]
        public void ListMembers(string database)
        {
            DatabaseFixture.Use(database);
            User user = new User();
            string msg;
            user.Add(NewUser("erin"), out msg);
            // The row filter picks the new member out of the full list, whose groupName column
            // carries the group name for a fresh registration.
            DataRow[] rows = user.GetUserList().Tables[0].Select("username = 'erin'");
            Assert.Single(rows);
            Assert.Equal("注册用户", rows[0]["groupName"]);
        }

        /// <summary>
        /// QuickSearch和KeywordsSearch在BLL中拼T-SQL，只用于SQL Server
        /// </summary>
        [Fact]
        public void SearchMembers()
        {
            DatabaseFixture.Use("sql");
            User user = new User();
            string msg;
            user.Add(NewUser("gina"), out msg);
            user.Add(NewUser("hank"), out msg);
            UserInfo hank = user.GetModel("hank");
            // hank becomes locked and gets a last login 40 days back while gina stays unchanged,
            // so each QuickSearch code below is judged by which of the two it returns; code 0
            // returns hank as well.
            hank.Islocked = 1;
            hank.LastLoginTime = DateTime.Now.AddDays(-40).ToString();
            user.Update(hank);

            Assert.Contains("gina", Names(user.QuickSearch(1)));
            Assert.DoesNotContain("hank", Names(user.QuickSearch(1)));
            Assert.Contains("hank", Names(user.QuickSearch(3)));
            Assert.DoesNotContain("gina", Names(user.QuickSearch(3)));
            Assert.Contains("hank", Names(user.QuickSearch(6)));
            Assert.DoesNotContain("hank", Names(user.QuickSearch(7)));
            Assert.Contains("hank", Names(user.QuickSearch(0)));

            // Searching username matches part of a name, so gin finds gina alone; searching userid
            // takes the numeric id as text.
            Assert.Equal(new string[] { "gina" }, Names(user.KeywordsSearch("username", "gin")).ToArray());
            Assert.Equal(new string[] { "hank" }, Names(user.KeywordsSearch("userid", hank.UserId.ToString())).ToArray());
        }

        [Theory]
        [InlineData("sql")]
        [InlineData("access")]
        public void DeleteMembers(string database)
        {
            DatabaseFixture.Use(database);
            User user = new User();
            string msg;
            user.Add(NewUser("ivan"), out msg);
            user.Add(NewUser("judy"), out msg);
            user.Add(NewUser("kent"), out msg);
            // The id is looked up by name and then used for the lookup, the order's clientId and
            // the deletion.
            int ivan = user.GetModel("ivan").UserId;
            Assert.Equal("ivan", user.GetModel(ivan).UserName);
            OrderInfo order = new OrderInfo();
            order.clientId = ivan;
            order.orderNum = database + "D1";
            new Order().Add(order);

            // Deleting ivan returns 1, makes GetModel return null and leaves no orders under his
            // id.
            Assert.Equal(1, user.Delete(ivan));
            Assert.Null(user.GetModel(ivan));
            Assert.Equal(0, new Order().GetDataSet(ivan).Tables[0].Rows.Count);
            // Deleting the same id again returns -1.
            Assert.Equal(-1, user.Delete(ivan));
            Assert.Equal(1, user.DelteUserByName("judy"));
            Assert.False(user.ExistUserName("judy"));
            Assert.True(user.ExistUserName("kent"));
        }
    }
}
