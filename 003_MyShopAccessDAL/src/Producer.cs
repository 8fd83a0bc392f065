/*
 * Stores and fetches producer records in an OLE DB table for the IProducer contract. It follows
 * the same pattern as the category accessor: the constructor settles the table name from
 * ConfigInfo, SQL strings are built around that name, and the static Database helper runs them.
 * Add and Update bind seventeen columns positionally. The filter-taking methods splice the
 * caller's condition text into WHERE, and GetModel maps a row back into ProducerInfo.
 * KeywordsSearch sits outside the interface region and is the only member that passes user text as
 * a parameter instead of SQL.
 */
using System;
using System.Data;
using System.Data.OleDb;
using MyShop.IDAL;
using MyShop.Model;

namespace MyShop.AccessDAL
{
    public class Producer : IProducer
    {
        /// <summary>
        /// Read only once, in the constructor, for its TablePrefix.
        /// </summary>
        private ConfigInfo configInfo=new ConfigInfo();
		/// <summary>
		/// Default name used when the configured prefix is blank.
		/// </summary>
		private string tableName="Obsavia_Producers";
		/// <summary>
		/// A non-blank prefix replaces the default, e.g. "Shop_" gives "Shop_Producers".
		/// </summary>
		public Producer()
		{
            //表名
            if(!string.IsNullOrEmpty(configInfo.TablePrefix.Trim())) 
				this.tableName=configInfo.TablePrefix+"Producers";
		}

        #region IProducer 成员

