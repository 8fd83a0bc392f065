/*
 * Stores and reads trademark records in SQL Server and maps each row into a TrademarkInfo with ten
 * data columns plus its id. The constructor fixes the table name from the configured prefix.
 * Insert, update, delete, existence and filtered-read methods build SQL against that name and pass
 * it to the static Database helper, with model values as typed parameters and filters as raw WHERE
 * text. KeywordsSearch instead runs a prefix-named stored procedure, which receives the field and
 * keywords as parameters.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using MyShop.IDAL;
using MyShop.Model;

namespace MyShop.SQLServerDAL
{
    public class Trademark:ITrademark
    {
        /// <summary>
        /// 当前配置信息
        /// </summary>
        private ConfigInfo configInfo = new ConfigInfo();

        /// <summary>
        /// 数据表名称
        /// </summary>
        private string tableName = "Obsavia_Trademark";
        /// <summary>
        /// 初始化
        /// </summary>
        public Trademark()
        {
            // A non-blank prefix such as "Shop_" makes the table "Shop_Trademark". Otherwise the
            // default name stays, and a null TablePrefix throws at Trim.
            if(!string.IsNullOrEmpty(configInfo.TablePrefix.Trim())) tableName=configInfo.TablePrefix + "Trademark";
        }
	    #region 增、删、改、查
		/// <summary>
		/// 增加一个模型。返回新增的ID。
		/// </summary>
		/// <param name="model">实体</param>
        public int Add(TrademarkInfo model)
        {
            if (model == null)
            {
                return -1;
            }
            int result;
			// The ten columns are inserted in one batch with SELECT @@IDENTITY, so the first
			// result cell is the new TrademarkID. Passed, OnTop and IsElite are TinyInt, so their
			// values must fit in 0 to 255.
			string sql="insert into " + tableName + "(ChannelID,ProducerID,TrademarkName,TrademarkPhoto,TrademarkIntro,TrademarkType,Passed,OnTop,IsElite,Hits)  values(@ChannelID,@ProducerID,@TrademarkName,@TrademarkPhoto,@TrademarkIntro,@TrademarkType,@Passed,@OnTop,@IsElite,@Hits); SELECT @@IDENTITY  ";
			SqlParameter[] parameters = {
					new SqlParameter("@ChannelID", SqlDbType.Int),
					new SqlParameter("@ProducerID", SqlDbType.Int),
					new SqlParameter("@TrademarkName", SqlDbType.NVarChar),
					new SqlParameter("@TrademarkPhoto", SqlDbType.NVarChar),
					new SqlParameter("@TrademarkIntro", SqlDbType.NVarChar),
					new SqlParameter("@TrademarkType", SqlDbType.Int),
					new SqlParameter("@Passed", SqlDbType.TinyInt),
					new SqlParameter("@OnTop", SqlDbType.TinyInt),
					new SqlParameter("@IsElite", SqlDbType.TinyInt),
					new SqlParameter("@Hits", SqlDbType.Int)};
			// Each value goes to the parameter at the same index, so this order must stay aligned
			// with the declaration list above.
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
				// Any error in the batch or in reading and converting the identity cell turns into
				// -1.
				result = Convert.ToInt32(Database.ExecuteDataSet(sql, parameters).Tables[0].Rows[0][0]);
            }
            catch
            {
                result = -1;
            }
            return result;
        }
        /// <summary>
        /// 删除
        /// </summary>
        public int Delete(string filter)
        {
            int rows = -1;
            string sql = "delete from " + tableName;
            // A blank filter removes every trademark row, and a null filter throws at Trim.
            if (!string.IsNullOrEmpty(filter.Trim()))
            {
                sql = sql + "  where  " + filter;

            }

            try
            {
                rows = Database.ExecuteNonQuery(sql);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return rows;
        }
        /// <summary>
        /// 判断是否存在
        /// </summary>
        /// <returns>布尔</returns>
        public bool Exist(string filter)
        {
            bool result = false;
            string sql = "select * from " + tableName;
            // Unlike the other tables' Exist, this checks IsNullOrEmpty without Trim. A null
            // filter therefore tests for any row instead of throwing, and a whitespace-only filter
            // is appended as is.
            if (!string.IsNullOrEmpty(filter))
            {
                sql = sql + "  where  " + filter;

            }
            try
            {
                DataSet ds = Database.ExecuteDataSet(sql);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    result= true;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return result;
        }
        /// <summary>
        /// 获取数据集
        /// </summary>
        /// <returns>数据集</returns>
        public DataSet GetDataSet()
        {
            string sql = "select * from " + tableName ;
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
        /// 根据 条件表达式 获取数据集
        /// </summary>
        /// <param name="filter">条件表达式</param>
        /// <returns>数据集</returns>
        public DataSet GetDataSet(string filter)
        {
            // Null or empty filters return null, so a caller wanting every row must use the
            // parameterless overload.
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
        /// 从数据行生成实体
        /// </summary>
        /// <param name="dr">数据行</param>
        /// <returns>数据实体</returns>
        public TrademarkInfo GetModel(DataRow dr)
        {
            if (dr == null)
                return null;
            TrademarkInfo model = new TrademarkInfo();
			// Every column is copied only when its text is non-empty, so NULL values leave the
			// model defaults. "onTop" reaches the OnTop column through DataRow's case-insensitive
			// fallback lookup.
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
			if (dr["onTop"].ToString() != "")
				model.OnTop = Convert.ToInt32(dr["onTop"]);
			if (dr["IsElite"].ToString() != "")
				model.IsElite = Convert.ToInt32(dr["IsElite"]);
			if (dr["Hits"].ToString() != "")
				model.Hits = Convert.ToInt32(dr["Hits"]);

            return model;
        }
        /// <summary>
        /// 执行SQL语句
        /// </summary>
        /// <param name="sql">SQL语句</param>
        /// <returns>数据集</returns>
        public DataSet Query(string sql)
        {
            // Runs the caller's SQL verbatim. An empty or null statement returns null.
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
        /// 更新一条数据
        /// </summary>
        /// <param name="model">实体</param>
        /// <param name="filter">条件表达式</param>
        /// <returns>更新的数据行数</returns>
        public int Update(TrademarkInfo model,string filter)
        {
            // A missing filter throws, so the UPDATE always carries a WHERE condition.
            if (string.IsNullOrEmpty(filter))
            {
                throw new Exception("The 'filter' can not be null!");
            }
            int result;
            // All ten columns, including Hits, are overwritten from the model. An edit that leaves
            // Hits at its default also resets the stored count.
            string sql = "update " + tableName + " set  ChannelID=@ChannelID,ProducerID=@ProducerID,TrademarkName=@TrademarkName,TrademarkPhoto=@TrademarkPhoto,TrademarkIntro=@TrademarkIntro,TrademarkType=@TrademarkType,Passed=@Passed	,OnTop=@OnTop,IsElite=@IsElite,Hits=@Hits  where " + filter;
			SqlParameter[] parameters = {
					new SqlParameter("@ChannelID", SqlDbType.Int),
					new SqlParameter("@ProducerID", SqlDbType.Int),
					new SqlParameter("@TrademarkName", SqlDbType.NVarChar),
					new SqlParameter("@TrademarkPhoto", SqlDbType.NVarChar),
					new SqlParameter("@TrademarkIntro", SqlDbType.NVarChar),
					new SqlParameter("@TrademarkType", SqlDbType.Int),
					new SqlParameter("@Passed", SqlDbType.TinyInt),
					new SqlParameter("@OnTop", SqlDbType.TinyInt),
					new SqlParameter("@IsElite", SqlDbType.TinyInt),
					new SqlParameter("@Hits", SqlDbType.Int)};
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
				// Returns the number of rows the filter matched.
				result = Database.ExecuteNonQuery(sql, parameters);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return result;
        }
        #endregion
		/// <summary>
        /// 关键字搜索
        /// </summary>
        public DataSet KeywordsSearch(string field, string keywords)
        {
            // Both inputs are lowercased and passed as NVarChar parameters declared with size 50.
            // The matching itself happens inside the stored procedure, not in this method. A null
            // field or null keywords throws at ToLower.
            SqlParameter[] parameters = {
                                         Database.MakeInParam("@field", SqlDbType.NVarChar,50,field.ToLower()),
                                         Database.MakeInParam("@keywords", SqlDbType.NVarChar,50,keywords.ToLower())
                                      };
            DataSet ds;
            // The procedure name is the raw prefix plus "TrademarkKeywordsSearch", with no default
            // fallback, so a blank prefix calls "TrademarkKeywordsSearch" on its own. The result
            // comes back only through the out DataSet.
            Database.RunProc(configInfo.TablePrefix + "TrademarkKeywordsSearch", parameters,out ds);
            return ds;
        }

    }
}
