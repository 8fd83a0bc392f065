/*
 * Drives the Cart business class on both stores, with products made through Product so prices and
 * types come from real rows. One cart is filled, merged, repriced at member rates, changed,
 * emptied and rechecked after a product is removed. Another case walks each product type through
 * member pricing. The last backdates carts with direct SQL to test the admin searches and the
 * purge of old carts.
 */
using System;
using System.Data;
using MyShop.BLL;
using MyShop.Model;
using Xunit;

namespace MyShop.Tests
{
    /// <summary>
    /// 购物车：加入、合并、按会员价重算、查看、删除，后台搜索和清理
    /// </summary>
    [Collection("db")]
    public class CartTests
    {
        /// <summary>
        /// 经BLL新建一个在售商品，返回其ID
        /// </summary>
        internal static int NewProduct(string name, int type, decimal price, decimal priceMember, decimal priceOriginal, float discount)
        {
            ProductInfo model = new ProductInfo();
            model.ProductName = name;
            model.ProductType = type;
            model.Price = price;
            model.PriceMember = priceMember;
            model.PriceOriginal = priceOriginal;
            model.Discount = discount;
            model.EnableSale = 1;
            // Returns the ID that Product.Add gives the new row.
            return new Product().Add(model);
        }

        /// <summary>
        /// 数据集中是否有一行的column列等于value
        /// </summary>
        internal static bool Has(DataSet ds, string column, int value)
        {
            return ContentRows.Ids(ds, column).Contains(value);
        }

        private static CartInfo Line(string cartId, int productId, int quantity)
        {
            CartInfo model = new CartInfo();
            model.CartId = cartId;
            model.ProductId = productId;
            model.Quantity = quantity;
            return model;
        }

        [Theory]
        [InlineData("sql")]
        [InlineData("access")]
        public void AddChangeViewAndEmptyCart(string database)
        {
            DatabaseFixture.Use(database);
            Cart cart = new Cart();
            string msg, cartId = database + "Guest";
            int pen = NewProduct(database + "CartPen", 1, 10m, 8m, 0m, 0f);
            int ink = NewProduct(database + "CartInk", 1, 2.5m, 0m, 0m, 0f);
            // The last argument is false, so lines are priced at the plain price until the cart is
            // repriced for a member.
            int penItem = cart.Add(Line(cartId, pen, 2), out msg, false);
            Assert.True(cart.Add(Line(cartId, ink, 4), out msg, false) > penItem);
            // 同一商品再加入：数量合并，返回更新的行数
            Assert.Equal(1, cart.Add(Line(cartId, pen, 1), out msg, false));
            // RowsCount matches the cart ID without regard to case, so the upper-cased ID still
            // counts both lines.
            Assert.Equal(2, cart.RowsCount(cartId.ToUpper()));
            Assert.Equal(3, cart.GetModel(penItem).Quantity);
            // Three pens at the plain price of 10 give 30.
            Assert.Equal(30m, cart.GetModel(penItem).Subtotal);

            // 登录后按会员价重算整个购物车
            Assert.True(cart.Update(cartId, true));
            // Repricing with true switches to the member price: 3 × 8 = 24.
            Assert.Equal(24m, cart.GetModel(penItem).Subtotal);
            Assert.Equal(1, cart.Update(penItem, 5, true));
            // Setting the quantity to 5 keeps member pricing: 5 × 8 = 40.
            Assert.Equal(40m, cart.GetModel(penItem).Subtotal);

            Assert.Equal(0, cart.Add(Line(cartId, pen, 0), out msg, true));
            Assert.Contains("数量不能为０", msg);
            // A zero quantity is refused by Update as well as Add, and the line keeps its quantity
            // of 5; an unknown item ID also changes nothing.
            Assert.Equal(0, cart.Update(penItem, 0, true));
            Assert.Equal(5, cart.GetModel(penItem).Quantity);
            Assert.Equal(0, cart.Update(penItem + 1000, 2, true));

            Assert.Equal(1, cart.Delete(penItem));
            Assert.Equal(1, cart.RowsCount(cartId));
            // 商品已删除：重算购物车跳过该行
            Assert.Equal(1, new Product().Delete(ink));
            Assert.True(cart.Update(cartId, true));
            // This Delete overload takes a where clause rather than an ID and removes every line
            // of the cart.
            Assert.Equal(1, cart.Delete(" cartId='" + cartId + "'"));
            Assert.Equal(0, cart.RowsCount(cartId));
            // Repricing an empty cart returns false.
            Assert.False(cart.Update(cartId, true));
        }

