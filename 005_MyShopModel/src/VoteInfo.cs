/*
 * Carries one survey record's values as a serializable object with direct getters and setters and
 * no validation. Title and Content start as empty strings. Number and both times are strings that
 * start as null, so the caller must parse any count or date read from them. VoteType and
 * IsSelected are ints that start at 0.
 */
using System;

namespace MyShop.Model
{
    /// <summary>
    /// 调查信息实体类
    /// </summary>
    [Serializable]
    public class VoteInfo
    {
        public VoteInfo()
        {
        }

        private int _id;
        private string _title = "";
        private string _content = "";
        private string _number;
        private string _voteTime;
        private string _endTime;
        /// <summary>
        /// _voteType is an int, so the setter accepts values other than those listed in the
        /// VoteType comment.
        /// </summary>
        private int _voteType;
        private int _isSelected;

        /// <summary>
        /// 调查ID
        /// </summary>
        public int ID
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// 调查主题
        /// </summary>
        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }

        /// <summary>
        /// 选项内容
        /// </summary>
        public string Content
        {
            get { return _content; }
            set { _content = value; }
        }

        /// <summary>
        /// 投票数
        /// </summary>
        public string Number
        {
            // Number holds the count as text, so adding a vote means parsing it, changing it and
            // writing it back.
            get { return _number; }
            set { _number = value; }
        }

        /// <summary>
        /// 发布时间
        /// </summary>
        public string VoteTime
        {
            get { return _voteTime; }
            set { _voteTime = value; }
        }

        /// <summary>
        /// 结束时间
        /// </summary>
        public string EndTime
        {
            get { return _endTime; }
            set { _endTime = value; }
        }

        /// <summary>
        /// 调查类型(0单选,1多选)
        /// </summary>
        public int VoteType
        {
            get { return _voteType; }
            set { _voteType = value; }
        }

        /// <summary>
        /// 是否选中
        /// </summary>
        public int IsSelected
        {
            get { return _isSelected; }
            set { _isSelected = value; }
        }
    }
}
