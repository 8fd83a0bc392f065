/*
 * Reads and writes announcement rows in an Access database through OLE DB. Each instance fixes its
 * table name once, in the constructor. Every method then builds SQL text against that name and
 * hands it to the shared Database helper. Add and Update send row values as parameters. Delete,
 * Exist and the filtered GetDataSet append condition text written by the caller after "where",
 * unchanged. QuickSearch, KeywordsSearch and GetList each compose such a condition, usually with a
 * trailing order by, and route it through GetDataSet(string); GetModel turns one returned DataRow
 * into an AnnounceInfo.
 */
using System;
using System.Data;
using System.Data.OleDb;
using MyShop.Model;

namespace MyShop.AccessDAL
{
    /// <summary>
    /// 数据层实现(支持Microsoft Access数据库)
    /// </summary> 
    public class Announce : MyShop.IDAL.IAnnounce	
    {

        /// <summary>
        /// Read only in the constructor; TablePrefix must not be null, because Trim is called on
        /// it.
        /// </summary>
        ConfigInfo configInfo = new ConfigInfo();
        /// <summary>
        /// Kept when the configured prefix is blank after trimming; a prefix such as "Shop_"
        /// instead gives "Shop_Announce", with the prefix joined untrimmed.
        /// </summary>
        string tableName = "Obsavia_Announce";
        #region 构造函数
        public Announce()
        { 
            if (!string.IsNullOrEmpty(configInfo.TablePrefix.Trim())) //如果有表前缀
                tableName = configInfo.TablePrefix + "Announce"; //增加表前缀参数
           
        }
        #endregion
		#region IAnnounce 成员
		///<summary>
		/// 增加
		///</summary>
		public int Add(MyShop.Model.AnnounceInfo model)
		{ 
            if (model == null)
            {
                // A null model returns 0 without any database call, whereas the Add methods of the
                // other tables here return -1.
                return 0;
            }
            string strSql = "insert into " + this.tableName + "(title,content,author,addTime,isSelected,outTime) values(@title,@content,@author,@addTime,@isSelected,@outTime) ";
            // The OLE DB provider for Access binds parameters by position, not by name, so this
            // array must list them in the same order as the placeholders in the insert text;
            // Update depends on the same rule.
            OleDbParameter[] parameters = {
				new OleDbParameter("@title",OleDbType.VarWChar),
				new OleDbParameter("@content",OleDbType.VarWChar),
				new OleDbParameter("@author",OleDbType.VarWChar),
				new OleDbParameter("@addTime",OleDbType.Date),
				new OleDbParameter("@isSelected",OleDbType.VarWChar),
				new OleDbParameter("@outTime",OleDbType.VarWChar)};
            parameters[0].Value = model.Title;
            parameters[1].Value = model.Content;
            parameters[2].Value = model.Author;
            parameters[3].Value = model.AddTime;
            parameters[4].Value = model.IsSelected;
            parameters[5].Value = model.OutTime;
            int result = 0;
            try
            {
                // The value returned is the one the helper writes to the out parameter, not the
                // helper's own return value.
                Database.ExecuteNonQuery(CommandType.Text, out result,strSql, parameters);
            }
            catch (Exception e) {
                throw e;
            }
            return result;
		}

