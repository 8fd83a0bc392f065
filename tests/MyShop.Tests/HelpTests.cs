/*
 * Checks the Help and City BLL classes on both the "sql" and "access" backends. Each theory first
 * calls DatabaseFixture.Use, then adds records and reads them back by id or by name, updates them
 * and deletes them. It asserts the ids and counts that each call returns.
 */
using System;
using System.Data;
using MyShop.BLL;
using MyShop.Model;
using Xunit;

namespace MyShop.Tests
{
    /// <summary>
    /// 帮助页面与省份城市
    /// </summary>
    [Collection("db")]
    public class HelpTests
    {
        [Theory]
        [InlineData("sql")]
        [InlineData("access")]
        public void WriteEditAndDeleteHelpPages(string database)
        {
            DatabaseFixture.Use(database);
            Help help = new Help();
            string msg;
            HelpInfo model = new HelpInfo();
            model.Title = "J49如何购物";
            model.InputTime = DateTime.Now.ToString();
            // The same HelpInfo object is added twice with only Title changed, and the second
            // insert must get a larger id than the first.
            int first = help.Add(model, out msg);
            model.Title = "J49如何付款";
            int second = help.Add(model, out msg);
            Assert.True(first > 0 && second > first);
            Assert.Equal("<li>添加成功!</li>", msg);

            HelpInfo page = help.GetModel("J49如何付款");
            page.Content = "银行转账";
            Assert.Equal(1, help.Update(page));
            Assert.Equal("银行转账", help.GetModel(second).Content);
            Assert.Equal(1, help.Delete(second));
            // Deleting an id that is already gone returns 0, so Delete reports the rows it
            // matched.
            Assert.Equal(0, help.Delete(second));
        }

        [Theory]
        [InlineData("sql")]
        [InlineData("access")]
        public void AddAndListProvincesAndCities(string database)
        {
            DatabaseFixture.Use(database);
            City city = new City();
            string msg;
            CityInfo model = new CityInfo();
            model.Province = "J56广东";
            model.City = "广州";
            int guangzhou = city.Add(model, out msg);
            model.City = "深圳";
            int shenzhen = city.Add(model, out msg);
            Assert.True(guangzhou > 0 && shenzhen > guangzhou);
            Assert.Equal("<li>添加成功!</li>", msg);

            // Two cities share one province, and the province list is expected to hold exactly one
            // row for it.
            Assert.Single(city.GetProvinceList().Tables[0].Select("province = 'J56广东'"));
            CityInfo found = city.GetModel(shenzhen);
            found.AreaCode = "0755";
            Assert.Equal(1, city.Update(found));
            Assert.Equal("0755", city.GetModel(shenzhen).AreaCode);
            Assert.Equal(1, city.Delete(guangzhou));
            Assert.Null(city.GetModel(guangzhou));
        }
    }
}
