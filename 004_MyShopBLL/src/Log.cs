/*
 * Provides business-layer access to log records through the ILog object from DataAccess.CreateLog.
 * Records are keyed by logId. The id-based methods build filters such as " logId=9" and pass them
 * through the blank-filter guards of GetDataSet(string), Delete(string) and Update(model, filter).
 * The search helpers append "order by LogId desc" to their filters, so the newest entries come
 * first. KeywordsSearch wraps the field name with QuoteIdentifier and builds a substring LIKE
 * match.
 */
using System;
using System.Data;
using MyShop.Common;
using MyShop.Model;
using MyShop.IDAL;
using MyShop.DALFactory;
namespace MyShop.BLL
{
    public class Log
    {
        /// <summary>
        /// A single dal instance is shared by all methods of this object.
        /// </summary>
        private ILog dal = DataAccess.CreateLog();
        public Log()
        { }

        #region   成员方法
        /// <summary>

        /// 增加一条数据

        /// </summary>

        public int Add(LogInfo model)
        {
            // A null model returns 0 without reaching the dal.
            if (model == null)
            {
                return 0;
            }
            return dal.Add(model);
        }

        /// <summary>

        /// 删除一条数据

        /// </summary>

        public int Delete(string filter)
        {
            // A null or empty filter returns 0, so this method never issues a delete without a
            // condition.
            if (string.IsNullOrEmpty(filter)) return 0;
            return dal.Delete(filter);
        }

        /// <summary>

        /// 是否存在该记录

        /// </summary>

        public bool Exist(string filter)
        {
            // A null filter throws at Trim; a filter of only spaces returns false.
            filter = filter.Trim();
            if (string.IsNullOrEmpty(filter)) return false;
            return dal.Exist(filter);
        }

        /// <summary>

        /// 获得数据列表

        /// </summary>

        public DataSet GetDataSet()
        {
            return dal.GetDataSet();
        }

        /// <summary>

        /// 获得数据列表

        /// </summary>

        public DataSet GetDataSet(string filter)
        {
            // A blank filter returns null rather than a DataSet.
            filter = filter.Trim();
            if (string.IsNullOrEmpty(filter)) return null;
            return dal.GetDataSet(filter);
        }

        /// <summary>

        /// 获得数据模型

        /// </summary>

        public LogInfo GetModel(DataRow dr)
        {
            if (dr == null) return null;
            return dal.GetModel(dr);
        }

        /// <summary>

        /// 执行一条SQL语句，如:Select board1 from inbbsp where id=@id or username=@username

        /// </summary>

        private DataSet Query(string sql)
        {
            sql = sql.Trim();
            if (string.IsNullOrEmpty(sql)) return null;
            return dal.Query(sql);
        }


        /// <summary>

        /// 修改一条数据

        /// </summary>

        public int Update(LogInfo model, string filter)
        {

            // A null model or blank filter returns 0 before the dal is called.
            if (model == null) return 0;
            filter = filter.Trim();
            if (string.IsNullOrEmpty(filter)) return 0;
            return dal.Update(model, filter);
        }

        /// <summary>

        /// 增加一条数据

        /// </summary>

        public int Add(LogInfo model, out string msg)
        {
            // msg is always assigned and holds an HTML list item.
            msg = "";
            if (model == null)
            {
                msg += "<li>数据不能为空</li>";
                return 0;
            }
            #region 附加检测
            bool hasError = false;
            if (hasError == true) return 0;
            #endregion
            // A return of 0 or less selects the error text; a positive return selects the success
            // text.
            int retValue = Add(model);
            if (retValue <= 0) msg = "<li>系统发生错误,请重新添加!</li>";
            if (retValue > 0) msg = "<li>添加成功!</li>";
            return retValue;
        }

        /// <summary>

        /// 删除一条指定数据

        /// </summary>

        public int Delete(int logId)
        {

            if (string.IsNullOrEmpty(logId.ToString())) return 0;
            // For example, logId 9 gives " logId =9".
            string filter = " logId =" + logId;
            return Delete(filter);
        }


        /// <summary>

        /// 修改一条数据

        /// </summary>

        public int Update(LogInfo model)
        {

            if (model == null)
            {
                return 0;
            }
            // The row to update is selected by model.LogID.
            string filter = " logId=" + model.LogID;

            return Update(model, filter);
        }

        /// <summary>

        /// 获得数据模型

        /// </summary>

        public LogInfo GetModel(int logId)
        {

            // The first matching row becomes the model; an empty result gives null.
            DataSet ds = GetDataSet(" logId=" + logId);
            if (!(ds == null || ds.Tables[0].Rows.Count <= 0))
                return GetModel(ds.Tables[0].Rows[0]);
            else
                return null;
        }
        #endregion
        #region 扩展方法

        /// <summary>

        /// 快速搜索

        /// </summary>

        public DataSet QuickSearchByLogType(int logType)
        {
            // For example, logType 2 gives " logType=2  order by LogId desc", so the newest
            // entries of that type come first.
            string filter = " logType=" + logType + "  order by LogId desc  ";
            return GetDataSet(filter);
        }

        /// <summary>

        /// 关键字搜索

        /// </summary>

        public DataSet KeywordsSearch(string field, string keywords)
        {
            // Both inputs are trimmed, so a null for either throws; a blank field or blank
            // keywords returns null.
            field = field.Trim();
            keywords = keywords.Trim();
            if (string.IsNullOrEmpty(field) || string.IsNullOrEmpty(keywords)) return null;
            // The field is passed through ReplaceBadSQL and bracket-quoted, and the keywords have
            // single quotes doubled and are wrapped in % for a substring match. For example, field
            // Title and keywords err give " [Title] like '%err%'  order by LogId desc".
            return GetDataSet(" " + QuoteIdentifier(DataSecurity.ReplaceBadSQL(field)) + " like '%" + DataSecurity.ReplaceBadSQL(keywords).Replace("'", "''") + "%'  order by LogId desc  ");
        }

        private static string QuoteIdentifier(string name)
        {
            // One pair of outer brackets is removed, then the name is re-wrapped with any inner ]
            // doubled; for example, "[Msg]" gives "[Msg]" and "a]b" gives "[a]]b]". The length
            // test keeps "[]" from being stripped to nothing.
            if (name.StartsWith("[") && name.EndsWith("]") && name.Length > 2)
                name = name.Substring(1, name.Length - 2);
            return "[" + name.Replace("]", "]]") + "]";
        }
        /// <summary>

        /// 清空两日之前的错误日志

        /// </summary>

        public int DeleteLogBeforeTwoDays()
        {
            // The cutoff and the rows to remove are decided inside the dal; the result is passed
            // back unchanged.
            return dal.DeleteLogBeforeTwoDays();
        }
        /// <summary>

        /// 获得数据列表

        /// </summary>

        public DataSet GetDataSetOrderByLogId()
        {
            // Every log with a positive id is listed, newest first.
            return GetDataSet(" LogId > 0 order by LogId desc  ");
        }
        #endregion
    }
}
