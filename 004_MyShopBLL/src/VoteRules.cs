/*
 * Hour and IP blocklist checks on comma-separated lists.
 */
using System;
using MyShop.Common;
namespace MyShop.BLL
{
    public class VoteRules
    {
        public VoteRules()
        {
        }

        #region useful when IP Address or time is unallowed
        public bool TimeAllowed(string forbiddenTime)//检查时间是否允许投票
        {
            string[] fbdTimes = forbiddenTime.Split(',');
			foreach (string fbdTime in fbdTimes)
			{
				// Exact string match against Now.Hour, so "9,13" blocks hours 9 and 13, but "09"
				// or " 13" never match.
				if (fbdTime.Equals(System.DateTime.Now.Hour.ToString()))
					return false;
			}
			return true;
        }


        public bool IPAllowed(string forbiddenIp, string ip)//检查IP是否允许投票
        {
            // Exact match within the comma-separated list; returns true when ip is absent.
            return ((Array.IndexOf(forbiddenIp.Split(','), ip)>=0)?false:true);            
        }
        #endregion
    }
}
