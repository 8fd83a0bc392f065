/*
 * Holds the whole site configuration in one Serializable object. It covers naming, directories,
 * registration rules, mail server, thumbnails, online payment, shop address and notification
 * texts. Each property reads or writes its private field directly, with no checks. Only two fields
 * have initial values: the table prefix and the blocked-user-name list. All other strings start
 * null and all numbers start at 0. Switch-like settings use short or int rather than bool, so any
 * number assigned is stored as is.
 */
using System;

namespace MyShop.Model
{
    /// <summary>
    /// 网站配置信息实体类
    /// </summary>
    [Serializable]
    public class ConfigInfo
    {
        /// <summary>
        /// The empty body leaves the field initializers as the only setup done when an instance is
        /// created.
        /// </summary>
        public ConfigInfo()
        {
        }

        /// <summary>
        /// The initializer runs when an instance is constructed, so a new instance already reports
        /// this prefix. BinaryFormatter deserialization does not run constructors or initializers,
        /// so there the stored value is used instead.
        /// </summary>
        private string _tablePrefix = "My_";
        private string _siteName;
        private string _siteTitle;
        private string _siteUrl;
        private string _installDir;
        private string _logoUrl;
        private string _bannerUrl;
        private string _webmasterName;
        private string _webmasterEmail;
        private string _copyright;
        private string _meta_Keywords;
        private string _meta_Description;
        /// <summary>
        /// Fields typed short need an explicit cast when assigned from an int variable, unlike the
        /// int-typed switches further down.
        /// </summary>
        private short _enableCountFriendSiteHits;
        private string _objName_FSO;
        private string _adminDir;
        private string _adDir;
        private int _hitsOfHot;
        /// <summary>
        /// LockIPType and LockIP are stored separately and never parsed here; LockIP is one opaque
        /// string.
        /// </summary>
        private short _lockIPType;
        private string _lockIP;
        private short _enableUserReg;
        private short _emailCheckReg;
        private short _enableMultiRegPerEmail;
        /// <summary>
        /// This is the only string besides the prefix with an initializer, so on a new instance it
        /// is non-null and can be searched or split without a null check.
        /// </summary>
        private string _userName_RegDisabled = "";
        /// <summary>
        /// The required-field list is one unparsed string.
        /// </summary>
        private string _regFields_MustFill;
        private short _enableCheckCodeOfLogin;
        /// <summary>
        /// PresentExpPerLogin accepts any int, including negative values.
        /// </summary>
        private int _presentExpPerLogin;
        private string _emailOfRegCheck;
        /// <summary>
        /// The mail server, user name, password and domain are plain strings with no format check;
        /// they are used elsewhere.
        /// </summary>
        private string _mailServer;
        private string _mailServerUserName;
        private string _mailServerPassWord;
        private string _mailDomain;
        /// <summary>
        /// The default thumbnail size is 0 by 0 until assigned, and no minimum is enforced.
        /// </summary>
        private int _thumb_DefaultWidth;
        private int _thumb_DefaultHeight;
        private short _searchContent;
        private short _enableGuestBuy;
        /// <summary>
        /// PayOnlineProvider is an unchecked int; which provider each number selects is not defined
        /// in this class.
        /// </summary>
        private int _payOnlineProvider;
        private string _payOnlineShopID;
        private string _payOnlineKey;
        /// <summary>
        /// PayOnlineRate is a float, so a rate is stored as the nearest binary value; for example,
        /// 0.01 becomes about 0.0099999998.
        /// </summary>
        private float _payOnlineRate;
        /// <summary>
        /// The payment number prefix is stored as given; nothing here builds payment numbers from
        /// it.
        /// </summary>
        private string _prefix_PaymentNum;
        /// <summary>
        /// The shop address fields are plain strings and are not linked to CityInfo records.
        /// </summary>
        private string _country;
        private string _province;
        private string _city;
        private string _postCode;
        /// <summary>
        /// Each shop event has its own short-message text and email text. Setting one of the pair
        /// never fills the other, and each starts null.
        /// </summary>
        private string _messageOfOrderConfirm;
        private string _emailOfOrderConfirm;
        private string _messageOfReceiptMoney;
        private string _emailOfReceiptMoney;
        private string _messageOfRefund;
        private string _emailOfRefund;
        private string _messageOfDeliver;
        private string _emailOfDeliver;
        /// <summary>
        /// DatabaseVersion is a float, so 1.1 is stored as about 1.10000002. Comparing it with the
        /// double literal 1.1 using == gives false.
        /// </summary>
        private float _databaseVersion;
        private string _messageOfOrder;
        private string _messageOfAddRemit;
        private string _messageOfAddIncome;
        private string _messageOfAddPayment;
        /// <summary>
        /// The background colour is kept as text; no colour parsing happens here.
        /// </summary>
        private string _thumb_BackgroundColor;
        /// <summary>
        /// Unlike the login check-code switch, this one is an int, so the two cannot be copied into
        /// each other without a cast.
        /// </summary>
        private int _enableCheckCodeOfReg;
        /// <summary>
        /// PayOnlinePlusPoundage is an unchecked int switch, stored as given.
        /// </summary>
        private int _payOnlinePlusPoundage;
        private string _messageOfInvoice;
        private string _emailOfInvoice;

