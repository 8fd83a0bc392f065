/*
 * Holds one log entry: who acted, from which address, at what time, in which channel, with what
 * script and what submitted data. It is a serializable bag of fields exposed through pass-through
 * properties. It imposes no length limits or formats on the captured text.
 */
using System;

namespace MyShop.Model
{
    /// <summary>
    /// 日志信息实体类
    /// </summary>
    [Serializable]
    public class LogInfo
    {
        /// <summary>
        /// A new entry has LogID, LogType and ChannelID at zero and every string at null.
        /// </summary>
        public LogInfo()
        {
        }

        private int _logID;
        /// <summary>
        /// LogType and ChannelID are plain ints with no range check, and their meaning comes from
        /// the code that writes them.
        /// </summary>
        private int _logType;
        private int _channelID;
        private string _logTime;
        private string _userName;
        /// <summary>
        /// The IP is kept as a string, so neither IPv4 nor IPv6 syntax is checked here.
        /// </summary>
        private string _userIP;
        private string _logContent;
        private string _scriptName;
        /// <summary>
        /// PostString holds whatever submitted text the caller stores, and this class does not
        /// truncate it.
        /// </summary>
        private string _postString;

        /// <summary>
        /// 日志ID
        /// </summary>
        public int LogID
        {
            get { return _logID; }
            set { _logID = value; }
        }

        /// <summary>
        /// 日志类型
        /// </summary>
        public int LogType
        {
            get { return _logType; }
            set { _logType = value; }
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
        /// 记录时间
        /// </summary>
        public string LogTime
        {
            get { return _logTime; }
            set { _logTime = value; }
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
        /// 用户IP
        /// </summary>
        public string UserIP
        {
            get { return _userIP; }
            set { _userIP = value; }
        }

        /// <summary>
        /// 日志内容
        /// </summary>
        public string LogContent
        {
            get { return _logContent; }
            set { _logContent = value; }
        }

        /// <summary>
        /// 脚本名称
        /// </summary>
        public string ScriptName
        {
            get { return _scriptName; }
            set { _scriptName = value; }
        }

        /// <summary>
        /// 提交的数据
        /// </summary>
        public string PostString
        {
            get { return _postString; }
            set { _postString = value; }
        }
    }
}
