/*
 * Contract for BankInfo data access: add, update or delete by filter string, check existence,
 * fetch DataSets by filter or SQL, and map one DataRow to a BankInfo.
 */
using System;
using System.Data;
using MyShop.Model;

namespace MyShop.IDAL
{
    /// <summary>
    /// Bank 数据访问接口
    /// </summary>
    public interface IBank
    {
        int Add(BankInfo model);
        int Delete(string filter);
        bool Exist(string filter);
        DataSet GetDataSet();
        DataSet GetDataSet(string filter);
        BankInfo GetModel(DataRow dr);
        DataSet Query(string sql);
        int Update(BankInfo model, string filter);
    }
}
