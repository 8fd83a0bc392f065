/*
 * Data-access contract for InvoiceItemInfo records: the usual insert, filter-based delete, update
 * and existence check, DataSet reads, raw SQL and DataRow mapping, plus a quick search by an int
 * searchType and a keyword search on a named field.
 */
using System;
using System.Data;
using MyShop.Model;

namespace MyShop.IDAL
{
    /// <summary>
    /// InvoiceItem 数据访问接口
    /// </summary>
    public interface IInvoiceItem
    {
        int Add(InvoiceItemInfo model);
        int Delete(string filter);
        bool Exist(string filter);
        DataSet GetDataSet();
        DataSet GetDataSet(string filter);
        InvoiceItemInfo GetModel(DataRow dr);
        DataSet Query(string sql);
        int Update(InvoiceItemInfo model, string filter);
        DataSet QuickSearch(int searchType);
        DataSet KeywordsSearch(string field, string keywords);
    }
}
