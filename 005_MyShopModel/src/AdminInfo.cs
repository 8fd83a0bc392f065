/*
 * Holds one administrator record as plain settable properties with no validation or behaviour.
 * Serializable lets instances pass through formatters that require the attribute, and only the
 * private fields are written.
 */
using System;

namespace MyShop.Model
{
    /// <summary>
    /// 管理员信息实体类
    /// </summary>
    [Serializable]
    public class AdminInfo
    {
        public AdminInfo()
        {
        }

        /// <summary>
        /// Fields start at the type defaults: 0 for the int fields and null for every string, since
        /// none is given an initial value.
        /// </summary>
        private int _id;
        private string _adminName;
        private string _userName;
        /// <summary>
        /// Stored exactly as assigned; the property does no hashing or comparison itself.
        /// </summary>
        private string _password;
        /// <summary>
        /// A plain int; nothing here limits or interprets its range.
        /// </summary>
        private int _purview;
        private string _roleName;
        private string _lastLoginIP;
        /// <summary>
        /// Login and logout times are kept as strings, so this class checks and enforces no date
        /// format.
        /// </summary>
        private string _lastLoginTime;
        private string _lastLogoutTime;
        /// <summary>
        /// Nothing here increments it; the count changes only when a caller sets it.
        /// </summary>
        private int _loginTimes;
        private string _rndPassword;
        /// <summary>
        /// An int used as a flag; any value is accepted, not just 0 and 1.
        /// </summary>
        private int _enableMultiLogin;

        /// <summary>
        /// 管理员ID
        /// </summary>
        public int ID
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// 管理员名称
        /// </summary>
        public string AdminName
        {
            get { return _adminName; }
            set { _adminName = value; }
        }

        /// <summary>
        /// 对应前台用户名
        /// </summary>
        public string UserName
        {
            get { return _userName; }
            set { _userName = value; }
        }

        /// <summary>
        /// 密码(MD5)
        /// </summary>
        public string Password
        {
            get { return _password; }
            set { _password = value; }
        }

        /// <summary>
        /// 权限
        /// </summary>
        public int Purview
        {
            get { return _purview; }
            set { _purview = value; }
        }

        /// <summary>
        /// 角色名称
        /// </summary>
        public string RoleName
        {
            get { return _roleName; }
            set { _roleName = value; }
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
        /// 最后登录时间
        /// </summary>
        public string LastLoginTime
        {
            get { return _lastLoginTime; }
            set { _lastLoginTime = value; }
        }

        /// <summary>
        /// 最后退出时间
        /// </summary>
        public string LastLogoutTime
        {
            get { return _lastLogoutTime; }
            set { _lastLogoutTime = value; }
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
        /// 随机密码
        /// </summary>
        public string RndPassword
        {
            get { return _rndPassword; }
            set { _rndPassword = value; }
        }

        /// <summary>
        /// 是否允许多人登录
        /// </summary>
        public int EnableMultiLogin
        {
            get { return _enableMultiLogin; }
            set { _enableMultiLogin = value; }
        }
    }
}