        /// <summary>
        /// 数据表前缀
        /// </summary>
        public string TablePrefix
        {
            // The setter does not guard against null, so assigning null replaces the initial
            // prefix with null.
            get { return _tablePrefix; }
            set { _tablePrefix = value; }
        }

        /// <summary>
        /// 网站名称
        /// </summary>
        public string SiteName
        {
            get { return _siteName; }
            set { _siteName = value; }
        }

        /// <summary>
        /// 网站标题
        /// </summary>
        public string SiteTitle
        {
            get { return _siteTitle; }
            set { _siteTitle = value; }
        }

        /// <summary>
        /// 网站地址
        /// </summary>
        public string SiteUrl
        {
            get { return _siteUrl; }
            set { _siteUrl = value; }
        }

        /// <summary>
        /// 安装目录
        /// </summary>
        public string InstallDir
        {
            get { return _installDir; }
            set { _installDir = value; }
        }

        /// <summary>
        /// Logo地址
        /// </summary>
        public string LogoUrl
        {
            get { return _logoUrl; }
            set { _logoUrl = value; }
        }

        /// <summary>
        /// Banner地址
        /// </summary>
        public string BannerUrl
        {
            get { return _bannerUrl; }
            set { _bannerUrl = value; }
        }

        /// <summary>
        /// 站长姓名
        /// </summary>
        public string WebmasterName
        {
            get { return _webmasterName; }
            set { _webmasterName = value; }
        }

        /// <summary>
        /// 站长邮箱
        /// </summary>
        public string WebmasterEmail
        {
            get { return _webmasterEmail; }
            set { _webmasterEmail = value; }
        }

