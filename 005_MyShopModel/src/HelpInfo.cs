/*
 * Holds one help article's ID, title, author, entry time and body as a serializable object whose
 * properties simply get and set private fields.
 */
using System;

namespace MyShop.Model
{
    /// <summary>
    /// 帮助信息实体类
    /// </summary>
    [Serializable]
    public class HelpInfo
    {
        /// <summary>
        /// The empty constructor leaves ArticleID at zero and all strings null.
        /// </summary>
        public HelpInfo()
        {
        }

        private int _articleID;
        private string _title;
        private string _inputer;
        /// <summary>
        /// The input time is a string, so no format or range check applies when it is set.
        /// </summary>
        private string _inputTime;
        private string _content;

        /// <summary>
        /// 帮助ID
        /// </summary>
        public int ArticleID
        {
            get { return _articleID; }
            set { _articleID = value; }
        }

        /// <summary>
        /// 标题
        /// </summary>
        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }

        /// <summary>
        /// 录入者
        /// </summary>
        public string Inputer
        {
            get { return _inputer; }
            set { _inputer = value; }
        }

        /// <summary>
        /// 录入时间
        /// </summary>
        public string InputTime
        {
            get { return _inputTime; }
            set { _inputTime = value; }
        }

        /// <summary>
        /// 内容
        /// </summary>
        public string Content
        {
            get { return _content; }
            set { _content = value; }
        }
    }
}
