/*
 * Holds one announcement as plain settable properties, marked Serializable so its fields can be
 * written by formatters that require the attribute.
 */
using System;

namespace MyShop.Model
{
    /// <summary>
    /// 公告信息实体类
    /// </summary>
    [Serializable]
    public class AnnounceInfo
    {
        public AnnounceInfo()
        {
        }

        private int _id;
        /// <summary>
        /// Starts as an empty string, so a new instance's Title is not null until a caller sets it
        /// so. Content and Author start as null.
        /// </summary>
        private string _title = "";
        private string _content;
        private string _author;
        /// <summary>
        /// The add time is a string; no date format is enforced.
        /// </summary>
        private string _addTime;
        private int _isSelected;
        /// <summary>
        /// This class never compares the day count with AddTime or rejects negative values.
        /// </summary>
        private int _outTime;

        /// <summary>
        /// 公告ID
        /// </summary>
        public int Id
        {
            get { return _id; }
            set { _id = value; }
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
        /// 内容
        /// </summary>
        public string Content
        {
            get { return _content; }
            set { _content = value; }
        }

        /// <summary>
        /// 作者
        /// </summary>
        public string Author
        {
            get { return _author; }
            set { _author = value; }
        }

        /// <summary>
        /// 发布时间
        /// </summary>
        public string AddTime
        {
            get { return _addTime; }
            set { _addTime = value; }
        }

        /// <summary>
        /// 是否选中
        /// </summary>
        public int IsSelected
        {
            get { return _isSelected; }
            set { _isSelected = value; }
        }

        /// <summary>
        /// 有效天数
        /// </summary>
        public int OutTime
        {
            get { return _outTime; }
            set { _outTime = value; }
        }
    }
}
