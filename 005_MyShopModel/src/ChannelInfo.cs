/*
 * Holds one channel's settings and counters as plain values that other code fills and reads. Every
 * property reads or writes its own private field directly, with no validation, conversion or side
 * effects. A new instance starts with every int at 0 and every string null until a caller assigns
 * it. The class is marked Serializable and has no custom serialization, so field-based formatters
 * such as BinaryFormatter write the private field names. Renaming a field therefore stops data
 * saved under the old name from loading into that field.
 */
using System;

namespace MyShop.Model
{
    /// <summary>
    /// 频道信息实体类
    /// </summary>
    [Serializable]
    public class ChannelInfo
    {
        /// <summary>
        /// The body is empty, so every field keeps its default. Adding another constructor without
        /// keeping this one would remove the public parameterless constructor, which XmlSerializer
        /// and reflection-based creation need.
        /// </summary>
        public ChannelInfo()
        {
        }

        /// <summary>
        /// No id is generated here; an instance that nobody has assigned reports ChannelID 0.
        /// </summary>
        private int _channelID;
        /// <summary>
        /// Strings such as the name are stored exactly as given; they are not trimmed and no length
        /// or null check is made.
        /// </summary>
        private string _channelName;
        private string _channelShortName;
        private string _channelItemUnit;
        private string _meta_Keywords;
        private string _meta_Description;
        private string _channelPicUrl;
        private int _orderID;
        /// <summary>
        /// OpenType, ModuleType and the other switch-like values below are plain ints; the class
        /// does not restrict them to a set of codes, so what each number means is decided only by
        /// the code that reads it.
        /// </summary>
        private int _openType;
        private string _channelDir;
        private int _moduleType;
        /// <summary>
        /// Disabled and the Show* and Enable* values are ints rather than bools, so any number is
        /// kept; for example, setting Disabled to 2 stores 2, not true.
        /// </summary>
        private int _disabled;
        private int _showName;
        private int _showNameOnPath;
        private int _showClassTreeGuide;
        private int _showSuspensionPoints;
        /// <summary>
        /// CheckLevel is stored unchecked; zero and negative values are kept as given.
        /// </summary>
        private int _checkLevel;
        private int _enableUploadFile;
        /// <summary>
        /// UploadDir is kept as an opaque string; no path is combined, normalized or checked for
        /// existence here.
        /// </summary>
        private string _uploadDir;
        /// <summary>
        /// MaxFileSize has no unit conversion or positivity check; a new instance holds 0.
        /// </summary>
        private int _maxFileSize;
        /// <summary>
        /// HitsOfHot and DaysOfNew are plain thresholds with no lower bound enforced, so 0 or a
        /// negative number is stored as given.
        /// </summary>
        private int _hitsOfHot;
        private int _daysOfNew;
        /// <summary>
        /// UpFileType keeps the whole allowed-type list in one string; this class never splits or
        /// parses it.
        /// </summary>
        private string _upFileType;
        private int _defaultSkinID;
        /// <summary>
        /// Template_Index holds a numeric id, not a template path or text.
        /// </summary>
        private int _template_Index;
        private int _useCreateHTML;
        /// <summary>
        /// The three counters have no increment method. A caller changes one by reading it and
        /// writing back the new value, for example reading 10 and setting 11.
        /// </summary>
        private int _commentCount;
        private int _specialCount;
        private int _hitsCount;
        private int _structureType;
        private int _autoCreateType;
        /// <summary>
        /// The FileExt_* values are ints, not extension strings; this class does no mapping from
        /// number to extension.
        /// </summary>
        private int _fileExt_Index;
        private int _fileExt_List;
        private int _fileExt_Item;
        private int _channelPurview;
        /// <summary>
        /// All allowed groups are kept in one string and are never split or checked here.
        /// </summary>
        private string _arrGroupID;
        private int _js_SpecialNum;
        private int _authorInfoLen;
        /// <summary>
        /// The MaxPerPage_* sizes are not validated; 0 stays 0 in a new instance unless a caller
        /// sets it.
        /// </summary>
        private int _maxPerPage_Index;
        private int _maxPerPage_SearchResult;
        private int _maxPerPage_New;
        private int _maxPerPage_Hot;
        private int _maxPerPage_Elite;
        private int _maxPerPage_SpecialList;
        /// <summary>
        /// TimingCreateSetting is held whole as one string; any structure inside it is interpreted
        /// elsewhere.
        /// </summary>
        private string _timingCreateSetting;
        /// <summary>
        /// The two notification texts are independent; setting one never fills the other.
        /// </summary>
        private string _emailOfReject;
        private string _emailOfPassed;
        /// <summary>
        /// Custom_Content and Fields_Options are free-form strings with no length limit imposed
        /// here.
        /// </summary>
        private string _custom_Content;
        private string _fields_Options;
        /// <summary>
        /// ChannelType is an unchecked int like the other type codes.
        /// </summary>
        private int _channelType;
        /// <summary>
        /// LinkUrl is not checked as a URL; any string, including null, is kept.
        /// </summary>
        private string _linkUrl;

