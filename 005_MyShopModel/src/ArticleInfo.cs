/*
 * Holds one article record as plain settable properties with no logic, marked Serializable so its
 * private fields can be written by formatters that require the attribute. Callers fill and read
 * every value, and none of the properties derives from another.
 */
using System;

namespace MyShop.Model
{
    /// <summary>
    /// 文章信息实体类
    /// </summary>
    [Serializable]
    public class ArticleInfo
    {
        public ArticleInfo()
        {
        }

        /// <summary>
        /// ArticleID, ChannelID and ClassID are independent ints; the class does not check that the
        /// class belongs to the channel.
        /// </summary>
        private int _articleID;
        private int _channelID;
        private int _classID;
        /// <summary>
        /// Title and DefaultPicUrl start as empty strings, so a fresh instance yields empty text
        /// for them. The other strings, including Content, start as null.
        /// </summary>
        private string _title = "";
        private string _author;
        private string _copyFrom;
        private string _inputer;
        private string _editor;
        private string _keyword;
        /// <summary>
        /// Hits and CommentCount are stored counters; nothing here increments them or ties
        /// CommentCount to any list of comments.
        /// </summary>
        private int _hits;
        private int _commentCount;
        /// <summary>
        /// Creation time is held as a string, so its format is whatever the caller assigns.
        /// </summary>
        private string _createTime;
        /// <summary>
        /// OnTop, IsElite, IncludePic, Deleted and IsHot are int flags, and any int is accepted,
        /// not only 0 and 1.
        /// </summary>
        private int _onTop;
        private int _isElite;
        private string _content;
        /// <summary>
        /// Starts empty rather than null, so its length can be tested without a null check when no
        /// picture was set.
        /// </summary>
        private string _defaultPicUrl = "";
        /// <summary>
        /// IncludePic is set independently of DefaultPicUrl; changing one does not change the
        /// other.
        /// </summary>
        private int _includePic;
        /// <summary>
        /// No range is enforced on the star rating.
        /// </summary>
        private int _stars;
        /// <summary>
        /// Deleted is only a stored value; setting it removes nothing.
        /// </summary>
        private int _deleted;
        /// <summary>
        /// Status holds any int; this class gives its values no meaning.
        /// </summary>
        private int _status;
        private int _isHot;

        /// <summary>
        /// 文章ID
        /// </summary>
        public int ArticleID
        {
            get { return _articleID; }
            set { _articleID = value; }
        }

        /// <summary>
        /// 频道ID
        /// </summary>
        public int ChannelID
        {
            get { return _channelID; }
            set { _channelID = value; }
        }

        /// <summary>
        /// 栏目ID
        /// </summary>
        public int ClassID
        {
            get { return _classID; }
            set { _classID = value; }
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
        /// 作者
        /// </summary>
        public string Author
        {
            get { return _author; }
            set { _author = value; }
        }

        /// <summary>
        /// 来源
        /// </summary>
        public string CopyFrom
        {
            get { return _copyFrom; }
            set { _copyFrom = value; }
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
        /// 编辑
        /// </summary>
        public string Editor
        {
            get { return _editor; }
            set { _editor = value; }
        }

        /// <summary>
        /// 关键字
        /// </summary>
        public string Keyword
        {
            get { return _keyword; }
            set { _keyword = value; }
        }

        /// <summary>
        /// 点击数
        /// </summary>
        public int Hits
        {
            get { return _hits; }
            set { _hits = value; }
        }

        /// <summary>
        /// 评论数
        /// </summary>
        public int CommentCount
        {
            get { return _commentCount; }
            set { _commentCount = value; }
        }

        /// <summary>
        /// 创建时间
        /// </summary>
        public string CreateTime
        {
            get { return _createTime; }
            set { _createTime = value; }
        }

        /// <summary>
        /// 是否置顶
        /// </summary>
        public int OnTop
        {
            get { return _onTop; }
            set { _onTop = value; }
        }

        /// <summary>
        /// 是否推荐
        /// </summary>
        public int IsElite
        {
            get { return _isElite; }
            set { _isElite = value; }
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
        /// 首页图片地址
        /// </summary>
        public string DefaultPicUrl
        {
            get { return _defaultPicUrl; }
            set { _defaultPicUrl = value; }
        }

        /// <summary>
        /// 是否含图片
        /// </summary>
        public int IncludePic
        {
            get { return _includePic; }
            set { _includePic = value; }
        }

        /// <summary>
        /// 评分等级
        /// </summary>
        public int Stars
        {
            get { return _stars; }
            set { _stars = value; }
        }

        /// <summary>
        /// 是否删除
        /// </summary>
        public int Deleted
        {
            get { return _deleted; }
            set { _deleted = value; }
        }

        /// <summary>
        /// 状态
        /// </summary>
        public int Status
        {
            get { return _status; }
            set { _status = value; }
        }

        /// <summary>
        /// 是否热门
        /// </summary>
        public int IsHot
        {
            get { return _isHot; }
            set { _isHot = value; }
        }
    }
}
