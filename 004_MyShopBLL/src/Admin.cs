/*
 * Wraps the administrator data-access object from DataAccess.CreateAdmin with input checks and
 * filter building, so pages never hand raw conditions straight to the dal. A filter here is a SQL
 * condition fragment such as " Id=5". Id-based and name-based methods build such a fragment and
 * pass it through the guarded GetDataSet, Delete and Update methods, which refuse blank filters.
 * The login-style Exist overloads compare a name and a password column, hashing the password with
 * StringHelper.MD5 unless it is already a hash. Failure is signalled by 0, false or null rather
 * than by exceptions.
 */
using System;
using System.Data;
using MyShop.Common;
using MyShop.Model;
using MyShop.IDAL;
using MyShop.DALFactory;

namespace MyShop.BLL
{
    /// <summary>

    /// 管理员

    /// </summary>

    public class Admin
    {
        /// <summary>
        /// One dal instance is created per Admin object by the factory, and every method below
        /// shares it.
        /// </summary>
        private IAdmin dal = DataAccess.CreateAdmin();

        public Admin()
        { }



        /// <summary>

        /// 增加一条数据

        /// </summary>

        protected int Add(AdminInfo model)
        {
            // A null model returns 0 without calling the dal; callers such as Add(model, out msg)
            // read 0 as failure.
            if (model == null)
            {
                return 0;
            }
            else
                return dal.Add(model);
        }

        /// <summary>

        /// 删除一条数据

        /// </summary>

        protected int Delete(string filter)
        {
            // A null or empty filter returns 0, so no delete without a condition is issued through
            // this method.
            if (string.IsNullOrEmpty(filter)) return 0;
            return dal.Delete(filter);
        }

        /// <summary>

        /// 是否存在该记录

        /// </summary>

        public bool Exist(string filter)
        {
            // Trim runs before the emptiness test, so a null filter throws; a filter of only
            // spaces returns false without querying.
            filter = filter.Trim();
            if (string.IsNullOrEmpty(filter)) return false;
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
            // A blank filter gives null rather than a DataSet, which is why GetModel(int) and
            // GetModel(string) test for null before reading Tables[0].
            filter = filter.Trim();
            if (string.IsNullOrEmpty(filter)) return null;
            return dal.GetDataSet(filter);
        }

        /// <summary>

        /// 获得数据模型

        /// </summary>

        public AdminInfo GetModel(DataRow dr)
        {
            if (dr == null) return null;
            return dal.GetModel(dr);
        }

        /// <summary>

        /// 执行一条SQL语句，如:Select board1 from inbbsp where id=@id or username=@username

        /// </summary>

        private DataSet Query(string sql)
        {
            sql = sql.Trim();
            if (string.IsNullOrEmpty(sql)) return null;
            return dal.Query(sql);
        }


        /// <summary>

        /// 修改一条数据

        /// </summary>

        public int Update(AdminInfo model, string filter)
        {

            // Both guards must pass, so an update is never sent without a condition; a null filter
            // throws at Trim.
            if (model == null) return 0;
            filter = filter.Trim();
            if (string.IsNullOrEmpty(filter)) return 0;
            return dal.Update(model, filter);
        }

        /// <summary>

        /// 增加一条数据

        /// </summary>

        public int Add(AdminInfo model, out string msg)
        {
            // msg is assigned on every path because it is an out parameter; its text is an HTML
            // list item for display.
            msg = "";
            if (model == null)
            {
                msg += "<li>数据不能为空</li>";
                return 0;
            }
            #region 附加检测
            bool hasError = false;
            if (hasError == true) return 0;
            #endregion
            // The outcome picks the message: for example, a return of 0 gives the error text and a
            // return of 1 gives the success text.
            int retValue = Add(model);
            if (retValue <= 0) msg = "<li>系统发生错误,请重新添加!</li>";
            if (retValue > 0) msg = "<li>添加成功!</li>";
            return retValue;
        }

        /// <summary>

        /// 删除一条指定数据

        /// </summary>

