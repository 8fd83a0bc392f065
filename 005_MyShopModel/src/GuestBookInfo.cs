/*
 * Carries one guest-book message and its moderation state between layers as a serializable object.
 * Each property passes straight through to a private field, so no defaults beyond the language's
 * are set and no values are validated. The timestamp, contact details and reply are all free
 * strings, and the flags and choices are plain ints.
 */
using System;

namespace MyShop.Model
{
    /// <summary>
    /// 留言信息实体类
    /// </summary>
    [Serializable]
    public class GuestBookInfo
    {
        /// <summary>
        /// Every field starts at zero or null, so a new message has no reply, and IsPassed, Gender
        /// and Face are all zero until assigned.
        /// </summary>
        public GuestBookInfo()
        {
        }

        private int _guestId;
        private string _guestName;
        private string _content;
        private string _qq;
        private string _email;
        private string _homePage;
        /// <summary>
        /// The leave time is stored as text, and no date parsing or ordering is done here.
        /// </summary>
        private string _leaveTime;
        private string _reply;
        private int _gender;
        /// <summary>
        /// IsPassed is an int rather than a bool, and any value is accepted.
        /// </summary>
        private int _isPassed;
        private int _face;

        /// <summary>
        /// 留言ID
        /// </summary>
        public int GuestId
        {
            get { return _guestId; }
            set { _guestId = value; }
        }

        /// <summary>
        /// 留言人
        /// </summary>
        public string GuestName
        {
            get { return _guestName; }
            set { _guestName = value; }
        }

        /// <summary>
        /// 留言内容
        /// </summary>
        public string content
        {
            // This accessor is spelled content in lower case, unlike its neighbours, so callers
            // and any name-based binding must use that exact spelling.
            get { return _content; }
            set { _content = value; }
        }

        /// <summary>
        /// QQ号码
        /// </summary>
        public string QQ
        {
            get { return _qq; }
            set { _qq = value; }
        }

        /// <summary>
        /// 电子邮箱
        /// </summary>
        public string Email
        {
            get { return _email; }
            set { _email = value; }
        }

        /// <summary>
        /// 主页
        /// </summary>
        public string HomePage
        {
            get { return _homePage; }
            set { _homePage = value; }
        }

        /// <summary>
        /// 留言时间
        /// </summary>
        public string LeaveTime
        {
            get { return _leaveTime; }
            set { _leaveTime = value; }
        }

        /// <summary>
        /// 回复
        /// </summary>
        public string Reply
        {
            get { return _reply; }
            set { _reply = value; }
        }

        /// <summary>
        /// 性别
        /// </summary>
        public int Gender
        {
            get { return _gender; }
            set { _gender = value; }
        }

        /// <summary>
        /// 是否审核通过
        /// </summary>
        public int IsPassed
        {
            get { return _isPassed; }
            set { _isPassed = value; }
        }

        /// <summary>
        /// 头像
        /// </summary>
        public int Face
        {
            get { return _face; }
            set { _face = value; }
        }
    }
}
