/*
 * Reads and writes rows of one category table in an OLE DB database for the IClass contract. The
 * constructor fixes the table name once from ConfigInfo. Every method builds its SQL around that
 * name and hands it to the static Database helper. Add and Update bind the eleven writable
 * ClassInfo columns as positional parameters. Delete, Exist, GetDataSet and Update append the
 * caller's filter text unchanged as the WHERE condition. GetModel turns one returned DataRow back
 * into a ClassInfo, so a typical read is GetDataSet followed by GetModel for each row.
 */
using System;
using System.Data;
using MyShop.IDAL;
using MyShop.Model;
using System.Data.OleDb;

namespace MyShop.AccessDAL
{
	public class Class : IClass
	{
		/// <summary>
		/// Created per instance; only its TablePrefix is read, and only in the constructor.
		/// </summary>
		private ConfigInfo configInfo=new ConfigInfo();

		/// <summary>
		/// Default table name, kept when the configured prefix is empty or only whitespace.
		/// </summary>
		private string tableName="Obsavia_Class";
		/// <summary>
		/// Swaps in the configured prefix plus "Class" when the prefix has any non-blank character,
		/// e.g. a prefix of "Shop_" gives the table "Shop_Class"; the untrimmed prefix is what gets
		/// concatenated.
		/// </summary>
		public Class()
		{
            //表名
            if(!string.IsNullOrEmpty(configInfo.TablePrefix.Trim())) 
				this.tableName =  configInfo.TablePrefix + "Class";
		}
        #region IClass 成员

