/*
 * Carries one user group's values as a serializable object. Two pairs of properties share a
 * backing field: groupId and GroupId both use _groupId, and groupName and GroupName both use
 * _groupName. A write through either name is therefore seen through the other. The remaining
 * camel-case properties map one-to-one onto their fields, and only the group name starts as an
 * empty string.
 */
using System;

namespace MyShop.Model
{
    /// <summary>
    /// 用户组信息实体类
    /// </summary>
    [Serializable]
    public class UserGroupInfo
    {
        public UserGroupInfo()
        {
        }

        private int _groupId;
        private string _groupName = "";
        private string _groupIntro;
        private int _groupType;
        /// <summary>
        /// The three arrClass fields and _groupSetting are opaque strings. This class neither
        /// parses nor validates their contents.
        /// </summary>
        private string _arrClassBrowse;
        private string _arrClassView;
        private string _arrClassInput;
        private string _groupSetting;

        /// <summary>
        /// 用户组ID
        /// </summary>
        public int groupId
        {
            get { return _groupId; }
            set { _groupId = value; }
        }

        /// <summary>
        /// 用户组ID(同groupId)
        /// </summary>
        public int GroupId
        {
            // Shares _groupId with groupId, so both names always return the same value, and code
            // bound to either spelling sees a single group ID.
            get { return _groupId; }
            set { _groupId = value; }
        }

        /// <summary>
        /// 用户组名称
        /// </summary>
        public string groupName
        {
            get { return _groupName; }
            set { _groupName = value; }
        }

        /// <summary>
        /// 用户组名称(同groupName)
        /// </summary>
        public string GroupName
        {
            // Like GroupId, this property is an alias: it writes the same _groupName that
            // groupName reads.
            get { return _groupName; }
            set { _groupName = value; }
        }

        /// <summary>
        /// 用户组说明
        /// </summary>
        public string groupIntro
        {
            get { return _groupIntro; }
            set { _groupIntro = value; }
        }

        /// <summary>
        /// 用户组类型
        /// </summary>
        public int groupType
        {
            get { return _groupType; }
            set { _groupType = value; }
        }

        /// <summary>
        /// 可浏览栏目
        /// </summary>
        public string arrClassBrowse
        {
            get { return _arrClassBrowse; }
            set { _arrClassBrowse = value; }
        }

        /// <summary>
        /// 可查看栏目
        /// </summary>
        public string arrClassView
        {
            get { return _arrClassView; }
            set { _arrClassView = value; }
        }

        /// <summary>
        /// 可录入栏目
        /// </summary>
        public string arrClassInput
        {
            get { return _arrClassInput; }
            set { _arrClassInput = value; }
        }

        /// <summary>
        /// 用户组设置
        /// </summary>
        public string groupSetting
        {
            get { return _groupSetting; }
            set { _groupSetting = value; }
        }
    }
}
