/*
 * Business-layer operations for producer records, forwarded to a factory-created data-access
 * object after guarding against null models and blank filters. The id-based overloads compose
 * filters such as " producerId=5" and pass them to the filter-based Delete, Update and GetDataSet.
 * The validating Add checks the required text fields, collects HTML list-item messages, and calls
 * storage only when every check passes.
 */
using System;
using System.Data;

using MyShop;
using MyShop.Common;
using MyShop.IDAL;
using MyShop.DALFactory;

namespace MyShop.BLL
{
    /// <summary>
    /// 提供商信息类
    /// </summary>
    public class Producer
    {
        /// <summary>
        /// The factory creates this once per Producer instance, and every method of that instance
        /// uses it.
        /// </summary>
        MyShop.IDAL.IProducer dal = MyShop.DALFactory.DataAccess.CreateProducer();

        #region 基本方法
        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(MyShop.Model.ProducerInfo model)
        {
            if (model == null)
            {
                return 0;
            }
            return dal.Add(model);
        }	

        /// <summary>
        /// 删除数据
        /// </summary>
        public int Delete(string filter)
        {
            if (string.IsNullOrEmpty(filter))
                return 0;

            return dal.Delete(filter);
        }

        /// <summary>
        /// 判断是否存在该记录
        /// </summary>
        public bool Exist(string filter)
        {
            // A null filter throws at Trim. An empty or whitespace-only filter returns false
            // without running a query.
            filter = filter.Trim();
            if (string.IsNullOrEmpty(filter))
                return false;

            return dal.Exist(filter);
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetDataSet()
        {
            return dal.GetDataSet();
        }
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetDataSet(string filter)
        {
            filter = filter.Trim();
            if (string.IsNullOrEmpty(filter))
                return null;

            return dal.GetDataSet(filter);
        }


        /// <summary>
        /// 获得表中一行记录
        /// </summary>
        public MyShop.Model.ProducerInfo GetModel(DataRow dr)
        {
            if (dr == null)
                return null;

            return dal.GetModel(dr);
        }

        /// <summary>
        /// 外部执行sql
        /// </summary>
        /// <param name="sql">被执行的sql语句</param>
        /// <returns>Dataset</returns>
        private DataSet Query(string sql)
        {
            sql = sql.Trim();
            if (string.IsNullOrEmpty(sql))
                return null;
            return dal.Query(sql);
        }
        /// <summary>
        /// 更新表中的一行记录data
        /// </summary>
        public int Update(MyShop.Model.ProducerInfo model, string filter)
        {
            if (model == null)
                return 0;
            filter = filter.Trim();
            if (string.IsNullOrEmpty(filter))
                return 0;
            return dal.Update(model, filter);
        }
		#endregion

        #region 扩展方法
        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(MyShop.Model.ProducerInfo model,out string msg)
        {
            msg = "";
            if (model == null)
            {
                msg += "<li>数据不能为空</li>";
                return 0;
            }

            bool err = false;
            // Both checks run even when the first one fails. An entry with a blank name and a
            // blank address therefore yields two list items in msg and returns 0 without touching
            // storage. A null ProducerName or Address throws at Trim.
            if (model.ProducerName.Trim().Equals(""))
            {
                msg += "<li>提供商名称不能为空</li>";
                err = true;
            }

            if (model.Address.Trim().Equals(""))
            {
                msg += "<li>地址不能为空</li>";
                err = true;
            }

            if (err)
                return 0;
 
            // This point is reached only when validation passed. The dal result then sets msg to a
            // single success or failure item.
            int result = Add(model);
            if (result<=0)
                msg = "<li>系统发生错误,请重新添加!</li>";
            if (result>0)
                msg = "<li>添加成功!</li>";
            return result;
        }

        /// <summary>
        /// 删除数据
        /// </summary>
        public int Delete(int producerId)
        {
             if (producerId.ToString()==string.Empty)
                return 0;
             string filter = " producerId =" + producerId;
            return Delete(filter);
        }

        /// <summary>
        /// 更新数据
        /// </summary>
        public int Update(MyShop.Model.ProducerInfo model)
        {
            if (model == null)
            {
                return 0;
            }
            string filter = " producerId=" + model.ProducerId;
            return Update(model, filter);
        }

        /// <summary>
        /// 查询某个Id的model
        /// </summary>
        public MyShop.Model.ProducerInfo GetModel(int producerId)
        {
            // Only the first row is mapped. The method returns null when the DataSet is null or
            // its first table has no rows.
            DataSet ds = GetDataSet(" producerId=" + producerId);
            if (ds == null || ds.Tables[0].Rows.Count <= 0)
                return null;
            return GetModel(ds.Tables[0].Rows[0]);
        }

        public DataSet QuickSearchByProducerType(int producerType)
        {
            // Builds a numeric equality filter, so producerType 2 gives " producerType=2", and
            // passes it through GetDataSet's blank check to the dal.
            string filter = " producerType=" + producerType;
            return GetDataSet(filter);
        }

        public DataSet KeywordsSearch(string field, string keywords)
        {
            // Both inputs are trimmed, lowercased and passed through DataSecurity.ReplaceBadSQL
            // before the empty check. A value that ends up empty after this processing returns
            // null instead of querying.
            field = DataSecurity.ReplaceBadSQL(field.Trim().ToLower());
            keywords = DataSecurity.ReplaceBadSQL(keywords.ToLower().Trim());
            if (string.IsNullOrEmpty(field) || string.IsNullOrEmpty(keywords))
                return null;
            return dal.KeywordsSearch(field, keywords);
        }

        public DataSet GetDataSetPassedProducerList()
        { 
            // Returns only rows whose passed column equals 1. GetDataSet's Trim removes the
            // trailing spaces.
            return GetDataSet(" passed=1  ");
        }

        #endregion

    }
}
