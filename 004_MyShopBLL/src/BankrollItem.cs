/*
 * Wraps a data-access object from the factory with argument checks, so callers reach bankroll item
 * records through filter strings or item ids. The id-based methods build a filter such as "
 * itemId=5" and pass it to the filter-based methods. Those refuse a null model or a blank filter
 * by returning 0, false or null before any data-layer call. Each instance creates its own
 * data-access object and config when it is built.
 */
using System;
using System.Data;
using MyShop.IDAL;
using MyShop.DALFactory;
using MyShop.Common;
namespace MyShop.BLL
{
	//BankrollItem
	public class BankrollItem
	{
        /// <summary>
        /// Created once per instance by the factory; every public method forwards to it after its
        /// own checks.
        /// </summary>
        private readonly IBankrollItem dal = MyShop.DALFactory.DataAccess.CreateBankrollItem();
        private Model.ConfigInfo configInfo = new Model.ConfigInfo();
        private string tableName = "obsavia_BankrollItem";

        public BankrollItem()
        {
            // The table name changes only when the trimmed config prefix is non-blank, giving
            // prefix plus "BankrollItem"; otherwise the default name stays.
            if (!string.IsNullOrEmpty(configInfo.TablePrefix.Trim())) tableName = configInfo.TablePrefix + "BankrollItem";    
        }
        public int Add(MyShop.Model.BankrollItemInfo model)
        {
            if (model == null)
            {
                return 0;
            }
            return dal.Add(model);
        }
        public int Delete(string filter)
        {
            // Only null or empty filters are refused here; unlike Exist, the filter is not
            // trimmed, so a filter of spaces still reaches the data layer.
            if (string.IsNullOrEmpty(filter)) return 0;
            return dal.Delete(filter);
        }
        public bool Exist(string filter)
        {
            // Trim runs before the emptiness check, so filter must not be null, and a filter of
            // only spaces counts as empty and yields false.
            filter = filter.Trim();
            if (string.IsNullOrEmpty(filter)) return false;
            return dal.Exist(filter);
        }
        public DataSet GetDataSet()
        {
            return dal.GetDataSet();
        }
        public DataSet GetDataSet(string filter)
        {
            filter = filter.Trim();
            // A blank filter returns null rather than an empty DataSet; GetModel(int) checks for
            // both cases.
            if (string.IsNullOrEmpty(filter)) return null;
            return dal.GetDataSet(filter);
        }
        public MyShop.Model.BankrollItemInfo GetModel(DataRow dr)
        {
            if (dr == null) return null;
            return dal.GetModel(dr);
        }
		private DataSet Query(string sql)
        {
            sql = sql.Trim();
            if (string.IsNullOrEmpty(sql)) return null;
            return dal.Query(sql);
        }
        public int Update(MyShop.Model.BankrollItemInfo model, string filter)
        {
            // Returns 0 for a null model or blank filter, otherwise whatever the data layer
            // reports.
            if (model == null) return 0;
            filter = filter.Trim();
            if (string.IsNullOrEmpty(filter)) return 0;
            return dal.Update(model, filter);
        }
        public int Add(MyShop.Model.BankrollItemInfo model, out string msg)
        {
            msg = "";
            if (model == null)
            {
                msg += "<li>数据不能为空</li>";
                return 0;
            }
            int result = Add(model);
            // Any result below 1 counts as failure; msg is overwritten, not appended, so it ends
            // with exactly one list-item message.
            msg = (result < 1) ? "<li>系统发生错误,请重新添加!</li>" : "<li>添加成功!</li>";
            return result;
        }

        public int Delete(int itemId)
        {
            if (string.IsNullOrEmpty(itemId.ToString())) return 0;
            // For itemId 5 the filter becomes " itemId =5", which Delete(string) forwards
            // unchanged.
            string filter = " itemId =" + itemId;
            return Delete(filter);
        }

        public int Update(MyShop.Model.BankrollItemInfo model)
        {
            if (model == null)
            {
                return 0;
            }
            // The model's own ItemId picks the row to change, so it must be set before the call.
            string filter = " itemId=" + model.ItemId;
            return Update(model, filter);
        }
        public MyShop.Model.BankrollItemInfo GetModel(int itemId)
        {
            DataSet ds = GetDataSet(" itemId=" + itemId);
            // Null comes back both when no row matches and when the filter was refused; when
            // several rows match, only the first is mapped.
            if (ds == null || ds.Tables[0].Rows.Count <= 0)
            {
                return null;
            }
            return GetModel(ds.Tables[0].Rows[0]);
        }
        /// <summary>
        /// 快速检索
        /// </summary>
        /// <param name="searchType"></param>
        /// <returns></returns>
        public DataSet QuickSearch(int searchType)
        {
            return dal.QuickSearch(searchType);
        }
        /// <summary>
        /// 关键字检索
        /// </summary>
        /// <param name="field"></param>
        /// <param name="keywords"></param>
        /// <returns></returns>
        public DataSet KeywordsSearch(string field, string keywords)
        {
            // Both inputs are trimmed and lowercased before DataSecurity.ReplaceBadSQL, and the
            // emptiness test runs on what it returns.
            field = DataSecurity.ReplaceBadSQL(field.Trim().ToLower());
            keywords = DataSecurity.ReplaceBadSQL(keywords.ToLower().Trim());
            if (!string.IsNullOrEmpty(field) && !string.IsNullOrEmpty(keywords))
            {
                return dal.KeywordsSearch(field, keywords);
            }
            return null;
        }

        public DataSet GetDateSetOrderByItemIdDesc()
        {
            // The ORDER BY clause rides inside the filter text after a condition keeping rows with
            // itemId above 0, so the largest ids come first.
            return GetDataSet(" itemId > 0 order by itemId Desc ");

        }
	}
}
