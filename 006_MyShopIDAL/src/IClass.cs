/*
 * Data-access contract for ClassInfo records: insert, delete, update and existence check by filter
 * text, DataSet reads (all, filtered or raw SQL), and DataRow-to-model mapping.
 */
using System;
using System.Data;
using MyShop.Model;

namespace MyShop.IDAL
{
    /// <summary>
    /// Class 数据访问接口
    /// </summary>
    public interface IClass
    {
        int Add(ClassInfo model);
        int Delete(string filter);
        bool Exist(string filter);
        DataSet GetDataSet();
        DataSet GetDataSet(string filter);
        ClassInfo GetModel(DataRow dr);
        DataSet Query(string sql);
        int Update(ClassInfo model, string filter);
    }
}
