/*
 * Data-access contract for OrderInfo records: the usual insert, filter-based delete, update,
 * existence, DataSet, raw SQL and DataRow mapping members, plus searches and order-specific
 * operations keyed by an int order or user id.
 */
using System;
using System.Data;
using MyShop.Model;

namespace MyShop.IDAL
{
    /// <summary>
    /// Order 数据访问接口
    /// </summary>
    public interface IOrder
    {
        int Add(OrderInfo model);
        int Delete(string filter);
        bool Exist(string filter);
        DataSet GetDataSet();
        DataSet GetDataSet(string filter);
        OrderInfo GetModel(DataRow dr);
        DataSet Query(string sql);
        int Update(OrderInfo model, string filter);
        DataSet QuickSearch(int searchType);
        DataSet KeywordsSearch(string field, string keywords);
        int DeleteOrderByOrderId(int orderId);
        /// <summary>
        /// The example program calls the business layer's AddUserExp only after every line of the
        /// order has been stored.
        /// </summary>
        int AddUserExp(int orderId);
        DataSet GetDataSetOrderByDate();
        DataSet GetTodayOrder(int userId);
    }
}
