/*
 * Contract for CategoryInfo data access: add, update or delete by filter string, check existence,
 * fetch DataSets, map a DataRow to a CategoryInfo, and search one named field for keywords.
 */
using System;
using System.Data;
using MyShop.Model;

namespace MyShop.IDAL
{
    /// <summary>
    /// Category 数据访问接口
    /// </summary>
    public interface ICategory
    {
        int Add(CategoryInfo model);
        int Delete(string filter);
        bool Exist(string filter);
        DataSet GetDataSet();
        DataSet GetDataSet(string filter);
        CategoryInfo GetModel(DataRow dr);
        DataSet Query(string sql);
        int Update(CategoryInfo model, string filter);
        DataSet KeywordsSearch(string field, string keywords);
    }
}
