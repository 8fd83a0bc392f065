/*
 * Reads and writes producer records in one SQL Server table named from the configured prefix,
 * taking filter text that callers append after "where" for deletes, existence checks and lists.
 * Add and Update build seventeen typed SqlParameter objects and fill their values by array index.
 * The parameter array, the value assignments and the column list in the SQL must therefore keep
 * the same order. GetModel turns one returned DataRow into a ProducerInfo. KeywordsSearch leaves
 * the SQL to a stored procedure reached through Database.RunProc.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using MyShop.Model;

namespace MyShop.SQLServerDAL
{
	/// <summary>
	/// 数据访问类:Producer
	/// </summary>
	public class Producer:MyShop.IDAL.IProducer
	{
		/// <summary>
		/// Supplies TablePrefix both for the table name and for the stored procedure name in
		/// KeywordsSearch.
		/// </summary>
		private ConfigInfo configInfo = new ConfigInfo();
		/// <summary>
		/// Default table name, used when the configured prefix is blank.
		/// </summary>
		private string tableName = "Obsavia_Producers";

		public Producer()
		{
		    // Trim is used only for the test; the prefix is joined as given, so "Shop_" gives
		    // "Shop_Producers".
		    if(!string.IsNullOrEmpty(configInfo.TablePrefix.Trim()))
				tableName = configInfo.TablePrefix + "Producers";
		}


        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(ProducerInfo model)
        {
            // A null model returns -1, the same value Add gives for any failure.
            if (model == null)
            { return -1; }

            int iResult;
            // The new row's identity comes back from the trailing SELECT @@IDENTITY in the same
            // batch, not as an affected-row count.
            string strSql = "insert into " + tableName + "(producerName,producerShortName,producerPhoto,birthDay,address,postcode,phone,fax,email,homePage,producerIntro,lastUseTime,passed,onTop,isElite,hits,producerType) values(@producerName,@producerShortName,@producerPhoto,@birthDay,@address,@postcode,@phone,@fax,@email,@homePage,@producerIntro,@lastUseTime,@passed,@onTop,@isElite,@hits,@producerType) ; SELECT @@IDENTITY  ";
            // These parameters carry only a type and no size; their values are set below by
            // position.
            SqlParameter[] parameters = {
					new SqlParameter("@producerName", SqlDbType.NVarChar),
					new SqlParameter("@producerShortName", SqlDbType.NVarChar),
					new SqlParameter("@producerPhoto", SqlDbType.NVarChar),
					new SqlParameter("@birthDay", SqlDbType.DateTime),
					new SqlParameter("@address", SqlDbType.NVarChar),
					new SqlParameter("@postcode", SqlDbType.NVarChar),
					new SqlParameter("@phone", SqlDbType.NVarChar),
					new SqlParameter("@fax", SqlDbType.NVarChar),
					new SqlParameter("@email", SqlDbType.NVarChar),
					new SqlParameter("@homePage", SqlDbType.NVarChar),
					new SqlParameter("@producerIntro", SqlDbType.NVarChar),
					new SqlParameter("@lastUseTime", SqlDbType.DateTime),
					new SqlParameter("@passed", SqlDbType.SmallInt),
					new SqlParameter("@onTop", SqlDbType.SmallInt),
					new SqlParameter("@isElite", SqlDbType.SmallInt),
					new SqlParameter("@hits", SqlDbType.Int),
					new SqlParameter("@producerType", SqlDbType.SmallInt)};

            // Index i must match the i-th parameter declared above. Moving a parameter without
            // moving its assignment binds a value to the wrong column; for example, swapping 6 and
            // 7 would store the phone number in fax.
            parameters[0].Value = model.producerName;
            parameters[1].Value = model.producerShortName;
            parameters[2].Value = model.producerPhoto;
            // birthDay is bound to a DateTime parameter, while GetModel reads the same column back
            // into the model as text.
            parameters[3].Value = model.birthDay;
            parameters[4].Value = model.address;
            parameters[5].Value = model.postcode;
            parameters[6].Value = model.phone;
            parameters[7].Value = model.fax;
            parameters[8].Value = model.email;
            parameters[9].Value = model.homePage;
            parameters[10].Value = model.producerIntro;
            parameters[11].Value = model.lastUseTime;
            parameters[12].Value = model.passed;
            parameters[13].Value = model.onTop;
            parameters[14].Value = model.isElite;
            parameters[15].Value = model.hits;
            parameters[16].Value = model.producerType;

            try
            {
                // Row 0, column 0 of the first table is the identity. Any exception during the
                // batch or the read is caught and becomes -1.
                iResult = Convert.ToInt32(Database.ExecuteDataSet(strSql,parameters).Tables[0].Rows[0][0]);
            }
            catch 
            {
                iResult = -1;
            }
            return iResult;
        }

        /// <summary>
		/// 删除一条记录
		/// </summary>
		public int Delete(string filter)
		{
		    int iResult = -1;
		    string strSql = "delete from " + tableName;
		    
		    // A null filter throws NullReferenceException at Trim, and a blank one leaves no where
		    // clause, so every producer row is deleted.
		    if(!string.IsNullOrEmpty(filter.Trim()))
		    {
		        strSql = strSql + "  where  " + filter;
		    }
		    try
		    {
		        iResult =  Database.ExecuteNonQuery(strSql);
		    }
		    catch (Exception ee)
		    {
		        throw ee;
		    }

            return iResult;
		}

		/// <summary>
		/// 判断是否存在该记录
		/// </summary>
		public bool Exist(string filter)
		{
		    bool bResult = false;
		    string strSql = "select * from " + tableName;
		    DataSet ds;
		 
		    // Here Exist also trims, so a null filter throws while a blank one checks the whole
		    // table.
		    if(!string.IsNullOrEmpty(filter.Trim()))
		    {
		        strSql = strSql + "  where  " + filter;
		    }

		    try
		    {
                ds = Database.ExecuteDataSet(strSql);

		        // True as soon as the query returns any row; all matching rows are loaded to
		        // decide it.
		        if(ds.Tables[0].Rows.Count > 0)
		        {
		            bResult = true;
                }
		    }
		    catch (Exception ee)
		    {
		        throw ee;
		    }

            return bResult;
		}

		/// <summary>
		/// 获取数据集
		/// </summary>
		public DataSet GetDataSet()
		{
            // Every row of the table, unordered.
            string strSql = "select * from " + tableName;
            DataSet ds = new DataSet();

            try
            {
                ds = Database.ExecuteDataSet(strSql);
            }
            catch (Exception ee)
            {
                throw ee;
            }

            return ds;
		}

		public DataSet GetDataSet(string filter)
		{
		    // A null or empty filter gives null, not an empty DataSet, so callers must check the
		    // result.
		    if(string.IsNullOrEmpty(filter))
		        return null;
		        
            // The filter follows "where" word for word, so it may carry an order by clause.
            string strSql = "select * from " + tableName +  " where " + filter ;
		    
		    DataSet ds = new DataSet();
		    
		    try
		    {
                ds = Database.ExecuteDataSet(strSql);
		    }
		    catch (Exception ee)
		    {
		        throw ee;
		    }
            return ds;
		}

        public ProducerInfo GetModel(DataRow dr)
        {
            // Each column is copied only when its text is non-empty, so DBNull values, whose
            // ToString is empty, leave ProducerInfo's defaults. birthDay and lastUseTime end up as
            // text in the current culture's format. passed, onTop, isElite, hits and producerType
            // go through Convert.ToInt32. A column missing from the row makes the indexer throw.
            if(dr == null) return null;
            ProducerInfo model = new ProducerInfo();
            if(dr["producerId"].ToString() != "")
                model.producerId = Convert.ToInt32(dr["producerId"]);
            if(dr["producerName"].ToString() != "")
                model.producerName = dr["producerName"].ToString();
            if(dr["producerShortName"].ToString() != "")
                model.producerShortName = dr["producerShortName"].ToString();
            if(dr["producerPhoto"].ToString() != "")
                model.producerPhoto =dr["producerPhoto"].ToString();
            if(dr["birthDay"].ToString() != "")
                model.birthDay = dr["birthDay"].ToString();
            if(dr["address"].ToString() != "")
                model.address = dr["address"].ToString();
            if(dr["postcode"].ToString() != "")
                model.postcode = dr["postcode"].ToString();
            if(dr["phone"].ToString() != "")
                model.phone = dr["phone"].ToString();
            if(dr["fax"].ToString() != "")
                model.fax = dr["fax"].ToString();
            if(dr["email"].ToString() != "")
                model.email = dr["email"].ToString();
            if(dr["homePage"].ToString() != "")
                model.homePage = dr["homePage"].ToString();
            if(dr["producerIntro"].ToString() != "")
                model.producerIntro = dr["producerIntro"].ToString();
            if(dr["lastUseTime"].ToString() != "")
                model.lastUseTime = dr["lastUseTime"].ToString();
            if(dr["passed"].ToString() != "")
                model.passed = Convert.ToInt32(dr["passed"]);
            if(dr["onTop"].ToString() != "")
                model.onTop = Convert.ToInt32(dr["onTop"]);
            if(dr["isElite"].ToString() != "")
                model.isElite = Convert.ToInt32(dr["isElite"]);
            if(dr["hits"].ToString() != "")
                model.hits = Convert.ToInt32(dr["hits"]);
            if(dr["producerType"].ToString() != "")
                model.producerType = Convert.ToInt32(dr["producerType"]);
            return model;
        }

        /// <summary>
        /// SQL语句查询
        /// </summary>
        public DataSet Query(string sql)
        {
            // Runs the caller's SQL unchanged; null or empty returns null.
            if (string.IsNullOrEmpty(sql))
                return null;
            DataSet ds = new DataSet();
            try
            {
                ds = Database.ExecuteDataSet(sql);
            }
            catch (Exception ee)
            {
                throw ee;
            }
            return ds;
        }
        
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public int Update(ProducerInfo model, string filter)
		{		    
		    // A filter is required, so Update never runs without a where clause.
		    if (string.IsNullOrEmpty(filter))
		    {
		        throw new Exception("The 'filter' can not be null!");
		    }
            int iResult = -1;
		    // Each of the seventeen columns gets "name=@name", so every field, hits included, is
		    // overwritten from the model. Updating from a model read earlier writes back its older
		    // hits count.
		    string strSql = "update " + tableName + " set " + 
                " " + "producerName=@producerName"+
			    "," + "producerShortName=@producerShortName"+
			    "," + "producerPhoto=@producerPhoto"+
			    "," + "birthDay=@birthDay"+
			    "," + "address=@address"+
			    "," + "postcode=@postcode"+
			    "," + "phone=@phone"+
			    "," + "fax=@fax"+
			    "," + "email=@email"+
			    "," + "homePage=@homePage"+
			    "," + "producerIntro=@producerIntro"+
			    "," + "lastUseTime=@lastUseTime"+
			    "," + "passed=@passed"+
			    "," + "onTop=@onTop"+
			    "," + "isElite=@isElite"+
			    "," + "hits=@hits"+
			    "," + "producerType=@producerType" +
                " "  + " where " + filter;

            SqlParameter[] parameters = {
					new SqlParameter("@producerName", SqlDbType.NVarChar),
					new SqlParameter("@producerShortName", SqlDbType.NVarChar),
					new SqlParameter("@producerPhoto", SqlDbType.NVarChar),
					new SqlParameter("@birthDay", SqlDbType.DateTime),
					new SqlParameter("@address", SqlDbType.NVarChar),
					new SqlParameter("@postcode", SqlDbType.NVarChar),
					new SqlParameter("@phone", SqlDbType.NVarChar),
					new SqlParameter("@fax", SqlDbType.NVarChar),
					new SqlParameter("@email", SqlDbType.NVarChar),
					new SqlParameter("@homePage", SqlDbType.NVarChar),
					new SqlParameter("@producerIntro", SqlDbType.NVarChar),
					new SqlParameter("@lastUseTime", SqlDbType.DateTime),
					new SqlParameter("@passed", SqlDbType.SmallInt),
					new SqlParameter("@onTop", SqlDbType.SmallInt),
					new SqlParameter("@isElite", SqlDbType.SmallInt),
					new SqlParameter("@hits", SqlDbType.Int),
					new SqlParameter("@producerType", SqlDbType.SmallInt)};
            // Same positional binding as Add: the index order must match both the declared
            // parameters and the set clauses above.
            parameters[0].Value = model.producerName;
            parameters[1].Value = model.producerShortName;
            parameters[2].Value = model.producerPhoto;
            parameters[3].Value = model.birthDay;
            parameters[4].Value = model.address;
            parameters[5].Value = model.postcode;
            parameters[6].Value = model.phone;
            parameters[7].Value = model.fax;
            parameters[8].Value = model.email;
            parameters[9].Value = model.homePage;
            parameters[10].Value = model.producerIntro;
            parameters[11].Value = model.lastUseTime;
            parameters[12].Value = model.passed;
            parameters[13].Value = model.onTop;
            parameters[14].Value = model.isElite;
            parameters[15].Value = model.hits;
            parameters[16].Value = model.producerType;

            try
            {
                // Database.ExecuteNonQuery's result for the update is passed back unchanged.
                iResult =  Database.ExecuteNonQuery(strSql,parameters);
            }
            catch (Exception ee)
            {
                throw ee;
            }
            return iResult;
		}
        

        /// <summary>
        /// 厂商关键字搜索
        /// </summary>
        /// <param name="field">字段名称</param>
        /// <param name="keywords">关键字</param>
        /// <returns>DataSet</returns>
        public DataSet KeywordsSearch(string field, string keywords)
        {
            // field and keywords are lower-cased before binding, so a null for either throws
            // NullReferenceException here, before the procedure is called.
            SqlParameter[] parameters = {
                Database.MakeInParam("@field", SqlDbType.NVarChar, 50, field.ToLower()),
                Database.MakeInParam("@keywords", SqlDbType.NVarChar, 50, keywords.ToLower())
			};
            DataSet ds;
            // The procedure name is TablePrefix plus "ProducerKeywordsSearch" with no fallback
            // like tableName's, so a blank prefix calls plain "ProducerKeywordsSearch". The rows
            // come back through the out DataSet.
            Database.RunProc(configInfo.TablePrefix + "ProducerKeywordsSearch", parameters, out ds);
            return ds;
        }		




	}

}
