/*
 * Data-access contract for ProductKindsInfo records: insert, delete, update and existence check by
 * filter text, DataSet reads (all, filtered or raw SQL), and mapping one DataRow to a model.
 */
using System;
using System.Data;
using MyShop.Model;

namespace MyShop.IDAL
{
    /// <summary>
    /// ProductKinds 数据访问接口
    /// </summary>
    public interface IProductKinds
    {
        int Add(ProductKindsInfo model);
        int Delete(string filter);
        bool Exist(string filter);
        DataSet GetDataSet();
        DataSet GetDataSet(string filter);
        ProductKindsInfo GetModel(DataRow dr);
        DataSet Query(string sql);
        int Update(ProductKindsInfo model, string filter);
    }
}
