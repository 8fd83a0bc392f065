/*
 * Tests orders and their line items through the Order and OrderItem BLL classes on both backends.
 * The helpers NewOrder, NewLine and Product each insert one record and return its id, so tests can
 * chain them. An order id feeds NewLine, and a product id feeds the lines and the report lookups.
 * Orders are back-dated by a day count, which lets the date-window searches and sales reports be
 * checked against known ages. Sale then picks one product's row out of a report.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using MyShop.BLL;
using MyShop.Model;
using Xunit;

namespace MyShop.Tests
{
    /// <summary>
    /// 订单和订单项：下单、查看、付款与处理、搜索、删除、销售统计
    /// </summary>
    [Collection("db")]
    public class OrderTests
    {
        /// <summary>
        /// 经BLL下一张订单(联系人即订单号)，返回订单ID
        /// </summary>
        private static int NewOrder(string orderNum, int clientId, decimal total, int daysAgo, int deliverStatus)
        {
            OrderInfo model = new OrderInfo();
            model.orderNum = orderNum;
            // Contact and user names are set to the order number, so keyword searches on
            // contacterName can find an order by the number the test chose.
            model.contacterName = orderNum;
            model.UserName = orderNum;
            model.clientId = clientId;
            model.moneyTotal = total;
            model.status = 1;
            model.DeliverStatus = deliverStatus;
            // The time is moved back daysAgo whole days and written as "yyyy-MM-dd HH:mm:ss". For
            // example, 40 days back is what keeps the shipped order out of
            // SaleCount_QuickSearch(3, 1).
            model.inputTime = DateTime.Now.AddDays(-daysAgo).ToString("yyyy-MM-dd HH:mm:ss");
            string msg;
            return new Order().Add(model, out msg);
        }

        /// <summary>
        /// Returns the id from OrderItem.Add, which tests later pass to GetModel. PriceOriginal is
        /// set 0.25 above the price so a read can tell the two apart: a price of 10.5 stores 10.75.
        /// SubTotal is amount x price, e.g. 2 x 10.5 = 21.
        /// </summary>
        private static int NewLine(int orderId, int productId, int amount, decimal price, int exp)
        {
            OrderItemInfo model = new OrderItemInfo();
            model.OrderId = orderId;
            model.ProductId = productId;
            model.Amount = amount;
            model.Price = price;
            model.TruePrice = price;
            model.PriceOriginal = price + 0.25m;
            model.SubTotal = amount * price;
            model.PresentExp = exp;
            return new OrderItem().Add(model);
        }

        /// <summary>
        /// Creates a product through the cart tests' helper and returns its id for use as an order
        /// line's productId.
        /// </summary>
        private static int Product(string name)
        {
            return CartTests.NewProduct(name, 1, 1m, 0m, 0m, 0f);
        }

        [Theory]
        [InlineData("sql")]
        [InlineData("access")]
        public void PlaceOrderAndViewOwnOrders(string database)
        {
            DatabaseFixture.Use(database);
            Order order = new Order();
            OrderItem items = new OrderItem();
            User user = new User();
            string msg;
            UserInfo buyer = new UserInfo();
            buyer.UserName = database + "Buyer";
            buyer.UserPassword = "secret1";
            buyer.Email = database + "buyer@example.com";
            buyer.Question = "q";
            buyer.Answer = "a";
            int userId = user.Add(buyer, out msg);
            // The total 27.75 matches the two lines added below: 2 x 10.5 + 3 x 2.25 = 21 + 6.75.
            // The second order, three days old, counts in GetDataSet but not in GetTodayOrder.
            int orderId = NewOrder(database + "Own1", userId, 27.75m, 0, 1);
            NewOrder(database + "Own2", userId, 5m, 3, 1);
            NewLine(orderId, Product(database + "OwnPen"), 2, 10.5m, 5);
            NewLine(orderId, Product(database + "OwnInk"), 3, 2.25m, 7);

            // The expected 12 is the lines' PresentExp, 5 + 7. It is not weighted by amount, which
            // would give 2 x 5 + 3 x 7 = 31. The user's UserExp then equals 12 as well.
            Assert.Equal(12, order.AddUserExp(orderId));
            Assert.Equal(12, user.GetModel(userId).UserExp);
            Assert.Equal(2, order.GetDataSet(userId).Tables[0].Rows.Count);
            Assert.Equal(1, order.GetTodayOrder(userId).Tables[0].Rows.Count);
            Assert.Equal(orderId, order.GetModel(database + "Own1").OrderId);
            Assert.Equal(27.75m, order.GetModel(orderId).MoneyTotal);
            DataSet lines = items.GetDataSet(orderId);
            Assert.Equal(2, lines.Tables[0].Rows.Count);
            // GetModel also accepts a DataRow, turning the first listed line back into an
            // OrderItemInfo.
            OrderItemInfo line = items.GetModel(lines.Tables[0].Rows[0]);
            Assert.Equal(10.5m, line.Price);
            Assert.Equal(10.75m, line.PriceOriginal);

            // 游客订单没有用户可加经验
            Assert.Equal(-1, order.AddUserExp(NewOrder(database + "Own3", 0, 1m, 0, 1)));
            // An id the test did not create is also expected to give -1. A null model makes Add
            // return -1, and only part of its message is checked.
            Assert.Equal(-1, order.AddUserExp(orderId + 1000));
            Assert.Equal(-1, order.Add(null, out msg));
            Assert.Contains("数据不能为空", msg);
        }

        /// <summary>
        /// 付清、取消(状态3)或找不到的订单算已付款；处理订单改收款和送货状态
        /// </summary>
        [Theory]
        [InlineData("sql")]
        [InlineData("access")]
        public void PayAndProcessOrder(string database)
        {
            DatabaseFixture.Use(database);
            Order order = new Order();
            int older = NewOrder(database + "Pay0", 0, 1m, 5, 1);
            int orderId = NewOrder(database + "Pay1", 0, 50m, 0, 1);
            Assert.False(order.IsPaid(orderId));
            // QuickSearch type 5 is expected to list the new unprocessed order. After the update
            // below, it is expected under types 6 and 8 but not 7.
            Assert.True(CartTests.Has(order.QuickSearch(5), "orderId", orderId));

            OrderInfo model = order.GetModel(orderId);
            model.MoneyReceipt = 20m;
            model.DeliverStatus = 2;
            // Receiving 20 of 50 with DeliverStatus 2 is only partial payment, so IsPaid by order
            // number still reports false.
            Assert.Equal(1, order.Update(model));
            // 处理过的今天订单仍排在较早订单之前
            List<int> byDate = ContentRows.Ids(order.GetDataSetOrderByDate(), "orderId");
            Assert.True(byDate.IndexOf(orderId) < byDate.IndexOf(older));
            Assert.False(order.IsPaid(database + "Pay1"));
            Assert.True(CartTests.Has(order.QuickSearch(6), "orderId", orderId));
            Assert.True(CartTests.Has(order.QuickSearch(8), "orderId", orderId));
            Assert.False(CartTests.Has(order.QuickSearch(7), "orderId", orderId));

            // Receiving the full 50 makes the order paid. With the receipt back at 0, status 3
            // alone keeps IsPaid true, and -1, which matches no order, also reports paid.
            model.MoneyReceipt = 50m;
            order.Update(model);
            Assert.True(order.IsPaid(orderId));
            model.MoneyReceipt = 0m;
            model.Status = 3;
            order.Update(model);
            Assert.True(order.IsPaid(orderId));
            Assert.True(order.IsPaid(-1));
        }

        [Theory]
        [InlineData("sql")]
        [InlineData("access")]
        public void AdminSearchesOrdersByDateAndKeyword(string database)
        {
            DatabaseFixture.Use(database);
            Order order = new Order();
            // Ages of 0, 5, 20 and 60 days put one order on each side of every window. Search type
            // t must include ids[t - 1] and exclude ids[t]; for example, type 2 keeps the 5-day
            // order and drops the 20-day one.
            int[] ages = { 0, 5, 20, 60 };
            int[] ids = new int[ages.Length];
            for (int i = 0; i < ages.Length; i++)
                ids[i] = NewOrder(database + "Search" + i, 0, 1m, ages[i], 1);
            // 1 今天，2 10天内，3 30天内：每种多收进一张更早的订单
            for (int type = 1; type <= 3; type++)
            {
                Assert.True(CartTests.Has(order.QuickSearch(type), "orderId", ids[type - 1]));
                Assert.False(CartTests.Has(order.QuickSearch(type), "orderId", ids[type]));
            }
            // The orderNum keyword matches part of the number, so all four "Search" orders are
            // found.
            Assert.Equal(4, order.KeywordsSearch("orderNum", database + "Search").Tables[0].Rows.Count);
            // A date keyword on inputtime matches only orders from that calendar day, here the
            // 20-day-old ids[2]. Text that is not a date, or a blank keyword, makes KeywordsSearch
            // return null instead of an empty set.
            DataSet day = order.KeywordsSearch("inputtime", DateTime.Now.AddDays(-20).ToString("yyyy-MM-dd"));
            Assert.Equal(1, day.Tables[0].Rows.Count);
            Assert.Equal(ids[2], Convert.ToInt32(day.Tables[0].Rows[0]["orderId"]));
            Assert.Null(order.KeywordsSearch("inputtime", "someday"));
            Assert.Null(order.KeywordsSearch("orderNum", " "));
        }

        [Theory]
        [InlineData("sql")]
        [InlineData("access")]
        public void DeleteOrdersAndMaintainLines(string database)
        {
            DatabaseFixture.Use(database);
            Order order = new Order();
            OrderItem items = new OrderItem();
            int product = Product(database + "Deleted");
            int first = NewOrder(database + "Delete1", 0, 4m, 0, 1);
            int second = NewOrder(database + "Delete2", 0, 8m, 0, 1);
            int line = NewLine(first, product, 1, 4m, 0);
            NewLine(second, product, 2, 4m, 0);
            // 按商品找订单：经订单项找到两张订单
            Assert.Equal(2, order.GetDataSetByProductId(product).Tables[0].Rows.Count);

            // Only Amount and Price change, and PriceOriginal is expected to stay at NewLine's 4 +
            // 0.25 = 4.25.
            OrderItemInfo model = items.GetModel(line);
            model.Amount = 3;
            model.Price = 3.5m;
            Assert.Equal(1, items.Update(model));
            Assert.Equal(3, items.GetModel(line).Amount);
            Assert.Equal(3.5m, items.GetModel(line).Price);
            Assert.Equal(4.25m, items.GetModel(line).PriceOriginal);

            // Delete(int)只删订单头，DeleteOrderByOrderId连订单项一起删
            Assert.Equal(1, order.Delete(first));
            Assert.True(items.Exist(" orderId=" + first));
            Assert.Equal(1, order.DeleteOrderByOrderId(second));
            Assert.Null(order.GetModel(second));
            // DeleteOrderByOrderId removed the second order's line, so only the first order's
            // leftover line still refers to the product. DeleteByOrderId then removes that one
            // line and returns 1.
            Assert.Equal(1, items.GetDataSetByProductId(product).Tables[0].Rows.Count);
            Assert.Equal(1, items.DeleteByOrderId(first));
            Assert.Null(items.GetModel(line));
        }

        /// <summary>
        /// 销售统计：统计类型0只算送货状态为1的订单，其他算全部
        /// </summary>
        [Theory]
        [InlineData("sql")]
        [InlineData("access")]
        public void SalesReports(string database)
        {
            DatabaseFixture.Use(database);
            OrderItem items = new OrderItem();
            int pen = Product(database + "ReportPen"), ink = Product(database + "ReportInk");
            // Both totals are 0 because the report figures come from the lines. "open" is dated
            // today with DeliverStatus 1; "shipped" is 40 days old with DeliverStatus 2.
            int open = NewOrder(database + "Report1", 0, 0m, 0, 1);
            int shipped = NewOrder(database + "Report2", 0, 0m, 40, 2);
            NewLine(open, pen, 2, 5m, 0);
            NewLine(open, ink, 1, 3m, 0);
            NewLine(shipped, pen, 4, 5m, 0);

            // The pen lines are open 2 x 5 = 10 and shipped 4 x 5 = 20. Type 0 counts only the
            // open order (2|10), and type 1 adds the shipped one (6|30).
            Assert.Equal("2|10", Sale(items.SaleCount(0), pen));
            Assert.Equal("6|30", Sale(items.SaleCount(1), pen));
            // With a second argument of 0, only DeliverStatus 1 orders count. With 1, window 3
            // still drops the 40-day-old order (2|10), while type 0 keeps both (6|30).
            Assert.Equal("2|10", Sale(items.SaleCount_QuickSearch(3, 1), pen));
            Assert.Equal("6|30", Sale(items.SaleCount_QuickSearch(0, 1), pen));
            Assert.Equal("2|10", Sale(items.SaleCount_QuickSearch(0, 0), pen));
            string day = DateTime.Now.AddDays(-40).ToString("yyyy-MM-dd");
            // The keyword day matches only the shipped order. With 1, its 4 pens give 4|20; with 0
            // it is filtered out, and Sale returns its empty string.
            Assert.Equal("4|20", Sale(items.SaleCount_KeywordsSearch("inputtime", day, 1), pen));
            Assert.Equal("", Sale(items.SaleCount_KeywordsSearch("inputtime", day, 0), pen));
            Assert.Equal("1|3", Sale(items.SaleCount_KeywordsSearch("productName", database + "ReportInk", 0), ink));

            Assert.True(CartTests.Has(items.QuickSearch(1), "orderId", open));
            Assert.False(CartTests.Has(items.QuickSearch(3), "orderId", shipped));
            // Item searches also reach order fields: contacterName finds the shipped order's
            // single line by its number, and productName finds both pen lines.
            Assert.Equal(1, items.KeywordsSearch("contacterName", database + "Report2").Tables[0].Rows.Count);
            Assert.Equal(1, items.KeywordsSearch("inputtime", day).Tables[0].Rows.Count);
            Assert.Equal(2, items.KeywordsSearch("productName", database + "ReportPen").Tables[0].Rows.Count);
        }

        /// <summary>
        /// 统计结果中某商品的"数量|金额"，没有该商品时为空
        /// </summary>
        private static string Sale(DataSet ds, int productId)
        {
            // Returns the first row whose productId matches, formatted as amount|subTotal. The
            // subtotal uses invariant "0.##", so 10.00 prints "10" and 3.50 prints "3.5".
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                if (Convert.ToInt32(row["productId"]) == productId)
                    return Convert.ToInt32(row["amount"]) + "|" + Convert.ToDecimal(row["subTotal"]).ToString("0.##", CultureInfo.InvariantCulture);
            }
            return "";
        }
    }
}
