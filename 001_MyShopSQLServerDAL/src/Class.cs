/*
 * Reads and writes one class table, turning its rows into ClassInfo objects and back through SQL
 * text run by the Database helper. The constructor picks the table name once from the configured
 * prefix, and every method concatenates that name into its statement. Filters are raw predicate
 * text that callers put together and that is placed after WHERE. Add and Update bind their values
 * by array index to parameters declared in a fixed order, while GetModel maps a result row back to
 * ClassInfo.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using MyShop.IDAL;
using MyShop.Model;

namespace MyShop.SQLServerDAL
{
    public class Class : IClass
    {
        /// <summary>
        /// Used only by the constructor, to read TablePrefix.
        /// </summary>
        private ConfigInfo configInfo = new ConfigInfo();
        private string tableName="Obsavia_Class";

         public Class()
        {
            // A prefix of only spaces keeps the default name, any other prefix is joined to
            // "Class", and a null prefix throws at Trim.
            if (!string.IsNullOrEmpty(configInfo.TablePrefix.Trim()))
                tableName = configInfo.TablePrefix + "Class";
        }
                #region IClass 成员

        /// <summary>
        /// Returns the new identity, or -1 when the model is null or when any step of the insert
        /// throws, since the catch swallows every exception.
        /// </summary>
        public int Add(ClassInfo model)
        {
            if (model == null)
            {
                return -1;
            }
            else
            {
                int result;

                // SCOPE_IDENTITY() returns the identity created by this insert's own scope.
                // ExecuteDataSet is used so that value comes back as the first cell of the first
                // table.
                string sql = "insert into " + tableName + "(ChannelID,ClassName,ParentID,ParentPath,Child,OrderID,ClassDir,ShowOnTop,Disabled,NextID,Depth)  values(@ChannelID,@ClassName,@ParentID,@ParentPath,@Child,@OrderID,@ClassDir,@ShowOnTop,@Disabled,@NextID,@Depth);SELECT SCOPE_IDENTITY() ";
 
                // No sizes are given, so SqlClient infers the NVarChar lengths from the values
                // assigned below.
                SqlParameter[] parm = new SqlParameter[] 
                    {
							new SqlParameter("@ChannelID", SqlDbType.Int),
							new SqlParameter("@ClassName", SqlDbType.NVarChar),
							new SqlParameter("@ParentID", SqlDbType.Int),
							new SqlParameter("@ParentPath", SqlDbType.NVarChar),
							new SqlParameter("@Child", SqlDbType.Int),
							new SqlParameter("@OrderID", SqlDbType.Int),
							new SqlParameter("@ClassDir", SqlDbType.NVarChar),
						    new SqlParameter("@ShowOnTop", SqlDbType.TinyInt),
							new SqlParameter("@Disabled", SqlDbType.TinyInt),
							new SqlParameter("@NextID", SqlDbType.Int),
							new SqlParameter("@Depth", SqlDbType.Int)
                    };
                // Each index must match the declaration order above. Moving one entry without the
                // other binds a value to the wrong column.
                parm[0].Value = model.ChannelID;
                parm[1].Value = model.ClassName;
                parm[2].Value = model.ParentID;
                parm[3].Value = model.ParentPath;
                parm[4].Value = model.Child;
                parm[5].Value = model.OrderID;
                parm[6].Value = model.ClassDir;
                parm[7].Value = model.ShowOnTop;
                parm[8].Value = model.Disabled;
                parm[9].Value = model.NextID;
                parm[10].Value = model.Depth;
                try
                {
                    result=Convert.ToInt32(Database.ExecuteDataSet(sql, parm).Tables[0].Rows[0][0]);
                }
                catch
                {
                    result = -1;
                }
                return result;

            }
        }

        /// <summary>
        /// An empty or whitespace filter deletes every class row, and a null filter throws at Trim
        /// before any SQL runs. Returns the value Database.ExecuteNonQuery reports.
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
        /// Fetches all matching rows and returns whether there is at least one. With a null or
        /// empty filter, it only checks whether the table has any row.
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
            // Returns null, not the whole table, when the filter is null or empty, so callers must
            // check the result.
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
        /// Returns null for a null row. The row must contain every column read here, or the indexer
        /// throws.
        /// </summary>
        public ClassInfo GetModel(DataRow dr)
        {

            if (dr == null)
                return null;
            //实例并初始化对像
            ClassInfo model = new ClassInfo();

            // A column is copied only when its text is non-empty, so a DBNull column leaves the
            // property at its default.
            if(dr["ClassID"].ToString()!="")
            model.ClassID=Convert.ToInt32(dr["ClassID"]);
            if(dr["ChannelID"].ToString()!="")
            model.ChannelID=Convert.ToInt32(dr["ChannelID"]);
            if(dr["ClassName"].ToString()!="")
            model.ClassName=dr["ClassName"].ToString();
            if(dr["ParentID"].ToString()!="")
            model.ParentID=Convert.ToInt32(dr["ParentID"]);
            if(dr["ParentPath"].ToString()!="")
            model.ParentPath=dr["ParentPath"].ToString();
            if(dr["Child"].ToString()!="")
            model.Child=Convert.ToInt32(dr["Child"]);
            if(dr["OrderID"].ToString()!="")
            model.OrderID=Convert.ToInt32(dr["OrderID"]);
            if(dr["ClassDir"].ToString()!="")
            model.ClassDir=dr["ClassDir"].ToString();
            if(dr["ShowOnTop"].ToString()!="")
            model.ShowOnTop=Convert.ToInt32(dr["ShowOnTop"]);
            if(dr["Disabled"].ToString()!="")
            model.Disabled=Convert.ToInt32(dr["Disabled"]);
            if(dr["NextID"].ToString()!="")
            model.NextID=Convert.ToInt32(dr["NextID"]);
            if(dr["Depth"].ToString()!="")
            model.Depth=Convert.ToInt32(dr["Depth"]);
            return model;

        }

        /// <summary>
        /// Runs any SQL text and returns its results. Empty or null text returns null.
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
        /// Overwrites every column in the set list for all rows matching the filter, using the
        /// model's current values. A null or empty filter throws before any SQL is built.
        /// </summary>
        public int Update(ClassInfo model, string filter)
        {
            if (string.IsNullOrEmpty(filter))
            {
                throw new Exception("The 'filter' can not be null!");
            }


            int result;
            string sql = "update " + tableName + " set ChannelID=@ChannelID,ClassName=@ClassName,ParentID=@ParentID,ParentPath=@ParentPath,Child=@Child,OrderID=@OrderID,ClassDir=@ClassDir,ShowOnTop=@ShowOnTop,Disabled=@Disabled,NextID=@NextID,Depth=@Depth " + " where " + filter;
            SqlParameter[] parm = new SqlParameter[]
			{
                    new SqlParameter("@ChannelID", SqlDbType.Int),
							new SqlParameter("@ClassName", SqlDbType.NVarChar),
							new SqlParameter("@ParentID", SqlDbType.Int),
							new SqlParameter("@ParentPath", SqlDbType.NVarChar),
							new SqlParameter("@Child", SqlDbType.Int),
							new SqlParameter("@OrderID", SqlDbType.Int),
							new SqlParameter("@ClassDir", SqlDbType.NVarChar),
						    new SqlParameter("@ShowOnTop", SqlDbType.TinyInt),
							new SqlParameter("@Disabled", SqlDbType.TinyInt),
							new SqlParameter("@NextID", SqlDbType.Int),
							new SqlParameter("@Depth", SqlDbType.Int)
			};
            // The indices follow the same declaration order as in Add.
            parm[0].Value = model.ChannelID;
            parm[1].Value = model.ClassName;
            parm[2].Value = model.ParentID;
            parm[3].Value = model.ParentPath;
            parm[4].Value = model.Child;
            parm[5].Value = model.OrderID;
            parm[6].Value = model.ClassDir;
            parm[7].Value = model.ShowOnTop;
            parm[8].Value = model.Disabled;
            parm[9].Value = model.NextID;
            parm[10].Value = model.Depth;

            try
            {
                // Returns the value Database.ExecuteNonQuery reports, and exceptions reach the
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
