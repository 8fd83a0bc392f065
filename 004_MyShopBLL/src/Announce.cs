/*
 * Checks input and builds SQL filter strings for announcement records, then hands them to an
 * IAnnounce data-access object that DataAccess creates once per instance. The single-record
 * helpers Delete(int), Update(model) and GetModel(int) turn an Id into a filter such as " Id=5".
 * They then go through the string-filter overloads, which trim the filter and reject a blank one
 * before calling dal. Select moves the isSelected flag: it clears the flag on every selected row,
 * then sets or clears it on the chosen row. Add with an out message checks the title and reports
 * the result as an HTML list item.
 */
using System;
using System.Data;
using MyShop.Common;
using MyShop.IDAL;
using MyShop.DALFactory;
using MyShop.Model;
namespace MyShop.BLL {
	/// <summary>
	/// 最新消息
	/// </summary>	
	public class Announce {

		/// <summary>
		/// Every method below delegates to this object, and the class keeps no other state.
		/// </summary>
		private readonly IAnnounce dal=DataAccess.CreateAnnounce();

		public Announce(){}
	
		#region  BasicMethod

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(MyShop.Model.AnnounceInfo model){
			//过滤
			if (model == null){
				// Returning 0 matches the rule in Add(model, out msg), where any result at or
				// below 0 counts as a failure.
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
			// The filter reaches dal untrimmed here, unlike Exist and GetDataSet. An empty string
			// returns 0 without a query.
			return dal.Delete(filter);
		}


		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exist(string filter){
			// Trimming comes before the empty check, so a filter of only spaces is also rejected.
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
			// A blank filter returns null, not an empty DataSet. The overloads below always pass a
			// non-empty filter.
			filter = filter.Trim();
			//过滤
			if (string.IsNullOrEmpty(filter)) return null;
			return dal.GetDataSet(filter);
		}

		/// <summary>
		/// 获得数据实体对象
		/// </summary>
		public MyShop.Model.AnnounceInfo GetModel(DataRow dr){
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
		public int Update(MyShop.Model.AnnounceInfo model,string filter){
            //过滤
			if (model == null){
				return 0;
			}
			// The model is checked first, so a null model returns 0 before the filter is trimmed.
			filter = filter.Trim();
            //过滤
			if (string.IsNullOrEmpty(filter)) return 0;
	       return dal.Update(model,filter);
		}	

		#endregion  BasicMethod


	    /// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(MyShop.Model.AnnounceInfo model, out string msg){
			//输出参数默认为""
			msg = "";	
			//验证数据
			if (model == null){
				msg = msg + "<li>数据不能为空</li>";
				return 0;
			}
			// Each check can append to msg and set isError, and one early return follows all the
			// checks. Only Title is checked here.
			bool isError = false;	//要验证的项为空时标记为true　
			//验证是否为空写在这
			if(string.IsNullOrEmpty(model.Title.Trim())){	
				msg = msg + "请输入标题";	
				isError = true;
			}　	
			//检查错误
			if(isError == true)	return 0;
			// This calls the one-argument Add, which checks for null again and returns the dal
			// result. The outcome then replaces msg rather than adding to it.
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
        public int Delete(int Id)
        {
            if (string.IsNullOrEmpty(Id.ToString())) return 0;
            // For Id 5 this builds " Id =5" and reuses the string Delete.
            string filter = " Id =" + Id;
            return Delete(filter);
        }
		/// <summary>
		/// 修改一条数据
		/// </summary>
		public int Update(MyShop.Model.AnnounceInfo model){
             //过滤
			if (model == null){
				return 0;
			}
			// The filter uses the model's own Id, for example "Id=12", so the row written is the
			// one the model names.
			string filter = "Id=" + model.Id;
			return Update(model,filter);
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public MyShop.Model.AnnounceInfo GetModel(int Id){
			// Returns the entity for the first matching row, or null when no row has this Id.
			DataSet ds = GetDataSet(" Id=" + Id);
            if (ds.Tables[0].Rows.Count > 0)
            {
				return GetModel(ds.Tables[0].Rows[0]);
			}else{
				return null;
			}
		}
		
		/// <summary>
        /// 获得选中的最新消息
        /// </summary>
        public DataSet GetSelectedAnnounce()
        {
            // Matches every row whose isSelected is 1. After Select(id, true) succeeds, only the
            // chosen row is left.
            string filter = " isSelected=1 ";
            return GetDataSet(filter);
        }
        
       
		/// <summary>
        /// 获取最新消息列表
        /// </summary>
        public DataSet GetList()
        {
        	return dal.GetList();
        }
        /// <summary>
        /// 获取最新消息列表
		/// 用于最新消息管理
        /// </summary>
        public DataSet GetDataSetOrderById()
        {
        	// "Id > 0" matches every row with a positive Id. The Order by clause travels inside
        	// the filter.
        	return GetDataSet(" [Id] > 0 Order by  [Id]  ");
        }
		/// <summary>
		/// 选中或不选
		/// </summary>
		public int Select(int id, bool action)
		{
			AnnounceInfo model = new AnnounceInfo();
			// An id with no record returns 0 before any row is touched, so an unknown id never
			// clears the current selection.
			if(GetModel(id)==null)return 0;
			if(action==true)
			{
				// Clearing comes before setting. If the target is already selected, it is cleared
				// in the loop and set again below, so it ends up as the only selected row.
				string filter = " [isSelected] = 1 ";
				DataSet ds = GetDataSet(filter);
				if( ds.Tables[0].Rows.Count > 0)
				{
					for(int i=0;i<ds.Tables[0].Rows.Count;i++)
					{
						model = GetModel(ds.Tables[0].Rows[i]);
						model.IsSelected = 0;
						Update(model);
					}
				}
			}
			// The target is read again after the loop so the object reflects those writes.
			// Select(7, false) skips the loop and only clears row 7.
			model = GetModel(id);
			if(action==true)
			{
				model.IsSelected=1;
			}else{
				model.IsSelected=0;
			}
			return Update(model);
			
		}
		 /// <summary>
        /// 标题是否存在
        /// </summary>
		public bool IsExist(string title)
		{
			
			 // The title is trimmed and passed through DataSecurity.ReplaceBadSQL, then quoted
			 // into the filter. "Sale" becomes " title='Sale'".
			 title = DataSecurity.ReplaceBadSQL(title.Trim());
			if(string.IsNullOrEmpty(title)) return false;
			string filter = " title='" + title + "'";
			return Exist(filter);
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
        
            // Both values are trimmed, lower-cased and passed through ReplaceBadSQL. If either one
            // ends up empty, the method returns null instead of querying.
            field = DataSecurity.ReplaceBadSQL(field.Trim().ToLower());
			keywords = DataSecurity.ReplaceBadSQL(keywords.ToLower().Trim());
            if(string.IsNullOrEmpty(field) || string.IsNullOrEmpty(keywords)) return null;
            return dal.KeywordsSearch(field, keywords);
        }

	}
	
}
