/*
 * Contract for CartInfo data access. It has the shared add, update, delete, exist, fetch and
 * row-mapping members and a quick search by int type. Admin_Shop_Cart_Delete takes an int type
 * instead of a filter string.
 */
using System;
using System.Data;
using MyShop.Model;

namespace MyShop.IDAL
{
    /// <summary>
    /// Cart 数据访问接口
    /// </summary>
    public interface ICart
    {
        int Add(CartInfo model);
        int Delete(string filter);
        bool Exist(string filter);
        DataSet GetDataSet();
        DataSet GetDataSet(string filter);
        CartInfo GetModel(DataRow dr);
        DataSet Query(string sql);
        int Update(CartInfo model, string filter);
        DataSet QuickSearch(int searchType);
        int Admin_Shop_Cart_Delete(int type);
    }
}
