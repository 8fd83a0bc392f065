/*
 * Contract for CityInfo data access. It has the shared add, update, delete, exist, fetch and
 * row-mapping members, plus GetProvinceList, which takes no arguments and returns a DataSet.
 */
using System;
using System.Data;
using MyShop.Model;

namespace MyShop.IDAL
{
    /// <summary>
    /// City 数据访问接口
    /// </summary>
    public interface ICity
    {
        int Add(CityInfo model);
        int Delete(string filter);
        bool Exist(string filter);
        DataSet GetDataSet();
        DataSet GetDataSet(string filter);
        CityInfo GetModel(DataRow dr);
        DataSet Query(string sql);
        int Update(CityInfo model, string filter);
        DataSet GetProvinceList();
    }
}
