using System;
using MyShop.BLL;
using MyShop.Model;
using Xunit;

namespace MyShop.Tests
{
    /// <summary>
    /// 用户注册与登录
    /// </summary>
    [Collection("db")]
    public class UserTests
    {
        private static UserInfo NewUser(string name)
        {
            UserInfo model = new UserInfo();
            model.UserName = name;
            model.UserPassword = "secret1";
            model.Email = name + "@example.com";
            model.Question = "q";
            model.Answer = "a";
            return model;
        }

        [Theory]
        [InlineData("sql")]
        [InlineData("access")]
        public void RegisterAndLogIn(string database)
        {
            DatabaseFixture.Use(database);
            User user = new User();
            string msg;
            string first = database + "Alice", second = database + "Bob";
            Assert.True(user.Add(NewUser(first), out msg) > 0, msg);
            Assert.True(user.Add(NewUser(second), out msg) > 0, msg);

            Assert.True(user.Exist(first, "secret1"));
            Assert.True(user.Exist(second.ToUpper(), "secret1"));
            Assert.False(user.Exist(first, "wrong11"));

            Assert.Equal(0, user.Add(NewUser(first), out msg));
            Assert.Contains("用户名已经被注册", msg);
        }
    }
}