		///<summary>
		/// 更新
		///</summary>
		public int Update(MyShop.Model.AnnounceInfo model,string filter) { 
            // Refusing an empty filter keeps this method from issuing an update with no where
            // clause, which would overwrite every row.
            if (string.IsNullOrEmpty(filter))
            {
                throw new Exception("The 'filter' can not be null!");
            }

            int ret;

            // The filter is appended as it stands, so it must be a complete Access SQL condition
            // such as "id=5".
            string strSql = "update " + this.tableName + " set title=@title,content=@content,author=@author,addTime=@addTime,isSelected=@isSelected,outTime=@outTime  where " + filter ;
			OleDbParameter[] parameters = {
				new OleDbParameter("@title",OleDbType.VarWChar),
				new OleDbParameter("@content",OleDbType.VarWChar),
				new OleDbParameter("@author",OleDbType.VarWChar),
				new OleDbParameter("@addTime",OleDbType.Date),
				new OleDbParameter("@isSelected",OleDbType.VarWChar),
				new OleDbParameter("@outTime",OleDbType.VarWChar)};
			parameters[0].Value = model.Title;
			parameters[1].Value = model.Content;
			parameters[2].Value = model.Author;
			parameters[3].Value = model.AddTime;
			parameters[4].Value = model.IsSelected;
			parameters[5].Value = model.OutTime;

            try
            {
                ret = Database.ExecuteNonQuery(strSql, parameters);
            }
            catch (Exception e)
            {
                throw e;
            }
            return ret;
        }

		///<summary>
		/// 删除
		///</summary>
		public int Delete(string  filter) { 
            int result = -1;

            string strSql = "delete from " + this.tableName;
            // filter must not be null, because Trim runs before the check; an empty or all-blank
            // filter deletes every row of the table.
            if (!string.IsNullOrEmpty(filter.Trim()))
            {
                strSql += "  where  " + filter;
            }

            try
            {
                result = Database.ExecuteNonQuery(strSql);
            }
            catch (Exception e)
            {
                throw e;
            }
            return result;
        }

		///<summary>
		/// 判断是否存在
		///</summary>
		public bool Exist(string filter)
		{ 
			bool retValue = false;

            string strSql = "select * from " + this.tableName;
            DataSet ds;
            // No Trim here, so a null or empty filter is accepted and simply asks whether the
            // table holds any row at all.
            if (!string.IsNullOrEmpty(filter))
            {
                strSql += "  where  " + filter;
            }

            try
            {
                ds = Database.ExecuteDataSet(strSql);
                // All matching rows are read, and the result is true when the first table holds at
                // least one of them.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    retValue = true;
                }
            }
            catch (Exception e) {
                throw e;
            }
            return retValue; 

        }

		///<summary>
		/// 取得记录集
		///</summary>
		public DataSet GetDataSet() { 
            string strSql = "select * from " + this.tableName;

            DataSet ds = new DataSet();

            try
            {
                ds = Database.ExecuteDataSet(strSql);
            }
            catch (Exception e)
            {
                throw e;
            }
            return ds;
		}

		///<summary>
		/// 取得记录集(按类型)
		///</summary>
		public DataSet GetDataSet(string filter) {
            // Returns null, not an empty DataSet, for a null or empty filter, so callers must
            // check for null; the filter may end with an order by, which the search methods below
            // rely on.
            if (string.IsNullOrEmpty(filter)) return null;

            string strSql = "select * from " + this.tableName + " where " + filter;

            DataSet ds = new DataSet();

            try
            {
                ds = Database.ExecuteDataSet(strSql);
            }
            catch (Exception e)
            {
                throw e;
            }
            return ds;
		}

		///<summary>
		/// 返回实例
		///</summary>
		public MyShop.Model.AnnounceInfo GetModel( DataRow dr)
		{ 
            if (dr == null) return null;

			MyShop.Model.AnnounceInfo model=new MyShop.Model.AnnounceInfo(); 
  
			// Each column is read only when its string form is non-empty; DBNull converts to an
			// empty string, so null columns leave the model's default. The row must contain all
			// seven columns, or the indexer throws.
			if(dr["id"].ToString()!="") model.Id = Convert.ToInt32(dr["id"].ToString());
			if(dr["title"].ToString()!="") model.Title = dr["title"].ToString();
			if(dr["content"].ToString()!="") model.Content = dr["content"].ToString();
			if(dr["author"].ToString()!="") model.Author = dr["author"].ToString();
			// AddTime is stored as the date's string form in the current culture's format.
			if(dr["addTime"].ToString()!="") model.AddTime = dr["addTime"].ToString();
			if(dr["isSelected"].ToString()!="") model.IsSelected = Convert.ToInt32(dr["isSelected"].ToString());
			if(dr["outTime"].ToString()!="") model.OutTime = Convert.ToInt32(dr["outTime"].ToString());
 
			return model;
		}

