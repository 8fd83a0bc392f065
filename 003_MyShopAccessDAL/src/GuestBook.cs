/*
 * Stores and reads guest book messages in an Access table through OLE DB, with every command run
 * by the shared Database helper. The constructor sets the table name. Add and Update bind ten
 * columns as positional parameters built by Database.MakeInParam, and GetModel rebuilds a
 * GuestBookInfo from one row. The search methods only build WHERE fragments, each ending in its
 * own ORDER BY GuestId DESC. They hand these to GetDataSet(filter), which appends them after
 * WHERE. QuickSearch picks a fixed condition by number, KeywordsSearch builds a LIKE test on an
 * approved column, and GetPassedList lists approved messages.
 */
using System;
using System.Data;
using System.Data.OleDb;
using MyShop.IDAL;
using MyShop.Model;

namespace MyShop.AccessDAL
{
    /// <summary>
    /// GuestBookManage 的摘要说明
    /// </summary>
    public class GuestBook : IGuestBook
    {
        ConfigInfo configInfo = new ConfigInfo();
        private string tableName = "Obsavia_GuestBook";
        /// <summary>
        /// Columns that KeywordsSearch accepts; GetSearchField returns the spelling used here,
        /// wrapped in brackets.
        /// </summary>
        private static readonly string[] searchFields = { "GuestId", "GuestName", "content", "QQ", "Email", "HomePage", "LeaveTime", "Reply", "Gender", "IsPassed", "Face" };
        /// <summary>
        /// 数据访问类:GuestBook
        /// </summary>
        public GuestBook()
        {
            // A nonblank prefix replaces the default name; for example, Shop_ gives
            // Shop_GuestBook.
            if (!string.IsNullOrEmpty(configInfo.TablePrefix.Trim()))
                tableName = configInfo.TablePrefix + "GuestBook";
        }
        #region  BasicMethod

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(GuestBookInfo model)
        {
            // Unlike the Add methods of the other data classes, a null model gives -1 here.
            if (model == null)
                return -1;
            string strSql = "insert into "+tableName+"";
            strSql += "(GuestName,content,QQ,Email,HomePage,LeaveTime,Reply,Gender,IsPassed,Face)";
            strSql += " values";
            strSql += "(@GuestName,@content,@QQ,@Email,@HomePage,@LeaveTime,@Reply,@Gender,@IsPassed,@Face)   ";
            // Each entry pairs a placeholder with its model value. OLE DB binds them by position,
            // so this order must match the column list above.
            OleDbParameter[] arrayParameter = {
					Database.MakeInParam("@GuestName", OleDbType.VarWChar,16, model.GuestName),
					Database.MakeInParam("@content", OleDbType.VarWChar,0, model.content),
					Database.MakeInParam("@QQ", OleDbType.VarWChar,50, model.QQ),
                    Database.MakeInParam("@Email", OleDbType.VarWChar, 255, model.Email),
                    Database.MakeInParam("@HomePage", OleDbType.VarWChar, 50, model.HomePage),
                    Database.MakeInParam("@LeaveTime", OleDbType.DBTimeStamp, 255, model.LeaveTime),
                    Database.MakeInParam("@Reply", OleDbType.VarWChar, 0, model.Reply),
                    Database.MakeInParam("@Gender", OleDbType.UnsignedTinyInt, 255, model.Gender),
                    Database.MakeInParam("@IsPassed", OleDbType.UnsignedTinyInt, 4, model.IsPassed),
                    Database.MakeInParam("@Face", OleDbType.UnsignedTinyInt, 4, model.Face)
                    };
            int result = 0;
            try
            {
                // The result comes from the out argument of this overload.
                Database.ExecuteNonQuery(CommandType.Text, out result, strSql, arrayParameter);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return result;
        }

        /// <summary>
        /// 删除一条数据
        /// <param name="filter">条件字符串,用like过滤</param>
        /// </summary>
        public int Delete(string filter)
        {
            int result = -1;
            string strSql = "delete from " + tableName;
            // filter must not be null, because Trim is called on it. A blank filter adds no WHERE
            // clause, so every message in the table is removed.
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
        /// 是否存在
        ///</summary>
        public bool Exist(string filter)
        {
            bool result = false;
            string strSql = "select * from " + tableName;
            // A null or empty filter tests whether the table holds any row at all; only the first
            // result table is inspected.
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
        /// 获得数据列表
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
        /// 获得数据列表
        /// </summary>
        public DataSet GetDataSet(string filter)
        {
            if (String.IsNullOrEmpty(filter))
                return null;
            // The search methods below always pass a nonempty fragment, so they reach this line
            // and never get the null result returned for an empty filter.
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
        /// <param name="dr">数据源记录</param>
        /// </summary>
        public GuestBookInfo GetModel(DataRow dr)
        {
            if (dr == null)
                return null;
            GuestBookInfo model = new GuestBookInfo();

            // DBNull columns read as empty strings and are skipped, so the model keeps its
            // defaults for them.
            if (dr["GuestId"].ToString() != "")
                model.GuestId = Convert.ToInt32(dr["GuestId"]);
            if (dr["GuestName"].ToString() != "")
                model.GuestName = dr["GuestName"].ToString();
            if (dr["content"].ToString() != "")
                model.content = dr["content"].ToString();
            if (dr["QQ"].ToString() != "")
                model.QQ = (dr["QQ"]).ToString();
            if (dr["Email"].ToString() != "")
                model.Email = (dr["Email"]).ToString();
            if (dr["HomePage"].ToString() != "")
                model.HomePage = dr["HomePage"].ToString();
            // LeaveTime is stored on the model as the text from ToString, so its format follows
            // the current culture.
            if (dr["LeaveTime"].ToString() != "")
                model.LeaveTime = dr["LeaveTime"].ToString();
            if (dr["Reply"].ToString() != "")
                model.Reply = (dr["Reply"]).ToString();
            if (dr["Gender"].ToString() != "")
                model.Gender = Convert.ToInt32(dr["Gender"]);
            if (dr["IsPassed"].ToString() != "")
                model.IsPassed = Convert.ToInt32(dr["IsPassed"]);
            if (dr["Face"].ToString() != "")
                model.Face = Convert.ToInt32(dr["Face"]);
            return model;
        }
        ///<summary>
        ///执行自定义SQL语句，返回DataSet数据集
        ///</summary>
        public DataSet Query(string sql)
        {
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
        public int Update(GuestBookInfo model, string filter)
        {
            // Requiring a filter keeps the update limited by a WHERE clause. The model must be
            // non-null, because every one of its properties is read.
            if (string.IsNullOrEmpty(filter))
            {
                throw new Exception("The 'filter' can not be null!");
            }
            // All ten columns are overwritten, so a field not set on the model replaces the stored
            // value with its default. The placeholder order here must match arrayParameter below.
            string strSql = "update " + tableName + " set "
                + "GuestName=@GuestName,"
                + "content=@content,"
                + "QQ=@QQ,"
                + "Email=@Email,"
                + "HomePage=@HomePage,"
                + "LeaveTime=@LeaveTime,"
                + "Reply=@Reply,"
                + "Gender=@Gender,"
                + "IsPassed=@IsPassed,"
                + "face=@Face ";
            strSql += " where " + filter;

            OleDbParameter[] arrayParameter = {
					Database.MakeInParam("@GuestName", OleDbType.VarWChar,20, model.GuestName),
					Database.MakeInParam("@content", OleDbType.VarWChar,0, model.content),
					Database.MakeInParam("@QQ", OleDbType.VarWChar,50, model.QQ),
                    Database.MakeInParam("@Email", OleDbType.VarWChar,255, model.Email),
                    Database.MakeInParam("@HomePage", OleDbType.VarWChar,50, model.HomePage),
                    Database.MakeInParam("@LeaveTime", OleDbType.DBTimeStamp,8, model.LeaveTime),
                    Database.MakeInParam("@Reply", OleDbType.VarWChar,0, model.Reply),
                    Database.MakeInParam("@Gender", OleDbType.UnsignedTinyInt,1, model.Gender),
                    Database.MakeInParam("@IsPassed", OleDbType.UnsignedTinyInt,1, model.IsPassed),
                    Database.MakeInParam("@Face", OleDbType.UnsignedTinyInt,4, model.Face)
                    };
            int result;
            try
            {
                result = Database.ExecuteNonQuery(strSql, arrayParameter);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return result;
        }
        #endregion  BasicMethod

        #region  扩展方法
        /// <summary>
        /// 快速搜索
        ///</summary>
        public DataSet QuickSearch(int searchType)
        {
            string strWhere;
            // Each number maps to a fixed condition. Every string ends with ORDER BY GuestId DESC,
            // so the highest GuestId comes first; this works because GetDataSet(filter) places the
            // string right after WHERE.
            switch (searchType)
            {
                case 1:  //未审核
                    strWhere = " [IsPassed] = 0 order by GuestId Desc ";
                    break;
                case 2:  //当天
                    // DateDiff counts calendar boundaries crossed, not elapsed time. A message
                    // left at 23:59 yesterday gives 1 with 'd', so it is excluded; 'ww' compares
                    // calendar weeks the same way.
                    strWhere = " DateDiff('d',LeaveTime,now()) = 0  order by GuestId Desc ";
                    break;
                case 3:  //当周
                    strWhere = " DateDiff('ww',LeaveTime,now()) = 0  order by GuestId Desc ";
                    break;
                case 4:  //当月
                    strWhere = "  DateDiff('m',LeaveTime,now()) = 0 order by GuestId Desc ";
                    break;
                case 5:  //最近三个月
                    // Cases 5 and 6 split on whole calendar months. A message from January read in
                    // April gives DateDiff 3 and falls in case 5; one from December gives 4 and
                    // falls in case 6. Rows with a null LeaveTime match neither case.
                    strWhere = "  DateDiff('m',LeaveTime,now()) <= 3 order by GuestId Desc ";
                    break;
                case 6:  //三个月以前
                    strWhere = "  DateDiff('m',LeaveTime,now()) > 3  order by GuestId Desc";
                    break;
                default: //已审核
                    // Any value other than 1 to 6, including 0, lists approved messages.
                    strWhere = " [IsPassed] = 1 order by GuestId Desc  ";
                    break;
            }
            return GetDataSet(strWhere);

        } ///<summary>
        /// 关键词查询
        ///</summary>
        public DataSet KeywordsSearch(string field, string keywords)
        {
            // The field goes through the whitelist, and single quotes in the keywords are doubled;
            // for example, it's becomes it''s, so the text stays inside the literal. A null
            // keyword gives %% and matches every non-null value.
            string strWhere = " " + GetSearchField(field) + " like '%" + (keywords ?? "").Replace("'", "''") + "%'  order by GuestId Desc";

            return GetDataSet(strWhere);
        }
        private static string GetSearchField(string field)
        {
            // Spaces and brackets are stripped, then the name is compared without regard to case.
            // For example, "[qq]" returns [QQ], and an unknown field throws ArgumentException.
            string name = (field ?? "").Trim().Trim('[', ']');
            foreach (string column in searchFields)
            {
                if (string.Equals(column, name, StringComparison.OrdinalIgnoreCase))
                    return "[" + column + "]";
            }
            throw new ArgumentException("Unknown search field: " + field, "field");
        }
        /// <summary>
        /// 已审核的留言列表
        ///</summary>
        public DataSet GetPassedList()
        {
            // Uses the same condition and ordering as the default branch of QuickSearch.
            return GetDataSet(" [IsPassed] = 1   Order by  [GuestId]  Desc ");
        }
        #endregion
    }
}
