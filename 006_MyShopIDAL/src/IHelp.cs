/*
 * Data-access contract for HelpInfo records: insert, delete, update and existence check by filter
 * text, DataSet reads (all, filtered or raw SQL), and DataRow-to-model mapping.
 */
using System;
using System.Data;
using MyShop.Model;

namespace MyShop.IDAL
{
    /// <summary>
    /// Help 数据访问接口
    /// </summary>
    public interface IHelp
    {
        int Add(HelpInfo model);
        int Delete(string filter);
        bool Exist(string filter);
        DataSet GetDataSet();
        DataSet GetDataSet(string filter);
        HelpInfo GetModel(DataRow dr);
        DataSet Query(string sql);
        int Update(HelpInfo model, string filter);
    }
}
