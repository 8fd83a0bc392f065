/*
 * Checks VoteRules against forbidden hours and forbidden IPs, both given as comma-separated lists,
 * with no database needed.
 */
using System;
using MyShop.BLL;
using Xunit;

namespace MyShop.Tests
{
    /// <summary>
    /// 投票规则：禁止的时段和IP
    /// </summary>
    public class VoteRulesTests
    {
        [Fact]
        public void TimeAndIpRulesRefuseWhatIsForbidden()
        {
            VoteRules rules = new VoteRules();
            string hour = DateTime.Now.Hour.ToString();
            Assert.False(rules.TimeAllowed("25," + hour));
            // 25 and 26 can never be a clock hour, so this list forbids nothing.
            Assert.True(rules.TimeAllowed("25,26"));
            Assert.False(rules.IPAllowed("10.0.0.1,192.168.1.9", "192.168.1.9"));
            Assert.True(rules.IPAllowed("10.0.0.1", "127.0.0.1"));
            Assert.True(rules.IPAllowed("10.0.0.12,192.168.1.9", "10.0.0.1"));
        }
    }
}
