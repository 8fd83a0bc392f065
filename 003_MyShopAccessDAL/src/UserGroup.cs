/*
 * Reads and writes user group rows in an Access table through OLE DB, with each statement run by
 * the shared Database helper. The constructor fixes the table name from the configured prefix. Add
 * and Update send seven columns as positional parameters: the group name, intro and type, the
 * three arrClass values, and groupSetting. Delete, Exist and GetDataSet(filter) insert the
 * caller's WHERE text as given. GetModel maps one result row back to a UserGroupInfo and skips
 * null columns.
 */
using System;
using System.Data;
using System.Data.OleDb;
using MyShop.IDAL;
using MyShop.Model;

namespace MyShop.AccessDAL
{
    /// <summary>
    /// UserGroupManage 的摘要说明
    /// </summary>
    public class UserGroup : IUserGroup
    {
        ConfigInfo configInfo = new ConfigInfo();
        private string tableName = "Obsavia_UserGroup";
        /// <summary>
        /// 数据访问类:UserGroup
        /// </summary>
        public UserGroup()
        {
			// Only a nonblank prefix changes the name; for example, Shop_ gives Shop_UserGroup.
			if (!string.IsNullOrEmpty(configInfo.TablePrefix.Trim()))
                tableName = configInfo.TablePrefix + "UserGroup";
        }	
        #region  BasicMethod
        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(UserGroupInfo model)
        {
            // A null model is not inserted, and the call returns 0.
            if (model == null)
                return 0;
			string strSql="insert into "+tableName+"(groupName,groupIntro,groupType,arrClassBrowse,arrClassView,arrClassInput,groupSetting) ";
            strSql += "values(@groupName,@groupIntro,@groupType,@arrClassBrowse,@arrClassView,@arrClassInput,@groupSetting) ";
			// OLE DB binds by position, so these seven entries must keep the same order as the
			// columns and placeholders in the INSERT text.
			OleDbParameter[] parameters = {
					new OleDbParameter("@groupName", OleDbType.VarWChar),
					new OleDbParameter("@groupIntro", OleDbType.VarWChar),
					new OleDbParameter("@groupType", OleDbType.Integer),
					new OleDbParameter("@arrClassBrowse", OleDbType.VarWChar),
					new OleDbParameter("@arrClassView", OleDbType.VarWChar),
					new OleDbParameter("@arrClassInput", OleDbType.VarWChar),
                    new OleDbParameter("@groupSetting", OleDbType.VarWChar)
                    };
			parameters[0].Value = model.groupName;
			parameters[1].Value = model.groupIntro;
			parameters[2].Value = model.groupType;
			parameters[3].Value = model.arrClassBrowse;
			parameters[4].Value = model.arrClassView;
			parameters[5].Value = model.arrClassInput;
            parameters[6].Value = model.groupSetting;
            int result = 0;
            try
            {
                // The result comes from the out argument of this overload; the method's own return
                // value is not used.
                Database.ExecuteNonQuery(CommandType.Text, out result,strSql, parameters);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return result;
		}
		/// <summary>
		/// 删除一条数据
		/// </summary>
		public int Delete(string filter)
		{
            int result = -1;
			string strSql="delete from "+tableName ;
            // A null filter fails in Trim. A blank one adds no WHERE clause, so every group in the
            // table is deleted.
            if (!string.IsNullOrEmpty(filter.Trim()))
            {
                strSql += "  where  " + filter;
            }
            try
            {
                result = Database.ExecuteNonQuery(strSql);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return result;
		}
        ///<summary>
        ///是否存在
        ///</summary>
        public bool Exist(string filter)
        {
            bool result = false;
            string strSql = "select * from " + tableName ;
            // There is no Trim here, so a null or empty filter checks whether the table has any
            // row at all.
            if (!string.IsNullOrEmpty(filter))
            {
                strSql += "  where  " + filter;
            }
            try
            {
                DataSet ds = Database.ExecuteDataSet(strSql);
                if (ds.Tables[0].Rows.Count > 0) {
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
		/// 获得数据列表
		/// </summary>
		public DataSet GetDataSet()
		{

			string strSql="select * from " +tableName ;
			DataSet ds =new DataSet();
            try
            {
                ds = Database.ExecuteDataSet(strSql);
            }
            catch (Exception ex)
            {
                throw ex;
            }
			return ds;
		}
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetDataSet(string filter)
        {
            // Returns null for a null or empty filter instead of querying, so callers must check
            // the result.
            if (String.IsNullOrEmpty(filter))
                return null;
            string strSql = "select * from " + tableName + " where " + filter;
            DataSet ds = new DataSet();
            try
            {
                ds = Database.ExecuteDataSet(strSql);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return ds;
        }
        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public UserGroupInfo GetModel(DataRow dr)
        {
            if (dr == null)
                return null;
			UserGroupInfo model=new UserGroupInfo();

            // The value is converted to text and then parsed; a DBNull column gives an empty
            // string and is skipped, so the model keeps its default.
            if (dr["groupId"].ToString() != "")
                model.groupId = Convert.ToInt32(dr["groupId"].ToString());
            if (dr["groupName"].ToString() != "")
                model.groupName = dr["groupName"].ToString();
            if (dr["groupIntro"].ToString() != "")
                model.groupIntro = dr["groupIntro"].ToString();
            if(dr["groupType"].ToString()!="")
                model.groupType = Convert.ToInt32(dr["groupType"].ToString());
            if( dr["arrClassBrowse"].ToString()!="")
                model.arrClassBrowse = dr["arrClassBrowse"].ToString();
            if( dr["arrClassView"].ToString()!="")
                model.arrClassView = dr["arrClassView"].ToString();
            if(dr["arrClassInput"].ToString()!="")
                model.arrClassInput = dr["arrClassInput"].ToString();
            if (dr["groupSetting"].ToString() != "")
                model.groupSetting = dr["groupSetting"].ToString();

			return model;
		}
        ///<summary>
        ///执行自定义SQL语句，返回DataSet数据集
        ///</summary>
        public DataSet Query(string sql)
        {
            // Runs the caller's SQL unchanged and returns null when the text is null or empty.
            if (String.IsNullOrEmpty(sql))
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
		/// 更新一条数据
		/// </summary>
        public int Update(UserGroupInfo model, string filter)
		{
            // The filter is mandatory, so the UPDATE always has a WHERE clause. The model must be
            // non-null, because its properties are read below.
            if (string.IsNullOrEmpty(filter))
            {
                throw new Exception("The 'filter' can not be null!");
            }
			// All seven columns are rewritten, so a field left unset on the model replaces the
			// stored value with its default. The placeholder order must match the parameter array
			// below.
			string strSql="update "+tableName+" set  groupName=@groupName,groupIntro=@groupIntro,groupType=@groupType,arrClassBrowse=@arrClassBrowse,arrClassView=@arrClassView,arrClassInput=@arrClassInput,groupSetting=@groupSetting ";
            strSql += " where " + filter;
            OleDbParameter[] parameters = {
					new OleDbParameter("@groupName", OleDbType.VarWChar),
					new OleDbParameter("@groupIntro", OleDbType.VarWChar),
					new OleDbParameter("@groupType", OleDbType.Integer),
					new OleDbParameter("@arrClassBrowse", OleDbType.VarWChar),
					new OleDbParameter("@arrClassView", OleDbType.VarWChar),
					new OleDbParameter("@arrClassInput", OleDbType.VarWChar),
                    new OleDbParameter("@groupSetting", OleDbType.VarWChar)
                    };
			parameters[0].Value = model.groupName;
			parameters[1].Value = model.groupIntro;
			parameters[2].Value = model.groupType;
			parameters[3].Value = model.arrClassBrowse;
			parameters[4].Value = model.arrClassView;
			parameters[5].Value = model.arrClassInput;
            parameters[6].Value = model.groupSetting;
            int result;
            try
            {
                // Unlike Add, this uses the ExecuteNonQuery overload that returns its result
                // directly.
                result = Database.ExecuteNonQuery(strSql, parameters);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return result;
        }
        #endregion  BasicMethod
    }
}
