/*
 * Contract for AdminInfo data access: add, update or delete by filter string, check existence,
 * fetch DataSets, and map one DataRow to an AdminInfo.
 */
using System;
using System.Data;
using MyShop.Model;

namespace MyShop.IDAL
{
    /// <summary>
    /// Admin 数据访问接口
    /// </summary>
    public interface IAdmin
    {
        int Add(AdminInfo model);
        int Delete(string filter);
        bool Exist(string filter);
        DataSet GetDataSet();
        DataSet GetDataSet(string filter);
        AdminInfo GetModel(DataRow dr);
        DataSet Query(string sql);
        int Update(AdminInfo model, string filter);
    }
}