        /// <summary>
        /// Inserts one category row; ClassID is not in the column list, so the database supplies
        /// it. A null model returns -1 without touching the database; otherwise the return value is
        /// whatever Database writes into result.
        /// </summary>
        public int Add(MyShop.Model.ClassInfo model)
        {
            if (model == null)
            {
                return -1;
            }
            string strSql = "insert into " + tableName + "(ChannelID,ClassName,ParentID,ParentPath,Child,OrderID,ClassDir,ShowOnTop,Disabled,NextID,Depth)  values(@ChannelID,@ClassName,@ParentID,@ParentPath,@Child,@OrderID,@ClassDir,@ShowOnTop,@Disabled,@NextID,@Depth)";

            // OLE DB binds parameters by position, not by name, so this array must stay in the
            // same order as the placeholders in the VALUES list above.
            OleDbParameter[] parameters =  new OleDbParameter[]{
				new OleDbParameter("@ChannelID", OleDbType.Integer),
				new OleDbParameter("@ClassName", OleDbType.VarWChar),
				new OleDbParameter("@ParentID", OleDbType.Integer),
				new OleDbParameter("@ParentPath", OleDbType.VarWChar),
				new OleDbParameter("@Child", OleDbType.Integer),
				new OleDbParameter("@OrderID", OleDbType.Integer),
				new OleDbParameter("@ClassDir", OleDbType.VarWChar),
				new OleDbParameter("@ShowOnTop", OleDbType.UnsignedTinyInt),
				new OleDbParameter("@Disabled", OleDbType.UnsignedTinyInt),
				new OleDbParameter("@NextID", OleDbType.Integer),
				new OleDbParameter("@Depth", OleDbType.Integer)};

            parameters[0].Value = model.ChannelID;
            parameters[1].Value = model.ClassName;
            parameters[2].Value = model.ParentID;
            parameters[3].Value = model.ParentPath;
            parameters[4].Value = model.Child;
            parameters[5].Value = model.OrderID;
            parameters[6].Value = model.ClassDir;
            // ShowOnTop and Disabled are declared as unsigned tiny integers, so the model's int
            // values are expected in the 0 to 255 range.
            parameters[7].Value = model.ShowOnTop;
            parameters[8].Value = model.Disabled;
            parameters[9].Value = model.NextID;
            parameters[10].Value = model.Depth;
 
            int result = 0;

            try
            {
                // This overload delivers its result through the out argument rather than a return
                // value.
                MyShop.AccessDAL.Database.ExecuteNonQuery(CommandType.Text, out result, strSql, parameters);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return result;
        }

        /// <summary>
        /// Deletes rows matching the raw filter text, which must be a complete SQL condition
        /// without the WHERE keyword. An empty or whitespace filter leaves the statement
        /// unconditioned and so removes every row in the table. Returns what
        /// Database.ExecuteNonQuery returns.
        /// </summary>
        public int Delete(string filter)
        {
            int result = -1;

            string strSql = "delete from " + tableName;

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

        /// <summary>
        /// Loads every matching row and reports whether at least one came back; a null or empty
        /// filter checks whether the table has any rows at all.
        /// </summary>
        public bool Exist(string filter)
        {
            bool result = false;

            string strSql = "select * from " + tableName;

            if (!string.IsNullOrEmpty(filter))
            {
                strSql += "  where  " + filter;
            }

            try
            {
                DataSet ds = Database.ExecuteDataSet(strSql);

                // Only the first table of the DataSet is inspected, since the statement is a
                // single SELECT.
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
        /// Returns every row and column of the table; the empty DataSet created first is replaced
        /// by the helper's result.
        /// </summary>
        public DataSet GetDataSet()
        {
            string strSql = "select * from " + tableName;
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
        /// Unlike the parameterless overload, a null or empty filter yields null rather than the
        /// whole table, so callers must check for null.
        /// </summary>
        public DataSet GetDataSet(string filter)
        {
            if (string.IsNullOrEmpty(filter))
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
        /// Builds a ClassInfo from one row that must contain all twelve columns read here, or the
        /// indexer throws. Each cell is tested through ToString(): DBNull renders as an empty
        /// string, so null cells leave the property at ClassInfo's default instead of reaching
        /// Convert.ToInt32. Empty text cells are skipped the same way.
        /// </summary>
        public MyShop.Model.ClassInfo GetModel(DataRow dr)
        {
            if (dr == null)
                return null;

            MyShop.Model.ClassInfo model = new MyShop.Model.ClassInfo();

            // ClassID is read here even though Add and Update never write it.
            if (dr["ClassID"].ToString() != "")
                model.ClassID = Convert.ToInt32(dr["ClassID"]);

            if (dr["ChannelID"].ToString() != "")
                model.ChannelID = Convert.ToInt32(dr["ChannelID"]);

            if (dr["ClassName"].ToString() != "")
                model.ClassName = dr["ClassName"].ToString();

            if (dr["ParentID"].ToString() != "")
                model.ParentID = Convert.ToInt32(dr["ParentID"]);

            if (dr["ParentPath"].ToString() != "")
                model.ParentPath = dr["ParentPath"].ToString();

            if (dr["Child"].ToString() != "")
                model.Child = Convert.ToInt32(dr["Child"]);

            if (dr["OrderID"].ToString() != "")
                model.OrderID = Convert.ToInt32(dr["OrderID"]);

            if (dr["ClassDir"].ToString() != "")
                model.ClassDir = dr["ClassDir"].ToString();

            if (dr["ShowOnTop"].ToString() != "")
                model.ShowOnTop = Convert.ToInt32(dr["ShowOnTop"]);

            if (dr["Disabled"].ToString() != "")
                model.Disabled = Convert.ToInt32(dr["Disabled"]);

            if (dr["NextID"].ToString() != "")
                model.NextID = Convert.ToInt32(dr["NextID"]);

            if (dr["Depth"].ToString() != "")
                model.Depth = Convert.ToInt32(dr["Depth"]);


            return model;
        }

        /// <summary>
        /// Runs caller-supplied SQL as given, without using tableName, so it may read any table;
        /// null or empty input returns null.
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
        /// Overwrites the same eleven columns as Add on every row matching filter. An empty filter
        /// throws before any SQL is built, so this method never updates the whole table without a
        /// condition. Returns what Database.ExecuteNonQuery returns.
        /// </summary>
        public int Update(MyShop.Model.ClassInfo model, string filter)
        {
            if (string.IsNullOrEmpty(filter))
            {
                throw new Exception("The 'filter' can not be null!");
            }

            int result;
            string strSql = "update " + tableName + " set ChannelID=@ChannelID,ClassName=@ClassName,ParentID=@ParentID,ParentPath=@ParentPath,Child=@Child,OrderID=@OrderID,ClassDir=@ClassDir,ShowOnTop=@ShowOnTop,Disabled=@Disabled,NextID=@NextID,Depth=@Depth  where " + filter;

            // Same order as the SET list; OLE DB matches these by position, so reordering either
            // side swaps column values.
            OleDbParameter[] parameters = new OleDbParameter[]{						   
                new OleDbParameter("@ChannelID", OleDbType.Integer),
				new OleDbParameter("@ClassName", OleDbType.VarWChar),
				new OleDbParameter("@ParentID", OleDbType.Integer),
				new OleDbParameter("@ParentPath", OleDbType.VarWChar),
				new OleDbParameter("@Child", OleDbType.Integer),
				new OleDbParameter("@OrderID", OleDbType.Integer),
				new OleDbParameter("@ClassDir", OleDbType.VarWChar),
				new OleDbParameter("@ShowOnTop", OleDbType.UnsignedTinyInt),
				new OleDbParameter("@Disabled", OleDbType.UnsignedTinyInt),
				new OleDbParameter("@NextID", OleDbType.Integer),
				new OleDbParameter("@Depth", OleDbType.Integer)};
            parameters[0].Value = model.ChannelID;
            parameters[1].Value = model.ClassName;
            parameters[2].Value = model.ParentID;
            parameters[3].Value = model.ParentPath;
            parameters[4].Value = model.Child;
            parameters[5].Value = model.OrderID;
            parameters[6].Value = model.ClassDir;
            parameters[7].Value = model.ShowOnTop;
            parameters[8].Value = model.Disabled;
            parameters[9].Value = model.NextID;
            parameters[10].Value = model.Depth;
            try
            {
                // Uses the overload that returns its result directly, unlike the out-argument call
                // in Add.
                result = Database.ExecuteNonQuery(strSql, parameters);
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
