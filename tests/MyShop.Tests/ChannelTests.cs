/*
 * Tests Channel and Class on both stores. Channels are added, one of them disabled, to check the
 * guestbook lookup, existence by name and the navigation list. Classes are built into trees
 * through AddClass, which records each node's parent path and depth and raises the child count,
 * then reordered, disabled and deleted. The last case shows that deleting a class also removes its
 * subclasses and their articles.
 */
using System;
using MyShop.BLL;
using MyShop.Model;
using Xunit;

namespace MyShop.Tests
{
    /// <summary>
    /// 频道与栏目：频道的添加和启用，栏目树的建立和级联删除
    /// </summary>
    [Collection("db")]
    public class ChannelTests
    {
        private static int AddClass(Class cls, int channelId, string name, int parentId, string parentPath, int depth)
        {
            ClassInfo model = new ClassInfo();
            model.ChannelID = channelId;
            model.ClassName = name;
            model.ParentID = parentId;
            model.ParentPath = parentPath;
            model.Depth = depth;
            string msg;
            int id = cls.Add(model, out msg);
            Assert.Equal("<li>添加成功!</li>", msg);
            // Child counts are kept by the caller: for any class with a parent, AddChildren is
            // called with the new class's own ID, and the tests expect the parent's Child value to
            // rise by one.
            if (parentId > 0)
            {
                cls.AddChildren(id, 1);
            }
            return id;
        }

        [Theory]
        [InlineData("sql")]
        [InlineData("access")]
        public void AddListAndEnableChannels(string database)
        {
            DatabaseFixture.Use(database);
            Channel channel = new Channel();
            string msg;
            ChannelInfo model = new ChannelInfo();
            model.ChannelName = "J40商城";
            model.ChannelDir = "Shop";
            int shop = channel.Add(model, out msg);
            model.ChannelName = "J40留言";
            model.ChannelDir = "GuestBook";
            // The guestbook channel starts out disabled.
            model.Disabled = 1;
            int guestBook = channel.Add(model, out msg);
            Assert.True(shop > 0 && guestBook > shop);
            Assert.Equal("<li>添加成功!</li>", msg);

            // GetGuestBookModel finds this channel even while it is disabled.
            Assert.Equal(guestBook, channel.GetGuestBookModel().ChannelID);
            Assert.True(channel.IsExist("J40留言"));
            // A disabled channel stays out of navigation until Enable(id, true) changes its row.
            Assert.DoesNotContain(guestBook, ContentRows.Ids(channel.GetDataSetChannelNav(), "ChannelID"));
            Assert.Equal(1, channel.Enable(guestBook, true));
            Assert.Contains(guestBook, ContentRows.Ids(channel.GetDataSetChannelNav(), "ChannelID"));
        }

        [Theory]
        [InlineData("sql")]
        [InlineData("access")]
        public void BuildClassTree(string database)
        {
            DatabaseFixture.Use(database);
            Class cls = new Class();
            int top = AddClass(cls, 410, "J41新闻", 0, "0", 1);
            int home = AddClass(cls, 410, "J41国内", top, "0," + top, 2);
            int abroad = AddClass(cls, 410, "J41国际", top, "0," + top, 2);

            Assert.Equal(new int[] { top }, ContentRows.Ids(cls.GetTopClassList(410), "ClassID").ToArray());
            // Two children were added under top, so its Child count is 2.
            Assert.Equal(2, cls.GetModel(top).Child);
            Assert.Equal(1, cls.Order(home, 9));
            // Giving home order 9 moves it after abroad in the sibling list.
            Assert.Equal(new int[] { abroad, home }, ContentRows.Ids(cls.GetClassList(top), "ClassID").ToArray());
            Assert.Equal(1, cls.Enable(abroad, false));
            Assert.Equal(new int[] { home }, ContentRows.Ids(cls.GetClassList(top), "ClassID").ToArray());
            // GetLeftChild still returns abroad after it was disabled, so disabling does not
            // affect this lookup.
            Assert.Equal(abroad, cls.GetLeftChild(top));
            // 频道410没有记录：仍删除栏目
            Assert.Equal(1, cls.Delete(410, home));
            Assert.Null(cls.GetModel(home));
        }

        [Theory]
        [InlineData("sql")]
        [InlineData("access")]
        public void DeleteClassRemovesItsSubtreeAndArticles(string database)
        {
            DatabaseFixture.Use(database);
            ChannelInfo channelInfo = new ChannelInfo();
            channelInfo.ChannelName = "J41文章";
            channelInfo.ModuleType = 1;
            string msg;
            int channelId = new Channel().Add(channelInfo, out msg);
            Class cls = new Class();
            int top = AddClass(cls, channelId, "J41体育", 0, "0", 1);
            int middle = AddClass(cls, channelId, "J41足球", top, "0," + top, 2);
            // ParentPath lists every ancestor from 0 downward, and Depth grows by one per level.
            int leaf = AddClass(cls, channelId, "J41联赛", middle, "0," + top + "," + middle, 3);
            Article article = new Article();
            ArticleInfo model = new ArticleInfo();
            model.ChannelID = channelId;
            model.Title = "J41联赛新闻";
            model.ClassID = leaf;
            int inLeaf = article.Add(model, out msg);
            model.ClassID = top;
            int inTop = article.Add(model, out msg);

            // Deleting middle takes leaf and the article filed under leaf with it; top's Child
            // count drops from 1 (middle only) to 0, and the article under top is kept.
            Assert.Equal(1, cls.Delete(channelId, middle));
            Assert.Null(cls.GetModel(middle));
            Assert.Null(cls.GetModel(leaf));
            Assert.Equal(0, cls.GetModel(top).Child);
            Assert.Null(article.GetModel(inLeaf));
            Assert.NotNull(article.GetModel(inTop));
        }
    }
}
