/*
 * Holds one product's data as a serializable object. Each private field sits behind a public
 * property whose getter and setter only read and write it, with no validation and no side effects.
 * GetModel(DataRow) in the data-access interfaces returns entities of this kind, and callers read
 * the values back through the properties. A new instance starts with ProductName and ProductThumb
 * as empty strings and InputTime set to the moment of construction. Every other field starts at
 * its type's default.
 */
using System;

namespace MyShop.Model
{
    /// <summary>
    /// 商品信息实体类
    /// </summary>
    [Serializable]
    public class ProductInfo
    {
        /// <summary>
        /// The empty parameterless constructor leaves every starting value to the field
        /// initializers, so code that creates instances without arguments gets the same defaults.
        /// </summary>
        public ProductInfo()
        {
        }

        /// <summary>
        /// The class is marked Serializable, so binary serialization stores these private fields by
        /// name. Renaming a field or changing its type breaks reading data written with the old
        /// layout.
        /// </summary>
        private int _productId;
        /// <summary>
        /// Starts as an empty string, so ProductName returns "" rather than null on a fresh
        /// instance. Apart from _productThumb, every other string field starts as null.
        /// </summary>
        private string _productName = "";
        private string _productNum;
        private int _productKindId;
        private string _productModel;
        private int _producerId;
        private string _trademarkName;
        private string _productIntro;
        private string _productExplain;
        /// <summary>
        /// Like _productName, this starts as an empty string, so ProductThumb is not null until a
        /// caller assigns null to it.
        /// </summary>
        private string _productThumb = "";
        /// <summary>
        /// Int fields start at 0, so an unset value such as _productKindId, _producerId, _presentId
        /// or _categoryId cannot be told apart from a stored 0.
        /// </summary>
        private int _productType;
        /// <summary>
        /// The price fields use decimal, so base-ten amounts stay exact. Price, PriceOriginal,
        /// PriceMember and Price_Market all start at 0m.
        /// </summary>
        private decimal _price;
        private decimal _priceOriginal;
        private decimal _priceMember;
        private string _unit;
        /// <summary>
        /// _onTop, _isElite, _enableSale, _isHot and _deleted are ints rather than bools. Their
        /// setters accept any integer, and this class never limits them to particular values.
        /// </summary>
        private int _onTop;
        private int _isElite;
        private int _hits;
        private int _stocks;
        private int _enableSale;
        /// <summary>
        /// _discount is a float while the prices are decimal, so combining Discount with a price
        /// needs an explicit cast between float and decimal.
        /// </summary>
        private float _discount;
        private int _presentExp;
        private string _barCode;
        private string _productStandard;
        private int _presentId;
        private int _categoryId;
        private string _productPhoto;
        /// <summary>
        /// Set from DateTime.Now when the object is constructed, so a new product carries its local
        /// creation time unless InputTime is assigned. UpdateTime and CreateTime, by contrast, are
        /// plain strings with no default.
        /// </summary>
        private DateTime _inputTime = DateTime.Now;
        private int _isHot;
        private int _deleted;
        private string _inputer;
        private int _buyTimes;
        /// <summary>
        /// _updateTime and _createTime are strings, so no date format or parsing is enforced here.
        /// Whatever text a caller stores is returned unchanged.
        /// </summary>
        private string _updateTime;
        private string _createTime;
        private string _keywords;
        private int _commentCount;
        /// <summary>
        /// _weight is a float, like _discount.
        /// </summary>
        private float _weight;
        private decimal _price_Market;
        /// <summary>
        /// _orderNum and _alarmNum are plain ints. Nothing here compares _alarmNum with _stocks, so
        /// any such check is left to the caller.
        /// </summary>
        private int _orderNum;
        private int _alarmNum;
        private int _stars;

        /// <summary>
        /// 商品ID
        /// </summary>
        public int ProductId
        {
            // Every accessor in this class is a direct field read or write, so setting one
            // property never changes any other property.
            get { return _productId; }
            set { _productId = value; }
        }

        /// <summary>
        /// 商品名称
        /// </summary>
        public string ProductName
        {
            get { return _productName; }
            set { _productName = value; }
        }

        /// <summary>
        /// 商品编号
        /// </summary>
        public string ProductNum
        {
            get { return _productNum; }
            set { _productNum = value; }
        }

        /// <summary>
        /// 商品种类ID
        /// </summary>
        public int ProductKindId
        {
            get { return _productKindId; }
            set { _productKindId = value; }
        }

        /// <summary>
        /// 商品型号
        /// </summary>
        public string ProductModel
        {
            get { return _productModel; }
            set { _productModel = value; }
        }

