/*
 * Gives access to guest book messages keyed by GuestId, each with an IsPassed flag that marks
 * approval. Methods build SQL filter strings and send them through the trimming GetDataSet, Exist
 * and Update overloads to an IGuestBook object that DataAccess creates once. Pass(id) reads the
 * approval flag, and Pass(id, action) sets it and writes the row back. The management list is
 * sorted by descending GuestId. Approved listing, quick search and keyword search are delegated to
 * the data layer.
 */
using System;
using System.Data;
using MyShop.Common;
using MyShop.IDAL;
using MyShop.DALFactory;
using MyShop.Model;
namespace MyShop.BLL {
	/// <summary>
	/// 留言
	/// </summary>	
	public class GuestBook {

		/// <summary>
		/// Every method delegates to this object, and the class keeps no other state.
		/// </summary>
		private readonly IGuestBook dal=DataAccess.CreateGuestBook();

		public GuestBook(){}
	
		#region  BasicMethod

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(MyShop.Model.GuestBookInfo model){
			//过滤
			if (model == null){
				return 0;
			}
			return dal.Add(model);
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public int Delete(string filter){
			//过滤
			if (string.IsNullOrEmpty(filter)) return 0;
			// The filter reaches dal untrimmed. An empty string returns 0 without a query.
			return dal.Delete(filter);
		}


		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exist(string filter){
			// Trimming comes before the empty check, so a filter of only spaces is rejected.
			filter = filter.Trim();
			//过滤
			if (string.IsNullOrEmpty(filter)) return false;
			return dal.Exist(filter);
		}

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetDataSet(){
			return dal.GetDataSet();
		}

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetDataSet(string filter){
			// A blank filter returns null rather than an empty DataSet.
			filter = filter.Trim();
			//过滤
			if (string.IsNullOrEmpty(filter)) return null;
			return dal.GetDataSet(filter);
		}

		/// <summary>
		/// 获得数据实体对象
		/// </summary>
		public MyShop.Model.GuestBookInfo GetModel(DataRow dr){
			if (dr == null) return null;
			return dal.GetModel(dr);
		}

        private DataSet Query(string sql)
        {
            sql = sql.Trim();
            if (string.IsNullOrEmpty(sql)) return null;
            return dal.Query(sql);
        }

		/// <summary>
		/// 修改一条数据
		/// </summary>
		public int Update(MyShop.Model.GuestBookInfo model,string filter){
            //过滤
			if (model == null){
				return 0;
			}
			// The model is checked first, then the trimmed filter. Either failing returns 0
			// without a write.
			filter = filter.Trim();
            //过滤
			if (string.IsNullOrEmpty(filter)) return 0;
	       return dal.Update(model,filter);
		}	

		#endregion  BasicMethod


	    /// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(MyShop.Model.GuestBookInfo model, out string msg){
			//输出参数默认为""
			msg = "";	
			//验证数据
			if (model == null){
				msg = msg + "<li>数据不能为空</li>";
				return 0;
			}
			bool isError = false;	//要验证的项为空时标记为true　
			//验证出错
			if (isError == true)
			{
				return 0;
			}
			// Any non-null model reaches the insert. msg is then set from the result, and a result
			// of 0 or below counts as failure.
			int result = Add(model);
			//错误
			if (result <= 0){
				msg = "<li>系统发生错误,请重新添加!</li>";
			}
			//添加成功
			if (result > 0){
				msg = "<li>添加成功!</li>";
			}
			return result;
		}


		#region  ExtenMethod
        /// <summary>
        /// 删除一条数据
        /// </summary>
        public int Delete(int GuestId)
        {
            if (string.IsNullOrEmpty(GuestId.ToString())) return 0;
            // For id 9 this builds " GuestId =9" and reuses the string Delete.
            string filter = " GuestId =" + GuestId;
            return Delete(filter);
        }
		/// <summary>
		/// 修改一条数据
		/// </summary>
		public int Update(MyShop.Model.GuestBookInfo model){
             //过滤
			if (model == null){
				return 0;
			}
			// The filter uses the model's GuestId, so the row written is the one the model was
			// read from.
			string filter = "GuestId=" + model.GuestId;
			return Update(model,filter);
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public MyShop.Model.GuestBookInfo GetModel(int GuestId){
			// The filter here is never blank. No matching row gives null, and otherwise the first
			// row becomes the entity.
			DataSet ds = GetDataSet(" GuestId=" + GuestId);
            if (ds.Tables[0].Rows.Count > 0)
            {
				return GetModel(ds.Tables[0].Rows[0]);
			}else{
				return null;
			}
		}
		
		/// <summary>
        /// 获取已经审核留言列表
        /// </summary>
        public DataSet GetPassedList()
        {
        	// The approved-only list comes straight from dal.GetPassedList. No filter is built
        	// here.
        	return dal.GetPassedList();
        }
        /// <summary>
        /// 获取留言列表
		/// 用于留言管理
        /// </summary>
        public DataSet GetDataSetOrderById()
        {
        	// Lists every row with a positive GuestId, highest id first.
        	return GetDataSet(" [GuestId] > 0 Order by  [GuestId] Desc ");
        }
		/// <summary>
		/// 检查留言是否已经审核通过
		/// </summary>
		public bool Pass(int guestId)
		{
			// Only IsPassed equal to 1 counts as approved. A missing id and an unapproved one both
			// return false.
			GuestBookInfo model = GetModel(guestId);
			if(model == null) return false;
			if(model.IsPassed==1)
			{
				return true;
			}else{
				return false;
			}
		}
        /// <summary>
        /// 审核方法
        /// </summary>
		public int Pass(int guestId, bool action)
        {

            // Reads the row, stores IsPassed as 1 for true or 0 for false, and writes it back
            // through Update(model). An unknown id returns 0.
            GuestBookInfo guestbookInfo = GetModel(guestId);
            if (guestbookInfo == null) return 0;
            if (action)
            {
				guestbookInfo.IsPassed = 1;
            }
            else
            {
                guestbookInfo.IsPassed = 0;                
            }
            return Update(guestbookInfo);

        }
		#endregion  ExtenMethod
		  /// <summary>
        /// 快速搜索
        /// </summary>
        /// <param name="searchType">搜索类型的值</param>
        public DataSet QuickSearch(int searchType)
        {
            // searchType goes to dal.QuickSearch unchanged, with no range check here.
            return dal.QuickSearch(searchType);
        }
        /// <summary>
        /// 关键词搜索
        /// </summary>
        /// <param name="field">搜索字段</param>
        /// <param name="keywords">关键词</param>
        public DataSet KeywordsSearch(string field, string keywords)
        {
            // Both values are trimmed, lower-cased and passed through ReplaceBadSQL. If either is
            // empty, the method returns null instead of calling dal.
            field = DataSecurity.ReplaceBadSQL(field.Trim().ToLower());
			keywords = DataSecurity.ReplaceBadSQL(keywords.ToLower().Trim());
            if(string.IsNullOrEmpty(field) || string.IsNullOrEmpty(keywords)) return null;
            return dal.KeywordsSearch(field, keywords);
        }
	}
}
