/*
 * Data-access contract for DeliverItemInfo records: the usual insert, filter-based delete, update
 * and existence check, DataSet reads, raw SQL and DataRow mapping, plus a quick search picked by
 * an int searchType and a keyword search on a named field.
 */
using System;
using System.Data;
using MyShop.Model;

namespace MyShop.IDAL
{
    /// <summary>
    /// DeliverItem 数据访问接口
    /// </summary>
    public interface IDeliverItem
    {
        int Add(DeliverItemInfo model);
        int Delete(string filter);
        bool Exist(string filter);
        DataSet GetDataSet();
        DataSet GetDataSet(string filter);
        DeliverItemInfo GetModel(DataRow dr);
        DataSet Query(string sql);
        int Update(DeliverItemInfo model, string filter);
        DataSet QuickSearch(int searchType);
        DataSet KeywordsSearch(string field, string keywords);
    }
}
