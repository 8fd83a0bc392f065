/*
 * Walks through a shop session using only the business layer: it can save the chosen database to
 * appSettings, then registers and logs in a user, creates a kind, a category and two products,
 * fills a cart, turns the cart into an order with one line per cart row, and prints what was
 * stored. Each step's id feeds the next one (kindId to the category, categoryId to the products,
 * productIds to the cart lines, orderId to the order lines and AddUserExp). The walk stops early
 * if login fails or the order is refused.
 */
using System;
using System.Configuration;
using System.Data;
using MyShop.BLL;
using MyShop.Model;

namespace MyShop.Example
{
    /// <summary>
    /// 示例：像商店页面一样通过业务层注册、登录、建商品、放入购物车、下订单
    /// </summary>
    class Program
    {
        /// <summary>
        /// 参数为数据库("sql"或"access")，写入appSettings的Database
        /// </summary>
        static void Main(string[] args)
        {
            // An argument overwrites the Database key in the executable's config file; that key
            // must already exist, because Settings["Database"] is null otherwise and setting
            // .Value would throw.
            if (args.Length > 0)
            {
                Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                config.AppSettings.Settings["Database"].Value = args[0];
                config.Save();
                // RefreshSection discards the cached section, so the AppSettings read below sees
                // the value just saved.
                ConfigurationManager.RefreshSection("appSettings");
            }
            Console.WriteLine("Database: " + ConfigurationManager.AppSettings["Database"]);
            string msg;

            // 注册并登录
            User user = new User();
            UserInfo member = new UserInfo();
            member.UserName = "demo_user";
            member.UserPassword = "demo123";
            member.Email = "demo@example.com";
            member.Question = "pet";
            member.Answer = "cat";
            // Add reports success as a positive id and otherwise fills msg; a refusal is only
            // printed, because the login check below decides whether to go on.
            int userId = user.Add(member, out msg);
            Console.WriteLine("Register demo_user: " + (userId > 0 ? "user " + userId : "refused " + msg));
            bool loggedIn = user.Exist("demo_user", "demo123");
            Console.WriteLine("Log in: " + loggedIn);
            if (!loggedIn)
                return;
            // userId is read again by name because Add may have returned a non-positive id when
            // registration was refused, and the order needs the real id for clientId.
            userId = user.GetModel("demo_user").UserId;

            // 商品种类、小类和两个商品
            ProductKindsInfo kind = new ProductKindsInfo();
            kind.ProductKindName = "Books";
            int kindId = new ProductKinds().Add(kind, out msg);
            CategoryInfo category = new CategoryInfo();
            category.CategoryName = "Novels";
            category.ProductKindId = kindId;
            int categoryId = new Category().Add(category, out msg);
            Console.WriteLine("Kind " + kindId + ", category " + categoryId + (categoryId > 0 ? "" : " refused " + msg));

            Product product = new Product();
            int[] productIds = new int[2];
            for (int i = 0; i < 2; i++)
            {
                ProductInfo item = new ProductInfo();
                item.ProductName = "Novel " + (i + 1);
                item.ProductKindId = kindId;
                item.CategoryId = categoryId;
                item.ProductType = 1;
                item.EnableSale = 1;
                // Prices rise by 10 per item: item 0 costs 30 (member price 25) and item 1 costs
                // 40 (member price 35).
                item.Price = 30m + 10m * i;
                item.PriceMember = 25m + 10m * i;
                item.PresentExp = 5;
                productIds[i] = product.Add(item, out msg);
                Console.WriteLine("Product " + productIds[i] + ": " + item.ProductName + " price " + item.Price + ", member " + item.PriceMember + " " + msg);
            }

            // 会员价放入购物车
            Cart cart = new Cart();
            // The id is "cart-" plus the first 8 hex digits of a new GUID, so it contains no
            // quotes and can be placed directly in the delete filter further down.
            string cartId = "cart-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            for (int i = 0; i < 2; i++)
            {
                CartInfo line = new CartInfo();
                line.CartId = cartId;
                line.ProductId = productIds[i];
                // Quantities are 1 and 2, so no line has a zero quantity, which the unit-price
                // division below depends on.
                line.Quantity = i + 1;
                if (cart.Add(line, out msg, true) <= 0)
                    Console.WriteLine("Cart refused: " + msg);
            }
            // The cart rows are read once here and reused when building the order lines, so they
            // are still available after the cart has been cleared.
            DataSet cartLines = cart.GetCartDataset(cartId);
            decimal goods = 0;
            // goods is the sum of the line Subtotals; if each Subtotal is member price times
            // quantity, it comes to 25 × 1 + 35 × 2 = 95.
            foreach (DataRow dr in cartLines.Tables[0].Rows)
                goods += cart.GetModel(dr).Subtotal;

            // 下订单：订单头、每个购物车行一条订单明细、用户积分，然后清空购物车
            Order order = new Order();
            OrderInfo header = new OrderInfo();
            // The order number is the local time written as 14 digits, running from the year down
            // to the seconds.
            header.orderNum = DateTime.Now.ToString("yyyyMMddHHmmss");
            header.UserName = "demo_user";
            header.clientId = userId;
            header.moneyGoods = goods;
            // moneyTotal is set equal to the goods sum, so no delivery or other charge is added.
            header.moneyTotal = goods;
            header.status = 1;
            header.DeliverStatus = 1;
            header.contacterName = "Demo User";
            header.address = "1 Demo Street";
            int orderId = order.Add(header, out msg);
            // When the order is refused, the walk stops before writing any lines, so no OrderItem
            // is saved with a non-positive orderId.
            if (orderId <= 0)
            {
                Console.WriteLine("Order refused: " + msg);
                return;
            }
            OrderItem orderItem = new OrderItem();
            foreach (DataRow dr in cartLines.Tables[0].Rows)
            {
                CartInfo line = cart.GetModel(dr);
                OrderItemInfo item = new OrderItemInfo();
                item.OrderId = orderId;
                item.ProductId = line.ProductId;
                item.Amount = line.Quantity;
                // TruePrice is the unit price recovered from the Subtotal, for example 70 / 2 =
                // 35; Price copies it, while PriceOriginal takes the product's list price.
                item.TruePrice = line.Subtotal / line.Quantity;
                item.Price = item.TruePrice;
                item.PriceOriginal = product.GetModel(line.ProductId).Price;
                item.SubTotal = line.Subtotal;
                // The gift experience scales with quantity: at 5 per unit, the two lines get 5 and
                // 10.
                item.PresentExp = product.GetModel(line.ProductId).PresentExp * line.Quantity;
                if (orderItem.Add(item, out msg) <= 0)
                    Console.WriteLine("Order line refused: " + msg);
            }
            // This call runs only after every order line has been added, and it is keyed by the
            // order's id alone.
            Console.WriteLine("User experience added: " + order.AddUserExp(orderId));
            // The filter is raw condition text built from cartId; the cart is cleared only after
            // its rows have been copied into order lines.
            cart.Delete(" cartId='" + cartId + "'");
            // After the delete has removed every line of this cart, this should print 0.
            Console.WriteLine("Cart lines left: " + cart.RowsCount(cartId));

            // 读回订单和明细
            OrderInfo saved = order.GetModel(orderId);
            // The order and its lines are read back by orderId, so the output shows what was saved
            // rather than the objects built above.
            Console.WriteLine("Order " + saved.OrderId + " (" + saved.orderNum + ") for " + saved.UserName + ": goods " + saved.moneyGoods + ", total " + saved.MoneyTotal);
            foreach (DataRow dr in orderItem.GetDataSet(orderId).Tables[0].Rows)
            {
                OrderItemInfo item = orderItem.GetModel(dr);
                Console.WriteLine("  line " + item.ItemId + ": product " + item.ProductId + " x " + item.Amount + " at " + item.TruePrice + " = " + item.SubTotal);
            }
        }
    }
}
