/*
 * Data-access contract for UserInfo records: the usual filter-based insert, delete, update,
 * existence, DataSet, raw SQL and DataRow mapping members, plus GetUserList and a second Delete
 * that takes a userId.
 */
using System;
using System.Data;
using MyShop.Model;

namespace MyShop.IDAL
{
    /// <summary>
    /// User 数据访问接口
    /// </summary>
    public interface IUser
    {
        int Add(UserInfo model);
        int Delete(string filter);
        bool Exist(string filter);
        DataSet GetDataSet();
        DataSet GetDataSet(string filter);
        UserInfo GetModel(DataRow dr);
        DataSet Query(string sql);
        int Update(UserInfo model, string filter);
        DataSet GetUserList();
        int Delete(int userId);
    }
}
