/*
 * Data-access contract for ConfigInfo records: insert, delete, update and existence check by
 * filter text, DataSet reads (all, filtered or raw SQL), and DataRow-to-model mapping.
 */
using System;
using System.Data;
using MyShop.Model;

namespace MyShop.IDAL
{
    /// <summary>
    /// Config 数据访问接口
    /// </summary>
    public interface IConfig
    {
        int Add(ConfigInfo model);
        int Delete(string filter);
        bool Exist(string filter);
        DataSet GetDataSet(string filter);
        DataSet GetDataSet();
        ConfigInfo GetModel(DataRow dr);
        DataSet Query(string sql);
        int Update(ConfigInfo model, string filter);
    }
}
