/*
 * Tests DeliverType, DeliverItem and InvoiceItem on both stores. Delivery types follow the same
 * add, lookup and single-default pattern as banks. Delivery and invoice records are tied to an
 * order from AddOrder, so searches by contacter name, user name and express company reach order
 * and delivery data. Records meant to stay out of those searches use the order ID plus 1000
 * instead. BankTests.Has checks IDs in the first column.
 */
using System;
using System.Data;
using MyShop.BLL;
using MyShop.Model;
using Xunit;

namespace MyShop.Tests
{
    /// <summary>
    /// 送货方式、发货退货记录与发票记录
    /// </summary>
    [Collection("db")]
    public class DeliveryTests
    {
        [Theory]
        [InlineData("sql")]
        [InlineData("access")]
        public void DeliverTypesAndDefault(string database)
        {
            DatabaseFixture.Use(database);
            DeliverType deliverType = new DeliverType();
            string msg;
            DeliverTypeInfo model = new DeliverTypeInfo();
            model.TypeName = database + "EMS";
            // Charges are decimal, and 5.5 is expected to come back exactly.
            model.Charge = 20m;
            int ems = deliverType.Add(model, out msg);
            model.TypeName = database + "Post";
            model.Charge = 5.5m;
            int post = deliverType.Add(model, out msg);
            Assert.True(ems > 0 && post > ems);
            Assert.Equal("<li>添加成功!</li>", msg);
            Assert.Equal(5.5m, deliverType.GetModel(database + "Post").Charge);
            // Name lookup ignores case.
            Assert.True(deliverType.IsExist(database + "post"));

            Assert.Equal(1, deliverType.MakeDefault(ems));
            // Making post default clears ems, so only one type is default at a time.
            Assert.Equal(1, deliverType.MakeDefault(post));
            Assert.Equal(0, deliverType.GetModel(ems).IsDefault);
            Assert.Equal(1, deliverType.GetModel(post).IsDefault);
            // An unknown ID changes nothing, and post stays default.
            Assert.Equal(0, deliverType.MakeDefault(post + 1000));
            Assert.Equal(1, deliverType.GetModel(post).IsDefault);

            // An empty name is refused with a prompt that, unlike the success text, has no list
            // markup.
            model.TypeName = "";
            Assert.Equal(0, deliverType.Add(model, out msg));
            Assert.Equal("请输入送货方式名称", msg);
        }

        private static int AddOrder(string database)
        {
            OrderInfo order = new OrderInfo();
            order.orderNum = database + "D1";
            order.UserName = database + "Buyer";
            order.contacterName = database + "Carl";
            order.inputTime = DateTime.Now.ToString();
            // Returns the new order's ID; only the fields the searches need are filled.
            return new Order().Add(order);
        }

        private static int AddDelivery(DeliverItem deliverItem, int orderId, int direction, string company, int daysAgo)
        {
            DeliverItemInfo model = new DeliverItemInfo();
            model.OrderID = orderId;
            model.DeliverDirection = direction;
            model.ExpressCompany = company;
            model.ExpressNumber = company + "123";
            model.DeliverDate = DateTime.Now.AddDays(-daysAgo).ToString("yyyy-MM-dd");
            string msg;
            int id = deliverItem.Add(model, out msg);
            Assert.Equal("<li>添加成功!</li>", msg);
            return id;
        }

        [Theory]
        [InlineData("sql")]
        [InlineData("access")]
        public void ShipmentsRecordAndSearch(string database)
        {
            DatabaseFixture.Use(database);
            int orderId = AddOrder(database);
            DeliverItem deliverItem = new DeliverItem();
            int sent = AddDelivery(deliverItem, orderId, 1, database + "SF", 0);
            // The return goes the other way (direction 2), is 70 days old and carries a different
            // order ID.
            int returned = AddDelivery(deliverItem, orderId + 1000, 2, database + "YT", 70);
            DeliverItemInfo model = deliverItem.GetModel(sent);
            model.Received = 1;
            // Update writes back the received flag and reports one row changed.
            Assert.Equal(1, deliverItem.Update(model));
            Assert.Equal(1, deliverItem.GetModel(sent).Received);

            Assert.True(BankTests.Has(deliverItem.QuickSearch(1), sent) && !BankTests.Has(deliverItem.QuickSearch(1), returned));
            Assert.True(BankTests.Has(deliverItem.QuickSearch(2), sent) && !BankTests.Has(deliverItem.QuickSearch(2), returned));
            Assert.True(BankTests.Has(deliverItem.QuickSearch(3), sent) && !BankTests.Has(deliverItem.QuickSearch(3), returned));
            // Searches 1 to 3 take today's shipment but not the old return; search 4 takes only
            // the return.
            Assert.True(BankTests.Has(deliverItem.QuickSearch(4), returned) && !BankTests.Has(deliverItem.QuickSearch(4), sent));

            // Express company matches without regard to case.
            DataSet byExpress = deliverItem.KeywordsSearch("expresscompany", database + "sf");
            Assert.True(BankTests.Has(byExpress, sent) && !BankTests.Has(byExpress, returned));
            DataSet day = deliverItem.KeywordsSearch("deliverdate", DateTime.Now.AddDays(-70).ToString("yyyy-MM-dd"));
            Assert.True(BankTests.Has(day, returned) && !BankTests.Has(day, sent));
            // The contacter name is stored on the order rather than the delivery row, so only the
            // shipment tied to that order is found, and the upper-case keyword still matches
            // "Carl".
            DataSet byContacter = deliverItem.KeywordsSearch("contactername", database + "CARL");
            Assert.True(BankTests.Has(byContacter, sent) && !BankTests.Has(byContacter, returned));
            // The user name is likewise taken from the order.
            Assert.True(BankTests.Has(deliverItem.KeywordsSearch("username", database + "buyer"), sent));
            Assert.Equal(1, deliverItem.Delete(returned));
            Assert.False(BankTests.Has(deliverItem.GetDateSetOrderByIdDesc(), returned));
        }

