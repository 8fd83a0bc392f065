/*
 * Wraps a data-access object for order line records, one row per itemId, each tied to an orderId
 * and productId. Id-based helpers build filter strings and route them through the guarded filter
 * methods, so blank filters and null models stop with 0, false or null. Beyond record access, it
 * forwards search and sales-count queries whose countType and searchType values are passed to the
 * data layer unchanged. The constructor loads stored configuration to set a prefixed table name.
 */
using System;
using System.Data;
using MyShop.IDAL;
using MyShop.DALFactory;
using MyShop.Common;

namespace MyShop.BLL
{
    public class OrderItem
    {
        /// <summary>
        /// Created per instance by the factory; every call below ends here.
        /// </summary>
        private readonly IOrderItem dal = MyShop.DALFactory.DataAccess.CreateOrderItem();
        private Model.ConfigInfo configInfo = new Model.ConfigInfo();
        private string tableName = "Obsavia_OrderItems";

        public OrderItem()
        {
            Config config = new Config();
            // Replaces the default ConfigInfo with the stored one so the prefix test uses saved
            // settings.
            configInfo = config.GetModel();
            // A non-blank prefix gives prefix plus "OrderItems"; otherwise the default name stays.
            if (!string.IsNullOrEmpty(configInfo.TablePrefix.Trim())) tableName = configInfo.TablePrefix + "OrderItems";
        }
        public int Add(MyShop.Model.OrderItemInfo model)
        {
            if (model == null)
            {
                return 0;
            }
            return dal.Add(model);
            
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="filter">条件</param>
        /// <returns></returns>
        public int Delete(string filter)
        {
            // Refuses only null or empty filters; surrounding spaces are not trimmed here.
            if (string.IsNullOrEmpty(filter)) return 0;
            return dal.Delete(filter);
        }

        /// <summary>
        /// 检测是否存在
        /// </summary>
        /// <param name="filter">条件</param>
        /// <returns></returns>
        public bool Exist(string filter)
        {
            filter = filter.Trim();
            // The filter is trimmed first, so it must not be null, and an all-space filter means
            // false.
            if (string.IsNullOrEmpty(filter)) return false;
            return dal.Exist(filter);
        }

        /// <summary>
        /// 获得所有订单项信息
        /// </summary>
        /// <returns></returns>
        public DataSet GetDataSet()
        {
            return dal.GetDataSet();
        }

        /// <summary>
        /// 获得订单项信息
        /// </summary>
        /// <param name="filter">条件</param>
        /// <returns></returns>
        public DataSet GetDataSet(string filter)
        {
            filter = filter.Trim();
            // A blank filter yields null; the int-based lookups below rely on this to report
            // "nothing found".
            if (string.IsNullOrEmpty(filter)) return null;
            return dal.GetDataSet(filter);
        }

        public MyShop.Model.OrderItemInfo GetModel(DataRow dr)
        {
            if (dr == null) return null;
            return dal.GetModel(dr);
        }
		private DataSet Query(string sql)
        {
            sql = sql.Trim();
            if (string.IsNullOrEmpty(sql)) return null;
            return dal.Query(sql);
        }
        public int Update(MyShop.Model.OrderItemInfo model, string filter)
        {
            if (model == null) return 0;
            filter = filter.Trim();
            // The update needs both a model and a non-blank filter, otherwise 0.
            if (string.IsNullOrEmpty(filter)) return 0;
            return dal.Update(model, filter);
        }
      
        public int Add(MyShop.Model.OrderItemInfo model, out string msg)
        {
            msg = "";
            if (model == null)
            {
                msg += "<li>数据不能为空</li>";
                return 0;
            }
            // Unlike the other Add overloads, msg stays empty after the data layer is called,
            // whatever the result.
            return Add(model);
        }

        public int Delete(int itemId)
        {
            if (string.IsNullOrEmpty(itemId.ToString())) return 0;
            // Deletes a single line by itemId, for example " itemId =7"; removing all lines of an
            // order is DeleteByOrderId's job.
            string filter = " itemId =" + itemId;
            return Delete(filter);
        }

        public int Update(MyShop.Model.OrderItemInfo model)
        {
            if (model == null)
            {
                return 0;
            }
            // The row is chosen by model.ItemId, so that property must be set.
            string filter = " itemId=" + model.ItemId;
            return Update(model, filter);
        }
        public MyShop.Model.OrderItemInfo GetModel(int itemId)
        {
            DataSet ds = GetDataSet(" itemId=" + itemId);
            // No match, or a refused filter, gives null; with several matches only the first row
            // is mapped.
            if (ds == null || ds.Tables[0].Rows.Count <= 0)
            {
                return null;
            }
            return GetModel(ds.Tables[0].Rows[0]);
        }

        /// <summary>
        /// This int overload filters by orderId, not itemId, and returns every line of that order,
        /// e.g. " orderId=3".
        /// </summary>
        public DataSet GetDataSet(int orderId)
        {
            string filter = " orderId=" + orderId;
            return GetDataSet(filter);
        }

        /// <summary>
        /// 获取某个产品的购买数量情况
        /// </summary>
        /// <param name="productId">产品ID</param>
        /// <returns></returns>
        public DataSet GetDataSetByProductId(int productId)
        {
            // Returns every order line for the product, leaving quantities to the caller to total.
            return GetDataSet(" productId=" + productId);
        }

        public int DeleteByOrderId(int orderId)
        {
            // Deletes every line whose orderId matches, such as " orderId =3", and returns the
            // data layer's result.
            string filter = " orderId =" + orderId;
            return Delete(filter);
        }

        public DataSet QuickSearch(int searchType)
        {
            return dal.QuickSearch(searchType);
        }
        public DataSet KeywordsSearch(string field, string keywords)
        {
            // Inputs are trimmed, lowercased and passed through DataSecurity.ReplaceBadSQL; the
            // search runs only if both results are non-empty, otherwise null.
            field = DataSecurity.ReplaceBadSQL(field.Trim().ToLower());
            keywords = DataSecurity.ReplaceBadSQL(keywords.ToLower().Trim());
            if (!string.IsNullOrEmpty(field) && !string.IsNullOrEmpty(keywords))
            {
                return dal.KeywordsSearch(field, keywords);
            }
            return null;
        }

        /// <summary>
        /// Forwards countType to the data layer without checking it.
        /// </summary>
        public DataSet SaleCount(int countType)
        {
            return dal.SaleCount(countType);

        }
        public DataSet SaleCount_QuickSearch(int searchType, int countType)
        {
            return dal.SaleCount_QuickSearch(searchType, countType);
        }

        public DataSet SaleCount_KeywordsSearch(string field, string keywords, int countType)
        {
            // Applies the same normalisation as KeywordsSearch, then adds countType to the
            // forwarded call; either empty input gives null.
            field = DataSecurity.ReplaceBadSQL(field.Trim().ToLower());
            keywords = DataSecurity.ReplaceBadSQL(keywords.ToLower().Trim());
            if (!string.IsNullOrEmpty(field) && !string.IsNullOrEmpty(keywords))
            {
                return dal.SaleCount_KeywordsSearch(field, keywords, countType);
            }
            return null;
        }
    }
}
