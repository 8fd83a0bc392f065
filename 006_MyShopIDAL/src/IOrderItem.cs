/*
 * Data-access contract for OrderItemInfo records: the usual insert, filter-based delete, update,
 * existence, DataSet, raw SQL and DataRow mapping members, plus quick and keyword searches.
 */
using System;
using System.Data;
using MyShop.Model;

namespace MyShop.IDAL
{
    /// <summary>
    /// OrderItem 数据访问接口
    /// </summary>
    public interface IOrderItem
    {
        int Add(OrderItemInfo model);
        int Delete(string filter);
        bool Exist(string filter);
        DataSet GetDataSet();
        DataSet GetDataSet(string filter);
        OrderItemInfo GetModel(DataRow dr);
        DataSet Query(string sql);
        int Update(OrderItemInfo model, string filter);
        DataSet QuickSearch(int searchType);
        DataSet KeywordsSearch(string field, string keywords);
        /// <summary>
        /// Each SaleCount variant adds an int countType to the plain listing, the quick search or
        /// the keyword search, so every search form can be totalled the same way.
        /// </summary>
        DataSet SaleCount(int countType);
        DataSet SaleCount_QuickSearch(int searchType, int countType);
        DataSet SaleCount_KeywordsSearch(string field, string keywords, int countType);
    }
}
