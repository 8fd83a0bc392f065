/*
 * Describes one category node in a channel. ChannelID ties the node to a channel; ParentID,
 * ParentPath, Depth and Child place it in a tree; OrderID and NextID give ordering data. All
 * properties pass straight through to their fields, so nothing here keeps the tree values
 * consistent. Code that adds or moves a node must update ParentID, ParentPath, Depth and the
 * parent's Child count together.
 */
using System;

namespace MyShop.Model
{
    /// <summary>
    /// 栏目信息实体类
    /// </summary>
    [Serializable]
    public class ClassInfo
    {
        /// <summary>
        /// The constructor is empty, so each id and count starts at 0 and each string starts null.
        /// </summary>
        public ClassInfo()
        {
        }

        private int _classID;
        private int _channelID;
        private string _className;
        /// <summary>
        /// A new instance has ParentID 0; this class gives no meaning to that value.
        /// </summary>
        private int _parentID;
        /// <summary>
        /// ParentPath is kept as one string that is never parsed or checked against ParentID.
        /// </summary>
        private string _parentPath;
        /// <summary>
        /// Child is a stored number, not computed from any collection, so it stays as set even if
        /// the real number of child nodes changes.
        /// </summary>
        private int _child;
        private int _orderID;
        private string _classDir;
        private int _showOnTop;
        private int _disabled;
        /// <summary>
        /// NextID holds another class's id as a plain int; no link to that object is kept.
        /// </summary>
        private int _nextID;
        /// <summary>
        /// Depth is stored, not derived from ParentPath or ParentID, so it can differ from either
        /// if callers do not update it.
        /// </summary>
        private int _depth;

        /// <summary>
        /// 栏目ID
        /// </summary>
        public int ClassID
        {
            get { return _classID; }
            set { _classID = value; }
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
        /// 栏目名称
        /// </summary>
        public string ClassName
        {
            get { return _className; }
            set { _className = value; }
        }

        /// <summary>
        /// 父栏目ID
        /// </summary>
        public int ParentID
        {
            get { return _parentID; }
            set { _parentID = value; }
        }

        /// <summary>
        /// 父栏目路径
        /// </summary>
        public string ParentPath
        {
            get { return _parentPath; }
            set { _parentPath = value; }
        }

        /// <summary>
        /// 子栏目数
        /// </summary>
        public int Child
        {
            get { return _child; }
            set { _child = value; }
        }

        /// <summary>
        /// 排序号
        /// </summary>
        public int OrderID
        {
            get { return _orderID; }
            set { _orderID = value; }
        }

        /// <summary>
        /// 栏目目录
        /// </summary>
        public string ClassDir
        {
            get { return _classDir; }
            set { _classDir = value; }
        }

        /// <summary>
        /// 是否在顶部显示
        /// </summary>
        public int ShowOnTop
        {
            get { return _showOnTop; }
            set { _showOnTop = value; }
        }

        /// <summary>
        /// 是否禁用
        /// </summary>
        public int Disabled
        {
            get { return _disabled; }
            set { _disabled = value; }
        }

        /// <summary>
        /// 下一栏目ID
        /// </summary>
        public int NextID
        {
            get { return _nextID; }
            set { _nextID = value; }
        }

        /// <summary>
        /// 深度
        /// </summary>
        public int Depth
        {
            get { return _depth; }
            set { _depth = value; }
        }
    }
}
