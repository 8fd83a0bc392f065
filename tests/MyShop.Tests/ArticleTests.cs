/*
 * Covers the Article business class on both stores: adding and editing, the channel list and its
 * order, recommended, hot and keyword searches, hit counting, approval and the recycle bin. Each
 * test uses its own channel number (42, 43, 44), so list and recycle-bin counts see only that
 * test's rows in the shared database. Publish is the common way to add a row and fails the test at
 * once if Add does not report success.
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
    /// 文章：发布与修改、列表与搜索、审核与回收站
    /// </summary>
    [Collection("db")]
    public class ArticleTests
    {
        private static int Publish(Article article, int channelId, string title, int status, int elite, int onTop)
        {
            ArticleInfo model = new ArticleInfo();
            model.ChannelID = channelId;
            model.ClassID = 1;
            model.Title = title;
            model.Content = "正文";
            model.CreateTime = DateTime.Now.ToString();
            model.Status = status;
            model.IsElite = elite;
            // IsHot takes the same value as IsElite, so the elite row below is also the one
            // expected in the hot list.
            model.IsHot = elite;
            model.OnTop = onTop;
            string msg;
            int id = article.Add(model, out msg);
            Assert.True(id > 0, msg);
            Assert.Equal("<li>添加成功!</li>", msg);
            return id;
        }

        [Theory]
        [InlineData("sql")]
        [InlineData("access")]
        public void PublishAndEdit(string database)
        {
            DatabaseFixture.Use(database);
            Article article = new Article();
            int first = Publish(article, 42, "J42第一篇", 1, 0, 0);
            int second = Publish(article, 42, "J42第二篇", 1, 0, 0);
            Assert.True(article.ExistTitle("J42第二篇"));

            ArticleInfo model = article.GetModel("J42第二篇");
            Assert.Equal(second, model.ArticleID);
            model.Title = "J42改过的";
            Assert.Equal(1, article.Update(model));
            Assert.Equal("J42改过的", article.GetModel(second).Title);
            Assert.Equal(1, article.Delete(first));
            // Deleting the same ID again returns 0 rows rather than failing.
            Assert.Equal(0, article.Delete(first));
        }

        [Theory]
        [InlineData("sql")]
        [InlineData("access")]
        public void ListSearchAndRead(string database)
        {
            DatabaseFixture.Use(database);
            Article article = new Article();
            int plain = Publish(article, 43, "J43普通", 1, 0, 0);
            int elite = Publish(article, 43, "J43精华", 1, 1, 1);
            int waiting = Publish(article, 43, "J43待审", 0, 1, 0);

            // The on-top elite row comes before the plain one, and the status-0 row is absent, so
            // the channel list holds only approved articles with on-top rows first.
            Assert.Equal(new List<int>(new int[] { elite, plain }), ContentRows.Ids(article.GetArticlList(43, -1), "ArticleID"));
            List<int> recommended = ContentRows.Ids(article.GetRecommendedArticles(1000), "ArticleID");
            Assert.Contains(elite, recommended);
            Assert.DoesNotContain(plain, recommended);
            // The waiting row is elite too, so its absence shows recommendations also require
            // approval.
            Assert.DoesNotContain(waiting, recommended);
            Assert.Contains(elite, ContentRows.Ids(article.GetHotArticles(1000), "ArticleID"));
            // Searching the title field for a word found only in the plain row returns just that
            // row.
            Assert.Equal(new List<int>(new int[] { plain }), ContentRows.Ids(article.KeywordsSearch(43, -1, "", "title", "普通", false), "ArticleID"));

            // This constructor loads the row into Model; after two AddHit(1) calls the test
            // expects Model.Hits to read 2.
            Article reader = new Article(plain);
            reader.AddHit(1);
            reader.AddHit(1);
            Assert.Equal(2, reader.Model.Hits);
        }

        [Theory]
        [InlineData("sql")]
        [InlineData("access")]
        public void ModerateAndRecycle(string database)
        {
            DatabaseFixture.Use(database);
            Article article = new Article();
            int first = Publish(article, 44, "J44第一篇", 1, 0, 0);
            int second = Publish(article, 44, "J44第二篇", 1, 0, 0);
            Assert.Equal(1, article.Pass(first, false));
            // Pass(id, false) withdraws approval and reports one row changed; the one-argument
            // Pass then reads the flag back as false.
            Assert.False(article.Pass(first));
            Assert.Equal(new List<int>(new int[] { second }), ContentRows.Ids(article.GetArticlList(44, -1), "ArticleID"));

            article.MoveToRecycle(first);
            article.MoveToRecycle(second);
            Assert.Equal(2, article.GetDataSetDeleted(44).Tables[0].Rows.Count);
            // The count is only a lower bound because the restore is not limited to channel 44.
            Assert.True(article.RestoreAllFromRecycle() >= 2);
            Assert.Equal(0, article.GetDataSetDeleted(44).Tables[0].Rows.Count);
            article.MoveToRecycle(second);
            article.DeleteAllFromRecycle();
            // Only second was in the bin when it was emptied, so it is gone for good while the
            // restored first remains.
            Assert.Null(article.GetModel(second));
            Assert.NotNull(article.GetModel(first));
        }

        [Fact]
        public void AddReportsADatabaseErrorAsFailure()
        {
            // Only the SQL Server store is used; an unparseable CreateTime makes the insert fail,
            // which Add reports as -1 with an error message rather than throwing.
            DatabaseFixture.Use("sql");
            ArticleInfo model = new ArticleInfo();
            model.Title = "J42日期错";
            model.CreateTime = "不是日期";
            string msg;
            Assert.Equal(-1, new Article().Add(model, out msg));
            Assert.Equal("<li>系统发生错误,请重新添加!</li>", msg);
        }
    }

    /// <summary>
    /// 从数据集中取出一列的整数值
    /// </summary>
    internal static class ContentRows
    {
        /// <summary>
        /// Returns the column's values from the first table in row order, so callers can compare
        /// against an exact ordered list.
        /// </summary>
        public static List<int> Ids(DataSet ds, string column)
        {
            List<int> ids = new List<int>();
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                ids.Add(Convert.ToInt32(row[column]));
            }
            return ids;
        }
    }
}
