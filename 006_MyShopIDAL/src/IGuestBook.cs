/*
 * Data-access contract for GuestBookInfo records: insert, filter-based delete, update and
 * existence check, DataSet reads, raw SQL and DataRow mapping, plus a quick search by searchType,
 * a keyword search on one field, and GetPassedList.
 */
using System;
using System.Data;
using MyShop.Model;

namespace MyShop.IDAL
{
    /// <summary>
    /// GuestBook 数据访问接口
    /// </summary>
    public interface IGuestBook
    {
        int Add(GuestBookInfo model);
        int Delete(string filter);
        bool Exist(string filter);
        DataSet GetDataSet();
        DataSet GetDataSet(string filter);
        GuestBookInfo GetModel(DataRow dr);
        DataSet Query(string sql);
        int Update(GuestBookInfo model, string filter);
        DataSet QuickSearch(int searchType);
        DataSet KeywordsSearch(string field, string keywords);
        DataSet GetPassedList();
    }
}
