/*
 * Stores and reads trademark records in the trademark table through the shared Database helper. It
 * also offers a keyword search over one chosen column. The table name is set once from the
 * configured prefix. Insert and update bind ten TrademarkInfo fields as positional OleDb
 * parameters, while delete, existence, read and update all append a caller-supplied raw condition
 * after where. GetModel turns each DataRow from GetDataSet, Query or KeywordsSearch into a
 * TrademarkInfo, leaving defaults for empty columns. KeywordsSearch is the only read that binds
 * its input as a parameter; the column name is still placed into the text.
 */
#region

using System;
using System.Data;
using System.Data.OleDb;
using MyShop.IDAL;
using MyShop.Model;

#endregion

namespace MyShop.AccessDAL
{
    /// <summary>
    /// Trademark 数据访问
    /// </summary>
    public class Trademark : ITrademark
    {
        private ConfigInfo configInfo = new ConfigInfo();
        /// <summary>
        /// Name used when no prefix is configured; the constructor may replace it.
        /// </summary>
        private string tableName = "Obsavia_Trademark";

        #region 构造函数

        /// <summary>
        /// 默认构造函数
        /// </summary>
        public Trademark()
        {
            // TablePrefix must not be null, since Trim is called on it. A blank prefix keeps the
            // default name, while a prefix of Shop_ gives Shop_Trademark.
            if (!string.IsNullOrEmpty(configInfo.TablePrefix.Trim())) tableName = configInfo.TablePrefix + "Trademark";
        }

        #endregion

        #region ITrademark 成员

