/*
 * Business layer for about-us entries. It wraps a data-access object obtained from a factory and
 * checks each argument before the call goes down. Public methods build a condition string such as
 * " titleId=5" from a key or a title, then pass it to the protected and private helpers, which
 * forward it to the data-access object. Lookups return the first row of the first table as an
 * entity, or null when nothing matches. Mutating methods return the data layer's integer result,
 * where 0 also means the input was rejected.
 */
using System.Data;
using System;


/// <summary>
///关于我们BLL类
/// </summary>
namespace MyShop.BLL
{
    public class AboutUs
    {
        /// <summary>
        /// Created by the factory when the instance is constructed; every method below goes through
        /// this one object.
        /// </summary>
        private  MyShop.IDAL.IAboutUs dal = MyShop.DALFactory.DataAccess.CreateAboutUs();	

		//=========================提供给业务逻辑层==================================//
       		 /// <summary>
        /// 插入一条数据(调用已存在sql插入)
        /// </summary>
		protected int Add(MyShop.Model.AboutUsInfo model)
		{
			// A null entity gets 0 here, so only non-null entities reach the data layer through
			// this method.
			if(model==null)
			{
				return 0;
			}
			return dal.Add(model);	
		}
		/// <summary>
		/// 删除 
		/// </summary>
        protected int Delete(string filter)
        {
            // An empty condition is rejected with 0, so this method only forwards a non-empty
            // condition.
            if (string.IsNullOrEmpty(filter)) //如果为空，返回0
            {
                return 0;
            }
            return dal.Delete(filter);
        }
		/// <summary>
		/// 执行SQL诧是否存在记录。
		/// </summary>
		/// <param name="filter">查询条件</param>
		/// <returns>bool</returns>
		 public bool Exist(string filter)
        {
            
            // Trimming first means a whitespace-only filter such as "   " counts as empty and
            // yields false.
            filter = filter.Trim();
            if (string.IsNullOrEmpty(filter))
            {
                return false;
            }
            return dal.Exist(filter);
        }
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetDataSet() //获得实体列表
        {
            return dal.GetDataSet();
        }
		     /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetDataSet(string filter) //获得实体列表
        {
            filter = filter.Trim();
            // Callers such as GetModel(int) test for this null before reading tables.
            if (string.IsNullOrEmpty(filter)) //如果为空，返回null
            {
                return null;
            }
            return dal.GetDataSet(filter);
        }
		/// <summary>
        /// 根据数据行返回对应实体。
        /// </summary>
        public MyShop.Model.AboutUsInfo GetModel(DataRow dr) //根据查询的结果得到对应实体
        {
            if (dr == null)
            {
                return null;
            }
            return dal.GetModel(dr);
        }
		 /// <summary>
        /// 根据SQL得到数据集，调用已存在的sql
        /// </summary>
        private DataSet Query(string sql) //执行SQL查询，返回数据集
        {
            sql = sql.Trim();
            if (string.IsNullOrEmpty(sql)) //如果为空，返回null
            {
                return null;
            }
            return dal.Query(sql);
        }
		 /// <summary>
        /// 更新一条数据
        /// </summary>
        public int Update(MyShop.Model.AboutUsInfo model, string filter) //根据实体更新数据
        {
            if (model == null) //如果实体为null返回0
            {
                return 0;
            }
            // As in Exist, a whitespace-only condition is treated as empty and rejected.
            filter = filter.Trim();
            if (string.IsNullOrEmpty(filter)) //如果为空，返回0
            {
                return 0;
            }
            return dal.Update(model, filter);
        }
		//====================继承BasePage使用方法========================//
		/// <summary>
        /// 增加操作。带输出错误
        /// </summary>
        public int Add(MyShop.Model.AboutUsInfo model, out string msg)
        {
            msg = "";
            if (model == null) //如果实体为null返回0
            {
                msg = msg + "<li>数据不能为空</li>";
                return 0;
            }
            if (msg != "") //如果有错误信息则返回0
            {
                return 0;
            }
            // The protected Add repeats the null check. A result of 1 sets the success message, 0
            // sets the error message, and any other value leaves msg as "".
            int result = Add(model);
            if (result == 0) msg = "<li>系统发生错误,请重新添加!</li>";
            if (result == 1) msg = "<li>添加成功!</li>";
            return result;
        }
		/// <summary>
        /// 删除一条数据
        /// </summary>
        public int Delete(int titleId)
        {
            // The row is looked up first, so a missing id returns 0 without a delete. For id 5 the
            // lookup uses " titleId=5" and the delete uses " titleId =5".
            MyShop.Model.AboutUsInfo model = GetModel(titleId);
            if (model == null)
            {
                return 0;
            }
          string filter = " titleId =" + titleId;
			//调用已有SQL删除
            return Delete(filter);
        }
		/// <summary>
        /// 更新一条数据
        /// </summary>
        public int Update(MyShop.Model.AboutUsInfo model) //根据实体更新数据
        {
            if (model == null) //如果实体为null返回0
            {
                return 0;
            }
          // The key comes from the entity itself, so the row whose titleId equals model.TitleID is
          // updated.
          string filter = " titleId=" + model.TitleID;
			//调用已有SQL更新
            return Update(model, filter);
        }
		
		
		
		
		
		//=========================以下不提供给业务逻辑层访问，==================================//
		
		
		 /// <summary>
        /// 返回指定ID的实体。
        /// </summary>
        public MyShop.Model.AboutUsInfo GetModel(int  titleId) //返回传递过来主键ID的对应实体
        {
            DataSet ds = GetDataSet(" titleId=" + titleId);
            // Only the first row of the first table is used; any further matching rows are
            // ignored.
            if (ds != null && ds.Tables[0].Rows.Count > 0)
            {
                return GetModel(ds.Tables[0].Rows[0]);
            }
            return null;
        }
		 /// <summary>
        /// 返回指定标题的实体。
        /// </summary>
        public MyShop.Model.AboutUsInfo GetModel(string  title) //返回传递过来标题的对应实体
        {
            // The trimmed title goes through Utils.ReplaceBadSQL before it is placed in the
            // condition.
            title = Utils.ReplaceBadSQL(title.Trim());  //去除多余的关键字
            if (System.String.IsNullOrEmpty(title.ToString()))
            {
                return null;
            }
            // The title is wrapped in single quotes, giving a condition like " title='Contact'".
            DataSet ds = GetDataSet(" title='" + title +"'");
            if (ds != null && ds.Tables[0].Rows.Count > 0)
            {
                return GetModel(ds.Tables[0].Rows[0]);
            }
            return null;
        }
    }
}
