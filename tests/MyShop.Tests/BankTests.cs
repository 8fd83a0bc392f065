/*
 * Tests the Bank and BankrollItem business classes on both stores. Banks are added, looked up by
 * short name, made default and filtered into the enabled list. Ledger rows are added with
 * different dates, directions, users and banks, then found through numbered quick searches and
 * field keyword searches. Has, which checks IDs in the first column of the first table, is also
 * used by DeliveryTests.
 */
using System;
using System.Data;
using MyShop.BLL;
using MyShop.Model;
using Xunit;

namespace MyShop.Tests
{
    /// <summary>
    /// 银行账户与资金明细
    /// </summary>
    [Collection("db")]
    public class BankTests
    {
        /// <summary>
        /// 结果集中是否有第一列等于id的行
        /// </summary>
        public static bool Has(DataSet ds, int id)
        {
            // Only the first table and its first column are examined, so every query passed in
            // must put its ID column first.
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                if (Convert.ToInt32(row[0]) == id)
                    return true;
            }
            return false;
        }

        [Theory]
        [InlineData("sql")]
        [InlineData("access")]
        public void BankAccountsAndDefault(string database)
        {
            DatabaseFixture.Use(database);
            Bank bank = new Bank();
            string msg;
            BankInfo model = new BankInfo();
            model.BankName = "Bank of " + database;
            model.BankShortName = database + "BOC";
            int boc = bank.Add(model, out msg);
            model.BankShortName = database + "ICBC";
            // The second bank is disabled, which keeps it out of the enabled list checked below
            // even after it was made default once.
            model.IsDisabled = 1;
            int icbc = bank.Add(model, out msg);
            Assert.True(boc > 0 && icbc > boc);
            Assert.Equal("<li>添加成功!</li>", msg);
            // Lookup ignores case: the lower-case short name finds the bank stored with ICBC.
            Assert.True(bank.IsExist(database + "icbc"));
            Assert.Equal(icbc, bank.GetModel(database + "ICBC").BankID);

            Assert.Equal(1, bank.MakeDefault(icbc));
            // Making boc default clears icbc's flag, so only one bank is default at a time.
            Assert.Equal(1, bank.MakeDefault(boc));
            Assert.Equal(0, bank.GetModel(icbc).IsDefault);
            // An unknown ID changes no row and leaves boc as the default.
            Assert.Equal(0, bank.MakeDefault(boc + 1000));
            Assert.Equal(1, bank.GetModel(boc).IsDefault);
            DataSet enabled = bank.GetDataSetEnabledOrderByOrderId();
            Assert.Equal(boc, Convert.ToInt32(enabled.Tables[0].Rows[0]["BankID"]));
            Assert.False(Has(enabled, icbc));

            model.BankName = " ";
            Assert.Equal(0, bank.Add(model, out msg));
            Assert.Equal("<li>名称不能为空</li>", msg);
        }

        private static int AddItem(BankrollItem ledger, string user, string bank, int incomePayout, int daysAgo)
        {
            BankrollItemInfo model = new BankrollItemInfo();
            model.UserName = user;
            model.Bank = bank;
            // Every ledger row uses 100.25, which must come back exactly as a decimal.
            model.Money = 100.25m;
            model.Income_payout = incomePayout;
            model.DateAndTime = DateTime.Now.AddDays(-daysAgo).ToString("yyyy-MM-dd HH:mm:ss");
            string msg;
            int id = ledger.Add(model, out msg);
            Assert.Equal("<li>添加成功!</li>", msg);
            return id;
        }

        [Theory]
        [InlineData("sql")]
        [InlineData("access")]
        public void LedgerRecordAndSearch(string database)
        {
            DatabaseFixture.Use(database);
            BankrollItem ledger = new BankrollItem();
            int topUp = AddItem(ledger, database + "Ann", database + "Agri", 1, 0);
            // The withdrawal differs from the top-up in direction (2), user, bank and age (70
            // days), so each search below can tell the two apart.
            int withdraw = AddItem(ledger, database + "Ben", database + "Bank", 2, 70);
            BankrollItemInfo model = ledger.GetModel(topUp);
            Assert.Equal(100.25m, model.Money);
            model.Remark = "checked";
            Assert.Equal(1, ledger.Update(model));
            Assert.Equal("checked", ledger.GetModel(topUp).Remark);

            Assert.True(Has(ledger.QuickSearch(1), topUp) && !Has(ledger.QuickSearch(1), withdraw));
            Assert.True(Has(ledger.QuickSearch(2), topUp) && !Has(ledger.QuickSearch(2), withdraw));
            Assert.True(Has(ledger.QuickSearch(3), topUp) && !Has(ledger.QuickSearch(3), withdraw));
            Assert.True(Has(ledger.QuickSearch(4), withdraw) && !Has(ledger.QuickSearch(4), topUp));
            Assert.False(Has(ledger.QuickSearch(5), topUp));
            Assert.True(Has(ledger.QuickSearch(0), topUp) && Has(ledger.QuickSearch(0), withdraw));

            // Keyword search matches part of the bank name and ignores case: the lower-case "agr"
            // finds the row stored under "Agri".
            Assert.True(Has(ledger.KeywordsSearch("bankname", database + "agr"), topUp));
            Assert.False(Has(ledger.KeywordsSearch("bankname", database + "agr"), withdraw));
            Assert.True(Has(ledger.KeywordsSearch("username", database + "BEN"), withdraw));
            // A date-only keyword matches the row stamped on that day, 70 days ago, whatever its
            // time of day.
            DataSet day = ledger.KeywordsSearch("dateandtime", DateTime.Now.AddDays(-70).ToString("yyyy-MM-dd"));
            Assert.True(Has(day, withdraw) && !Has(day, topUp));
            Assert.Equal(1, ledger.Delete(withdraw));
            Assert.False(Has(ledger.GetDateSetOrderByItemIdDesc(), withdraw));
        }
    }
}
