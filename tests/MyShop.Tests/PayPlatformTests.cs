/*
 * Covers the PayPlatform BLL on both backends: adding platforms, checking names, and moving the
 * single default flag between them. It also sets a sort order, disables a platform and rejects a
 * blank name.
 */
using System;
using MyShop.BLL;
using MyShop.Model;
using Xunit;

namespace MyShop.Tests
{
    /// <summary>
    /// 支付平台：添加、设为默认、设置排列顺序、停用
    /// </summary>
    [Collection("db")]
    public class PayPlatformTests
    {
        [Theory]
        [InlineData("sql")]
        [InlineData("access")]
        public void AddSetDefaultAndOrder(string database)
        {
            DatabaseFixture.Use(database);
            PayPlatform payPlatform = new PayPlatform();
            string msg;
            PayPlatformInfo model = new PayPlatformInfo();
            model.PayPlatformName = database + "Alipay";
            int first = payPlatform.Add(model, out msg);
            model.PayPlatformName = database + "Tenpay";
            int second = payPlatform.Add(model, out msg);
            Assert.True(first > 0 && second > first);
            Assert.Equal("<li>添加成功!</li>", msg);
            // The name check is expected to ignore case, so "alipay" finds the added "Alipay".
            Assert.True(payPlatform.CheckSameName(database + "alipay"));

            Assert.True(payPlatform.SetDefault(first));
            // Setting a new default clears the old one. An unknown id returns false and leaves the
            // current default in place.
            Assert.True(payPlatform.SetDefault(second));
            Assert.Equal(0, payPlatform.GetModel(first).IsDefault);
            Assert.Equal(1, payPlatform.GetModel(second).IsDefault);
            Assert.False(payPlatform.SetDefault(second + 100));
            Assert.Equal(1, payPlatform.GetModel(second).IsDefault);

            Assert.True(payPlatform.SetOrderId(first, 7));
            Assert.Equal(7, payPlatform.GetModel(first).OrderId);
            Assert.False(payPlatform.SetOrderId(second + 100, 7));

            Assert.Equal(1, payPlatform.Enable(first, false));
            Assert.Equal(1, payPlatform.GetModel(first).IsDisabled);
            model.PayPlatformName = " ";
            // A blank name is rejected with 0 and a bare message, without the li tags of the
            // success message.
            Assert.Equal(0, payPlatform.Add(model, out msg));
            Assert.Equal("请输入类型名称", msg);
        }
    }
}