        /// <summary>
        /// 增加一条记录
        /// </summary>
        /// <returns>主键ID</returns>
        public int Add(TrademarkInfo model)
        {
            // A null model returns -1 without a database call.
            if (model == null)
                return -1;

            string sql =
                "insert into " + tableName +
                "(ChannelID,ProducerID,TrademarkName,TrademarkPhoto,TrademarkIntro,TrademarkType,Passed,OnTop,IsElite,Hits)" +
                "  values(@ChannelID,@ProducerID,@TrademarkName,@TrademarkPhoto,@TrademarkIntro,@TrademarkType,@Passed,@OnTop,@IsElite,@Hits)  ";
            // Passed, OnTop and IsElite are bound as UnsignedTinyInt, which holds only 0 to 255.
            // The other numeric fields are bound as Integer.
            OleDbParameter[] parameters ={
                                             new OleDbParameter("@ChannelID", OleDbType.Integer),
                                             new OleDbParameter("@ProducerID", OleDbType.Integer),
                                             new OleDbParameter("@TrademarkName", OleDbType.VarWChar),
                                             new OleDbParameter("@TrademarkPhoto", OleDbType.VarWChar),
                                             new OleDbParameter("@TrademarkIntro", OleDbType.VarWChar),
                                             new OleDbParameter("@TrademarkType", OleDbType.Integer),
                                             new OleDbParameter("@Passed", OleDbType.UnsignedTinyInt),
                                             new OleDbParameter("@OnTop", OleDbType.UnsignedTinyInt),
                                             new OleDbParameter("@IsElite", OleDbType.UnsignedTinyInt),
                                             new OleDbParameter("@Hits", OleDbType.Integer)
                                         };
            // Each index matches the same position in the array above and in the insert's column
            // list. OleDb binds by position, so all three must change together.
            parameters[0].Value = model.ChannelID;
            parameters[1].Value = model.ProducerID;
            parameters[2].Value = model.TrademarkName;
            parameters[3].Value = model.TrademarkPhoto;
            parameters[4].Value = model.TrademarkIntro;
            parameters[5].Value = model.TrademarkType;
            parameters[6].Value = model.Passed;
            parameters[7].Value = model.OnTop;
            parameters[8].Value = model.IsElite;
            parameters[9].Value = model.Hits;
            int newID = 0;
            try
            {
                // The ID handed back to the caller comes from the out argument.
                Database.ExecuteNonQuery(CommandType.Text, out newID, sql, parameters);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return newID;
        }

        /// <summary>
        /// 删除记录
        /// </summary>
        public int Delete(string filter)
        {
            int rValue = -1;
            string sql = "delete from " + tableName;
            // filter must not be null, because Trim is called on it. An empty or blank filter
            // deletes every trademark.
            if (!string.IsNullOrEmpty(filter.Trim()))
            {
                sql += "  where  " + filter;
            }

            try
            {
                rValue = Database.ExecuteNonQuery(sql);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return rValue;
        }

        /// <summary>
        /// 检查记录是否存在
        /// </summary>
        public bool Exist(string filter)
        {
            bool rValue = false;
            // Every matching row is fetched only to check that the first table is not empty. An
            // empty filter checks the whole table.
            string sql = "select * from " + tableName;
            if (!string.IsNullOrEmpty(filter))
            {
                sql += "  where  " + filter;
            }
            try
            {
                var ds = Database.ExecuteDataSet(sql);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    rValue = true;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return rValue;
        }

        /// <summary>
        /// 获取数据记录
        /// </summary>
        public DataSet GetDataSet()
        {
            // No condition, so every trademark row is loaded.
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

        /// <summary>
        /// 获取数据记录
        /// </summary>
        public DataSet GetDataSet(string filter)
        {
            // An empty or null filter returns null instead of all rows.
            if (string.IsNullOrEmpty(filter)) return null;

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

        public TrademarkInfo GetModel(DataRow dr)
        {
            if (dr == null)
                return null;

            TrademarkInfo model = new TrademarkInfo();

            // ToString of a DBNull field is an empty string, so null columns are skipped and the
            // model keeps its default. Numeric columns, flags included, are converted with
            // Convert.ToInt32.
            if (dr["TrademarkID"].ToString() != "")
                model.TrademarkID = Convert.ToInt32(dr["TrademarkID"]);
            if (dr["ChannelID"].ToString() != "")
                model.ChannelID = Convert.ToInt32(dr["ChannelID"]);
            if (dr["ProducerID"].ToString() != "")
                model.ProducerID = Convert.ToInt32(dr["ProducerID"]);
            if (dr["TrademarkName"].ToString() != "")
                model.TrademarkName = dr["TrademarkName"].ToString();
            if (dr["TrademarkPhoto"].ToString() != "")
                model.TrademarkPhoto = dr["TrademarkPhoto"].ToString();
            if (dr["TrademarkIntro"].ToString() != "")
                model.TrademarkIntro = dr["TrademarkIntro"].ToString();
            if (dr["TrademarkType"].ToString() != "")
                model.TrademarkType = Convert.ToInt32(dr["TrademarkType"]);
            if (dr["Passed"].ToString() != "")
                model.Passed = Convert.ToInt32(dr["Passed"]);
            // The lookup is spelled onTop. DataRow falls back to a case-insensitive column match,
            // so this reads the OnTop column as long as no other column differs from it only in
            // case.
            if (dr["onTop"].ToString() != "")
                model.OnTop = Convert.ToInt32(dr["onTop"]);
            if (dr["IsElite"].ToString() != "")
                model.IsElite = Convert.ToInt32(dr["IsElite"]);
            if (dr["Hits"].ToString() != "")
                model.Hits = Convert.ToInt32(dr["Hits"]);

            return model;
        }

        /// <summary>
        /// 执行一个SQL查询语句
        /// </summary>
        /// <returns>查询结果数据集</returns>
        public DataSet Query(string sql)
        {
            // Executes any given statement text, not only against this table. Empty text returns
            // null.
            if (string.IsNullOrEmpty(sql)) return null;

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

        public int Update(TrademarkInfo model, string filter)
        {
            // A filter is required, so every update has a where clause. model must not be null,
            // since all ten properties are read below.
            if (string.IsNullOrEmpty(filter))
            {
                throw (new Exception("The 'filter' can not be null!"));
            }

            int rValue;
            string sql;
            sql =
                "update " + tableName +
                " set  ChannelID=@ChannelID,ProducerID=@ProducerID,TrademarkName=@TrademarkName,TrademarkPhoto=@TrademarkPhoto,TrademarkIntro=@TrademarkIntro,TrademarkType=@TrademarkType,Passed=@Passed	,OnTop=@OnTop,IsElite=@IsElite,Hits=@Hits  where " +
                filter;
            // Same types and order as in Add, and must follow the order of the set clause.
            OleDbParameter[] parameters ={
                                             new OleDbParameter("@ChannelID", OleDbType.Integer),
                                             new OleDbParameter("@ProducerID", OleDbType.Integer),
                                             new OleDbParameter("@TrademarkName", OleDbType.VarWChar),
                                             new OleDbParameter("@TrademarkPhoto", OleDbType.VarWChar),
                                             new OleDbParameter("@TrademarkIntro", OleDbType.VarWChar),
                                             new OleDbParameter("@TrademarkType", OleDbType.Integer),
                                             new OleDbParameter("@Passed", OleDbType.UnsignedTinyInt),
                                             new OleDbParameter("@OnTop", OleDbType.UnsignedTinyInt),
                                             new OleDbParameter("@IsElite", OleDbType.UnsignedTinyInt),
                                             new OleDbParameter("@Hits", OleDbType.Integer)
                                         };
            // Index mapping identical to Add. The set clause lists the columns in this same order.
            parameters[0].Value = model.ChannelID;
            parameters[1].Value = model.ProducerID;
            parameters[2].Value = model.TrademarkName;
            parameters[3].Value = model.TrademarkPhoto;
            parameters[4].Value = model.TrademarkIntro;
            parameters[5].Value = model.TrademarkType;
            parameters[6].Value = model.Passed;
            parameters[7].Value = model.OnTop;
            parameters[8].Value = model.IsElite;
            parameters[9].Value = model.Hits;
            try
            {
                rValue = Database.ExecuteNonQuery(sql, parameters);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return rValue;
        }

        /// <summary>
        /// 关键词搜索
        /// </summary>
        public DataSet KeywordsSearch(string field, string keywords)
        {
            // keywords must not be null, because ToLower is called on it. The lower-cased text is
            // bound with size 50.
            OleDbParameter[] parameters ={
                                             Database.MakeInParam("@keywords", OleDbType.VarWChar, 50,
                                                                  keywords.ToLower())
                                         };
            // field is placed inside brackets, so it must be a column name of this table. The
            // pattern is built in SQL, so the keyword abc matches any value containing abc. Rows
            // come back with the highest TrademarkId first. There is no catch here, so Database
            // errors reach the caller directly.
            string sql = "Select * From " + tableName + "   Where   [" + field + "] like '%' + @keywords + '%'  order by [TrademarkId] Desc ";
            return Database.ExecuteDataSet(sql, parameters);
        }

        #endregion
    }
}
