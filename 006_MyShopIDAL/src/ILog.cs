/*
 * Data-access contract for LogInfo records: insert, filter-based delete, update and existence
 * check, DataSet reads, raw SQL and DataRow mapping, plus DeleteLogBeforeTwoDays, which returns an
 * int count.
 */
using System;
using System.Data;
using MyShop.Model;

namespace MyShop.IDAL
{
    /// <summary>
    /// Log 数据访问接口
    /// </summary>
    public interface ILog
    {
        int Add(LogInfo model);
        int Delete(string filter);
        bool Exist(string filter);
        DataSet GetDataSet();
        DataSet GetDataSet(string filter);
        LogInfo GetModel(DataRow dr);
        DataSet Query(string sql);
        int Update(LogInfo model, string filter);
        int DeleteLogBeforeTwoDays();
    }
}