        /// <summary>
        /// 版权信息
        /// </summary>
        public string Copyright
        {
            get { return _copyright; }
            set { _copyright = value; }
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
        /// 是否统计友情链接点击
        /// </summary>
        public short EnableCountFriendSiteHits
        {
            get { return _enableCountFriendSiteHits; }
            set { _enableCountFriendSiteHits = value; }
        }

        /// <summary>
        /// FSO组件名称
        /// </summary>
        public string ObjName_FSO
        {
            get { return _objName_FSO; }
            set { _objName_FSO = value; }
        }

        /// <summary>
        /// 后台目录
        /// </summary>
        public string AdminDir
        {
            get { return _adminDir; }
            set { _adminDir = value; }
        }

        /// <summary>
        /// 广告目录
        /// </summary>
        public string ADDir
        {
            get { return _adDir; }
            set { _adDir = value; }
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
        /// IP锁定方式
        /// </summary>
        public short LockIPType
        {
            get { return _lockIPType; }
            set { _lockIPType = value; }
        }

        /// <summary>
        /// 锁定的IP
        /// </summary>
        public string LockIP
        {
            get { return _lockIP; }
            set { _lockIP = value; }
        }

        /// <summary>
        /// 是否允许注册
        /// </summary>
        public short EnableUserReg
        {
            get { return _enableUserReg; }
            set { _enableUserReg = value; }
        }

        /// <summary>
        /// 注册是否需要邮件验证
        /// </summary>
        public short EmailCheckReg
        {
            get { return _emailCheckReg; }
            set { _emailCheckReg = value; }
        }

        /// <summary>
        /// 是否允许一个邮箱多次注册
        /// </summary>
        public short EnableMultiRegPerEmail
        {
            get { return _enableMultiRegPerEmail; }
            set { _enableMultiRegPerEmail = value; }
        }

        /// <summary>
        /// 禁止注册的用户名(用|分隔)
        /// </summary>
        public string UserName_RegDisabled
        {
            // Assigning null here removes the non-null start value, since the setter stores
            // whatever it receives.
            get { return _userName_RegDisabled; }
            set { _userName_RegDisabled = value; }
        }

        /// <summary>
        /// 注册必填项
        /// </summary>
        public string RegFields_MustFill
        {
            get { return _regFields_MustFill; }
            set { _regFields_MustFill = value; }
        }

        /// <summary>
        /// 登录是否需要验证码
        /// </summary>
        public short EnableCheckCodeOfLogin
        {
            get { return _enableCheckCodeOfLogin; }
            set { _enableCheckCodeOfLogin = value; }
        }

        /// <summary>
        /// 每次登录赠送积分
        /// </summary>
        public int PresentExpPerLogin
        {
            get { return _presentExpPerLogin; }
            set { _presentExpPerLogin = value; }
        }

        /// <summary>
        /// 注册验证邮件内容
        /// </summary>
        public string EmailOfRegCheck
        {
            get { return _emailOfRegCheck; }
            set { _emailOfRegCheck = value; }
        }

        /// <summary>
        /// 邮件服务器
        /// </summary>
        public string MailServer
        {
            get { return _mailServer; }
            set { _mailServer = value; }
        }

        /// <summary>
        /// 邮件服务器用户名
        /// </summary>
        public string MailServerUserName
        {
            get { return _mailServerUserName; }
            set { _mailServerUserName = value; }
        }

        /// <summary>
        /// 邮件服务器密码
        /// </summary>
        public string MailServerPassWord
        {
            get { return _mailServerPassWord; }
            set { _mailServerPassWord = value; }
        }

        /// <summary>
        /// 邮件域名
        /// </summary>
        public string MailDomain
        {
            get { return _mailDomain; }
            set { _mailDomain = value; }
        }

        /// <summary>
        /// 缩略图默认宽度
        /// </summary>
        public int Thumb_DefaultWidth
        {
            get { return _thumb_DefaultWidth; }
            set { _thumb_DefaultWidth = value; }
        }

        /// <summary>
        /// 缩略图默认高度
        /// </summary>
        public int Thumb_DefaultHeight
        {
            get { return _thumb_DefaultHeight; }
            set { _thumb_DefaultHeight = value; }
        }

        /// <summary>
        /// 是否搜索内容
        /// </summary>
        public short SearchContent
        {
            get { return _searchContent; }
            set { _searchContent = value; }
        }

        /// <summary>
        /// 是否允许游客购买
        /// </summary>
        public short EnableGuestBuy
        {
            get { return _enableGuestBuy; }
            set { _enableGuestBuy = value; }
        }

        /// <summary>
        /// 在线支付平台
        /// </summary>
        public int PayOnlineProvider
        {
            get { return _payOnlineProvider; }
            set { _payOnlineProvider = value; }
        }

        /// <summary>
        /// 在线支付商户号
        /// </summary>
        public string PayOnlineShopID
        {
            get { return _payOnlineShopID; }
            set { _payOnlineShopID = value; }
        }

        /// <summary>
        /// 在线支付密钥
        /// </summary>
        public string PayOnlineKey
        {
            get { return _payOnlineKey; }
            set { _payOnlineKey = value; }
        }

        /// <summary>
        /// 在线支付手续费率
        /// </summary>
        public float PayOnlineRate
        {
            get { return _payOnlineRate; }
            set { _payOnlineRate = value; }
        }

        /// <summary>
        /// 支付单号前缀
        /// </summary>
        public string Prefix_PaymentNum
        {
            get { return _prefix_PaymentNum; }
            set { _prefix_PaymentNum = value; }
        }

        /// <summary>
        /// 国家
        /// </summary>
        public string Country
        {
            get { return _country; }
            set { _country = value; }
        }

        /// <summary>
        /// 省份
        /// </summary>
        public string Province
        {
            get { return _province; }
            set { _province = value; }
        }

        /// <summary>
        /// 城市
        /// </summary>
        public string City
        {
            get { return _city; }
            set { _city = value; }
        }

        /// <summary>
        /// 邮政编码
        /// </summary>
        public string PostCode
        {
            get { return _postCode; }
            set { _postCode = value; }
        }

        /// <summary>
        /// 订单确认短消息
        /// </summary>
        public string MessageOfOrderConfirm
        {
            get { return _messageOfOrderConfirm; }
            set { _messageOfOrderConfirm = value; }
        }

        /// <summary>
        /// 订单确认邮件
        /// </summary>
        public string EmailOfOrderConfirm
        {
            get { return _emailOfOrderConfirm; }
            set { _emailOfOrderConfirm = value; }
        }

        /// <summary>
        /// 收款短消息
        /// </summary>
        public string MessageOfReceiptMoney
        {
            get { return _messageOfReceiptMoney; }
            set { _messageOfReceiptMoney = value; }
        }

        /// <summary>
        /// 收款邮件
        /// </summary>
        public string EmailOfReceiptMoney
        {
            get { return _emailOfReceiptMoney; }
            set { _emailOfReceiptMoney = value; }
        }

        /// <summary>
        /// 退款短消息
        /// </summary>
        public string MessageOfRefund
        {
            get { return _messageOfRefund; }
            set { _messageOfRefund = value; }
        }

        /// <summary>
        /// 退款邮件
        /// </summary>
        public string EmailOfRefund
        {
            get { return _emailOfRefund; }
            set { _emailOfRefund = value; }
        }

        /// <summary>
        /// 发货短消息
        /// </summary>
        public string MessageOfDeliver
        {
            get { return _messageOfDeliver; }
            set { _messageOfDeliver = value; }
        }

        /// <summary>
        /// 发货邮件
        /// </summary>
        public string EmailOfDeliver
        {
            get { return _emailOfDeliver; }
            set { _emailOfDeliver = value; }
        }

        /// <summary>
        /// 数据库版本
        /// </summary>
        public float DatabaseVersion
        {
            get { return _databaseVersion; }
            set { _databaseVersion = value; }
        }

        /// <summary>
        /// 下订单短消息
        /// </summary>
        public string MessageOfOrder
        {
            get { return _messageOfOrder; }
            set { _messageOfOrder = value; }
        }

        /// <summary>
        /// 汇款短消息
        /// </summary>
        public string MessageOfAddRemit
        {
            get { return _messageOfAddRemit; }
            set { _messageOfAddRemit = value; }
        }

        /// <summary>
        /// 入账短消息
        /// </summary>
        public string MessageOfAddIncome
        {
            get { return _messageOfAddIncome; }
            set { _messageOfAddIncome = value; }
        }

        /// <summary>
        /// 支出短消息
        /// </summary>
        public string MessageOfAddPayment
        {
            get { return _messageOfAddPayment; }
            set { _messageOfAddPayment = value; }
        }

        /// <summary>
        /// 缩略图背景色
        /// </summary>
        public string Thumb_BackgroundColor
        {
            get { return _thumb_BackgroundColor; }
            set { _thumb_BackgroundColor = value; }
        }

        /// <summary>
        /// 注册是否需要验证码
        /// </summary>
        public int EnableCheckCodeOfReg
        {
            get { return _enableCheckCodeOfReg; }
            set { _enableCheckCodeOfReg = value; }
        }

        /// <summary>
        /// 手续费是否另加
        /// </summary>
        public int PayOnlinePlusPoundage
        {
            get { return _payOnlinePlusPoundage; }
            set { _payOnlinePlusPoundage = value; }
        }

        /// <summary>
        /// 开发票短消息
        /// </summary>
        public string MessageOfInvoice
        {
            get { return _messageOfInvoice; }
            set { _messageOfInvoice = value; }
        }

        /// <summary>
        /// 开发票邮件
        /// </summary>
        public string EmailOfInvoice
        {
            get { return _emailOfInvoice; }
            set { _emailOfInvoice = value; }
        }
    }
}
