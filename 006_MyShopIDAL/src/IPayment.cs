/*
 * Data-access contract for PaymentInfo records: insert, delete, update and existence check by
 * filter text, DataSet reads (all, filtered or raw SQL), and DataRow-to-model mapping.
 */
using System;
using System.Data;
using MyShop.Model;

namespace MyShop.IDAL
{
    /// <summary>
    /// Payment 数据访问接口
    /// </summary>
    public interface IPayment
    {
        int Add(PaymentInfo model);
        int Delete(string filter);
        bool Exist(string filter);
        DataSet GetDataSet();
        DataSet GetDataSet(string filter);
        PaymentInfo GetModel(DataRow dr);
        DataSet Query(string sql);
        int Update(PaymentInfo model, string filter);
    }
}
