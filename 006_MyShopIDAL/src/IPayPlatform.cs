/*
 * Data-access contract for PayPlatformInfo records: the usual insert, filter-based delete, update,
 * existence, DataSet, raw SQL and DataRow mapping members, plus a name check and SetDefault and
 * SetOrderId, which are keyed by payPlatformId and report success as a bool.
 */
using System;
using System.Data;
using MyShop.Model;

namespace MyShop.IDAL
{
    /// <summary>
    /// PayPlatform 数据访问接口
    /// </summary>
    public interface IPayPlatform
    {
        int Add(PayPlatformInfo model);
        int Delete(string filter);
        bool Exist(string filter);
        DataSet GetDataSet();
        DataSet GetDataSet(string filter);
        PayPlatformInfo GetModel(DataRow dr);
        DataSet Query(string sql);
        int Update(PayPlatformInfo model, string filter);
        bool CheckSameName(string payPlatformName);
        bool SetDefault(int payPlatformId);
        bool SetOrderId(int payPlatformId, int orderId);
    }
}
