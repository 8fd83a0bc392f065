/*
 * Tests the catalogue BLL classes (kinds, categories, producers, brands and products) on both
 * backends. Helpers insert records and leave the Add message in the instance field msg, which the
 * test then asserts. xUnit builds a new instance for each test, so msg never carries over. Ids
 * turns a data set into its first-column values. Tests compare those lists exactly, or use FindAll
 * to keep only their own ids where earlier tests left rows in the same database.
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
    /// 商品种类、小类、提供商、品牌和商品：浏览、搜索、添加修改、标记、回收站
    /// </summary>
    [Collection("db")]
    public class ProductTests
    {
        private const string Added = "<li>添加成功!</li>";
        /// <summary>
        /// Each helper's Add writes this through its out parameter, so it holds only the last
        /// message.
        /// </summary>
        private string msg;

        /// <summary>
        /// 数据集第一列(主键)的值
        /// </summary>
        private static List<int> Ids(DataSet ds)
        {
            // The first column is taken as the key, so this fits only data sets whose first column
            // holds the row id.
            return ContentRows.Ids(ds, ds.Tables[0].Columns[0].ColumnName);
        }

        private int AddKind(string name)
        {
            ProductKindsInfo model = new ProductKindsInfo();
            model.ProductKindName = name;
            return new ProductKinds().Add(model, out msg);
        }

        private int AddCategory(int kindId, string name)
        {
            CategoryInfo model = new CategoryInfo();
            model.ProductKindId = kindId;
            model.CategoryName = name;
            return new Category().Add(model, out msg);
        }

        /// <summary>
        /// Asserts the success message on every insert, so a failed product add stops the test here
        /// instead of returning a bad id.
        /// </summary>
        private int AddProduct(string name, int kindId, int enableSale)
        {
            ProductInfo model = new ProductInfo();
            model.ProductName = name;
            model.ProductKindId = kindId;
            model.EnableSale = enableSale;
            int id = new Product().Add(model, out msg);
            Assert.Equal(Added, msg);
            return id;
        }

        private static ProducerInfo NewProducer(string name, int passed)
        {
            ProducerInfo model = new ProducerInfo();
            model.ProducerName = name;
            model.Address = "Road 1";
            model.passed = passed;
            // producerType is passed + 5, so Globex (passed 0) gets type 5 and Acme gets type 6.
            // The address is filled in because an empty one is rejected.
            model.producerType = passed + 5;
            return model;
        }

        [Theory]
        [InlineData("sql")]
        [InlineData("access")]
        public void ManageProductKinds(string database)
        {
            DatabaseFixture.Use(database);
            ProductKinds kinds = new ProductKinds();
            int first = AddKind("Phones");
            int second = AddKind("Books");
            Assert.True(second > first && first > 0);
            Assert.Equal(Added, msg);
            // IsExist is expected to match names without regard to case.
            Assert.True(kinds.IsExist("books"));

            // The ProductKinds(id) constructor loads the record into Model; after Delete, the same
            // constructor reports isExist false.
            ProductKindsInfo model = new ProductKinds(second).Model;
            model.IsDisabled = 1;
            Assert.Equal(1, kinds.Update(model));
            // Only enabled kinds are listed, so the kind disabled through Update drops out.
            List<int> enabled = Ids(kinds.GetDataSetEnabledOrderByOrderId());
            Assert.Contains(first, enabled);
            Assert.DoesNotContain(second, enabled);
            Assert.Equal(1, kinds.Delete(second));
            Assert.False(new ProductKinds(second).isExist);

            model.ProductKindName = " ";
            Assert.Equal(0, kinds.Add(model, out msg));
            Assert.Equal("请输入商品种类名称", msg);
        }

        [Theory]
        [InlineData("sql")]
        [InlineData("access")]
        public void ManageCategoriesOfAKind(string database)
        {
            DatabaseFixture.Use(database);
            Category category = new Category();
            int kindId = AddKind("Garden");
            int tools = AddCategory(kindId, "Tools");
            int seeds = AddCategory(kindId, "Seeds");
            Assert.Equal(Added, msg);
            // A kind's categories come back in insertion order. Keyword search matches part of a
            // name, ignoring case ("seed" finds "Seeds"), and searching by kind name finds both.
            Assert.Equal(new int[] { tools, seeds }, Ids(category.GetDataSetByProductKindId(kindId)).ToArray());
            Assert.Equal(new int[] { seeds }, Ids(category.KeywordsSearch("categoryName", "seed")).ToArray());
            Assert.Equal(2, Ids(category.KeywordsSearch("productkindname", "garden")).Count);

            // Disable returns 1 for an existing category and 0 for an unknown id; the disabled
            // category leaves the enabled list.
            Assert.Equal(1, category.Disable(tools, true));
            Assert.Equal(new int[] { seeds }, Ids(category.GetDataSetByProductKindIdEnabled(kindId)).ToArray());
            Assert.Equal(0, category.Disable(seeds + 100, true));
            // An empty name makes Add return 0 and set the category-name message.
            Assert.Equal(0, AddCategory(kindId, ""));
            Assert.Equal("请输入商品小类名称", msg);
        }

        [Theory]
        [InlineData("sql")]
        [InlineData("access")]
        public void ManageProducers(string database)
        {
            DatabaseFixture.Use(database);
            Producer producer = new Producer();
            int acme = producer.Add(NewProducer("Acme", 1), out msg);
            int globex = producer.Add(NewProducer("Globex", 0), out msg);
            Assert.Equal(Added, msg);
            // Only Acme (passed 1) is in the passed list. Globex is found by type 5, which comes
            // from NewProducer's passed + 5.
            List<int> passed = Ids(producer.GetDataSetPassedProducerList());
            Assert.Contains(acme, passed);
            Assert.DoesNotContain(globex, passed);
            Assert.Equal(new int[] { globex }, Ids(producer.KeywordsSearch("producerName", "globex")).ToArray());
            Assert.Contains(globex, Ids(producer.QuickSearchByProducerType(5)));

            ProducerInfo model = producer.GetModel(acme);
            model.Address = "Road 2";
            Assert.Equal(1, producer.Update(model));
            // The change is read back through the lower-case address member of the reloaded model.
            Assert.Equal("Road 2", producer.GetModel(acme).address);

            Assert.Equal(0, producer.Add(new ProducerInfo(), out msg));
            // An empty model reports every missing field at once, name before address, each in its
            // own li.
            Assert.Equal("<li>提供商名称不能为空</li><li>地址不能为空</li>", msg);
        }

        [Fact]
        public void AddReportsAFailedInsert()
        {
            DatabaseFixture.Use("sql");
            ProducerInfo model = NewProducer("Broken", 1);
            // A birthDay that is not a date makes the SQL Server insert fail, so Add returns -1
            // with the system-error message.
            model.birthDay = "not a date";
            Assert.Equal(-1, new Producer().Add(model, out msg));
            Assert.Equal("<li>系统发生错误,请重新添加!</li>", msg);
        }

        [Theory]
        [InlineData("sql")]
        [InlineData("access")]
        public void ManageBrands(string database)
        {
            DatabaseFixture.Use(database);
            Trademark trademark = new Trademark();
            int producerId = new Producer().Add(NewProducer("Initech", 1), out msg);
            TrademarkInfo model = new TrademarkInfo();
            model.ProducerID = producerId;
            model.Passed = 1;
            model.TrademarkName = "Zeta";
            int zeta = trademark.Add(model, out msg);
            model.Passed = 0;
            model.TrademarkName = "Omega";
            int omega = trademark.Add(model, out msg);
            Assert.Equal(Added, msg);
            // A producer's brands come back in insertion order whatever their Passed value, while
            // the passed list keeps only Zeta. The partial name "omeg" finds Omega.
            Assert.Equal(new int[] { zeta, omega }, Ids(trademark.GetDataSet(producerId)).ToArray());
            Assert.Contains(zeta, Ids(trademark.GetDataSetPassedTrademarkList()));
            Assert.DoesNotContain(omega, Ids(trademark.GetDataSetPassedTrademarkList()));
            Assert.Equal(new int[] { omega }, Ids(trademark.KeywordsSearch("trademarkName", "omeg")).ToArray());

            model.TrademarkName = "";
            Assert.Equal(0, trademark.Add(model, out msg));
            Assert.Equal("<li>品牌名称不能为空</li>", msg);
        }

        [Theory]
        [InlineData("sql")]
        [InlineData("access")]
        public void BrowseProductLists(string database)
        {
            DatabaseFixture.Use(database);
            Product product = new Product();
            int kindId = AddKind("Lamps");
            int a = AddProduct("Lamp A", kindId, 1);
            int b = AddProduct("Lamp B", kindId, 0);
            int c = AddProduct("Lamp C", kindId, 1);
            List<int> mine = new List<int>(new int[] { a, b, c });
            // GetNew is expected to list the newest first and leave out products not for sale, so
            // of this test's three only c then a remain.
            Assert.Equal(new int[] { c, a }, Ids(product.GetNew()).FindAll(mine.Contains).ToArray());
            // With these arguments, the kind listing holds the two for-sale lamps, and
            // GetDataSet(false, false) holds only b, the one not for sale. Kind 0 and GetNew(0)
            // both give null.
            Assert.Equal(2, Ids(product.GetDataSetByProductKindId(kindId, true, false)).Count);
            Assert.Equal(new int[] { b }, Ids(product.GetDataSet(false, false)).FindAll(mine.Contains).ToArray());
            Assert.Null(product.GetDataSetByProductKindId(0));
            Assert.Null(product.GetNew(0));
        }

        [Theory]
        [InlineData("sql")]
        [InlineData("access")]
        public void SearchProductsByKeyword(string database)
        {
            DatabaseFixture.Use(database);
            Product product = new Product();
            int onSale = AddProduct("Kettle Steel", 0, 1);
            int offSale = AddProduct("Kettle Glass", 0, 0);
            ProductInfo model = new ProductInfo();
            model.ProductName = "Teapot";
            model.TrademarkName = "Kettleworks";
            model.EnableSale = 1;
            int byBrand = product.Add(model, out msg);

            // The keyword matches product names and brand names without regard to case. The Teapot
            // is found through "Kettleworks", while the kettle that is not for sale is left out.
            List<int> found = Ids(product.KeywordsSearch("kettle"));
            Assert.Contains(onSale, found);
            Assert.Contains(byBrand, found);
            Assert.DoesNotContain(offSale, found);
            Assert.Equal(1, product.MoveToRecycle(onSale));
            // A recycled product drops out of keyword search, and a blank keyword returns null.
            Assert.DoesNotContain(onSale, Ids(product.KeywordsSearch("kettle")));
            Assert.Null(product.KeywordsSearch(" "));
        }

        [Theory]
        [InlineData("sql")]
        [InlineData("access")]
        public void ViewOneProduct(string database)
        {
            DatabaseFixture.Use(database);
            int id = AddProduct("Clock", 0, 1);
            // Constructing Product with an id loads Model and sets isExist; an id 100 higher is
            // expected not to exist.
            Product view = new Product(id);
            Assert.True(view.isExist);
            Assert.Equal("Clock", view.Model.ProductName);
            Assert.False(view.HasThumb(id));

            ProductInfo model = view.Model;
            model.ProductThumb = "clock.jpg";
            // Assigning Model back with a thumbnail file set is expected to make HasThumb(id)
            // true.
            view.Model = model;
            Assert.True(view.HasThumb(id));
            Assert.False(new Product(id + 100).isExist);
        }

        [Theory]
        [InlineData("sql")]
        [InlineData("access")]
        public void AddAndEditProducts(string database)
        {
            DatabaseFixture.Use(database);
            Product product = new Product();
            AddProduct("Desk", 0, 1);
            int chair = AddProduct("Chair", 0, 1);
            // Name and number lookups report true for values the test stored; the number exists
            // only after Update saves it.
            Assert.True(product.ExistProductName("Chair"));

            ProductInfo model = product.GetModel(chair);
            model.ProductNum = "CH-1";
            model.Price = 12.25m;
            Assert.Equal(1, product.Update(model));
            Assert.True(product.ExistProductNum("CH-1"));
            Assert.Equal(12.25m, product.GetModel(chair).Price);

            model.ProductName = " ";
            // A blank name is refused with 0 and a bare, unwrapped message.
            Assert.Equal(0, product.Add(model, out msg));
            Assert.Equal("请输入商品名称", msg);
        }

        [Theory]
        [InlineData("sql")]
        [InlineData("access")]
        public void SetProductFlags(string database)
        {
            DatabaseFixture.Use(database);
            Product product = new Product();
            int older = AddProduct("Vase", 0, 1);
            int newer = AddProduct("Bowl", 0, 1);
            // IsHot(id, flag) returns affected rows, while IsHot(id) reads the flag back. OnTop
            // then puts the older Vase ahead of the newer Bowl in GetNew, which otherwise lists
            // newest first.
            Assert.Equal(1, product.IsHot(older, true));
            Assert.True(product.IsHot(older));
            Assert.Contains(older, Ids(product.GetHot()));
            Assert.Equal(1, product.OnTop(older, true));
            List<int> latest = Ids(product.GetNew());
            Assert.True(latest.IndexOf(older) < latest.IndexOf(newer));
            // Taking Bowl off sale removes it from GetNew, and a flag call on an unknown id
            // returns 0.
            Assert.Equal(1, product.EnableSale(newer, false));
            Assert.DoesNotContain(newer, Ids(product.GetNew()));
            Assert.Equal(0, product.IsElite(newer + 100, true));
        }

        [Theory]
        [InlineData("sql")]
        [InlineData("access")]
        public void RecycleAndDeleteProducts(string database)
        {
            DatabaseFixture.Use(database);
            Product product = new Product();
            int binned = AddProduct("Old Radio", 0, 1);
            int ordered = AddProduct("Old TV", 0, 1);
            Assert.Equal(1, product.MoveToRecycle(binned));
            Assert.Contains(binned, Ids(product.GetDataSetDeleted()));
            Assert.DoesNotContain(binned, Ids(product.GetDataSetUndeleted()));
            // RestoreAllFromRecycle brings back every binned product, not just this one, so only a
            // positive count is asserted.
            Assert.True(product.RestoreAllFromRecycle() > 0);
            Assert.Equal(0, product.GetModel(binned).Deleted);

            // A bare order line for the product, with no order created for it, is expected to make
            // HasOrder true. A product that has orders is then refused by MoveToRecycle, which
            // returns 0.
            OrderItemInfo line = new OrderItemInfo();
            line.OrderId = 1;
            line.ProductId = ordered;
            line.Amount = 1;
            Assert.True(new OrderItem().Add(line) > 0);
            Assert.True(product.HasOrder(ordered));
            Assert.Equal(0, product.MoveToRecycle(ordered));

            product.MoveToRecycle(binned);
            // Emptying the bin removes the product for good, so GetModel returns null.
            Assert.True(product.DeleteAllFromRecycle() > 0);
            Assert.Null(product.GetModel(binned));
        }

        [Theory]
        [InlineData("sql")]
        [InlineData("access")]
        public void AdminProductSearch(string database)
        {
            DatabaseFixture.Use(database);
            Product product = new Product();
            int kindId = AddKind("Audio");
            ProductInfo model = new ProductInfo();
            model.ProductName = "Speaker";
            model.ProductKindId = kindId;
            model.ProductExplain = "waterproof";
            int id = product.Add(model, out msg);
            // This KeywordsSearch takes a field name, and both a text field and the kind name find
            // the speaker.
            Assert.Equal(new int[] { id }, Ids(product.KeywordsSearch("productExplain", "waterproof", false)).ToArray());
            Assert.Equal(new int[] { id }, Ids(product.KeywordsSearch("productkindname", "audio", false)).ToArray());
            Assert.Contains(id, Ids(product.QuickSearch(2, false)));

            product.MoveToRecycle(id);
            // With false, the recycled product is no longer found, while QuickSearch(0, true)
            // still lists it.
            Assert.Empty(Ids(product.KeywordsSearch("productName", "speaker", false)));
            Assert.Contains(id, Ids(product.QuickSearch(0, true)));
        }
    }
}
