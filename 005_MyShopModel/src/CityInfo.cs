/*
 * Holds one area record as separate strings for country, province, city, district, postal code and
 * phone area code, keyed by an int id, through plain get/set properties with no checks. Nothing
 * ties the levels together, so a City value is never tested against the Province given.
 */
using System;

namespace MyShop.Model
{
    /// <summary>
    /// 城市地区信息实体类
    /// </summary>
    [Serializable]
    public class CityInfo
    {
        public CityInfo()
        {
        }

        private int _areaId;
        private string _country;
        private string _province;
        private string _city;
        private string _area;
        /// <summary>
        /// The codes are strings, so leading zeros are kept; for example, "010" stays "010",
        /// whereas an int would hold 10.
        /// </summary>
        private string _postCode;
        private string _areaCode;

        /// <summary>
        /// 地区ID
        /// </summary>
        public int AreaId
        {
            // AreaId is 0 until assigned; no id is generated in this class.
            get { return _areaId; }
            set { _areaId = value; }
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
        /// 区县
        /// </summary>
        public string Area
        {
            get { return _area; }
            set { _area = value; }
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
        /// 电话区号
        /// </summary>
        public string AreaCode
        {
            get { return _areaCode; }
            set { _areaCode = value; }
        }
    }
}
