/*
 * Gives access to payment types keyed by typeId, each with a type name and an IsDefault flag.
 * Methods build SQL filters and pass them through the trimming overloads to an IPaymentType object
 * that DataAccess creates once. MakeDefault moves the default flag by clearing IsDefault on every
 * current default row, then setting it on the chosen row, and each row is written back separately.
 * The two name checks treat the name differently. GetModel(string) doubles single quotes before
 * quoting the name, while IsExist trims it and runs ReplaceBadSQL.
 */
using System;
using System.Data;
using MyShop.Common;
using MyShop.IDAL;
using MyShop.DALFactory;
using MyShop.Model;
namespace MyShop.BLL {
	/// <summary>
	/// 支付方式
	/// </summary>	
	public class PaymentType {

		/// <summary>
		/// Every method delegates to this object, and the class keeps no other state.
		/// </summary>
		private readonly IPaymentType dal=DataAccess.CreatePaymentType();

		public PaymentType(){}

		#region  BasicMethod
		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(MyShop.Model.PaymentTypeInfo model){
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
		public MyShop.Model.PaymentTypeInfo GetModel(DataRow dr){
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
		public int Update(MyShop.Model.PaymentTypeInfo model,string filter){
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
		public int Add(MyShop.Model.PaymentTypeInfo model, out string msg){
			//输出参数默认为""
			msg = "";	
			//验证数据
			if (model == null){
				msg = msg + "<li>数据不能为空</li>";
				return 0;
			}
			// Only TypeName is checked. A blank name appends a prompt and returns 0 before any
			// insert.
			bool isError = false;	//要验证的项为空时标记为true　
			//验证是否为空写在这
			if(string.IsNullOrEmpty(model.TypeName.Trim())){	
				msg = msg + "请输入类型名称";	
				isError = true;
			}　		
			//检查错误
			if(isError == true)	return 0;
			// This calls the one-argument Add. Its result then replaces msg with the success or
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


		#region  ExtenMethod
        /// <summary>
        /// 删除一条数据
        /// </summary>
        public int Delete(int typeId)
        {
            if (string.IsNullOrEmpty(typeId.ToString())) return 0;
            // For id 2 this builds " typeId =2" and reuses the string Delete.
            string filter = " typeId =" + typeId;
            return Delete(filter);
        }
		/// <summary>
		/// 修改一条数据
		/// </summary>
		public int Update(MyShop.Model.PaymentTypeInfo model){
             //过滤
			if (model == null){
				return 0;
			}
			// The filter uses the model's TypeId, so the row written is the one the model names.
			string filter = " typeId=" + model.TypeId;
			return Update(model,filter);
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public MyShop.Model.PaymentTypeInfo GetModel(int typeId){
			// Returns the first matching row's entity. A null DataSet or an empty table gives
			// null.
			DataSet ds = GetDataSet(" typeId=" + typeId);
            if (ds != null && ds.Tables[0].Rows.Count > 0)
            {
				return GetModel(ds.Tables[0].Rows[0]);
			}else{
				return null;
			}
		}
		
		/// <summary>
        /// 得到一个对象实体
		/// 通过唯一的字段值获取一个对象实体
        /// </summary>
        public MyShop.Model.PaymentTypeInfo GetModel(string typeName)
        {
			if (string.IsNullOrEmpty(typeName)) return null;
            // Single quotes are doubled, so "Cash's" becomes 'Cash''s' and stays one SQL string
            // literal. The name is not trimmed here.
            DataSet ds = GetDataSet(" typeName='" + typeName.Replace("'", "''") + "'");
            if (ds != null && ds.Tables[0].Rows.Count > 0)
            {
                return GetModel(ds.Tables[0].Rows[0]);
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// 获取支付方式列表
        /// </summary>
        public DataSet GetDataSetOrderByOrderId()
        {
        	// "typeId > 0" matches every row, sorted by OrderId.
        	return GetDataSet(" typeId > 0 Order by  OrderId  ");
        }
		/// <summary>
		/// 进行默认操作 
		/// 把除了指定过的默认设置为不
		/// </summary>
		public int MakeDefault(int typeId)
		{	
			string filter = " [Isdefault] = 1 ";
			PaymentTypeInfo model =  new PaymentTypeInfo();
			// An unknown typeId returns 0 before any row changes, so the current default stays in
			// place.
			if( GetModel(typeId) == null )return 0;
			// Clears IsDefault on every current default first. Setting the target after the loop
			// leaves it as the only default, even if it was already one of them.
			DataSet ds = GetDataSet(filter);
			if( ds.Tables[0].Rows.Count > 0)
			{
				for(int i=0;i<ds.Tables[0].Rows.Count;i++)
				{
					model = GetModel(ds.Tables[0].Rows[i]);
					model.IsDefault = 0;
					Update(model);
				}
			}
			// The target is read again after the loop so the object reflects the loop's writes.
			// IsDefault is then set to 1 and saved.
			model = GetModel(typeId);
			model.IsDefault=1;
			//更新
            return Update(model);
		}  
       
		/// <summary>
        /// 类别名称是否存在
        /// </summary>
		public bool IsExist(string typeName)
		{
			
			 // The name is trimmed and passed through ReplaceBadSQL before it is quoted. A name
			 // that becomes empty returns false without a query.
			 typeName = DataSecurity.ReplaceBadSQL(typeName.Trim());
			if(string.IsNullOrEmpty(typeName)) return false;
			string filter = " typeName='" + typeName + "'";
			return Exist(filter);
		}
		#endregion  ExtenMethod

	}
}
