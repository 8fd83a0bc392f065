/*
 * Business-layer access to orders. It rejects null models and blank filters, builds orderId,
 * clientId and orderNum filters, and passes the rest to the object from DataAccess.CreateOrder.
 * Lookups by id or order number return the first matching row as a model. IsPaid reads an order
 * and treats it as settled when its status is 3 or the received amount equals the total.
 */
using System;
using System.Data;

namespace MyShop.BLL
{
	/// <summary>
	/// Order 的摘要说明。
	/// </summary>
	public class Order
	{
		private readonly MyShop.IDAL.IOrder dal = MyShop.DALFactory.DataAccess.CreateOrder();
		private static string EscapeSql(string value)
		{
			// Doubles single quotes for use inside a quoted literal; null stays null.
			return value == null ? null : value.Replace("'", "''");
		}
		public int Add(MyShop.Model.OrderInfo model)
		{
			if( model == null )
			{

				// A null model yields -1 here, whereas Update and Delete report 0.
				return -1;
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
			filter = filter.Trim();
			// A blank filter returns null, so callers test for null before reading Tables[0].
			if( string.IsNullOrEmpty(filter) )return null;
			return dal.GetDataSet(filter);
		}
		public MyShop.Model.OrderInfo GetModel(DataRow dr)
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
		public int Update(MyShop.Model.OrderInfo model,string filter)
		{
			if(model == null)return 0;
			filter = filter.Trim();
			if( string.IsNullOrEmpty(filter) )return 0;
			return dal.Update(model,filter);
		}
		public int Add(MyShop.Model.OrderInfo model,out string msg)
		{
			msg = "";
			if( model == null )
			{
				msg = "<li>数据不能为空</li>";
				return -1;
			}
			return Add(model);
		}
		public int Delete(int orderId)
		{

			if(string.IsNullOrEmpty(orderId.ToString()))return 0;
			string strSql = " orderId =" + orderId ;
			return Delete(strSql);
		}
		public int Update(MyShop.Model.OrderInfo model)
		{
			if( model == null )return 0;
			string strSql = " orderId=" + model.OrderId;
			return Update(model,strSql);
		}
		public MyShop.Model.OrderInfo GetModel(int orderId)
		{
			DataSet ds = GetDataSet(" orderId=" + orderId);
			if( ds!=null && ds.Tables[0].Rows.Count>0 )return GetModel(ds.Tables[0].Rows[0]);
			return null;
		}
		public DataSet GetDataSet(int userId)
		{
			// -1 is treated as no user and returns null; any other id filters on clientId.
			if(userId == -1)return null;
			string sql = " [clientId]= " + userId;
			return dal.GetDataSet(sql);
		}
		public DataSet GetDataSetByOrderNum(string orderNum)
		{
			// Only the empty string is rejected here; the number is quoted after EscapeSql.
			if( orderNum == string.Empty)return null;
			string sql =" orderNum='" + EscapeSql(orderNum) + "'";
			return dal.GetDataSet(sql);
		}
		public MyShop.Model.OrderInfo GetModel(string orderNum)
		{
			if(string.IsNullOrEmpty(orderNum))return null;
			// The order-number query runs twice: once to test for a row and once to read it.
			if( GetDataSetByOrderNum(orderNum).Tables[0].Rows.Count == 0 )return null;
			return GetModel(GetDataSetByOrderNum(orderNum).Tables[0].Rows[0]);
		}
		public bool IsPaid(int orderId)
		{
			Order order = new Order();
			MyShop.Model.OrderInfo model = order.GetModel(orderId);
			// A missing order is reported as paid.
			if(model==null)return true;
			//订单已经被取消或于已经付清货款都认为是客户已付款
			if( model.Status == 3 || model.MoneyTotal == model.MoneyReceipt )return true;
			// With MoneyTotal 100, MoneyReceipt 60 and a status other than 3, the order counts as
			// unpaid.
			return false;
		}
		public bool IsPaid(string orderNum)
		{
			Order order = new Order();
			MyShop.Model.OrderInfo model = order.GetModel(orderNum);
			// Same test as the id overload, but the order is looked up by order number.
			if(model==null)return true;
			//订单已经被取消或于已经付清货款都认为是客户已付款
			if( model.Status == 3 || model.MoneyTotal == model.MoneyReceipt )return true;
			return false;
		}
		public DataSet QuickSearch(int searchType)
		{
			return dal.QuickSearch( searchType );
		}
		public DataSet KeywordsSearch(string field,string keywords)
		{
			//由于采用模糊查询可能引起注入式攻击因此我们有必要检查是否存在危险字符串
			//检查危险字符串
			field = MyShop.Common.DataSecurity.ReplaceBadSQL(field.Trim());
			// Both values are trimmed and passed through ReplaceBadSQL but, unlike the delivery
			// search, not lowercased; if either ends up empty, the search returns null.
			keywords = MyShop.Common.DataSecurity.ReplaceBadSQL(keywords.Trim());
			if( string.IsNullOrEmpty(field) || string.IsNullOrEmpty(keywords) )return null;
			return dal.KeywordsSearch(field,keywords);
		}
		/// <summary>
		/// 获取指定商品的订单
		/// </summary>
		/// <param name="productId">商品ID</param>
		/// <returns></returns>
		public DataSet GetDataSetByProductId(int productId)
		{
			if( string.IsNullOrEmpty(productId.ToString()) )return null;
			// Selects orders that have an OrderItems row for the product; the table prefix comes
			// from a newly constructed ConfigInfo, not one loaded through Config.
			return GetDataSet(" orderId in (select orderId from " + new MyShop.Model.ConfigInfo().TablePrefix + "OrderItems where productId =" + productId + ")");
		}
		public DataSet GetDataSetByOrderId(int orderId)
		{
			// Returns the DataSet as is, which may hold no rows.
			DataSet ds = GetDataSet(" orderId=" + orderId);
			return ds;
		}

		public int DeleteOrderByOrderId(int orderId)
		{
			return dal.DeleteOrderByOrderId(orderId);
		}
		public int AddUserExp(int orderId)
		{
			return dal.AddUserExp(orderId);
		}
		public DataSet GetDataSetOrderByDate()
		{
			return dal.GetDataSetOrderByDate();
		}
		public DataSet GetTodayOrder(int userId)
		{
			return dal.GetTodayOrder( userId );
		}
	}
}
