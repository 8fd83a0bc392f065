/*
 * Gives business-layer access to the province and city table through the ICity object from
 * DataAccess.CreateCity. Every row is keyed by AreaId. The id-based methods build filters such as
 * " AreaId=12" and route them through the blank-filter guards of GetDataSet(string),
 * Delete(string) and the protected Update(model, filter). GetProvinceList forwards straight to the
 * dal, which decides which rows count as provinces.
 */
using System;
using System.Data;
using MyShop.Common;
using MyShop.Model;
using MyShop.IDAL;
using MyShop.DALFactory;
namespace MyShop.BLL
{
    /// <summary>

    /// 省份城市表
    /// 省份表 
    /// AreaId--省份Id 
    /// AreaName--省份名称 
    /// 省份pid=0
    /// 市 parentId=省份Id
    /// </summary>

    public class City
    {
        /// <summary>
        /// A single dal instance is shared by all methods of this object.
        /// </summary>
        private ICity dal = DataAccess.CreateCity();
        public City()
        { }

        #region   成员方法
        /// <summary>

        /// 增加一条数据

        /// </summary>

        protected int Add(CityInfo model)
        {
            // A null model returns 0 without reaching the dal.
            if (model == null)
                return 0;
            return dal.Add(model);
        }

        /// <summary>

        /// 删除一条数据

        /// </summary>

        public int Delete(string filter)
        {
            // This overload is public here, so any caller-supplied condition is passed on once it
            // is not null or empty.
            if (string.IsNullOrEmpty(filter)) return 0;
            return dal.Delete(filter);
        }

        /// <summary>

        /// 是否存在该记录

        /// </summary>

        public bool Exist(string filter)
        {
            // A null filter throws at Trim; a filter of only spaces returns false without
            // querying.
            filter = filter.Trim();
            if (string.IsNullOrEmpty(filter)) return false;
            return dal.Exist(filter);
        }

        /// <summary>

        /// 获得数据列表

        /// </summary>

        public DataSet GetDataSet()
        {
            return dal.GetDataSet();
        }

        /// <summary>

        /// 获得数据列表

        /// </summary>

        public DataSet GetDataSet(string filter)
        {
            filter = filter.Trim();
            if (string.IsNullOrEmpty(filter)) return null;
            return dal.GetDataSet(filter);
        }
        /// <summary>

        /// 获得数据列表

        /// </summary>

        public DataSet GetDataSet(int AreaId)
        {
            // Non-positive ids return null without querying; for example, 0 gives null and 12
            // gives the filter " AreaId=12".
            if (AreaId <= 0) return null;
            string filter = " AreaId=" + AreaId;
            return GetDataSet(filter);
        }

        /// <summary>

        /// 获得数据模型

        /// </summary>

        public CityInfo GetModel(DataRow dr)
        {
            if (dr == null) return null;
            return dal.GetModel(dr);
        }

        /// <summary>

        /// 执行一条SQL语句，如:Select board1 from inbbsp where id=@id or username=@username

        /// </summary>

        private DataSet Query(string sql)
        {
            sql = sql.Trim();
            if (string.IsNullOrEmpty(sql)) return null;
            return dal.Query(sql);
        }



        /// <summary>

        /// 修改一条数据

        /// </summary>

        protected int Update(CityInfo model, string filter)
        {
            // This overload is reached publicly only through Update(CityInfo), which supplies the
            // AreaId filter.
            if (model == null) return 0;
            filter = filter.Trim();
            if (string.IsNullOrEmpty(filter)) return 0;
            return dal.Update(model, filter);
        }

        /// <summary>

        /// 增加一条数据

        /// </summary>

        public int Add(CityInfo model, out string msg)
        {
            // msg is always assigned and holds an HTML list item.
            msg = "";
            if (model == null)
            {
                msg += "<li>数据不能为空</li>";
                return 0;
            }
            #region 附加检测
            bool hasError = false;
            if (hasError == true) return 0;
            #endregion
            // A return of 0 or less selects the error text, and a return above 0 selects the
            // success text.
            int retValue = Add(model);
            if (retValue <= 0) msg = "<li>系统发生错误,请重新添加!</li>";
            if (retValue > 0) msg = "<li>添加成功!</li>";
            return retValue;
        }

        /// <summary>

        /// 删除一条指定数据

        /// </summary>

        public int Delete(int AreaId)
        {

            if (string.IsNullOrEmpty(AreaId.ToString())) return 0;
            // For example, AreaId 5 gives " AreaId =5"; only rows with that AreaId match the
            // condition.
            string filter = " AreaId =" + AreaId;
            return Delete(filter);
        }


        /// <summary>

        /// 修改一条数据

        /// </summary>

        public int Update(CityInfo model)
        {

            if (model == null)
            {
                return 0;
            }
            // The row to update is selected by the model's own AreaId.
            string filter = " AreaId=" + model.AreaId;

            return Update(model, filter);
        }

        /// <summary>

        /// 获得数据模型

        /// </summary>

        public CityInfo GetModel(int AreaId)
        {

            // Unlike GetDataSet(int), no positive-id test is made; the first matching row becomes
            // the model, otherwise null is returned.
            DataSet ds = GetDataSet(" AreaId=" + AreaId);
            if (!(ds == null || ds.Tables[0].Rows.Count <= 0))
                return GetModel(ds.Tables[0].Rows[0]);
            else
                return null;
        }

        #endregion

        #region 扩展方法

        /// <summary>
        /// The result is whatever the dal returns for its province query; no filtering is added
        /// here.
        /// </summary>
        public DataSet GetProvinceList()
        {
            return dal.GetProvinceList();
        }
        #endregion
    }
}
