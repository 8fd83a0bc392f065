/*
 * Data-access contract for ProducerInfo records: insert, filter-based delete, update and existence
 * check, DataSet reads, raw SQL and DataRow mapping, plus a keyword search on a caller-named
 * field.
 */
using System;
using System.Data;
using MyShop.Model;

namespace MyShop.IDAL
{
    /// <summary>
    /// Producer 数据访问接口
    /// </summary>
    public interface IProducer
    {
        int Add(ProducerInfo model);
        int Delete(string filter);
        bool Exist(string filter);
        DataSet GetDataSet();
        DataSet GetDataSet(string filter);
        ProducerInfo GetModel(DataRow dr);
        DataSet Query(string sql);
        int Update(ProducerInfo model, string filter);
        DataSet KeywordsSearch(string field, string keywords);
    }
}