        /// <summary>
        /// 会员价：类型1/2用会员价(为0时用现价)；类型3取会员价与现价中的低者，
        /// 无会员价时原价×折扣低于现价才用它；类型4(免费)用现价
        /// </summary>
        [Theory]
        [InlineData("sql")]
        [InlineData("access")]
        public void MemberPriceFollowsProductType(string database)
        {
            DatabaseFixture.Use(database);
            Cart cart = new Cart();
            string msg;
            int[] products = {
                NewProduct(database + "Type2", 2, 10m, 0m, 0m, 0f),
                NewProduct(database + "Type3Member", 3, 10m, 8m, 0m, 0f),
                NewProduct(database + "Type3High", 3, 10m, 12m, 0m, 0f),
                NewProduct(database + "Type3Discount", 3, 10m, 0m, 20m, 0.3f),
                NewProduct(database + "Type3NoDiscount", 3, 10m, 0m, 20m, 0.8f),
                NewProduct(database + "Type4", 4, 10m, 5m, 0m, 0f) };
            // Expected unit prices traced through the rule above: type 2 has no member price, so
            // 10; 8 is below 10; 12 is above 10, so 10; 20 × 0.3 = 6 beats 10; 20 × 0.8 = 16 does
            // not, so 10; type 4 ignores its member price of 5.
            decimal[] prices = { 10m, 8m, 10m, 6m, 10m, 10m };
            for (int i = 0; i < products.Length; i++)
            {
                // All lines share one cart, but each is a different product, so Add returns a new
                // item ID instead of a merged row count.
                int item = cart.Add(Line(database + "Member", products[i], 2), out msg, true);
                Assert.Equal(2 * prices[i], cart.GetModel(item).Subtotal);
            }
        }

        [Theory]
        [InlineData("sql")]
        [InlineData("access")]
        public void AdminSearchesAndPurgesOldCarts(string database)
        {
            DatabaseFixture.Use(database);
            Cart cart = new Cart();
            string msg;
            int product = NewProduct(database + "Forgotten", 1, 1m, 0m, 0m, 0f);
            int[] ages = { 0, 1, 40, 200 };
            int[] items = new int[ages.Length];
            for (int i = 0; i < ages.Length; i++)
            {
                items[i] = cart.Add(Line(database + "Old" + i, product, 1), out msg, false);
                // Rows are backdated by writing updateTime straight through the chosen store's
                // DAL, giving carts aged 0, 1, 40 and 200 days.
                string sql = "update My_Cart set updateTime='" + DateTime.Now.AddDays(-ages[i]).ToString("yyyy-MM-dd HH:mm:ss")
                    + "' where cartItemId=" + items[i];
                if (database == "sql")
                    MyShop.SQLServerDAL.Database.ExecuteNonQuery(sql);
                else
                    MyShop.AccessDAL.Database.ExecuteNonQuery(sql);
            }
            Assert.True(Has(cart.QuickSearch(1), "cartItemId", items[0]));
            Assert.False(Has(cart.QuickSearch(1), "cartItemId", items[1]));
            Assert.False(Has(cart.QuickSearch(3), "cartItemId", items[2]));
            Assert.True(Has(cart.QuickSearch(0), "cartItemId", items[3]));
            // The 200-day cart was added last, so it has the highest ID and heads the descending
            // list.
            Assert.Equal(items[3], Convert.ToInt32(cart.GetDateSetOrderByIdDesc().Tables[0].Rows[0]["cartItemId"]));

            // 默认清理3个月前的，0清理今天以前的
            Assert.Equal(1, cart.Admin_Shop_Cart_Delete(9));
            // The 40-day cart is newer than three months, so the call with 9 removed only the
            // 200-day one.
            Assert.NotNull(cart.GetModel(items[2]));
            // With 0, the 1-day and 40-day carts go, two rows, while today's cart survives.
            Assert.Equal(2, cart.Admin_Shop_Cart_Delete(0));
            Assert.NotNull(cart.GetModel(items[0]));
            Assert.Null(cart.GetModel(items[1]));
        }
    }
}