        private static int AddInvoice(InvoiceItem invoiceItem, string user, int orderId, int invoiceType, int daysAgo)
        {
            InvoiceItemInfo model = new InvoiceItemInfo();
            model.UserName = user;
            model.OrderID = orderId;
            model.InvoiceType = invoiceType;
            model.TotalMoney = 99.9m;
            model.InvoiceDate = DateTime.Now.AddDays(-daysAgo).ToString("yyyy-MM-dd");
            // InputTime reuses the same day string as InvoiceDate.
            model.InputTime = model.InvoiceDate;
            string msg;
            int id = invoiceItem.Add(model, out msg);
            Assert.Equal("<li>添加成功!</li>", msg);
            return id;
        }

        [Theory]
        [InlineData("sql")]
        [InlineData("access")]
        public void InvoicesRecordAndSearch(string database)
        {
            DatabaseFixture.Use(database);
            int orderId = AddOrder(database);
            // This delivery on the order supplies the express company that the invoice search by
            // express company later finds.
            AddDelivery(new DeliverItem(), orderId, 1, database + "ZT", 0);
            InvoiceItem invoiceItem = new InvoiceItem();
            int invoice = AddInvoice(invoiceItem, database + "Ida", orderId, 0, 0);
            int receipt = AddInvoice(invoiceItem, database + "Ivo", orderId + 1000, 1, 70);
            // receipt and other share user, order and date and differ only in InvoiceType, 1
            // against 2, so searches 4 and 5 tell them apart by type alone.
            int other = AddInvoice(invoiceItem, database + "Ivo", orderId + 1000, 2, 70);
            InvoiceItemInfo model = invoiceItem.GetModel(invoice);
            Assert.Equal(99.9m, model.TotalMoney);
            model.Drawer = "Dora";
            Assert.Equal(1, invoiceItem.Update(model));
            Assert.Equal("Dora", invoiceItem.GetModel(invoice).Drawer);

            Assert.True(BankTests.Has(invoiceItem.QuickSearch(1), invoice) && !BankTests.Has(invoiceItem.QuickSearch(1), receipt));
            Assert.True(BankTests.Has(invoiceItem.QuickSearch(2), invoice) && !BankTests.Has(invoiceItem.QuickSearch(2), receipt));
            Assert.True(BankTests.Has(invoiceItem.QuickSearch(3), invoice) && !BankTests.Has(invoiceItem.QuickSearch(3), receipt));
            Assert.True(BankTests.Has(invoiceItem.QuickSearch(4), receipt) && !BankTests.Has(invoiceItem.QuickSearch(4), other));
            Assert.True(BankTests.Has(invoiceItem.QuickSearch(5), other) && !BankTests.Has(invoiceItem.QuickSearch(5), invoice));

            // "ID" is a partial, upper-case match for the user name ending in "Ida".
            Assert.True(BankTests.Has(invoiceItem.KeywordsSearch("username", database + "ID"), invoice));
            DataSet day = invoiceItem.KeywordsSearch("invoicedate", DateTime.Now.AddDays(-70).ToString("yyyy-MM-dd"));
            Assert.True(BankTests.Has(day, receipt) && !BankTests.Has(day, invoice));
            // Contacter name and express company are both reached through the invoice's order, so
            // only the invoice on that order is found, not those filed under the order ID plus
            // 1000.
            DataSet byContacter = invoiceItem.KeywordsSearch("contactername", database + "carl");
            Assert.True(BankTests.Has(byContacter, invoice) && !BankTests.Has(byContacter, receipt));
            DataSet byExpress = invoiceItem.KeywordsSearch("expresscompany", database + "zt");
            Assert.True(BankTests.Has(byExpress, invoice) && !BankTests.Has(byExpress, receipt));
            // After Delete the row no longer appears in the ID-descending list.
            Assert.Equal(1, invoiceItem.Delete(other));
            Assert.False(BankTests.Has(invoiceItem.GetDateSetOrderByIdDesc(), other));
        }
    }
}