        /// <summary>
        /// 生产商ID
        /// </summary>
        public int ProducerId
        {
            get { return _producerId; }
            set { _producerId = value; }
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
        /// 商品简介
        /// </summary>
        public string ProductIntro
        {
            get { return _productIntro; }
            set { _productIntro = value; }
        }

        /// <summary>
        /// 商品说明
        /// </summary>
        public string ProductExplain
        {
            get { return _productExplain; }
            set { _productExplain = value; }
        }

        /// <summary>
        /// 缩略图地址
        /// </summary>
        public string ProductThumb
        {
            get { return _productThumb; }
            set { _productThumb = value; }
        }

        /// <summary>
        /// 商品类型
        /// </summary>
        public int ProductType
        {
            get { return _productType; }
            set { _productType = value; }
        }

        /// <summary>
        /// 价格
        /// </summary>
        public decimal Price
        {
            get { return _price; }
            set { _price = value; }
        }

        /// <summary>
        /// 原价
        /// </summary>
        public decimal PriceOriginal
        {
            get { return _priceOriginal; }
            set { _priceOriginal = value; }
        }

        /// <summary>
        /// 会员价
        /// </summary>
        public decimal PriceMember
        {
            get { return _priceMember; }
            set { _priceMember = value; }
        }

        /// <summary>
        /// 单位
        /// </summary>
        public string Unit
        {
            get { return _unit; }
            set { _unit = value; }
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

        /// <summary>
        /// 库存
        /// </summary>
        public int Stocks
        {
            get { return _stocks; }
            set { _stocks = value; }
        }

        /// <summary>
        /// 是否销售
        /// </summary>
        public int EnableSale
        {
            get { return _enableSale; }
            set { _enableSale = value; }
        }

        /// <summary>
        /// 折扣
        /// </summary>
        public float Discount
        {
            get { return _discount; }
            set { _discount = value; }
        }

        /// <summary>
        /// 赠送积分
        /// </summary>
        public int PresentExp
        {
            get { return _presentExp; }
            set { _presentExp = value; }
        }

        /// <summary>
        /// 条形码
        /// </summary>
        public string BarCode
        {
            get { return _barCode; }
            set { _barCode = value; }
        }

        /// <summary>
        /// 规格
        /// </summary>
        public string ProductStandard
        {
            get { return _productStandard; }
            set { _productStandard = value; }
        }

        /// <summary>
        /// 赠品ID
        /// </summary>
        public int PresentId
        {
            get { return _presentId; }
            set { _presentId = value; }
        }

        /// <summary>
        /// 类别ID
        /// </summary>
        public int CategoryId
        {
            get { return _categoryId; }
            set { _categoryId = value; }
        }

        /// <summary>
        /// 商品图片
        /// </summary>
        public string ProductPhoto
        {
            get { return _productPhoto; }
            set { _productPhoto = value; }
        }

        /// <summary>
        /// 录入时间
        /// </summary>
        public DateTime InputTime
        {
            // The getter returns the value fixed at construction or by the last assignment. It
            // does not read the clock again.
            get { return _inputTime; }
            set { _inputTime = value; }
        }

        /// <summary>
        /// 是否热门
        /// </summary>
        public int IsHot
        {
            get { return _isHot; }
            set { _isHot = value; }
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
        /// 录入者
        /// </summary>
        public string Inputer
        {
            get { return _inputer; }
            set { _inputer = value; }
        }

        /// <summary>
        /// 购买次数
        /// </summary>
        public int BuyTimes
        {
            get { return _buyTimes; }
            set { _buyTimes = value; }
        }

        /// <summary>
        /// 更新时间
        /// </summary>
        public string UpdateTime
        {
            get { return _updateTime; }
            set { _updateTime = value; }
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
        /// 关键字
        /// </summary>
        public string Keywords
        {
            get { return _keywords; }
            set { _keywords = value; }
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
        /// 重量
        /// </summary>
        public float Weight
        {
            get { return _weight; }
            set { _weight = value; }
        }

        /// <summary>
        /// 市场价
        /// </summary>
        public decimal Price_Market
        {
            // Price_Market keeps the underscore of its backing field _price_Market. It is stored
            // separately from Price, PriceOriginal and PriceMember, and none of these prices is
            // computed from another.
            get { return _price_Market; }
            set { _price_Market = value; }
        }

        /// <summary>
        /// 排序号
        /// </summary>
        public int OrderNum
        {
            get { return _orderNum; }
            set { _orderNum = value; }
        }

        /// <summary>
        /// 库存报警数
        /// </summary>
        public int AlarmNum
        {
            get { return _alarmNum; }
            set { _alarmNum = value; }
        }

        /// <summary>
        /// 评分等级
        /// </summary>
        public int Stars
        {
            get { return _stars; }
            set { _stars = value; }
        }
    }
}
