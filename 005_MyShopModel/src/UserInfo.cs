/*
 * Carries one user account's values as a serializable object whose properties are direct getters
 * and setters over private fields. A fresh instance has empty strings for the user name, password,
 * answer and email, and the registration time holds the current local time as text. Other fields
 * start as null or zero. Strings come back exactly as they were set, since the class does no
 * hashing, trimming or checking. Any encoding of the password or answer is the caller's job.
 */
using System;

namespace MyShop.Model
{
    /// <summary>
    /// 用户信息实体类
    /// </summary>
    [Serializable]
    public class UserInfo
    {
        public UserInfo()
        {
        }

        private int _userId;
        private string _userName = "";
        private string _nickName;
        /// <summary>
        /// _userPassword starts as an empty string rather than null, so string comparisons against
        /// UserPassword on a new instance do not meet a null.
        /// </summary>
        private string _userPassword = "";
        private string _realName;
        /// <summary>
        /// _groupId is a bare integer that this class never checks against any group.
        /// </summary>
        private int _groupId;
        private int _gender;
        private string _question;
        private string _answer = "";
        private string _email = "";
        /// <summary>
        /// Set at construction with DateTime.Now.ToString(), which formats with the current
        /// thread's culture. The stored text therefore differs between machines with different
        /// regional settings.
        /// </summary>
        private string _regtime = DateTime.Now.ToString();
        private string _address;
        /// <summary>
        /// _icq, _qq, _yahoo and _msn are free-text strings that start as null and are never
        /// checked.
        /// </summary>
        private string _icq;
        private string _qq;
        private string _yahoo;
        private string _msn;
        /// <summary>
        /// _islocked is an int, not a bool, and this class does not limit it to particular values.
        /// </summary>
        private int _islocked;
        /// <summary>
        /// _balance is a decimal, so amounts stay exact in base ten. It starts at 0m, and because
        /// the setter has no check it can be set negative.
        /// </summary>
        private decimal _balance;
        private int _userExp;
        private string _lastLoginIP;
        /// <summary>
        /// _loginTimes and _userExp change only through their setters, and nothing in this class
        /// increments them.
        /// </summary>
        private int _loginTimes;
        /// <summary>
        /// _lastLoginTime and _lastLoginIP are strings with no default and no format. They stay
        /// null until a caller sets them.
        /// </summary>
        private string _lastLoginTime;

        /// <summary>
        /// 用户ID
        /// </summary>
        public int UserId
        {
            get { return _userId; }
            set { _userId = value; }
        }

        /// <summary>
        /// 用户名
        /// </summary>
        public string UserName
        {
            get { return _userName; }
            set { _userName = value; }
        }

        /// <summary>
        /// 昵称
        /// </summary>
        public string NickName
        {
            get { return _nickName; }
            set { _nickName = value; }
        }

        /// <summary>
        /// 密码(MD5)
        /// </summary>
        public string UserPassword
        {
            get { return _userPassword; }
            set { _userPassword = value; }
        }

        /// <summary>
        /// 真实姓名
        /// </summary>
        public string RealName
        {
            get { return _realName; }
            set { _realName = value; }
        }

        /// <summary>
        /// 用户组ID
        /// </summary>
        public int GroupId
        {
            get { return _groupId; }
            set { _groupId = value; }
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
        /// 密码提示问题
        /// </summary>
        public string Question
        {
            get { return _question; }
            set { _question = value; }
        }

        /// <summary>
        /// 提示问题答案(MD5)
        /// </summary>
        public string Answer
        {
            get { return _answer; }
            set { _answer = value; }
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
        /// 注册时间
        /// </summary>
        public string Regtime
        {
            get { return _regtime; }
            set { _regtime = value; }
        }

        /// <summary>
        /// 地址
        /// </summary>
        public string Address
        {
            get { return _address; }
            set { _address = value; }
        }

        /// <summary>
        /// ICQ号码
        /// </summary>
        public string Icq
        {
            get { return _icq; }
            set { _icq = value; }
        }

        /// <summary>
        /// QQ号码
        /// </summary>
        public string Qq
        {
            get { return _qq; }
            set { _qq = value; }
        }

        /// <summary>
        /// Yahoo账号
        /// </summary>
        public string Yahoo
        {
            get { return _yahoo; }
            set { _yahoo = value; }
        }

        /// <summary>
        /// MSN账号
        /// </summary>
        public string Msn
        {
            get { return _msn; }
            set { _msn = value; }
        }

        /// <summary>
        /// 是否锁定
        /// </summary>
        public int Islocked
        {
            get { return _islocked; }
            set { _islocked = value; }
        }

        /// <summary>
        /// 余额
        /// </summary>
        public decimal Balance
        {
            get { return _balance; }
            set { _balance = value; }
        }

        /// <summary>
        /// 积分
        /// </summary>
        public int UserExp
        {
            get { return _userExp; }
            set { _userExp = value; }
        }

        /// <summary>
        /// 最后登录IP
        /// </summary>
        public string LastLoginIP
        {
            get { return _lastLoginIP; }
            set { _lastLoginIP = value; }
        }

        /// <summary>
        /// 登录次数
        /// </summary>
        public int LoginTimes
        {
            get { return _loginTimes; }
            set { _loginTimes = value; }
        }

        /// <summary>
        /// 最后登录时间
        /// </summary>
        public string LastLoginTime
        {
            get { return _lastLoginTime; }
            set { _lastLoginTime = value; }
        }
    }
}
