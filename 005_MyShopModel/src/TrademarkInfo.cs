/*
 * Carries one brand's values as a serializable object in which every public property is a direct
 * getter and setter over a private field, with no checks. Only TrademarkName starts as an empty
 * string. The photo and intro strings start as null, and the ID, type, status and counter ints
 * start at 0. ProducerID and ChannelID hold bare integers, and nothing here checks them against
 * any stored record.
 */
using System;

namespace MyShop.Model
{
    /// <summary>
    /// 品牌信息实体类
    /// </summary>
    [Serializable]
    public class TrademarkInfo
    {
        public TrademarkInfo()
        {
        }

        /// <summary>
        /// The Serializable attribute makes serialization store these fields by name, so renaming
        /// one changes the stored layout.
        /// </summary>
        private int _trademarkID;
        private int _channelID;
        private int _producerID;
        private string _trademarkName = "";
        private string _trademarkPhoto;
        private string _trademarkIntro;
        private int _trademarkType;
        /// <summary>
        /// _passed, _onTop and _isElite are ints used as flags, so their setters accept any
        /// integer.
        /// </summary>
        private int _passed;
        private int _onTop;
        private int _isElite;
        /// <summary>
        /// _hits changes only through the Hits setter. The class has no increment operation, so
        /// counting means reading the value, adding to it and writing it back.
        /// </summary>
        private int _hits;

        /// <summary>
        /// 品牌ID
        /// </summary>
        public int TrademarkID
        {
            get { return _trademarkID; }
            set { _trademarkID = value; }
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
        /// 生产商ID
        /// </summary>
        public int ProducerID
        {
            get { return _producerID; }
            set { _producerID = value; }
        }

        /// <summary>
        /// 品牌名称
        /// </summary>
        public string TrademarkName
        {
            get { return _trademarkName; }
            set { _trademarkName = value; }
        }

        /// <summary>
        /// 品牌图片
        /// </summary>
        public string TrademarkPhoto
        {
            get { return _trademarkPhoto; }
            set { _trademarkPhoto = value; }
        }

        /// <summary>
        /// 品牌简介
        /// </summary>
        public string TrademarkIntro
        {
            get { return _trademarkIntro; }
            set { _trademarkIntro = value; }
        }

        /// <summary>
        /// 品牌类型
        /// </summary>
        public int TrademarkType
        {
            get { return _trademarkType; }
            set { _trademarkType = value; }
        }

        /// <summary>
        /// 是否审核通过
        /// </summary>
        public int Passed
        {
            get { return _passed; }
            set { _passed = value; }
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
        /// 点击数
        /// </summary>
        public int Hits
        {
            get { return _hits; }
            set { _hits = value; }
        }
    }
}
