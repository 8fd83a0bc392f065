/*
 * Contract for BankrollItemInfo data access. It has the shared add, update, delete, exist, fetch
 * and row-mapping members, plus a quick search by int type and a keyword search over one named
 * field.
 */
using System;
using System.Data;
using MyShop.Model;

namespace MyShop.IDAL
{
    /// <summary>
    /// BankrollItem 数据访问接口
    /// </summary>
    public interface IBankrollItem
    {
        int Add(BankrollItemInfo model);
        int Delete(string filter);
        bool Exist(string filter);
        DataSet GetDataSet();
        DataSet GetDataSet(string filter);
        BankrollItemInfo GetModel(DataRow dr);
        DataSet Query(string sql);
        int Update(BankrollItemInfo model, string filter);
        DataSet QuickSearch(int searchType);
        DataSet KeywordsSearch(string field, string keywords);
    }
}
