/*
 * Tests payment records and payment types through their BLL classes on both backends, plus the SQL
 * Server case where an insert fails inside the database. Add returns the new id and sets a message
 * through its out parameter, while Update, Delete and MakeDefault return affected rows; the tests
 * check both.
 */
using System;
using MyShop.BLL;
using MyShop.Model;
using Xunit;

namespace MyShop.Tests
{
    /// <summary>
    /// 支付记录与支付方式；添加失败时的提示
    /// </summary>
    [Collection("db")]
    public class PaymentTests
    {
        [Theory]
        [InlineData("sql")]
        [InlineData("access")]
        public void RecordPayments(string database)
        {
            DatabaseFixture.Use(database);
            Payment payment = new Payment();
            string msg;
            PaymentInfo model = new PaymentInfo();
            model.UserName = database + "Payer";
            model.OrderId = 9001;
            model.MoneyPay = 12.5m;
            int first = payment.Add(model, out msg);
            // The same model is inserted twice, giving two records with rising ids. The first is
            // deleted later, so one row for this payer remains.
            int second = payment.Add(model, out msg);
            Assert.True(first > 0 && second > first);
            Assert.Equal("<li>添加成功!</li>", msg);

            model = payment.GetModel(second);
            Assert.Equal(12.5m, model.MoneyPay);
            model.MoneyTrue = 12m;
            Assert.Equal(1, payment.Update(model));
            Assert.Equal(12m, payment.GetModel(second).MoneyTrue);
            Assert.Equal(1, payment.Delete(first));
            Assert.Null(payment.GetModel(first));
            // GetDataSet takes a raw condition string, here matching the payer's name.
            Assert.Equal(1, payment.GetDataSet(" userName='" + database + "Payer'").Tables[0].Rows.Count);

            // A null model gives 0 with a wrapped message, whereas Order.Add returns -1 for null.
            Assert.Equal(0, payment.Add(null, out msg));
            Assert.Equal("<li>数据不能为空</li>", msg);
        }

        [Theory]
        [InlineData("sql")]
        [InlineData("access")]
        public void PaymentTypesAndDefault(string database)
        {
            DatabaseFixture.Use(database);
            PaymentType paymentType = new PaymentType();
            string msg;
            PaymentTypeInfo model = new PaymentTypeInfo();
            model.TypeName = database + "Cash";
            int cash = paymentType.Add(model, out msg);
            model.TypeName = database + "Card";
            int card = paymentType.Add(model, out msg);
            Assert.True(cash > 0 && card > cash);
            Assert.Equal("<li>添加成功!</li>", msg);
            // IsExist ignores case ("card" finds "Card"), and GetModel can also look up a type by
            // its name.
            Assert.True(paymentType.IsExist(database + "card"));
            Assert.Equal(card, paymentType.GetModel(database + "Card").TypeId);

            Assert.Equal(1, paymentType.MakeDefault(cash));
            // MakeDefault moves the default from cash to card. An unknown id returns 0, and card
            // stays the default.
            Assert.Equal(1, paymentType.MakeDefault(card));
            Assert.Equal(0, paymentType.GetModel(cash).IsDefault);
            Assert.Equal(1, paymentType.GetModel(card).IsDefault);
            Assert.Equal(0, paymentType.MakeDefault(card + 1000));
            Assert.Equal(1, paymentType.GetModel(card).IsDefault);

            model.TypeName = " ";
            Assert.Equal(0, paymentType.Add(model, out msg));
            Assert.Equal("请输入类型名称", msg);
        }

        /// <summary>
        /// SQL Server数据层在数据库出错时返回-1：金额超出money的范围
        /// </summary>
        [Fact]
        public void AddReportsDatabaseError()
        {
            // Only the SQL Server backend is used. Each of the three Add calls puts
            // decimal.MaxValue in a money field and expects -1 with the same system-error message.
            DatabaseFixture.Use("sql");
            string msg;
            PaymentInfo payment = new PaymentInfo();
            payment.MoneyPay = decimal.MaxValue;
            Assert.Equal(-1, new Payment().Add(payment, out msg));
            Assert.Equal("<li>系统发生错误,请重新添加!</li>", msg);
            DeliverTypeInfo deliverType = new DeliverTypeInfo();
            deliverType.TypeName = "Huge";
            deliverType.Charge = decimal.MaxValue;
            Assert.Equal(-1, new DeliverType().Add(deliverType, out msg));
            Assert.Equal("<li>系统发生错误,请重新添加!</li>", msg);
            InvoiceItemInfo invoice = new InvoiceItemInfo();
            invoice.TotalMoney = decimal.MaxValue;
            Assert.Equal(-1, new InvoiceItem().Add(invoice, out msg));
            Assert.Equal("<li>系统发生错误,请重新添加!</li>", msg);
        }
    }
}
