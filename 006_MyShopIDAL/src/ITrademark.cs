/*
 * Data-access contract for TrademarkInfo records: insert, filter-based delete, update and
 * existence check, DataSet reads, raw SQL and DataRow mapping, plus a keyword search on a named
 * field.
 */
using System;
using System.Data;
using MyShop.Model;

namespace MyShop.IDAL
{
    /// <summary>
    /// Trademark 数据访问接口
    /// </summary>
    public interface ITrademark
    {
        int Add(TrademarkInfo model);
        int Delete(string filter);
        bool Exist(string filter);
        DataSet GetDataSet();
        DataSet GetDataSet(string filter);
        TrademarkInfo GetModel(DataRow dr);
        DataSet Query(string sql);
        int Update(TrademarkInfo model, string filter);
        DataSet KeywordsSearch(string field, string keywords);
    }
}
