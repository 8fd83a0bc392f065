/*
 * Stores and reads poll records in a SQL Server table named from the configured prefix. Add and
 * Update bind every column through Database.MakeInParam, with Title, Content and Number sent as
 * NText and the two times taken from the model. Delete, Exist and the filtered GetDataSet append a
 * caller-supplied WHERE filter, and GetModel turns a row read back into a VoteInfo. Query runs any
 * SQL text and returns a DataSet.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using System.Collections.Generic;   //泛型
using MyShop.Model;
using MyShop.IDAL;

namespace MyShop.SQLServerDAL
{
    public class Vote : IVote
    {
        //读取配置文件信息
        private ConfigInfo configInfo = new ConfigInfo();
        /// <summary>
        /// Kept when the configured prefix is empty or whitespace.
        /// </summary>
        private string tableName = "Obsavia_Vote";
        public Vote()
        {
            // A null TablePrefix throws from Trim here; a prefix such as "shop_" gives
            // "shop_Vote".
            if (!string.IsNullOrEmpty(configInfo.TablePrefix.Trim()))
                tableName = configInfo.TablePrefix + "Vote";
        }


        #region IVote 成员

        public int Add(VoteInfo model)
        {
            if (model == null)
            { return -1; }
            
            string strSql = "insert into " + tableName + "(Title,Content,Number,VoteTime,EndTime,VoteType,IsSelected)  values(@Title,@Content,@Number,@VoteTime,@EndTime,@VoteType,@IsSelected); SELECT @@IDENTITY  ";
            // Number is bound as NText, like Title and Content, so it travels as text whatever it
            // holds. The size argument 0 is given for all three NText values.
            SqlParameter[] parm = {
                                      Database.MakeInParam("@Title",SqlDbType.NText,0,model.Title),
                                      Database.MakeInParam("@Content",SqlDbType.NText,0,model.Content),
                                      Database.MakeInParam("@Number",SqlDbType.NText,0,model.Number),
                                      Database.MakeInParam("@VoteTime",SqlDbType.DateTime,8,model.VoteTime),
                                      Database.MakeInParam("@EndTime",SqlDbType.DateTime,8,model.EndTime),
                                      Database.MakeInParam("@VoteType",SqlDbType.TinyInt,1,model.VoteType),
                                      Database.MakeInParam("@IsSelected",SqlDbType.TinyInt,1,model.IsSelected)
                    };
            //执行插入
            int result = -1;
            try
            {
                // The identity comes back as the only cell of the first result table.
                result = Convert.ToInt32(Database.ExecuteDataSet(strSql,parm).Tables[0].Rows[0][0]);
            }
            catch
            {
                result = -1;
            }
            return result;
        }

        /// <summary>
        /// A blank filter removes every poll, a null filter throws from Trim, and the return value
        /// is the row count deleted.
        /// </summary>
        public int Delete(string filter)
        {
            int result = -1;
            string strSql = "delete from "+ tableName;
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
        /// Unlike the cart and user versions, the filter is not trimmed. A null or empty filter
        /// therefore checks the whole table, while a whitespace-only one is still appended after
        /// WHERE.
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
        /// Reads every poll; Database errors propagate.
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
        /// A null or empty filter returns null instead of a DataSet.
        /// </summary>
        public DataSet GetDataSet(string filter)
        {
            if (string.IsNullOrEmpty(filter))
            { return null; }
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
        /// NULL columns become "" through ToString and leave their properties unset. VoteTime and
        /// EndTime are kept as strings. VoteType and IsSelected are stored as TinyInt but read into
        /// int properties through Convert.ToInt32.
        /// </summary>
        public VoteInfo GetModel(DataRow dr)
        {
            if (dr == null)
                return null;
            VoteInfo model = new VoteInfo();
            if (dr["ID"].ToString() != "")
                model.ID = Convert.ToInt32(dr["ID"]);
            if (dr["Title"].ToString() != "")
                model.Title = dr["Title"].ToString();
            if (dr["Content"].ToString() != "")
                model.Content = dr["Content"].ToString();
            if (dr["Number"].ToString() != "")
                model.Number = dr["Number"].ToString();
            if (dr["VoteTime"].ToString() != "")
                model.VoteTime = dr["VoteTime"].ToString();
            if (dr["EndTime"].ToString() != "")
                model.EndTime = dr["EndTime"].ToString();
            if (dr["VoteType"].ToString() != "")
                model.VoteType = Convert.ToInt32(dr["VoteType"]);
            if (dr["IsSelected"].ToString() != "")
                model.IsSelected = Convert.ToInt32(dr["IsSelected"]);
            return model;

        }

        /// <summary>
        /// Runs the given SQL unchanged; null or empty text returns null.
        /// </summary>
        public DataSet Query(string sql)
        {
            if (string.IsNullOrEmpty(sql))
            { return null; }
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
        /// A filter is required, and every column of the matching rows is replaced from the model,
        /// including both times. The result is the number of rows changed.
        /// </summary>
        public int Update(VoteInfo model, string filter)
        {
            if (string.IsNullOrEmpty(filter))
            {
                throw new Exception("The 'filter' can not be null!");
            }

            string strSql = "update " + tableName + " set Title=@Title,Content=@Content,Number=@Number,VoteTime=@VoteTime,EndTime=@EndTime,VoteType=@VoteType,IsSelected=@IsSelected  where " + filter;
            SqlParameter[] parm = {
                                      Database.MakeInParam("@Title",SqlDbType.NText,0,model.Title),
                                      Database.MakeInParam("@Content",SqlDbType.NText,0,model.Content),
                                      Database.MakeInParam("@Number",SqlDbType.NText,0,model.Number),
                                      Database.MakeInParam("@VoteTime",SqlDbType.DateTime,8,model.VoteTime),
                                      Database.MakeInParam("@EndTime",SqlDbType.DateTime,8,model.EndTime),
                                      Database.MakeInParam("@VoteType",SqlDbType.TinyInt,1,model.VoteType),
                                      Database.MakeInParam("@IsSelected",SqlDbType.TinyInt,1,model.IsSelected)

                                  };
            int result = -1;
            try
            {
                // Errors from the update reach the caller; 0 means the filter matched no poll.
                result = Database.ExecuteNonQuery(strSql, parm);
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
