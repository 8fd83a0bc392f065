/*
 * Contract for ChannelInfo data access: add, update or delete by filter string, check existence,
 * fetch DataSets by filter or SQL, and map a DataRow to a ChannelInfo.
 */
using System;
using System.Data;
using MyShop.Model;

namespace MyShop.IDAL
{
    /// <summary>
    /// Channel 数据访问接口
    /// </summary>
    public interface IChannel
    {
        int Add(ChannelInfo model);
        int Update(ChannelInfo model, string filter);
        int Delete(string filter);
        ChannelInfo GetModel(DataRow dr);
        bool Exist(string filter);
        DataSet GetDataSet();
        DataSet GetDataSet(string filter);
        DataSet Query(string sql);
    }
}