        /// <summary>
        /// 频道ID
        /// </summary>
        public int ChannelID
        {
            get { return _channelID; }
            set { _channelID = value; }
        }

        /// <summary>
        /// 频道名称
        /// </summary>
        public string ChannelName
        {
            get { return _channelName; }
            set { _channelName = value; }
        }

        /// <summary>
        /// 频道简称
        /// </summary>
        public string ChannelShortName
        {
            get { return _channelShortName; }
            set { _channelShortName = value; }
        }

        /// <summary>
        /// 项目单位
        /// </summary>
        public string ChannelItemUnit
        {
            get { return _channelItemUnit; }
            set { _channelItemUnit = value; }
        }

        /// <summary>
        /// META关键字
        /// </summary>
        public string Meta_Keywords
        {
            get { return _meta_Keywords; }
            set { _meta_Keywords = value; }
        }

        /// <summary>
        /// META描述
        /// </summary>
        public string Meta_Description
        {
            get { return _meta_Description; }
            set { _meta_Description = value; }
        }

        /// <summary>
        /// 频道图片地址
        /// </summary>
        public string ChannelPicUrl
        {
            get { return _channelPicUrl; }
            set { _channelPicUrl = value; }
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
        /// 打开方式
        /// </summary>
        public int OpenType
        {
            get { return _openType; }
            set { _openType = value; }
        }

        /// <summary>
        /// 频道目录
        /// </summary>
        public string ChannelDir
        {
            get { return _channelDir; }
            set { _channelDir = value; }
        }

        /// <summary>
        /// 模块类型
        /// </summary>
        public int ModuleType
        {
            get { return _moduleType; }
            set { _moduleType = value; }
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
        /// 是否显示名称
        /// </summary>
        public int ShowName
        {
            get { return _showName; }
            set { _showName = value; }
        }

        /// <summary>
        /// 路径中是否显示名称
        /// </summary>
        public int ShowNameOnPath
        {
            get { return _showNameOnPath; }
            set { _showNameOnPath = value; }
        }

        /// <summary>
        /// 是否显示栏目树导航
        /// </summary>
        public int ShowClassTreeGuide
        {
            get { return _showClassTreeGuide; }
            set { _showClassTreeGuide = value; }
        }

        /// <summary>
        /// 是否显示省略号
        /// </summary>
        public int ShowSuspensionPoints
        {
            get { return _showSuspensionPoints; }
            set { _showSuspensionPoints = value; }
        }

        /// <summary>
        /// 审核级别
        /// </summary>
        public int CheckLevel
        {
            get { return _checkLevel; }
            set { _checkLevel = value; }
        }

        /// <summary>
        /// 是否允许上传文件
        /// </summary>
        public int EnableUploadFile
        {
            get { return _enableUploadFile; }
            set { _enableUploadFile = value; }
        }

        /// <summary>
        /// 上传目录
        /// </summary>
        public string UploadDir
        {
            get { return _uploadDir; }
            set { _uploadDir = value; }
        }

        /// <summary>
        /// 最大文件大小
        /// </summary>
        public int MaxFileSize
        {
            get { return _maxFileSize; }
            set { _maxFileSize = value; }
        }

        /// <summary>
        /// 热门点击数
        /// </summary>
        public int HitsOfHot
        {
            get { return _hitsOfHot; }
            set { _hitsOfHot = value; }
        }

        /// <summary>
        /// 最新天数
        /// </summary>
        public int DaysOfNew
        {
            get { return _daysOfNew; }
            set { _daysOfNew = value; }
        }

        /// <summary>
        /// 允许上传的文件类型
        /// </summary>
        public string UpFileType
        {
            get { return _upFileType; }
            set { _upFileType = value; }
        }

        /// <summary>
        /// 默认风格ID
        /// </summary>
        public int DefaultSkinID
        {
            get { return _defaultSkinID; }
            set { _defaultSkinID = value; }
        }

        /// <summary>
        /// 首页模板
        /// </summary>
        public int Template_Index
        {
            get { return _template_Index; }
            set { _template_Index = value; }
        }

        /// <summary>
        /// 是否生成HTML
        /// </summary>
        public int UseCreateHTML
        {
            get { return _useCreateHTML; }
            set { _useCreateHTML = value; }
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
        /// 专题数
        /// </summary>
        public int SpecialCount
        {
            get { return _specialCount; }
            set { _specialCount = value; }
        }

        /// <summary>
        /// 点击总数
        /// </summary>
        public int HitsCount
        {
            get { return _hitsCount; }
            set { _hitsCount = value; }
        }

        /// <summary>
        /// 目录结构类型
        /// </summary>
        public int StructureType
        {
            get { return _structureType; }
            set { _structureType = value; }
        }

        /// <summary>
        /// 自动生成方式
        /// </summary>
        public int AutoCreateType
        {
            get { return _autoCreateType; }
            set { _autoCreateType = value; }
        }

        /// <summary>
        /// 首页文件扩展名
        /// </summary>
        public int FileExt_Index
        {
            get { return _fileExt_Index; }
            set { _fileExt_Index = value; }
        }

        /// <summary>
        /// 列表页文件扩展名
        /// </summary>
        public int FileExt_List
        {
            get { return _fileExt_List; }
            set { _fileExt_List = value; }
        }

        /// <summary>
        /// 内容页文件扩展名
        /// </summary>
        public int FileExt_Item
        {
            get { return _fileExt_Item; }
            set { _fileExt_Item = value; }
        }

        /// <summary>
        /// 频道权限
        /// </summary>
        public int ChannelPurview
        {
            get { return _channelPurview; }
            set { _channelPurview = value; }
        }

        /// <summary>
        /// 允许的用户组
        /// </summary>
        public string arrGroupID
        {
            // The property name starts with a lowercase letter, unlike the others. Reflection and
            // name-based binding are case-sensitive by default, so they must use this exact
            // spelling.
            get { return _arrGroupID; }
            set { _arrGroupID = value; }
        }

        /// <summary>
        /// JS专题数
        /// </summary>
        public int JS_SpecialNum
        {
            // The property name JS_SpecialNum differs in case from its field _js_SpecialNum.
            // Field-based serialization uses the field name, while property-based binding or
            // XmlSerializer uses the property name, so the two sets of names are not
            // interchangeable.
            get { return _js_SpecialNum; }
            set { _js_SpecialNum = value; }
        }

        /// <summary>
        /// 作者信息长度
        /// </summary>
        public int AuthorInfoLen
        {
            get { return _authorInfoLen; }
            set { _authorInfoLen = value; }
        }

        /// <summary>
        /// 首页每页条数
        /// </summary>
        public int MaxPerPage_Index
        {
            get { return _maxPerPage_Index; }
            set { _maxPerPage_Index = value; }
        }

        /// <summary>
        /// 搜索结果每页条数
        /// </summary>
        public int MaxPerPage_SearchResult
        {
            get { return _maxPerPage_SearchResult; }
            set { _maxPerPage_SearchResult = value; }
        }

        /// <summary>
        /// 最新每页条数
        /// </summary>
        public int MaxPerPage_New
        {
            get { return _maxPerPage_New; }
            set { _maxPerPage_New = value; }
        }

        /// <summary>
        /// 热门每页条数
        /// </summary>
        public int MaxPerPage_Hot
        {
            get { return _maxPerPage_Hot; }
            set { _maxPerPage_Hot = value; }
        }

        /// <summary>
        /// 推荐每页条数
        /// </summary>
        public int MaxPerPage_Elite
        {
            get { return _maxPerPage_Elite; }
            set { _maxPerPage_Elite = value; }
        }

        /// <summary>
        /// 专题列表每页条数
        /// </summary>
        public int MaxPerPage_SpecialList
        {
            get { return _maxPerPage_SpecialList; }
            set { _maxPerPage_SpecialList = value; }
        }

        /// <summary>
        /// 定时生成设置
        /// </summary>
        public string TimingCreateSetting
        {
            get { return _timingCreateSetting; }
            set { _timingCreateSetting = value; }
        }

        /// <summary>
        /// 退稿通知邮件
        /// </summary>
        public string EmailOfReject
        {
            get { return _emailOfReject; }
            set { _emailOfReject = value; }
        }

        /// <summary>
        /// 通过通知邮件
        /// </summary>
        public string EmailOfPassed
        {
            get { return _emailOfPassed; }
            set { _emailOfPassed = value; }
        }

        /// <summary>
        /// 自定义内容
        /// </summary>
        public string Custom_Content
        {
            get { return _custom_Content; }
            set { _custom_Content = value; }
        }

        /// <summary>
        /// 字段选项
        /// </summary>
        public string Fields_Options
        {
            get { return _fields_Options; }
            set { _fields_Options = value; }
        }

        /// <summary>
        /// 频道类型
        /// </summary>
        public int ChannelType
        {
            get { return _channelType; }
            set { _channelType = value; }
        }

        /// <summary>
        /// 链接地址
        /// </summary>
        public string LinkUrl
        {
            get { return _linkUrl; }
            set { _linkUrl = value; }
        }
    }
}
