/*
 * Tests the Vote class on both backends: polls are added with three options packed into Content,
 * one poll at a time is marked as selected, and votes are counted per option. Polls are created
 * through AddPoll, which also checks the success message, and a Vote built with an id reads and
 * writes that poll.
 */
using System;
using MyShop.BLL;
using MyShop.Model;
using Xunit;

namespace MyShop.Tests
{
    /// <summary>
    /// 投票：添加、选中、投票计数
    /// </summary>
    [Collection("db")]
    public class VoteTests
    {
        /// <summary>
        /// Creates a poll open for seven days whose three options start at zero votes, and returns
        /// the id from Add.
        /// </summary>
        private static int AddPoll(Vote vote, string title)
        {
            VoteInfo model = new VoteInfo();
            model.Title = title;
            model.VoteTime = DateTime.Now.ToString();
            model.EndTime = DateTime.Now.AddDays(7).ToString();
            model.Content = vote.OptionsToContent(new VoteOption[] { new VoteOption("红", 0), new VoteOption("蓝", 0), new VoteOption("绿", 0) });
            string msg;
            int id = vote.Add(model, out msg);
            Assert.Equal("<li>添加成功!</li>", msg);
            return id;
        }

        [Theory]
        [InlineData("sql")]
        [InlineData("access")]
        public void AddAndSelectPolls(string database)
        {
            DatabaseFixture.Use(database);
            Vote vote = new Vote();
            int first = AddPoll(vote, "J47第一个");
            int second = AddPoll(vote, "J47第二个");
            string msg;
            Assert.Equal(0, vote.Add(new VoteInfo(), out msg));
            Assert.Equal("<li>主题不能为空</li>", msg);

            // Selecting the second poll clears the first, so only one poll is selected at a time.
            new Vote(first).IsSelected = true;
            new Vote(second).IsSelected = true;
            Assert.False(new Vote(first).IsSelected);
            Assert.Equal(second, vote.GetModelSelected.ID);
            // Options are indexed from zero, so index 1 is the second option.
            Assert.Equal("蓝", vote.GetOptionsSelected[1].content);
        }

        [Theory]
        [InlineData("sql")]
        [InlineData("access")]
        public void CastVotesAndCount(string database)
        {
            DatabaseFixture.Use(database);
            Vote poll = new Vote(AddPoll(new Vote(), "J48投票"));
            // Two calls on option 1 give Options[1] a number of 2, so AddNumber's first argument
            // uses the same index as Options.
            poll.AddNumber(1, 1);
            poll.AddNumber(1, 1);
            poll.AddNumber(2, 1);
            poll.AddNumber(3, 1);
            Assert.Equal(3, poll.OptionCount);
            Assert.Equal(3, poll.VoterCount);
            Assert.Equal(2, poll.Options[1].number);
            Assert.Equal("绿", poll.Options[2].content);
        }
    }
}
