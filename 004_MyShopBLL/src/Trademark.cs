/*
 * Handles trademark records through the ITrademark object from DataAccess.CreateTrademark. Records
 * are keyed by trademarkId. The id-based methods build filters such as " trademarkId=6" and go
 * through the blank-filter guards of GetDataSet(string), Delete(string) and Update(model, filter).
 * Add(model, out msg) refuses a blank TrademarkName before inserting. KeywordsSearch lowercases
 * and cleans its inputs and leaves building the query to the dal. GetDataSet(int) filters by
 * producerId rather than by trademarkId.
 */
using System;
using System.Data;
using MyShop.Common;
using MyShop.Model;
using MyShop.IDAL;
using MyShop.DALFactory;
namespace MyShop.BLL
{
    public class Trademark
    {
        /// <summary>
        /// A single dal instance is shared by all methods of this object.
        /// </summary>
        private ITrademark dal = DataAccess.CreateTrademark();
        public Trademark()
        { }

        #region   成员方法
        /// <summary>

        /// 增加一条数据

        /// </summary>

        public int Add(TrademarkInfo model)
        {
            // A null model returns 0 without reaching the dal; no check on the name is made here.
            if (model == null)
            {
                return 0;
            }
            return dal.Add(model);
        }

        /// <summary>

        /// 删除一条数据

        /// </summary>

        public int Delete(string filter)
        {
            // A null or empty filter returns 0, so this method never issues a delete without a
            // condition.
            if (string.IsNullOrEmpty(filter)) return 0;
            return dal.Delete(filter);
        }

        /// <summary>

        /// 是否存在该记录

        /// </summary>

        public bool Exist(string filter)
        {
            // A null filter throws at Trim; a filter of only spaces returns false.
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
            // A blank filter returns null rather than a DataSet.
            filter = filter.Trim();
            if (string.IsNullOrEmpty(filter)) return null;
            return dal.GetDataSet(filter);
        }

        /// <summary>

        /// 获得数据模型
        /// </summary>

        public TrademarkInfo GetModel(DataRow dr)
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

        public int Update(TrademarkInfo model, string filter)
        {

            // A null model or blank filter returns 0 before the dal is called.
            if (model == null) return 0;
            filter = filter.Trim();
            if (string.IsNullOrEmpty(filter)) return 0;
            return dal.Update(model, filter);
        }

        /// <summary>

        /// 增加一条数据

        /// </summary>

        public int Add(TrademarkInfo model, out string msg)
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
            // A blank name adds the message and stops before the dal; a null TrademarkName throws
            // at Trim.
            if (model.TrademarkName.Trim() == "")
            {
                msg += "<li>品牌名称不能为空</li>";
                hasError = true;
            }
            if (hasError == true) return 0;
            #endregion
            // A return of 0 or less replaces msg with the error text; a positive return replaces
            // it with the success text.
            int retValue = Add(model);
            if (retValue <= 0) msg = "<li>系统发生错误,请重新添加!</li>";
            if (retValue > 0) msg = "<li>添加成功!</li>";
            return retValue;
        }

        /// <summary>

        /// 删除一条指定数据

        /// </summary>

        public int Delete(int trademarkId)
        {

            if (string.IsNullOrEmpty(trademarkId.ToString())) return 0;
            // For example, trademarkId 6 gives " trademarkId =6".
            string filter = " trademarkId =" + trademarkId;
            return Delete(filter);
        }


        /// <summary>

        /// 修改一条数据

        /// </summary>

        public int Update(TrademarkInfo model)
        {

            if (model == null)
            {
                return 0;
            }
            // The row to update is selected by model.TrademarkID.
            string filter = " trademarkId=" + model.TrademarkID;

            return Update(model, filter);
        }

        /// <summary>

        /// 获得数据模型

        /// </summary>

        public TrademarkInfo GetModel(int trademarkId)
        {

            // The first matching row becomes the model; an empty result gives null.
            DataSet ds = GetDataSet(" trademarkId=" + trademarkId);
            if (!(ds == null || ds.Tables[0].Rows.Count <= 0))
                return GetModel(ds.Tables[0].Rows[0]);
            else
                return null;
        }
        #endregion
        #region 扩展方法

        /// <summary>

        /// 快速搜索

        /// </summary>

        public DataSet QuickSearchByTrademarkType(int trademarkType)
        {
            // For example, type 1 gives " trademarkType=1"; no ordering is added.
            string filter = " trademarkType=" + trademarkType;
            return GetDataSet(filter);
        }

        /// <summary>

        /// 关键字搜索

        /// </summary>

        public DataSet KeywordsSearch(string field, string keywords)
        {
            // Both inputs are trimmed, lowercased and passed through ReplaceBadSQL, so a null for
            // either throws; a blank result for either returns null.
            field = DataSecurity.ReplaceBadSQL(field.Trim().ToLower());
            keywords = DataSecurity.ReplaceBadSQL(keywords.ToLower().Trim());
            if (string.IsNullOrEmpty(field) || string.IsNullOrEmpty(keywords)) return null;
            return dal.KeywordsSearch(field, keywords);
        }
        /// <summary>
        /// 通过厂商获得列表
        /// </summary>
        /// <param name="producerId">厂商Id</param>
        /// <returns></returns>
        public DataSet GetDataSet(int producerId)
        {
            // This overload matches on producerId; for example, producerId 8 gives "
            // producerId=8".
            string filter = " producerId=" + producerId;
            if (string.IsNullOrEmpty(filter)) return null;
            return GetDataSet(filter);
        }
        public DataSet GetDataSetPassedTrademarkList()
        {
            // Only trademarks whose passed column is 1 are returned.
            return GetDataSet(" passed=1  ");
        }
        #endregion
    }
}