		///<summary>
		/// 执行查询语句
		///</summary>
		public DataSet Query(string sql) {
            // As with GetDataSet(string), null or empty SQL gives null; any other text runs
            // unchanged.
            if (string.IsNullOrEmpty(sql)) return null;

            DataSet ds = new DataSet();
            try
            {
                ds = Database.ExecuteDataSet(sql);
            }
            catch (Exception e)
            {
                throw e;
            }
            return ds;
		}

		#endregion
		#region 成员方法

        /// <summary>
        /// 快速搜索
        /// </summary>
        public DataSet QuickSearch(int searchType)
        {
             string strWhere ;

            // Access DateDiff counts calendar boundaries crossed, not elapsed time. The last day
            // of one month and the first day of the next differ by 1 in 'm', so "= 0" means the
            // same calendar day, week or month as now.
            switch (searchType)
            {
                case 1:   //置顶
                    strWhere = " [IsSelected] = 1 order by Id Desc";
                    break;
                case 2:   //今天
                    strWhere = " DateDiff('d',addTime,now()) = 0  order by Id Desc ";
                    break;
                case 3:   //本周
                    strWhere = " DateDiff('ww',addTime,now()) = 0  order by Id Desc ";
                    break;
                case 4:   //本月
                    strWhere = "  DateDiff('m',addTime,now()) = 0 order by Id Desc ";
                    break;
                case 5:   //最近3月
                    strWhere = "  DateDiff('m',addTime,now()) <= 3 order by Id Desc ";
                    break;
                // Any searchType outside 1 to 5, including 0 and negative values, lands here.
                default:  //3月前
                    strWhere = "  DateDiff('m',addTime,now()) > 3  order by Id Desc";
                    break;
            } 
            return  GetDataSet(strWhere);
        }

        /// <summary>
        /// 关键字搜索
        /// </summary>
        public DataSet KeywordsSearch(string field, string keywords)
        {
            // Doubling each single quote keeps the keyword inside the SQL string literal, so it's
            // becomes it''s. A null keyword becomes empty and gives like '%%', which matches every
            // non-null value of the field.
            string safeKeywords = (keywords ?? "").Replace("'", "''");
            // The field name goes through QuoteFieldName, which throws ArgumentException for any
            // name it rejects.
            string strWhere =" "+QuoteFieldName(field)+" like '%"+ safeKeywords+"%'  order by Id Desc";
            return GetDataSet(strWhere);
        }

        /// <summary>
        /// 校验字段名并加方括号
        /// </summary>
        private static string QuoteFieldName(string field)
        {
            // "[title]" loses its outer brackets and "title" stays as is; both come back as
            // "[title]". A two-character "[]" is not stripped, so it then fails the character
            // check.
            string name = (field ?? "").Trim();
            if (name.Length > 2 && name.StartsWith("[") && name.EndsWith("]"))
                name = name.Substring(1, name.Length - 2);
            if (name.Length == 0)
                throw new ArgumentException("Invalid field name.", "field");
            foreach (char c in name)
            {
                // Only letters, digits and underscores pass, so spaces, dots, quotes or inner
                // brackets make the name invalid; char.IsLetterOrDigit also accepts non-Latin
                // letters.
                if (!char.IsLetterOrDigit(c) && c != '_')
                    throw new ArgumentException("Invalid field name.", "field");
            }
            return "[" + name + "]";
        }

		///<summary>
		/// 得到滚动公告列表
		///</summary>
		public DataSet GetList()
		{
			// outTime holds a day count: a row added 3 days ago with outTime 5 gives 3 < 5 and is
			// listed, and it drops out once DateDiff reaches 5. Rows come in ascending Id order.
			return GetDataSet(" DateDiff('d',addTime,now()) < [outTime]   Order by  [Id]  ");
		}

		#endregion 
    }
}
