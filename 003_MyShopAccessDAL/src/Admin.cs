/*
 * Reads and writes admin account rows in an Access table through OLE DB, mapping each row to and
 * from an AdminInfo object. The constructor fixes the table name once from the configured prefix,
 * and every method then builds its SQL against that name. Add and Update send the model's fields
 * as OLE DB parameters, while Delete, Exist, GetDataSet and Update append a caller-supplied filter
 * string as the WHERE clause. GetModel turns a row returned by GetDataSet or Query into an
 * AdminInfo, so callers usually query first and then map each row.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.OleDb;
using MyShop.IDAL;
using MyShop.Model;

namespace MyShop.AccessDAL
{
	/// <summary>
	/// Holds no connection state of its own; each call goes through the static Database helper, and
	/// only tableName is decided per instance.
	/// </summary>
	public class Admin : IAdmin
	{

        #region 成员变量

        /// <summary>配置信息</summary>
        ConfigInfo configInfo = new ConfigInfo();

        /// <summary>默认表名</summary>
        string tableName = "Obsavia_Admin";
        #endregion

        /// <summary>
        /// 构造函数
        /// </summary>
        public Admin()
        {
            // A blank or whitespace-only prefix keeps the default name, while a non-blank prefix
            // such as "Shop_" gives "Shop_Admin"; the prefix is used untrimmed when it is not
            // blank.
            if(!string.IsNullOrEmpty(configInfo.TablePrefix.Trim()))
                tableName = configInfo.TablePrefix + "Admin";
        }

		/// <summary>
        /// 添加新记录
        /// </summary>
        /// <param name="model">Admin实体类</param>
        /// <returns>插入记录数(>0成功)</returns>
        public int Add(AdminInfo model)
        {
            if (model == null)
            {
                // -1 marks a null model, so callers can tell it apart from a count of zero.
                return -1;
            }

            string sql = "insert into " + tableName + "(AdminName,UserName,[Password],Purview,RoleName,LastLoginIP,LastLoginTime,LastLogoutTime,LoginTimes,RndPassword,EnableMultiLogin)  values(@AdminName,@UserName,@Password,@Purview,@RoleName,@LastLoginIP,@LastLoginTime,@LastLogoutTime,@LoginTimes,@RndPassword,@EnableMultiLogin)";
            
            // OLE DB binds these by position, not by name, so the array order must match the order
            // of the placeholders in the insert statement.
            OleDbParameter[] parameters = {					
					new OleDbParameter("@AdminName",OleDbType.VarWChar),
					new OleDbParameter("@UserName",OleDbType.VarWChar),
                    new OleDbParameter("@Password",  OleDbType.VarWChar),
					new OleDbParameter("@Purview", OleDbType.Integer),
					new OleDbParameter("@RoleName",OleDbType.VarWChar),
					new OleDbParameter("@LastLoginIP",OleDbType.VarWChar),
					new OleDbParameter("@LastLoginTime",OleDbType.DBTimeStamp),
					new OleDbParameter("@LastLogoutTime",OleDbType.DBTimeStamp),
					new OleDbParameter("@LoginTimes",OleDbType.Integer),
					new OleDbParameter("@RndPassword",OleDbType.VarWChar),
					new OleDbParameter("@EnableMultiLogin",OleDbType.UnsignedTinyInt)};
            
            parameters[0].Value = model.AdminName;
			parameters[1].Value = model.UserName;
			parameters[2].Value = model.Password;
			parameters[3].Value = model.Purview;
			parameters[4].Value = model.RoleName;
			parameters[5].Value = model.LastLoginIP;
			parameters[6].Value = model.LastLoginTime;
			parameters[7].Value = model.LastLogoutTime;
			parameters[8].Value = model.LoginTimes;
			parameters[9].Value = model.RndPassword;
			parameters[10].Value = model.EnableMultiLogin;

            int newID = 0;
            try
            {
                // The result comes back through the out argument rather than the return value of
                // the call.
                Database.ExecuteNonQuery(CommandType.Text, out newID, sql, parameters);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            // Returns whatever Database.ExecuteNonQuery wrote into newID.
            return newID;
        }

        /// <summary>
        /// 删除指定记录
        /// </summary>
        /// <param name="filter">删除记录的条件</param>
        /// <returns>删除的记录数</returns>
        public int Delete(string filter)
        {
            int  result=-1;            
            string sql = "delete from " + tableName;
            // Trim is called on the filter, so a null filter throws here, and a blank or
            // whitespace-only filter adds no WHERE clause, which makes the statement delete every
            // row in the table.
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
                // Any failure reaches the caller; nothing is swallowed in these catch blocks.
                throw ex;
            }
            return result;
        }

        /// <summary>
        /// 根据条件判断记录是否存在
        /// </summary>
        /// <param name="filter">查询条件</param>
        /// <returns>记录是否存在</returns>
        public bool Exist(string filter)
        {
            bool result = false;            
            string sql = "select * from " + tableName;
            // Unlike Delete, the filter is not trimmed, so only null or empty skips the WHERE
            // clause and checks whether the table has any row at all.
            if (!string.IsNullOrEmpty(filter))
            {
                sql += "  where  " + filter;
            }
            try
            {
                DataSet ds = Database.ExecuteDataSet(sql);
                // Fetches the full matching rows and only counts them; true means at least one row
                // matched.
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
        /// 查询所有记录
        /// </summary>
        /// <returns>DataSet</returns>
        public DataSet GetDataSet()
        {
            string sql = "select * from " + tableName;

            DataSet result = new DataSet();
            try
            {
                result = Database.ExecuteDataSet(sql);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return result;
        }

        /// <summary>
        /// 按条件查询DataSet
        /// </summary>
        /// <param name="filter">查询条件</param>
        /// <returns>DataSet</returns>
        public DataSet GetDataSet(string filter)
        {
            // An empty filter returns null rather than every row; the parameterless overload is
            // the way to read the whole table.
            if (string.IsNullOrEmpty(filter))
                return null;

            string sql = "select * from " + tableName + " where " + filter; 
            DataSet result = new DataSet();
            try
            {
                result = Database.ExecuteDataSet(sql);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return result;
        }



        /// <summary>
        /// 根据数据行得到Admin实体类
        /// </summary>
        /// <param name="dr">数据行</param>
        /// <returns>Admin实体类</returns>
        public AdminInfo GetModel(DataRow dr)
        {
            // Column names are read literally, so the row must come from a query that selects all
            // these columns, such as select * on this table.
            if(dr==null)return null;            

            AdminInfo  model = new AdminInfo();            
            // DBNull.ToString() yields an empty string, so each null column is skipped and that
            // model property keeps its default value.
            if (dr["ID"].ToString() != "")
				model.ID = Convert.ToInt32(dr["ID"]);
			if (dr["AdminName"].ToString() != "")
				model.AdminName = dr["AdminName"].ToString();
			if (dr["UserName"].ToString() != "")
				model.UserName = dr["UserName"].ToString();
			if (dr["Password"].ToString() != "")
				model.Password = dr["Password"].ToString();
			if (dr["Purview"].ToString() != "")
				model.Purview = Convert.ToInt32(dr["Purview"]);
			if (dr["RoleName"].ToString() != "")
				model.RoleName = dr["RoleName"].ToString();
			if (dr["LastLoginIP"].ToString() != "")
				model.LastLoginIP = dr["LastLoginIP"].ToString();
			// The two time columns are stored as the row value's text, so their format follows the
			// current culture's DateTime formatting.
			if (dr["LastLoginTime"].ToString() != "")
				model.LastLoginTime = dr["LastLoginTime"].ToString();
			if (dr["LastLogoutTime"].ToString() != "")
				model.LastLogoutTime = dr["LastLogoutTime"].ToString();
			if (dr["LoginTimes"].ToString() != "")
				model.LoginTimes = Convert.ToInt32(dr["LoginTimes"]);
			if (dr["RndPassword"].ToString() != "")
				model.RndPassword = dr["RndPassword"].ToString();
			// The unsigned byte column is widened to int for the model.
			if (dr["EnableMultiLogin"].ToString() != "")
				model.EnableMultiLogin = Convert.ToInt32(dr["EnableMultiLogin"]);
            return model;
		}




        /// <summary>
        /// 按照查询语句(SQL)查询
        /// </summary>
        /// <param name="sql">查询语句</param>
        /// <returns>DataSet</returns>
        public DataSet Query(string sql)
        {
            // Runs the given statement as is: tableName is not applied, so the caller must name
            // the table.
            if (string.IsNullOrEmpty(sql))
                return null;

            DataSet result = new DataSet();
            try
            {
                result = Database.ExecuteDataSet(sql);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return result;
        }

		
        /// <summary>
        /// 更新数据
        /// </summary>
        /// <param name="model">Admin实体类</param>
        /// <param name="filter">更新条件, 不能为空</param>
        /// <returns>更新的记录数</returns>
        public int Update(AdminInfo model,string filter)
        {
            // The filter is required so the update never runs without a WHERE clause and never
            // changes every row.
            if (string.IsNullOrEmpty(filter))
            {
                throw new Exception("The 'filter' can not be null!");
            }
            int result;
            string sql = string.Format("update {0} set AdminName=@AdminName,[UserName]=@UserName,[Password]=@Password, Purview=@Purview,RoleName=@RoleName,LastLoginIP=@LastLoginIP, LastLoginTime=@LastLoginTime,LastLogoutTime=@LastLogoutTime,LoginTimes=@LoginTimes, RndPassword=@RndPassword,EnableMultiLogin=@EnableMultiLogin  where {1}", tableName, filter);
            
            // As in Add, the order here must follow the order of the placeholders in the SET
            // clause; each parameter also carries a size, e.g. 32 for Password and 15 for
            // LastLoginIP.
            OleDbParameter[] parameters = {
					Database.MakeInParam("@AdminName",OleDbType.VarWChar,20,model.AdminName),
					Database.MakeInParam("@UserName",OleDbType.VarWChar,20,model.UserName),
                    Database.MakeInParam("@Password",OleDbType.VarWChar,32,model.Password),
					Database.MakeInParam("@Purview",OleDbType.Integer,4,model.Purview),
					Database.MakeInParam("@RoleName",OleDbType.VarWChar,20,model.RoleName),
					Database.MakeInParam("@LastLoginIP",OleDbType.VarWChar,15,model.LastLoginIP),
					Database.MakeInParam("@LastLoginTime",OleDbType.DBTimeStamp,0,model.LastLoginTime),
					Database.MakeInParam("@LastLogoutTime",OleDbType.DBTimeStamp,0,model.LastLogoutTime),
					Database.MakeInParam("@LoginTimes",OleDbType.Integer,4,model.LoginTimes),
					Database.MakeInParam("@RndPassword",OleDbType.VarWChar,16,model.RndPassword),
					Database.MakeInParam("@EnableMultiLogin",OleDbType.UnsignedTinyInt,2,model.EnableMultiLogin)};
            try
            {
                // Returns the count from Database.ExecuteNonQuery for the rows that match the
                // filter, 0 when none match.
                result = Database.ExecuteNonQuery(sql, parameters);
            }
            catch (Exception ex)
            {
                
                throw ex;
            }
            return result;
        }

    }
}