        public int Delete(int adminId)
        {
            // Record 1 is refused outright, before any lookup.
            if (string.IsNullOrEmpty(adminId.ToString()) || adminId == 1) return 0;
            // The record is loaded first so its name can be checked; an unknown id returns 0 and
            // nothing is deleted.
            AdminInfo model = GetModel(adminId);
            if (model == null) return 0;
            if (model.AdminName == "admin") return 0; //admin用户必须存在,它为超级管理员
            // For example, adminId 7 gives " Id =7", which is passed to the protected
            // Delete(string).
            string filter = " Id =" + adminId;
            return Delete(filter);
        }

        /// <summary>

        /// 删除一条指定数据

        /// </summary>

        public int DeleteAll(int adminId)
        {
            if (adminId == 0) return 0; //admin用户必须存在,它为超级管理员
            // Removes every administrator except row 1, any row named admin and the caller's own
            // id; for example, adminId 3 gives "Id <> 1 and adminName <> 'admin' and Id <> 3".
            return Delete("  Id <> 1 and adminName <> 'admin' and Id <> " + adminId);
        }

        /// <summary>

        /// 修改一条数据

        /// </summary>

        public int Update(AdminInfo model)
        {

            if (model == null)
            {
                return 0;
            }
            // The row to change is chosen by model.ID; for example, ID 4 gives " Id=4".
            string filter = " Id=" + model.ID;

            return Update(model, filter);
        }

        /// <summary>

        /// 获得数据模型

        /// </summary>

        public AdminInfo GetModel(int adminId)
        {

            // Only the first matching row becomes the model; no rows or a null DataSet gives null.
            DataSet ds = GetDataSet(" Id=" + adminId);
            if (!(ds == null || ds.Tables[0].Rows.Count <= 0))
                return GetModel(ds.Tables[0].Rows[0]);
            else
                return null;
        }

        /// <summary>

        /// 根据adminName得到一个 AdminInfo对象实体

        /// </summary>

        public AdminInfo GetModel(string adminName)
        {
            // The name is trimmed and passed through DataSecurity.ReplaceBadSQL before the
            // emptiness test; a null name throws at Trim.
            adminName = DataSecurity.ReplaceBadSQL(adminName.Trim());
            if (string.IsNullOrEmpty(adminName.ToString())) return null;
            DataSet ds = GetDataSet(" adminName='" + adminName + "'");
            if (!(ds == null || ds.Tables[0].Rows.Count <= 0))
            {
                return GetModel(ds.Tables[0].Rows[0]);
            }
            else
                return null;
        }

        /// <summary>

        /// 是否存在该管理员名称 

        /// </summary>

        public bool ExistAdminName(string adminName)
        {
            // A blank name reports true, so a caller checking whether a name is free treats an
            // empty name as taken.
            if (string.IsNullOrEmpty(adminName)) return true;

            return Exist(" adminname ='" + DataSecurity.ReplaceBadSQL(adminName.Trim()) + "'");
        }
        public bool Exist(string adminName, string password)
        {
            // The password is passed through ReplaceBadSQL and then StringHelper.MD5, so the
            // stored column is compared with a hash of the input; the name is trimmed but the
            // password is not.
            if (Exist("adminname = '" + DataSecurity.ReplaceBadSQL(adminName.Trim()) + "' and password = '" + StringHelper.MD5(DataSecurity.ReplaceBadSQL(password)) + "'"))
            {
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// 判断两个字符串是否匹配,返回true或者false
        /// </summary>
        /// <param name="adminName">要匹配的原字符串(用户输入)</param>
        /// <param name="password">要匹配的原字符串(用户输入)</param>
        /// <param name="MD5">条件字符串(数据库)</param>
        /// <returns></returns>
        public bool Exist(string adminName, string password, bool MD5)
        {
            password = DataSecurity.ReplaceBadSQL(password);
            if (adminName != null) adminName = DataSecurity.ReplaceBadSQL(adminName);
            // When MD5 is true, the password argument is taken as the stored hash and compared as
            // given; when it is false, it is hashed first, as in the two-argument overload. Unlike
            // that overload, adminName may be null here and is not trimmed.
            if (MD5)
            #region 条件判定
            {
                if (Exist("adminname = '" + adminName + "' and password = '" + password + "'"))
                {
                    return true;
                }
                else
                    return false;
            }
            else
            {
                if (Exist("adminname = '" + adminName + "' and password = '" + StringHelper.MD5(password) + "'"))
                {
                    return true;
                }
                else
                    return false;
            }
            #endregion
        }

    }
}
