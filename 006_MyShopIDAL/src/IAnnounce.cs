/*
 * Contract for AnnounceInfo data access, with the same add, update, delete, exist, fetch and
 * row-mapping members as the other interfaces.
 */
using System;
using System.Data;
using MyShop.Model;

namespace MyShop.IDAL
{
    /// <summary>
    /// Announce 数据访问接口
    /// </summary>
    public interface IAnnounce
    {
        int Add(AnnounceInfo model);
        int Delete(string filter);
        bool Exist(string filter);
        DataSet GetDataSet();
        DataSet GetDataSet(string filter);
        AnnounceInfo GetModel(DataRow dr);
        DataSet Query(string sql);
        int Update(AnnounceInfo model, string filter);
        /// <summary>
        /// The two search methods and GetList all return DataSets, as GetDataSet does.
        /// </summary>
        DataSet QuickSearch(int searchType);
        DataSet KeywordsSearch(string field, string keywords);
        DataSet GetList();
    }
}
