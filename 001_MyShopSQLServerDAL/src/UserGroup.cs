/*
 * Reads and writes one user group table, turning its rows into UserGroupInfo objects and back
 * through SQL text run by the Database helper. The table name is chosen once in the constructor
 * from the configured prefix and is then concatenated into every statement. Filters are predicate
 * text that callers write and that is placed after WHERE. Add and Update bind their seven values
 * by array index, and GetModel maps a result row back into the model.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using MyShop.IDAL;
using MyShop.Model;

namespace MyShop.SQLServerDAL
{
    /// <summary>
    /// 数据访问类:UserGroup
    /// </summary>
    public class UserGroup : IUserGroup
    {
        /// <summary>
        /// Used only by the constructor, to read TablePrefix.
        /// </summary>
        private ConfigInfo configInfo = new ConfigInfo();
        private string tableName="Obsavia_UserGroup";
        public UserGroup()
        {
            // A prefix of only spaces keeps the default name, any other prefix is joined to
            // "UserGroup", and a null prefix throws at Trim.
            if (!string.IsNullOrEmpty(configInfo.TablePrefix.Trim()))
                tableName = configInfo.TablePrefix + "UserGroup";
        }

        #region IUserGroup 成员

        /// <summary>
        /// Returns the new groupId, or -1 when the model is null or when the insert or conversion
        /// throws, since every exception is swallowed.
        /// </summary>
        public int Add(UserGroupInfo model)
        {
            if (model == null)
            {
                return -1;
            }
            else
            {
                int result;

                // groupId is left out so the database generates it. The trailing SELECT returns
                // that identity as a result set for ExecuteDataSet to read.
                string sql = "insert into " + tableName + "(groupName,groupIntro,groupType,arrClassBrowse,arrClassView,arrClassInput,groupSetting) " + 
                    "values(@groupName,@groupIntro,@groupType,@arrClassBrowse,@arrClassView,@arrClassInput,@groupSetting) ; SELECT @@IDENTITY  ";
                // groupType is declared SmallInt, so the model's int must fit in that range or the
                // insert fails and Add returns -1.
                SqlParameter[] parm = new SqlParameter[] 
                    {
						new SqlParameter("@groupName", SqlDbType.NVarChar),
						new SqlParameter("@groupIntro", SqlDbType.NVarChar),
						new SqlParameter("@groupType", SqlDbType.SmallInt),
						new SqlParameter("@arrClassBrowse", SqlDbType.NVarChar),
						new SqlParameter("@arrClassView", SqlDbType.NVarChar),
						new SqlParameter("@arrClassInput", SqlDbType.NVarChar),
						new SqlParameter("@groupSetting", SqlDbType.NVarChar)
                    };
                // Each index must match the declaration order above, or values end up in the wrong
                // columns.
                parm[0].Value = model.groupName;
                parm[1].Value = model.groupIntro;
                parm[2].Value = model.groupType;
                parm[3].Value = model.arrClassBrowse;
                parm[4].Value = model.arrClassView;
                parm[5].Value = model.arrClassInput;
                parm[6].Value = model.groupSetting;
                try
                {
                    result = Convert.ToInt32(Database.ExecuteDataSet(sql, parm).Tables[0].Rows[0][0]);
                }
                catch
                {
                    result = -1;
                }
                return result;

            }
        }

        /// <summary>
        /// An empty or whitespace filter deletes every group, and a null filter throws at Trim.
        /// Returns the value Database.ExecuteNonQuery reports.
        /// </summary>
        public int Delete(string filter)
        {
            int result = -1;
            string sql = "delete from " + tableName;
            if (!string.IsNullOrEmpty(filter.Trim()))
            {
                sql += "  where  " + filter;
            }
            try
            {
                result = Database.ExecuteNonQuery(sql);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return result;
        }

        /// <summary>
        /// Fetches all matching rows and returns true if there is at least one. With a null or
        /// empty filter, it tests whether the table has any row.
        /// </summary>
        public bool Exist(string filter)
        {
            bool result = false;
            string sql = "select * from " + tableName;
            DataSet ds;

            if (!string.IsNullOrEmpty(filter))
            {
                sql += "  where  " + filter;
            }
            try
            {
                ds = Database.ExecuteDataSet(sql);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    result = true;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return result;
        }

        /// <summary>
        /// Returns every row of the table, unfiltered.
        /// </summary>
        public DataSet GetDataSet()
        {
            string sql = "select * from " + tableName;
            DataSet ds = new DataSet();
            try
            {
                ds = Database.ExecuteDataSet(sql);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return ds;
        }

        public DataSet GetDataSet(string filter)
        {
            // A null or empty filter returns null rather than every row.
            if (string.IsNullOrEmpty(filter))
                return null;
            string sql = "select * from " + tableName + " where " + filter;
            DataSet ds = new DataSet();
            try
            {
                ds = Database.ExecuteDataSet(sql);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return ds;
        }

        /// <summary>
        /// Returns null for a null row. A column is copied only when its text is non-empty, so
        /// DBNull leaves the default. The numeric columns are parsed from their text form, so the
        /// current culture's number format applies.
        /// </summary>
        public UserGroupInfo GetModel(DataRow dr)
        {

            if (dr == null)
                return null;
            //实例并初始化对像
            UserGroupInfo model = new UserGroupInfo();

            if(dr["groupId"].ToString()!="")
            model.groupId=Convert.ToInt32(dr["groupId"].ToString());
            if(dr["groupName"].ToString()!="")
            model.groupName=dr["groupName"].ToString();
            if(dr["groupIntro"].ToString()!="")
            model.groupIntro=dr["groupIntro"].ToString();
            if(dr["groupType"].ToString()!="")
            model.groupType=Convert.ToInt32(dr["groupType"].ToString());
            if(dr["arrClassBrowse"].ToString()!="")
            model.arrClassBrowse=dr["arrClassBrowse"].ToString();
            if(dr["arrClassView"].ToString()!="")
            model.arrClassView=dr["arrClassView"].ToString();
            if(dr["arrClassInput"].ToString()!="")
            model.arrClassInput=dr["arrClassInput"].ToString();
            if(dr["groupSetting"].ToString()!="")
            model.groupSetting=dr["groupSetting"].ToString();
            return model;

        }

        /// <summary>
        /// Runs any SQL text and returns its results. Null or empty text returns null.
        /// </summary>
        public DataSet Query(string sql)
        {
            if (string.IsNullOrEmpty(sql))
                return null;
            DataSet ds = new DataSet();
            try
            {
                ds = Database.ExecuteDataSet(sql);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return ds;
        }

        /// <summary>
        /// Overwrites all seven columns for every row matching the filter. A null or empty filter
        /// throws before any SQL is built.
        /// </summary>
        public int Update(UserGroupInfo model, string filter)
        {
            if (string.IsNullOrEmpty(filter))
            {
                throw new Exception("The 'filter' can not be null!");
            }


            int result;
            string sql = "update " + tableName + " set " +
            "  groupName=@groupName,groupIntro=@groupIntro,groupType=@groupType,arrClassBrowse=@arrClassBrowse,arrClassView=@arrClassView,arrClassInput=@arrClassInput,groupSetting=@groupSetting " +
            " where " + filter;
            SqlParameter[] parm = new SqlParameter[]
			{
						new SqlParameter("@groupName", SqlDbType.NVarChar),
						new SqlParameter("@groupIntro", SqlDbType.NVarChar),
						new SqlParameter("@groupType", SqlDbType.SmallInt),
						new SqlParameter("@arrClassBrowse", SqlDbType.NVarChar),
						new SqlParameter("@arrClassView", SqlDbType.NVarChar),
						new SqlParameter("@arrClassInput", SqlDbType.NVarChar),
						new SqlParameter("@groupSetting", SqlDbType.NVarChar)
			};
            // The index order matches the declaration order above, as in Add.
            parm[0].Value = model.groupName;
            parm[1].Value = model.groupIntro;
            parm[2].Value = model.groupType;
            parm[3].Value = model.arrClassBrowse;
            parm[4].Value = model.arrClassView;
            parm[5].Value = model.arrClassInput;
            parm[6].Value = model.groupSetting;

            try
            {
                // Returns the value Database.ExecuteNonQuery reports, and failures reach the
                // caller.
                result = Database.ExecuteNonQuery(sql, parm);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return result;
        }

        #endregion
    }
}
