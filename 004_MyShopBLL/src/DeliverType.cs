/*
 * Business-layer access to delivery types, passing every call to a data-access object built by the
 * factory. The filter-based methods reject a null model or a blank filter by returning 0, false or
 * null. The ID-based and name-based helpers build SQL filters and go through them. MakeDefault
 * clears the IsDefault flag on every row that has it before setting it on the chosen type.
 */
using System;
using System.Data;
using MyShop.Common;
using MyShop.IDAL;
using MyShop.Model;

namespace MyShop.BLL
{
    public class DeliverType
    {
        // 初始化数据访问对象
        private IDeliverType dal = MyShop.DALFactory.DataAccess.CreateDeliverType();

        // 构造函数
        public DeliverType()
        {
        }

        // 增删改查方法
        #region IDeliverType 方法
        public int Add(DeliverTypeInfo model)
        {
            if (model == null)
            {
                return 0;
            }
            return dal.Add(model);
        }

        /// <summary>
        /// The filter is not trimmed here, so a filter made only of spaces still reaches the data
        /// layer.
        /// </summary>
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
            // Trim runs before the empty check, so a filter made only of spaces gives false; the
            // filter must not be null.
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

        /// <summary>
        /// All lookups by ID and by name below go through this overload; a null result means the
        /// filter was blank.
        /// </summary>
        public DataSet GetDataSet(string filter)
        {
            filter = filter.Trim();
            if (string.IsNullOrEmpty(filter))
            {
                return null;
            }
            return dal.GetDataSet(filter);
        }

        public DeliverTypeInfo GetModel(DataRow dr)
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
        /// A null model or a blank filter returns 0 and writes nothing.
        /// </summary>
        public int Update(DeliverTypeInfo model, string filter)
        {
            if (model == null)
            {
                return 0;
            }

            filter = filter.Trim();
            if (string.IsNullOrEmpty(filter))
            {
                return 0;
            }
            return dal.Update(model, filter);
        }
        #endregion

        #region 扩展方法
        // 带消息提示的添加方法
        public int Add(DeliverTypeInfo model, out string msg)
        {
            msg = "";
            if (model == null)
            {
                msg = "<li>数据不能为空</li>";
                return 0;
            }

            bool hasError = false;
            if (string.IsNullOrEmpty(model.TypeName.Trim()))
            {
                msg += "请输入送货方式名称";
                hasError = true;
            }

            if (hasError)
            {
                return 0;
            }

            // Any positive count from the data layer counts as success and replaces msg with the
            // success text.
            int result = Add(model);
            if (result <= 0)
            {
                msg = "<li>系统发生错误,请重新添加!</li>";
            }
            if (result > 0)
            {
                msg = "<li>添加成功!</li>";
            }
            return result;
        }

        // 根据类型ID删除
        public int Delete(int typeId)
        {
            if (string.IsNullOrEmpty(typeId.ToString()))
            {
                return 0;
            }
            else
            {
                // For typeId 3 the filter becomes " typeId =3".
                string filter = " typeId =" + typeId;
                return Delete(filter);
            }
        }

        // 根据实体类更新
        public int Update(DeliverTypeInfo model)
        {
            // model is used directly here, with no null check, and the row to change is picked by
            // model.TypeId; for TypeId 5 the filter is "typeId = 5".
            if (string.IsNullOrEmpty(model.TypeId.ToString()))
            {
                return 0;
            }
            else
            {
                string filter = "typeId = " + model.TypeId;
                return Update(model, filter);
            }
        }

        // 根据送货方式ID获取送货方式信息
        public DeliverTypeInfo GetModel(int typeId)
        {
            // Only the first returned row is used; an empty result gives null.
            DataSet ds = GetDataSet(" typeId=" + typeId);
            if (ds == null || ds.Tables[0].Rows.Count <= 0)
            {
                return null;
            }
            System.Data.DataRow dr = ds.Tables[0].Rows[0];
            return GetModel(dr);
        }

        // 根据送货方式名称获取送货方式信息
        public DeliverTypeInfo GetModel(string typeName)
        {
            if (string.IsNullOrEmpty(typeName))
            {
                return null;
            }
            // Single quotes are doubled, so a name like Bob's becomes 'Bob''s' in the filter.
            DataSet ds = GetDataSet(" typeName='" + typeName.Replace("'", "''") + "'");
            if (ds == null || ds.Tables[0].Rows.Count <= 0)
            {
                return null;
            }
            return GetModel(ds.Tables[0].Rows[0]);
        }

        // 获取全部已排序的送货方式
        public DataSet GetDataSetOrderByOrderId()
        {
            // The ORDER BY is part of the filter text, so the data layer has to add the filter at
            // the end of its query.
            return GetDataSet(" typeId > 0 Order by  OrderId  ");
        }

        // 设为默认送货方式
        public int MakeDefault(int typeId)
        {
            // The steps must run in this order: check that the target exists, clear IsDefault on
            // every current default row, then reload the target and mark it. Returns 0 if the
            // target is missing, otherwise the result of the final Update.
            string filter = " [Isdefault] = 1 ";
            DeliverTypeInfo model = new DeliverTypeInfo();
            if (GetModel(typeId) == null) return 0;
            DataSet ds = GetDataSet(filter);
            if (ds.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    model = GetModel(ds.Tables[0].Rows[i]);
                    model.IsDefault = 0;
                    Update(model);
                }
            }

            // The target is reloaded after the loop, so if it was already the default, the cleared
            // copy is read and then set back to 1.
            model = GetModel(typeId);
            if (model == null)
            {
                return 0;
            }
            model.IsDefault = 1;
            return Update(model);
        }

        // 检查是否已存在相同名称的送货方式
        public bool IsExist(string typeName)
        {
            // ReplaceBadSQL runs on the trimmed name; if its result is empty, the method returns
            // false without querying.
            typeName = DataSecurity.ReplaceBadSQL(typeName.Trim());
            if (string.IsNullOrEmpty(typeName))
            {
                return false;
            }
            string filter = " typeName='" + typeName + "'";
            return Exist(filter);
        }
        #endregion
    }
}
