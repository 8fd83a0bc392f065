/*
 * Business-layer access to the shop configuration, passing calls to a data-access object built by
 * the factory. Unlike the other entities, Update(model) sends an empty filter to the data layer.
 * GetModel() always returns a ConfigInfo: either the first stored row or a new default object.
 */
using MyShop.Common;
using System;
using System.Data;
using MyShop.IDAL;
using MyShop.Model;

namespace MyShop.BLL
{
    public class Config
    {
        private IConfig dal = MyShop.DALFactory.DataAccess.CreateConfig();
        /// <summary>
        /// A new ConfigInfo, read only so the constructor can use its TablePrefix.
        /// </summary>
        private MyShop.Model.ConfigInfo configInfo = new MyShop.Model.ConfigInfo();
        private string tableName = "Obsavia_Config";

        public Config()
        {
            // If the prefix is not blank, it replaces the default table name; for example, a
            // prefix of "Shop_" gives "Shop_Config". TablePrefix must be non-null.
            if (!String.IsNullOrEmpty(configInfo.TablePrefix.Trim()))
            {
                tableName = configInfo.TablePrefix + "Config";
            }
        }
        public int Add(MyShop.Model.ConfigInfo model)
        {
            if (model == null)
            {
                return 0;
            }
            return dal.Add(model);
        }
        public int Delete(string filter)
        {
            if (string.IsNullOrEmpty(filter))
            {
                return 0;
            }
            return dal.Delete(filter);
        }
        public bool Exist(string filter)
        {
            filter = filter.Trim();
            if (string.IsNullOrEmpty(filter))
            {
                return false;
            }
            return dal.Exist(filter);
        }
        public DataSet GetDataSet()
        {
            return dal.GetDataSet();
        }
        public DataSet GetDataSet(string filter)
        {
            filter = filter.Trim();
            if (string.IsNullOrEmpty(filter))
            {
                return null;
            }

            return dal.GetDataSet(filter);
        }
        public MyShop.Model.ConfigInfo GetModel(System.Data.DataRow dr)
        {
            if (dr == null)
            {
                return null;
            }
            return dal.GetModel(dr);
        }
        private DataSet Query(string sql)
        {
            sql = sql.Trim();
            if (string.IsNullOrEmpty(sql))
            {
                return null;
            }
            return dal.Query(sql);
        }
        /// <summary>
        /// Unlike the other Update overloads, a blank filter is not rejected here; it is trimmed
        /// and passed to the data layer as it is.
        /// </summary>
        public int Update(MyShop.Model.ConfigInfo model, string filter)
        {
            if (model == null)
            {
                return 0;
            }

            filter = filter.Trim();
            return dal.Update(model, filter);
        }
        //添加一条新数据信息
        public int Add(MyShop.Model.ConfigInfo model, out string msg)
        {
            msg = "";
            if (model == null)
            {
                msg += "<li>数据不能为空</li>";
                return 0;
            }

            int result = Add(model);
            if (result == 0)
            {
                msg = "<li>系统发生错误,请重新添加!</li>";
            }
            if (result == 1)
            {
                msg = "<li>添加成功!</li>";
            }
            return result;
        }
        //修改一条新数据信息
        public int Update(MyShop.Model.ConfigInfo model)
        {
            if (model == null)
            {
                return 0;
            }
            else
            {
                // An empty filter is passed, so which rows change depends on how the data layer
                // handles an empty filter.
                string filter = "";
                return Update(model, filter);
            }
        }

        //获取配置信息，没有记录时返回默认配置
        public MyShop.Model.ConfigInfo GetModel()
        {
            // Uses the unfiltered GetDataSet and reads only the first row; an empty table gives a
            // new ConfigInfo, so this overload never returns null.
            DataSet ds = GetDataSet();
            if (ds != null && ds.Tables[0].Rows.Count > 0)
            {
                System.Data.DataRow dr = ds.Tables[0].Rows[0];
                return GetModel(dr);
            }
            else
            {
                return new MyShop.Model.ConfigInfo();
            }
        }


    }
}
