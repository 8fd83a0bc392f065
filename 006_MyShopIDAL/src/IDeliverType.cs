/*
 * Data-access contract for DeliverTypeInfo records: insert, delete, update and existence check by
 * filter text, DataSet reads (all, filtered or raw SQL), and mapping one DataRow to a
 * DeliverTypeInfo.
 */
using System;
using System.Data;
using MyShop.Model;

namespace MyShop.IDAL
{
    /// <summary>
    /// DeliverType 数据访问接口
    /// </summary>
    public interface IDeliverType
    {
        int Add(DeliverTypeInfo model);
        int Delete(string filter);
        bool Exist(string filter);
        DataSet GetDataSet();
        DataSet GetDataSet(string filter);
        DeliverTypeInfo GetModel(DataRow dr);
        DataSet Query(string sql);
        int Update(DeliverTypeInfo model, string filter);
    }
}
