/*
 * Holds a producer's profile as a serializable object: names, picture path, founding date, contact
 * details, introduction, last-use time, review and display flags, a hit counter and a type code.
 * producerId, producerName and address each have a Pascal-case twin over the same field, so both
 * spellings always read the value last written through either one. Every property passes straight
 * through, so no URL, email, phone or date format is checked, and this class never increments any
 * counter.
 */
using System;

namespace MyShop.Model
{
    /// <summary>
    /// 生产商信息实体类
    /// </summary>
    [Serializable]
    public class ProducerInfo
    {
        /// <summary>
        /// A new instance has producerName and address set to empty strings by their initializers,
        /// every other string null and every int zero.
        /// </summary>
        public ProducerInfo()
        {
        }

        private int _producerId;
        /// <summary>
        /// The "" initializers on _producerName and _address mean both alias pairs return an empty
        /// string, not null, until assigned; assigning null later is still allowed.
        /// </summary>
        private string _producerName = "";
        private string _producerShortName;
        private string _producerPhoto;
        /// <summary>
        /// birthDay and lastUseTime are strings, so no date parsing or comparison is done here.
        /// </summary>
        private string _birthDay;
        private string _address = "";
        private string _postcode;
        private string _phone;
        private string _fax;
        private string _email;
        private string _homePage;
        private string _producerIntro;
        private string _lastUseTime;
        /// <summary>
        /// passed, onTop and isElite are int flags that accept any value, so callers decide what
        /// counts as set.
        /// </summary>
        private int _passed;
        private int _onTop;
        private int _isElite;
        /// <summary>
        /// hits is an int with a maximum of 2147483647; adding one at that value wraps to a
        /// negative number in unchecked code or throws in a checked context.
        /// </summary>
        private int _hits;
        private int _producerType;

        /// <summary>
        /// 生产商ID
        /// </summary>
        public int producerId
        {
            get { return _producerId; }
            set { _producerId = value; }
        }

        /// <summary>
        /// 生产商ID(同producerId)
        /// </summary>
        public int ProducerId
        {
            // This uses the same _producerId as producerId, so writing 7 through either name makes
            // both return 7.
            get { return _producerId; }
            set { _producerId = value; }
        }

        /// <summary>
        /// 生产商名称
        /// </summary>
        public string producerName
        {
            get { return _producerName; }
            set { _producerName = value; }
        }

        /// <summary>
        /// 生产商名称(同producerName)
        /// </summary>
        public string ProducerName
        {
            get { return _producerName; }
            set { _producerName = value; }
        }

        /// <summary>
        /// 生产商简称
        /// </summary>
        public string producerShortName
        {
            get { return _producerShortName; }
            set { _producerShortName = value; }
        }

        /// <summary>
        /// 图片
        /// </summary>
        public string producerPhoto
        {
            get { return _producerPhoto; }
            set { _producerPhoto = value; }
        }

        /// <summary>
        /// 创建日期
        /// </summary>
        public string birthDay
        {
            get { return _birthDay; }
            set { _birthDay = value; }
        }

        /// <summary>
        /// 地址
        /// </summary>
        public string address
        {
            get { return _address; }
            set { _address = value; }
        }

        /// <summary>
        /// 地址(同address)
        /// </summary>
        public string Address
        {
            // Like the lowercase address, this is backed by _address, so a change through one name
            // is visible through the other.
            get { return _address; }
            set { _address = value; }
        }

        /// <summary>
        /// 邮政编码
        /// </summary>
        public string postcode
        {
            get { return _postcode; }
            set { _postcode = value; }
        }

        /// <summary>
        /// 电话
        /// </summary>
        public string phone
        {
            get { return _phone; }
            set { _phone = value; }
        }

        /// <summary>
        /// 传真
        /// </summary>
        public string fax
        {
            get { return _fax; }
            set { _fax = value; }
        }

        /// <summary>
        /// 电子邮箱
        /// </summary>
        public string email
        {
            get { return _email; }
            set { _email = value; }
        }

        /// <summary>
        /// 主页
        /// </summary>
        public string homePage
        {
            get { return _homePage; }
            set { _homePage = value; }
        }

        /// <summary>
        /// 简介
        /// </summary>
        public string producerIntro
        {
            get { return _producerIntro; }
            set { _producerIntro = value; }
        }

        /// <summary>
        /// 最后使用时间
        /// </summary>
        public string lastUseTime
        {
            get { return _lastUseTime; }
            set { _lastUseTime = value; }
        }

        /// <summary>
        /// 是否审核通过
        /// </summary>
        public int passed
        {
            get { return _passed; }
            set { _passed = value; }
        }

        /// <summary>
        /// 是否置顶
        /// </summary>
        public int onTop
        {
            get { return _onTop; }
            set { _onTop = value; }
        }

        /// <summary>
        /// 是否推荐
        /// </summary>
        public int isElite
        {
            get { return _isElite; }
            set { _isElite = value; }
        }

        /// <summary>
        /// 点击数
        /// </summary>
        public int hits
        {
            get { return _hits; }
            set { _hits = value; }
        }

        /// <summary>
        /// 生产商类型
        /// </summary>
        public int producerType
        {
            get { return _producerType; }
            set { _producerType = value; }
        }
    }
}
