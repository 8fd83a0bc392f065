/*
 * Gives access to category rows, each keyed by categoryId and linked to a product kind through
 * productKindId. Public methods build SQL filter strings and send them through the GetDataSet,
 * Delete, Exist and Update overloads to an ICategory object that DataAccess creates once. An
 * instance built with an id acts as a handle to one row: reading Model fetches that row, assigning
 * Model writes it back, and isExist tests it. The raw Add and the two-argument Update are
 * protected. Outside code therefore adds through Add(model, out msg) and updates through
 * Update(model) or Model.
 */
using System;
using System.Data;
using MyShop.Common;
using MyShop.IDAL;
using MyShop.DALFactory;
using MyShop.Model;
namespace MyShop.BLL {
	/// <summary>
	/// 商品大类管理
	/// </summary>	
	public class Category {

		/// <summary>
		/// Every method delegates to this object. Apart from _id, the class holds no other state.
		/// </summary>
		private readonly ICategory dal=DataAccess.CreateCategory();

		/// <summary>
		/// Only the id constructor sets this; after the parameterless constructor it stays 0.
		/// Model, isExist and ID all read it.
		/// </summary>
		private int _id;

		public Category(){}

		public Category(int id)
		{
			_id = id;
		}

		#region  BasicMethod
		/// <summary>
		/// 增加一条数据
		/// </summary>
		protected int Add(MyShop.Model.CategoryInfo model){
			//过滤
			if (model == null) return 0;
			// This is protected, so outside callers use Add(model, out msg), which checks
			// CategoryName first.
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
        /// 获得数据列表
        /// </summary>
        public DataSet GetDataSet(int categoryId)
        {
            // An id of 0 or below returns null without a query. An id of 5 gives the filter "
            // categoryId=5".
            if (categoryId <= 0) return null;
            string filter = " categoryId=" + categoryId;
            return GetDataSet(filter);
        }

		/// <summary>
		/// 获得数据实体对象
		/// </summary>
		public MyShop.Model.CategoryInfo GetModel(DataRow dr){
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
		protected int Update(MyShop.Model.CategoryInfo model, string filter){
			//过滤
			if (model == null) return 0;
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
		public int Add(MyShop.Model.CategoryInfo model, out string msg){
			//输出参数默认为""
			msg = "";	
			//验证数据
			if (model == null){
				msg = msg + "<li>数据不能为空</li>";
				return 0;
			}
			// Only CategoryName is checked. A blank name appends a prompt and returns 0 before any
			// insert.
			bool isError = false;	//要验证的项为空时标记为true　
			//验证是否为空写在这
			if(string.IsNullOrEmpty(model.CategoryName.Trim())){	
				msg = msg + "请输入商品小类名称";	
				isError = true;
			}　	
			//检查错误
			if(isError == true)	return 0;
			// This resolves to the protected Add. Its result then replaces msg with the success or
			// failure text.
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

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetDataSetByProductKindId(int productKindId)
        {
            // A productKindId of 0 returns null. Any other value, including a negative one, is
            // queried.
            if (productKindId == 0 || string.IsNullOrEmpty(productKindId.ToString())) return null;
            string filter = " productKindId=" + productKindId;
            return GetDataSet(filter);
        }
        
        
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetDataSetByProductKindIdEnabled(int productKindId)
        {
            // Returns only enabled rows (isDisabled = 0) of the kind, sorted by OrderId. There is
            // no zero check here, so 0 queries productKindId=0.
            string filter = " [isDisabled] = 0 and productKindId=" + productKindId  +" order by OrderId ";
            return GetDataSet(filter);
        }
        
		
		#region  ExtenMethod
        /// <summary>
        /// 删除一条数据
        /// </summary>
        public int Delete(int categoryId)
        {
            if (string.IsNullOrEmpty(categoryId.ToString())) return 0;
            // For id 3 this builds " categoryId =3" and reuses the string Delete.
            string filter = " categoryId =" + categoryId;
            return Delete(filter);
        }
		/// <summary>
		/// 修改一条数据
		/// </summary>
		public int Update(MyShop.Model.CategoryInfo model){
             //过滤
			if (model == null){
				return 0;
			}
			// The filter uses the model's CategoryId, not _id. Assigning Model therefore writes
			// whichever row the assigned value names.
			string filter = " categoryId=" + model.CategoryId;
			return Update(model,filter);
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public MyShop.Model.CategoryInfo GetModel(int categoryId){
			// The null check keeps a missing result returning null. An empty table also gives
			// null.
			DataSet ds = GetDataSet(" categoryId=" + categoryId);
            if (ds != null && ds.Tables[0].Rows.Count > 0)
            {
				return GetModel(ds.Tables[0].Rows[0]);
			}else{
				return null;
			}
		}
		
		/// <summary>
        /// 获取实体
        /// </summary>
        public CategoryInfo Model
        {
            // Each read runs a new query. Changing the returned object is not saved until it is
            // assigned back through the setter.
            get { return GetModel(_id); }
            set { Update(value); }
        }		
		/// <summary>
        /// 类是否存在
        /// </summary>
        public bool isExist
        {
            // Reads the full row just to test whether it exists. With _id at 0, this is true only
            // if a row with categoryId 0 exists.
            get { return (this.Model == null ? false : true); }
        }
		/// <summary>
        /// 返回类的ID编号
        /// </summary>
        public int ID
        {
            get { return this._id; }
        }
		
		/// <summary>
        /// 获取商品小类列表
		/// 用于商品小类管理
        /// </summary>
        public DataSet GetDataSetOrderByOrderId()
        {
        	// "categoryId > 0" matches every row. Enabled and disabled rows are both listed,
        	// sorted by OrderId.
        	return GetDataSet(" [categoryId] > 0 Order by  OrderId  ");
        }
        
		/// <summary>
		/// 启用或禁用项目
		/// </summary>
        public int Disable(int categoryId, bool action)
        {
            // An action of true stores IsDisabled = 1 and false stores 0, then the row is saved
            // through Update(model). An unknown id returns 0.
            CategoryInfo model = GetModel(categoryId);
            if (model == null) return 0;
            if (action)
            {
                model.IsDisabled = 1;
            }
            else
            {
                model.IsDisabled = 0;
            }
            return Update(model);
        }
        
        /// <summary>
        /// 字段值是否存在
        /// </summary>
		public bool IsExist(string categoryName)
		{
			 // The name is trimmed and passed through ReplaceBadSQL before it is quoted. A name
			 // that becomes empty returns false without a query.
			 categoryName = DataSecurity.ReplaceBadSQL(categoryName.Trim());
			if(string.IsNullOrEmpty(categoryName)) return false;
			string filter = "   [categoryName]='" + categoryName + "'";
			return Exist(filter);
		}
		  /// <summary>
        /// 快速搜索
        /// </summary>
        /// <param name="productKindId">商品大类编号</param>
        public DataSet QuickSearch(int productKindId)
        {
            // Uses the same filter as GetDataSetByProductKindId, but without its zero check and
            // without ordering.
            string sql = " [productkindId] ="+productKindId;
            return GetDataSet(sql);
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

		#endregion  ExtenMethod

	}
}
