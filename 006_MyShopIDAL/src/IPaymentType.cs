/*
 * Data-access contract for PaymentTypeInfo records: insert, delete, update and existence check by
 * filter text, DataSet reads (all, filtered or raw SQL), and mapping one DataRow to a model.
 */
using System;
using System.Data;
using MyShop.Model;

namespace MyShop.IDAL
{
    /// <summary>
    /// PaymentType 数据访问接口
    /// </summary>
    public interface IPaymentType
    {
        int Add(PaymentTypeInfo model);
        int Delete(string filter);
        bool Exist(string filter);
        DataSet GetDataSet();
        DataSet GetDataSet(string filter);
        PaymentTypeInfo GetModel(DataRow dr);
        DataSet Query(string sql);
        int Update(PaymentTypeInfo model, string filter);
    }
}
