/*
 * Business-layer wrapper for delivery records. It rejects null models and blank filters, builds
 * deliverId filters from numeric ids, and hands everything else to the object from
 * DataAccess.CreateDeliverItem. The constructor loads the site configuration and derives the table
 * name from its prefix.
 */
using System;
using System.Data;

namespace MyShop.BLL
{

	/// <summary>
	/// ShipItem 的摘要说明。
	/// </summary>
	public class DeliverItem
	{
		private readonly MyShop.IDAL.IDeliverItem dal = MyShop.DALFactory.DataAccess.CreateDeliverItem();
		MyShop.Model.ConfigInfo configInfo = new MyShop.Model.ConfigInfo();
		string tableName = "Obsavia_DeliverItem";

		public DeliverItem()
		{
			Config config = new Config();
			configInfo = config.GetModel();
			// Only a non-blank prefix replaces the default name, and the prefix is used untrimmed.
			if( !string.IsNullOrEmpty(configInfo.TablePrefix.Trim()) )tableName = configInfo.TablePrefix + "DeliverItem";
		}
		#region 重写方法
		public int Add(MyShop.Model.DeliverItemInfo model)
		{
			if( model == null )
			{
				return 0;
			}
			return dal.Add(model);
		}
		public int Delete(string filter)
		{
			if(string.IsNullOrEmpty(filter))return 0;
			return dal.Delete(filter);
		}
		public bool Exist(string filter)
		{
			// The filter must not be null; a blank one returns false without a query.
			filter = filter.Trim();
			if( string.IsNullOrEmpty(filter) )return false;
			return dal.Exist(filter);
		}
		public DataSet GetDataSet()
		{
			return dal.GetDataSet();
		}
		public DataSet GetDataSet(string filter)
		{
			// A blank filter returns null rather than an empty DataSet.
			filter = filter.Trim();
			if( string.IsNullOrEmpty(filter) )return null;
			return dal.GetDataSet(filter);
		}
		public MyShop.Model.DeliverItemInfo GetModel(DataRow dr)
		{
			if( dr==null )return null;
			return dal.GetModel(dr);
		}
		private DataSet Query(string sql)
		{
			sql = sql.Trim();
			if( string.IsNullOrEmpty(sql) )return null;
			return dal.Query(sql);
		}
		public int Update(MyShop.Model.DeliverItemInfo model,string filter)
		{
			if(model == null)return 0;
			filter = filter.Trim();
			if( string.IsNullOrEmpty(filter) )return 0;
			return dal.Update(model,filter);
		}
		/// <summary>
		/// Wraps Add with a user-facing message. A null model gives the data-required message and
		/// 0. Otherwise msg reports success when the data layer returns a positive value, and an
		/// error when it returns 0 or less.
		/// </summary>
		public int Add(MyShop.Model.DeliverItemInfo model,out string msg)
		{
			msg = "";
			if( model == null )
			{
				msg = msg + "<li>数据不能为空</li>";
				return 0;
			}
			bool hasError =false;

			if(hasError)
			{
				return 0;
			}
			int result = Add( model );

			if( result <= 0)
				msg ="<li>系统发生错误,请重新添加!</li>";

			if( result > 0)
				msg ="<li>添加成功!</li>";

			return result;
		}
		#endregion
		public int Delete(int deliverId)
		{
			if(string.IsNullOrEmpty(deliverId.ToString()))return 0;
			string filter = " deliverId =" + deliverId ;
			return Delete(filter);
		}
		public int Update(MyShop.Model.DeliverItemInfo model)
		{
			if( model == null )
			{
				return 0;
			}
			// The row is matched on the model's DeliverID.
			string filter = " deliverId=" + model.DeliverID ;
			return Update(model,filter);
		}
		public MyShop.Model.DeliverItemInfo GetModel(int deliverId)
		{
			DataSet ds = GetDataSet(" deliverId=" + deliverId);
			// Returns null when the id matches no row.
			if( ds!=null && ds.Tables[0].Rows.Count>0 )return GetModel(ds.Tables[0].Rows[0]);
			return null;
		}
		public DataSet QuickSearch(int searchType)
		{
			return dal.QuickSearch(searchType);
		}
		public DataSet KeywordsSearch(string field,string keywords)
		{
			//由于采用模糊查询可能引起注入式攻击因此我们有必要检查是否存在危险字符串
			//检查危险字符串
			field = MyShop.Common.DataSecurity.ReplaceBadSQL(field.Trim().ToLower());
			// Both inputs are lowercased and passed through ReplaceBadSQL; if either ends up
			// empty, the search returns null without calling the data layer.
			keywords = MyShop.Common.DataSecurity.ReplaceBadSQL(keywords.ToLower().Trim());
			if( string.IsNullOrEmpty(field) || string.IsNullOrEmpty(keywords) )return null;
			return dal.KeywordsSearch(field,keywords);
		}
        public DataSet GetDateSetOrderByIdDesc()
        {
            // Every row with a positive id, highest id first.
            return GetDataSet(" DeliverID > 0 order by DeliverId Desc ");
        }
	}
}
