/*
 * Data-access contract for ProductInfo records: the shared insert, filter-based delete, update,
 * existence, DataSet, raw SQL and DataRow mapping members, plus searches and listings narrowed by
 * kind, by category and by the enableSale and deleted flags.
 */
using System;
using System.Data;
using MyShop.Model;

namespace MyShop.IDAL
{
    /// <summary>
    /// Product 数据访问接口
    /// </summary>
    public interface IProduct
    {
        int Add(ProductInfo model);
        int Delete(string filter);
        bool Exist(string filter);
        DataSet GetDataSet();
        DataSet GetDataSet(string filter);
        ProductInfo GetModel(DataRow dr);
        DataSet Query(string sql);
        int Update(ProductInfo model, string filter);
        DataSet QuickSearch(int searchType, bool deleted);
        DataSet KeywordsSearch(string field, string keywords, bool deleted);
        /// <summary>
        /// This overload takes only keywords and no field name, unlike the field-plus-keywords
        /// search above it.
        /// </summary>
        DataSet KeywordsSearch(string keywords);
        /// <summary>
        /// SalePlace, GetNew, GetHot and GetElite each take a count that limits how many rows come
        /// back.
        /// </summary>
        DataSet SalePlace(int count);
        DataSet GetNew(int count);
        DataSet GetHot(int count);
        DataSet GetElite(int count);
        /// <summary>
        /// The GetDataSet, GetDataSetByProductKindId and GetDataSetByCategoryId overloads differ
        /// only in which of kind, category, enableSale and deleted they take, so a caller picks one
        /// by the filters it has.
        /// </summary>
        DataSet GetDataSet(bool enableSale, bool deleted);
        DataSet GetDataSet(int productKindId, int categoryId);
        DataSet GetDataSet(int productKindId, int categoryId, bool enableSale, bool deleted);
        DataSet GetDataSetByProductKindId(int productKindId);
        DataSet GetDataSetByProductKindId(int productKindId, bool deleted);
        DataSet GetDataSetByProductKindId(int productKindId, bool enableSale, bool deleted);
        DataSet GetDataSetByCategoryId(int categoryId);
        DataSet GetDataSetByCategoryId(int categoryId, bool deleted);
        DataSet GetDataSetByCategoryId(int categoryId, bool enableSale, bool deleted);
    }
}