        /// <summary>
        /// Inserts one producer; producerId is left for the database to assign. A null model
        /// returns 0 here, whereas the category Add returns -1 for the same case.
        /// </summary>
        public int Add(ProducerInfo model)
        {
            if (model == null)
            {
                return 0;
            }

            string strSql = "insert into " + tableName + "(producerName,producerShortName,producerPhoto,birthDay,address,postcode,phone,fax,email,homePage,producerIntro,lastUseTime,passed,onTop,isElite,hits,producerType) " +
                              "values(@producerName,@producerShortName,@producerPhoto,@birthDay,@address,@postcode,@phone,@fax,@email,@homePage,@producerIntro,@lastUseTime,@passed,@onTop,@isElite,@hits,@producerType) ";
            // Order must match the VALUES list exactly, because OLE DB ignores parameter names and
            // binds by position. For instance, swapping phone and fax here would store each value
            // in the other's column.
            OleDbParameter[] parameters =  new OleDbParameter[]{
				new OleDbParameter("@producerName",OleDbType.VarWChar),
				new OleDbParameter("@producerShortName",OleDbType.VarWChar),
				new OleDbParameter("@producerPhoto", OleDbType.VarWChar),
				new OleDbParameter("@birthDay", OleDbType.Date),
				new OleDbParameter("@address",OleDbType.VarWChar),
				new OleDbParameter("@postcode", OleDbType.VarWChar),
				new OleDbParameter("@phone", OleDbType.VarWChar),
                new OleDbParameter("@fax", OleDbType.VarWChar),
                new OleDbParameter("@email", OleDbType.VarWChar),
                new OleDbParameter("@homePage", OleDbType.VarWChar),
				new OleDbParameter("@producerIntro", OleDbType.VarWChar),
                new OleDbParameter("@lastUseTime", OleDbType.Date),
                new OleDbParameter("@passed", OleDbType.Integer),
                new OleDbParameter("@onTop", OleDbType.Integer),
				new OleDbParameter("@isElite", OleDbType.Integer),
                new OleDbParameter("@hits", OleDbType.Integer),
                new OleDbParameter("@producerType", OleDbType.Integer)};

            parameters[0].Value = model.producerName;
            parameters[1].Value = model.producerShortName;
            parameters[2].Value = model.producerPhoto;
            // birthDay and lastUseTime are bound as OleDbType.Date, so their values must be
            // convertible to a date by the provider.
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
           
            int result = 0;

            try
            {
                // result is filled through the out argument of this overload.
                Database.ExecuteNonQuery(CommandType.Text, out result, strSql, parameters);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return result;
        }

        /// <summary>
        /// Removes rows matching the raw condition text; an empty or whitespace-only filter removes
        /// every producer. The filter is trimmed only for the emptiness test, not in the SQL.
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
        /// Unlike the category version, the filter is trimmed before the emptiness test, so a
        /// whitespace-only filter checks the whole table instead of producing an empty WHERE.
        /// </summary>
        public bool Exist(string filter)
        {
            bool result = false;

            string strSql = "select * from " + tableName;

            if (!string.IsNullOrEmpty(filter.Trim()))
            {
                strSql += "  where  " + filter;
            }

            try
            {

                DataSet ds = Database.ExecuteDataSet(strSql);

                // True as soon as any row comes back; the rows themselves are discarded.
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
        /// Returns the entire table with all columns.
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
        /// A null or empty filter returns null, not the full table.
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
        /// Maps one row to ProducerInfo; every column named below must exist in the row. DBNull and
        /// empty strings both print as empty text, so those cells are skipped and the property
        /// keeps its default.
        /// </summary>
        public ProducerInfo GetModel(DataRow dr)
        {
            if (dr == null)
                return null;

            ProducerInfo model = new ProducerInfo();

            if (dr["producerId"].ToString() != "")
                model.producerId = Convert.ToInt32(dr["producerId"]);

            if (dr["producerName"].ToString() != "")
                model.producerName = dr["producerName"].ToString();

            if (dr["producerShortName"].ToString() != "")
                model.producerShortName = dr["producerShortName"].ToString();

            if (dr["producerPhoto"].ToString() != "")
                model.producerPhoto = dr["producerPhoto"].ToString();

            // The two date columns are kept as the text form of the cell, so for DateTime values
            // the format follows the current culture rather than a fixed layout.
            if (dr["birthDay"].ToString() != "")
                model.birthDay = dr["birthDay"].ToString();

            if (dr["address"].ToString() != "")
                model.address = dr["address"].ToString();

            if (dr["postcode"].ToString() != "")
                model.postcode = dr["postcode"].ToString();

            if (dr["phone"].ToString() != "")
                model.phone = dr["phone"].ToString();

            if (dr["fax"].ToString() != "")
                model.fax = dr["fax"].ToString();

            if (dr["email"].ToString() != "")
                model.email = dr["email"].ToString();

            if (dr["homePage"].ToString() != "")
                model.homePage = dr["homePage"].ToString();

            if (dr["producerIntro"].ToString() != "")
                model.producerIntro = dr["producerIntro"].ToString();

            if (dr["lastUseTime"].ToString() != "")
                model.lastUseTime = dr["lastUseTime"].ToString();

            // Flag and counter columns go through Convert.ToInt32, so a non-numeric cell throws
            // FormatException.
            if (dr["passed"].ToString() != "")
                model.passed = Convert.ToInt32(dr["passed"]);

            if (dr["onTop"].ToString() != "")
                model.onTop = Convert.ToInt32(dr["onTop"]);

            if (dr["isElite"].ToString() != "")
                model.isElite = Convert.ToInt32(dr["isElite"]);

            if (dr["hits"].ToString() != "")
                model.hits = Convert.ToInt32(dr["hits"]);

            if (dr["producerType"].ToString() != "")
                model.producerType = Convert.ToInt32(dr["producerType"]);


            return model;
        }

        /// <summary>
        /// Executes any SQL text unchanged, so it is not limited to this table; empty input returns
        /// null.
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
        /// Rewrites all seventeen writable columns on rows matching filter, including hits and
        /// lastUseTime. A caller changing one field must therefore load the others first, or they
        /// are overwritten with the model's current values. An empty filter throws before any SQL
        /// runs.
        /// </summary>
        public int Update(ProducerInfo model, string filter)
        {
            if (string.IsNullOrEmpty(filter))
            {
                throw new Exception("The 'filter' can not be null!");
            }

            int result;
            string strSql = "update " + tableName + " set "   +
                " producerName=@producerName,producerShortName=@producerShortName,producerPhoto=@producerPhoto,birthDay=@birthDay"  +
                ",address=@address,postcode=@postcode,phone=@phone,fax=@fax,email=@email,homePage=@homePage,producerIntro=@producerIntro,lastUseTime=@lastUseTime,passed=@passed,onTop=@onTop,isElite=@isElite,hits=@hits,producerType=@producerType  where " + filter;

            // Same positional order as the SET clause above.
            OleDbParameter[] parameters =  new OleDbParameter[]{
				new OleDbParameter("@producerName",OleDbType.VarWChar),
				new OleDbParameter("@producerShortName",OleDbType.VarWChar),
				new OleDbParameter("@producerPhoto", OleDbType.VarWChar),
				new OleDbParameter("@birthDay", OleDbType.Date),
				new OleDbParameter("@address",OleDbType.VarWChar),
				new OleDbParameter("@postcode", OleDbType.VarWChar),
				new OleDbParameter("@phone", OleDbType.VarWChar),
                new OleDbParameter("@fax", OleDbType.VarWChar),
                new OleDbParameter("@email", OleDbType.VarWChar),
                new OleDbParameter("@homePage", OleDbType.VarWChar),
				new OleDbParameter("@producerIntro", OleDbType.VarWChar),
                new OleDbParameter("@lastUseTime", OleDbType.Date),
                new OleDbParameter("@passed", OleDbType.Integer),
                new OleDbParameter("@onTop", OleDbType.Integer),
				new OleDbParameter("@isElite", OleDbType.Integer),
                new OleDbParameter("@hits", OleDbType.Integer),
                new OleDbParameter("@producerType", OleDbType.Integer)};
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
                // The return value comes straight from Database.ExecuteNonQuery.
                result = Database.ExecuteNonQuery(strSql, parameters);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return result;
        }

        #endregion

        /// <summary>
        /// Finds producers whose chosen column contains the keywords, highest producerId first.
        /// Both inputs are lowercased, and the keyword is wrapped in % so it matches anywhere in
        /// the value, e.g. "Red" becomes "%red%".
        /// </summary>
        public DataSet KeywordsSearch(string field, string keywords)//关键字搜索
        {
            // Database.MakeInParam is given a size of 50 for this parameter, and the value
            // includes the two added % characters.
            OleDbParameter[] parameters = new OleDbParameter[]{
			 Database.MakeInParam("@keywords", OleDbType.VarWChar, 50, "%" + keywords.ToLower() + "%")
			 };
            // A column name cannot be a parameter, so it is placed inside square brackets with
            // each ] doubled. A field of a]b becomes [a]]b], which keeps the name a single
            // bracketed identifier.
            string strSql = @"Select * From " + tableName + @" where  [" + field.ToLower().Replace("]", "]]") + @"] like @keywords   order by [producerId] Desc   ";
            // This overload takes the parameter array along with the SQL; the DataSet is returned
            // as received, with no null check.
            DataSet ds = Database.ExecuteDataSet(strSql, parameters);
            return ds;
        }
    }
}
