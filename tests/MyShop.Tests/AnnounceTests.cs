/*
 * Exercises the Announce and GuestBook business classes on both the SQL Server and Access data
 * layers; each Theory first points DataAccess at one store with DatabaseFixture.Use. Announcements
 * of different ages show that the current list drops expired rows and that a new selection
 * replaces the old one. Guestbook posts are added, read back, replied to and approved to show how
 * the passed and waiting lists split. IDs are read out of the returned DataSets with
 * ContentRows.Ids.
 */
using System;
using System.Collections.Generic;
using MyShop.BLL;
using MyShop.Model;
using Xunit;

namespace MyShop.Tests
{
    /// <summary>
    /// 公告与留言：发布、选中、过期；留言、回复、审核
    /// </summary>
    [Collection("db")]
    public class AnnounceTests
    {
        [Theory]
        [InlineData("sql")]
        [InlineData("access")]
        public void PublishSelectAndExpireAnnouncements(string database)
        {
            DatabaseFixture.Use(database);
            Announce announce = new Announce();
            string msg;
            // One model object is reused for every Add, so only the changed fields differ between
            // rows, yet each Add still returns a new, larger ID.
            AnnounceInfo model = new AnnounceInfo();
            model.Title = "J45新公告";
            model.AddTime = DateTime.Now.ToString();
            model.OutTime = 10;
            int fresh = announce.Add(model, out msg);
            model.Title = "J45旧公告";
            // Added 20 days ago with OutTime 10, this row is past its time, so GetList must leave
            // it out while the fresh one stays.
            model.AddTime = DateTime.Now.AddDays(-20).ToString();
            int old = announce.Add(model, out msg);
            Assert.True(fresh > 0 && old > fresh);
            Assert.Equal("<li>添加成功!</li>", msg);
            // A title of only a space counts as missing: Add returns 0 and sets the prompt message
            // instead of the success text.
            model.Title = " ";
            Assert.Equal(0, announce.Add(model, out msg));
            Assert.Equal("请输入标题", msg);

            List<int> current = ContentRows.Ids(announce.GetList(), "id");
            Assert.Contains(fresh, current);
            Assert.DoesNotContain(old, current);
            announce.Select(fresh, true);
            // Selecting old after fresh leaves only old selected, so selection is exclusive rather
            // than cumulative.
            announce.Select(old, true);
            Assert.Equal(new int[] { old }, ContentRows.Ids(announce.GetSelectedAnnounce(), "id").ToArray());
            Assert.Equal(new int[] { old }, ContentRows.Ids(announce.QuickSearch(1), "id").ToArray());
            // 选中已删除的公告：不改动当前选中的
            Assert.Equal(0, announce.Select(old + 1000, true));
            Assert.Equal(new int[] { old }, ContentRows.Ids(announce.GetSelectedAnnounce(), "id").ToArray());
        }

        [Theory]
        [InlineData("sql")]
        [InlineData("access")]
        public void PostReplyAndApproveMessages(string database)
        {
            DatabaseFixture.Use(database);
            GuestBook guestBook = new GuestBook();
            string msg;
            GuestBookInfo model = new GuestBookInfo();
            model.GuestName = "J46张三";
            // A 300-character body and a 72-character email are both read back whole, so neither
            // field is cut when stored.
            model.content = new string('长', 300);
            model.QQ = "123456789";
            model.HomePage = "http://example.com/home";
            model.Email = new string('m', 60) + "@example.com";
            model.LeaveTime = DateTime.Now.ToString();
            int first = guestBook.Add(model, out msg);
            // Adding the same model twice gives two separate posts; only the first is approved
            // below, so each list gets one of them.
            int second = guestBook.Add(model, out msg);
            Assert.True(first > 0 && second > first);
            Assert.Equal("<li>添加成功!</li>", msg);

            GuestBookInfo post = guestBook.GetModel(first);
            Assert.Equal("123456789", post.QQ);
            Assert.Equal("http://example.com/home", post.HomePage);
            Assert.Equal(300, post.content.Length);
            post.Reply = "谢谢您的留言，我们会尽快处理";
            Assert.Equal(1, guestBook.Update(post));
            Assert.Equal(post.Reply, guestBook.GetModel(first).Reply);

            Assert.Equal(1, guestBook.Pass(first, true));
            Assert.Equal(model.Email, guestBook.GetModel(first).Email);
            List<int> passed = ContentRows.Ids(guestBook.GetPassedList(), "GuestId");
            Assert.Contains(first, passed);
            Assert.DoesNotContain(second, passed);
            List<int> waiting = ContentRows.Ids(guestBook.QuickSearch(1), "GuestId");
            Assert.Contains(second, waiting);
            Assert.DoesNotContain(first, waiting);
        }
    }
}
