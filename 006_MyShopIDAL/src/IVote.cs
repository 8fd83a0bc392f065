/*
 * Data-access contract for VoteInfo records: insert, delete, update and existence check by filter
 * text, DataSet reads (all, filtered or raw SQL), and DataRow-to-model mapping.
 */
using System;
using System.Data;
using MyShop.Model;

namespace MyShop.IDAL
{
    /// <summary>
    /// Vote 数据访问接口
    /// </summary>
    public interface IVote
    {
        int Add(VoteInfo model);
        int Delete(string filter);
        bool Exist(string filter);
        DataSet GetDataSet();
        DataSet GetDataSet(string filter);
        VoteInfo GetModel(DataRow dr);
        DataSet Query(string sql);
        int Update(VoteInfo model, string filter);
    }
}
