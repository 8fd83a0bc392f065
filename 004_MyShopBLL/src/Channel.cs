/*
 * Gives access to channel rows keyed by channelId, each with a channelDir, a channelName, a
 * disabled flag and an OrderId. Filters are built as SQL text and pass through the trimming
 * GetDataSet, Exist and Update overloads to an IChannel object that DataAccess creates once. Five
 * lookups each fetch one fixed channel by its channelDir value and return the first matching row
 * or null. Enable flips a single row's disabled flag and saves it. IsExist screens the name and
 * then tests for a match. The navigation list leaves out disabled channels, and both lists sort by
 * OrderId.
 */
using System;
using System.Data;
using MyShop.Common;
using MyShop.IDAL;
using MyShop.DALFactory;
using MyShop.Model;

namespace MyShop.BLL {
	/// <summary>
	/// 频道管理
	/// </summary>	
	public class Channel {

		//得到接口实例化类DataAccess
		private readonly IChannel dal=DataAccess.CreateChannel();

		public Channel() { }
	
		#region  BasicMethod

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(MyShop.Model.ChannelInfo model){
			//过滤
			if (model == null){
				return 0;
			}
			// A null model returns 0 before reaching dal, so the caller sees the same value as a
			// failed insert.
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
			// A blank filter returns null rather than an empty DataSet. Callers below check for
			// that null.
			filter = filter.Trim();
			//过滤
			if (string.IsNullOrEmpty(filter)) return null;
			return dal.GetDataSet(filter);
		}

		/// <summary>
		/// 获得数据实体对象
		/// </summary>
		public MyShop.Model.ChannelInfo GetModel(DataRow dr){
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
		public int Update(MyShop.Model.ChannelInfo model,string filter){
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
		public int Add(MyShop.Model.ChannelInfo model, out string msg){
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
        public int Delete(int channelId)
        {
            if (string.IsNullOrEmpty(channelId.ToString())) return 0;
            // For id 4 this builds " channelId =4" and reuses the string Delete.
            string filter = " channelId =" + channelId;
            return Delete(filter);
        }
		/// <summary>
		/// 修改一条数据
		/// </summary>
		public int Update(MyShop.Model.ChannelInfo model){
             //过滤
			if (model == null){
				return 0;
			}
			// The filter uses the model's ChannelID, for example " channelId=4", so the row
			// written is the one the model names.
			string filter = " channelId=" + model.ChannelID;
			return Update(model,filter);
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public MyShop.Model.ChannelInfo GetModel(int channelId){
			// Returns the entity for the first matching row. A null DataSet or an empty table
			// gives null.
			DataSet ds = GetDataSet(" channelId=" + channelId);
            if (ds != null && ds.Tables[0].Rows.Count > 0)
            {
				return GetModel(ds.Tables[0].Rows[0]);
			}else{
				return null;
			}
		}

        /// <summary>
        /// 得到文章频道对象实体
        /// </summary>
        public MyShop.Model.ChannelInfo GetArticlepModel()
        {
            // Matches on the fixed channelDir value 'Article'. If several rows share it, only the
            // first row returned is used.
            DataSet ds = GetDataSet(" [channelDir] = 'Article' ");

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
        /// 得到商城频道对象实体
        /// </summary>
        public MyShop.Model.ChannelInfo GetShopModel()
        {
            // Same pattern as the Article lookup, keyed on channelDir 'Shop'. Returns null when no
            // row has it.
            DataSet ds = GetDataSet(" [channelDir] = 'Shop' ");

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
        /// 得到留言频道对象实体
        /// </summary>
        public MyShop.Model.ChannelInfo GetGuestBookModel()
        {
            // Same pattern, keyed on channelDir 'GuestBook'. Only the first matching row is used.
            DataSet ds = GetDataSet(" [channelDir] = 'GuestBook' ");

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
        /// 得到下载频道对象实体
        /// </summary>
        public MyShop.Model.ChannelInfo GetSoftModel()
        {
            // Same pattern, keyed on channelDir 'Soft'. Returns null when no row matches.
            DataSet ds = GetDataSet(" [channelDir] = 'Soft' ");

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
        /// 得到图片频道对象实体
        /// </summary>
        public MyShop.Model.ChannelInfo GetPhotoModel()
        {
            // Same pattern, keyed on channelDir 'Photo'. Only the first matching row is used.
            DataSet ds = GetDataSet(" [channelDir] = 'Photo' ");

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
        /// 获取频道列表
		/// 用于频道管理
        /// </summary>
        public DataSet GetDataSetChannelNav()
        {
            // The navigation list holds enabled channels only (disabled = 0), sorted by OrderId.
            string filter = " [disabled] = 0   Order by    OrderId ";
        	return GetDataSet(filter);
        }
		/// <summary>
        /// 获取频道列表
		///  根据排序排列 OrderId
        /// </summary>
        public DataSet GetDataSetOrderByOrderId()
        {
        	// "channelId > 0" matches every row. Disabled channels are included, sorted by
        	// OrderId.
        	return GetDataSet(" [channelId] > 0 Order by    OrderId  ");
        }
		/// <summary>
		/// 启用或禁用项目
		/// </summary>
        public int Enable(int channelId, bool action)
        {
            // The action is stored inverted in Disabled: true stores 0 and false stores 1. An
            // unknown id returns 0 without a write.
            ChannelInfo model = GetModel(channelId);
            if (model == null) return 0;
            if (action)
            {
                model.Disabled = 0;
            }
            else
            {
                model.Disabled = 1;
            }
            return Update(model);
        }
		
        /// <summary>
        /// 频道名称是否存在
        /// </summary>
		public bool IsExist(string channelName)
		{
			// If ChkBadChar flags the name, the method reports false without querying. Otherwise
			// the name goes through ReplaceBadSQL and is quoted into the filter.
			channelName = channelName.Trim();
			//含有敏感字符
			if(DataSecurity.ChkBadChar(channelName)) return false;
			
            if (this.Exist(" [channelName] = '" + DataSecurity.ReplaceBadSQL(channelName.Trim()) + "' "))
				return true;
			return false;
		}
		#endregion  ExtenMethod

	}
}
