/*
 * Business-layer wrapper around the article data-access object returned by
 * DataAccess.CreateArticle: it checks arguments, builds SQL filter strings and hands them to that
 * object. Most list queries share one pattern, where -1 for a channel or class id means no
 * restriction and each chosen condition is appended after a fixed " [articleId] > 0 " clause
 * together with an ORDER BY. Single-article operations (flags, recycle bin, hit counts) read the
 * row with GetModel(articleId), change one field and write the whole model back through
 * Update(model), which filters on ArticleID. ShowArticleList turns one class's list into an HTML
 * block using the install directory read from site configuration.
 */
using System;
using System.Data;
using MyShop.DALFactory;
using MyShop.IDAL;
using MyShop.Model;
using MyShop.BLL;
using MyShop.Common;
namespace MyShop.BLL
{
    /// <summary>
    /// Article 的摘要说明
    /// </summary>
    public class Article
    {
        private int _id;
        private int _articleId;
        /// <summary>
        /// Both constructors replace this default instance with config.GetModel(); in the shown
        /// code only ShowArticleList reads it, for InstallDir.
        /// </summary>
        private ConfigInfo configInfo = new ConfigInfo();
        private Config config = new Config();
        /// <summary>
        /// Created once per Article instance; every query and write in the class goes through this
        /// object.
        /// </summary>
        private readonly IArticle dal = DataAccess.CreateArticle();
        #region 构造函数

        /// <summary>
        /// 初始化 Article 类的新实例。
        /// </summary>
        public Article()
        {
            // No article id is set here, so _id stays 0 and the Model and IsExist properties look
            // up articleId=0.
            configInfo = config.GetModel();

        }

        /// <summary>
        /// 初始化 Article 类的新实例。
        /// </summary>
        /// <param name="articleId">文章标识</param>
        public Article(int articleId)
        {
            // Fixes the article that Model, IsExist, AddHit and AddCommentCount work on for the
            // life of this instance.
            this._id = articleId;
            configInfo = config.GetModel();
        }

        #endregion

        #region Abstract GRUD methods available through the business provider
        protected int Add(ArticleInfo model)
        {
            // A null model returns 0 without reaching the data layer; callers read 0 as "nothing
            // added".
            if (model == null)
                return 0;
            return dal.Add(model);
        }

        protected int Delete(string filter)
        {
            // An empty filter returns 0 and never reaches dal.Delete, so every delete in this
            // class has at least one condition.
            if (string.IsNullOrEmpty(filter))
                return 0;
            return dal.Delete(filter);
        }

        public bool Exist(string filter)
        {
            // Trimming comes before the empty check, so a filter of only spaces returns false; a
            // null filter throws at Trim.
            filter = filter.Trim();
            if (string.IsNullOrEmpty(filter))
                return false;

            return dal.Exist(filter);
        }

        public DataSet GetDataSet()
        {
            return dal.GetDataSet();
        }

        public DataSet GetDataSet(string filter)
        {
            // Returns null rather than an empty DataSet when the filter is blank, so callers that
            // index ds.Tables[0] must check for null first.
            filter = filter.Trim();
            if (string.IsNullOrEmpty(filter))
                return null;

            return dal.GetDataSet(filter);
        }

        public ArticleInfo GetModel(DataRow dr)
        {
            if (dr == null)
                return null;

            return dal.GetModel(dr);
        }
        /// <summary>
        /// 对于可能出现多条同一sql查询语句多次执行的情况用Query性能较高。
        /// </summary>
        private DataSet Query(string sql)
        {
            sql = sql.Trim();
            if (string.IsNullOrEmpty(sql))
                return null;
            return dal.Query(sql);
        }

        /// <summary>
        /// Both guards return 0, the same value a zero-row update gives, so the caller cannot tell
        /// a rejected call from an update that matched nothing.
        /// </summary>
        public int Update(ArticleInfo model, string filter)
        {
            if (model == null)
                return 0;

            filter = filter.Trim();
            if (string.IsNullOrEmpty(filter))
                return 0;

            return dal.Update(model, filter);
        }
        #endregion

        #region 添加、修改
        public int Add(ArticleInfo model, out string msg)
        {

            msg = "";
            // The message is an HTML list item, meant to be placed inside a ul on the page.
            if (model == null)
            {
                msg = msg + "<li>数据不能为空</li>";
                return 0;
            }
            int result = Add(model);
            // The data layer's result decides the message: 0 or less gives the error text,
            // anything positive gives the success text, so exactly one of the two always applies.
            if (result <= 0)
                msg = "<li>系统发生错误,请重新添加!</li>";
            if (result > 0)
                msg = "<li>添加成功!</li>";
            return result;

        }
        #endregion
        public int Delete(int articleId)
        {
            // Reads the row first so a missing id returns 0 before any delete is issued.
            ArticleInfo modelToDelete = GetModel(articleId);
            if (modelToDelete == null)
                return 0;
            string filter = " articleId =" + articleId;
            return Delete(filter);
        }
        public int Update(ArticleInfo model)
        {
            if (model == null)
            {
                return 0;
            }
            // Updates by primary key only; every field of the model is written, so callers must
            // start from a model read by GetModel to avoid overwriting other columns.
            string filter = " articleId=" + model.ArticleID;
            return Update(model, filter);
        }
        public ArticleInfo GetModel(int articleId)
        {
            // For articleId 7 the filter is " articleId=7"; only the first row of the result is
            // turned into a model.
            DataSet ds = GetDataSet(" articleId=" + articleId);
            if (ds == null || ds.Tables[0].Rows.Count <= 0)
                return null;
            return GetModel(ds.Tables[0].Rows[0]);
        }
        /// <summary> 
        /// 获得文章详细信息
        /// </summary> 
        /// <param name="title">文章标题</param>
        public ArticleInfo GetModel(string title)
        {
            // The title is trimmed, passed through DataSecurity.ReplaceBadSQL and then quoted in
            // single quotes; when several articles share a title only the first row returned is
            // used.
            title = DataSecurity.ReplaceBadSQL(title.Trim());
            if (string.IsNullOrEmpty(title.ToString()))
                return null;
            DataSet ds = GetDataSet(" title='" + title + "'");
            if (ds == null || ds.Tables[0].Rows.Count <= 0)
                return null;
            return GetModel(ds.Tables[0].Rows[0]);
        }

        /// <summary>
        /// 返回指定栏目列表
        /// </summary>
        /// <param name="classId">栏目ＩＤ</param>
        /// <param name="channelId">频道id</param>
        public DataSet GetArticlList(int channelId, int classId)
        {
            // status is fixed at true here, so this method always asks for Status = 1 and deleted
            // = 0, and lists put onTop rows first, then newest ids.
            bool status = true;
            int deleted = 0;
            if (status)
                deleted = 0;
            else
                deleted = 1;

            int intStatus = 0;
            if (status)
                intStatus = 1;
            string filter = "";
            // -1 skips a condition; for channelId -1 and classId 4 the result is " [articleId] > 0
            // and [classId] = 4 and [Status] = 1 and [deleted] =0  order by onTop desc,  articleId
            // desc ".
            filter = channelId == -1 ? filter : filter + " and [channelId] = " + channelId;
            filter = classId == -1 ? filter : filter + " and [classId] = " + classId;

            filter = filter + " and [Status] = " + intStatus + " and [deleted] =" + deleted;

            filter = " [articleId] > 0 " + filter + "  order by onTop desc,  articleId desc ";
            return GetDataSet(filter);
        }

        public DataSet GetDataSetByChannelId(int channelId)
        {
            return GetDataSet(channelId, -1);
        }

        public DataSet GetDataSetByClassId(int classId)
        {
            return GetDataSet(-1, classId);
        }

        public DataSet GetDataSet(int channelId, int classId)
        {
            string filter = "";
            // Same -1 rule as the other list builders, but no Status or deleted condition, so
            // recycled and unreviewed articles are included.
            filter = channelId == -1 ? filter : filter + " and [channelId] = " + channelId;
            filter = classId == -1 ? filter : filter + " and [classId] = " + classId;

            // The ORDER BY is part of the filter string, so it goes to dal.GetDataSet together
            // with the WHERE conditions.
            filter = " [articleId] > 0 " + filter + "  order by  articleId desc ";
            return GetDataSet(filter);
        }

        public DataSet GetDataSet(bool status, bool deleted)
        {
            return GetDataSet(-1, -1, status, deleted);
        }

        public DataSet GetDataSetByChannelId(int channelId, bool status, bool deleted)
        {
            return GetDataSet(channelId, -1, status, deleted);
        }

        public DataSet GetDataSetByClassId(int classId, bool status, bool deleted)
        {
            return GetDataSet(-1, classId, status, deleted);
        }

        /// <summary>
        /// Booleans map to 1 or 0; for channelId 3, classId -1, status true, deleted false the
        /// filter becomes " [articleId] &gt; 0  and [channelId] = 3 and [Status] = 1 and [deleted]
        /// =0  order by  articleId desc ".
        /// </summary>
        public DataSet GetDataSet(int channelId, int classId, bool status, bool deleted)
        {
            int intDeleted = 0;
            if (deleted)
                intDeleted = 1;

            int intStatus = 0;
            if (status)
                intStatus = 1;

            string filter = "";
            filter = channelId == -1 ? filter : filter + " and [channelId] = " + channelId;
            filter = classId == -1 ? filter : filter + " and [classId] = " + classId;

            filter = filter + " and [Status] = " + intStatus + " and [deleted] =" + intDeleted;

            filter = " [articleId] > 0 " + filter + "  order by  articleId desc ";
            return GetDataSet(filter);
        }

        public DataSet GetDataSetByChannelId(int channelId, bool deleted)
        {
            // Passes string.Empty so the string overload adds no option condition and filters only
            // on channel and the Deleted flag, with no Status condition.
            return GetDataSet(channelId, -1, string.Empty, deleted);
        }

        public DataSet GetDataSetByClassId(int classId, bool deleted)
        {
            return GetDataSet(-1, classId, string.Empty, deleted);
        }

        public DataSet GetDataSetUndeleted()
        {
            return GetDataSetUndeleted(-1);
        }

        public DataSet GetDataSetUndeleted(int channelId)
        {
            return GetDataSetUndeleted(channelId, string.Empty);
        }

        public DataSet GetDataSetUndeleted(int channelId, string articleOptionFilter)
        {
            // Undeleted means Deleted = 0; Status is not checked, so unreviewed articles appear
            // too.
            return GetDataSet(channelId, -1, articleOptionFilter, false);
        }

        public DataSet GetDataSetDeleted()
        {
            return GetDataSetDeleted(-1);
        }

        public DataSet GetDataSetDeleted(int channelId)
        {
            return GetDataSet(channelId, -1, string.Empty, true);
        }

        public DataSet GetDataSetDeleted(int channelId, string articleOptionFilter)
        {
            return GetDataSet(channelId, -1, articleOptionFilter, true);
        }

        public DataSet GetDataSet(int channelId, int classId, string articleOptionFilter, bool deleted)
        {
            int intDeleted = 0;
            if (deleted)
                intDeleted = 1;
            string filter = "";
            filter = channelId == -1 ? filter : filter + " and [channelId] = " + channelId;
            filter = classId == -1 ? filter : filter + " and [classId] = " + classId;

            // A non-blank option filter is appended verbatim after " and ", so it must be a
            // complete SQL condition; a null value throws at Trim, which is why the wrappers pass
            // string.Empty.
            filter = string.IsNullOrEmpty(articleOptionFilter.Trim()) ? filter : filter + " and " + articleOptionFilter;

            filter = filter + " and [Deleted] = " + intDeleted;
            filter = " [articleId] > 0 " + filter + "  order by  articleId desc ";
            return GetDataSet(filter);
        }

        public DataSet GetLastArticles(int count)
        {
            // Only zero is rejected; a negative count goes through to the data layer unchanged.
            if (count == 0)
                return null;
            return dal.GetLastArticles(count);
        }

        public DataSet GetHotArticles(int count)
        {
            if (count == 0)
                return null;
            return dal.GetHotArticles(count);
        }

        public DataSet GetRecommendedArticles(int count)
        {
            if (count == 0)
                return null;
            return dal.GetRecommendedArticles(count);
        }

        public DataSet GetDataSetByTitle(string title)
        {
            if (string.IsNullOrEmpty(title))
                return null;
            // No trimming here; for "shoe" the filter is " title like '%shoe%'", matching the text
            // anywhere in the title.
            return GetDataSet(" title like '%" + DataSecurity.ReplaceBadSQL(title) + "%'");
        }

        #region 增加点击数或者评论数

        /// <summary>
        /// 增加点击数
        /// </summary>
        /// <param name="num">默认参数num为1,表示增长1,使用减号(-)为递减1</param>
        public void AddHit(int num)
        {
            // Each Model read is a fresh database query, so this is a read, change, write cycle on
            // the row with id _id rather than an update inside the database.
            ArticleInfo model = this.Model;
            if (model == null) return;
            // num may be negative; for Hits 10 and num -1 the stored value becomes 9, and nothing
            // keeps it from going below zero.
            model.Hits = model.Hits + num;
            // The setter calls Update(value), which rewrites the whole row by ArticleID.
            this.Model = model;
        }
        /// <summary>
        /// 增加评论数
        /// </summary>
        /// <param name="num">默认参数num为1,表示增长1,使用减号(-)为递减1</param>
        public void AddCommentCount(int num)
        {
            ArticleInfo model = this.Model;
            if (model == null) return;
            model.CommentCount = model.CommentCount + num;
            this.Model = model;
        }
        #endregion
        #region 属性
        /// <summary>
        /// 获取文章标识。
        /// </summary>
        public int ID
        {
            get { return _id; }
        }

        /// <summary>
        /// 获取当前文章实体实例。
        /// </summary>
        public ArticleInfo Model
        {
            // No caching: every read of Model, including each IsExist check, runs a query for _id.
            get { return GetModel(_id); }
            set { Update(value); }
        }

        /// <summary>
        /// 获取一个值，标识该文章实例是否在数据库中真实存在。
        /// </summary>
        public bool IsExist
        {
            // True only when a row with articleId equal to _id is found.
            get { return (this.Model == null ? false : true); }
        }
        #endregion
        #region 基本操作
        /// <summary>
        /// 删除文章端。
        /// </summary>
        /// <param name="channelId">频道ID。</param>
        /// <param name="classId">类别ID。</param>
        public int Delete(int channelId, int classId)
        {
            // Unlike the list queries, -1 is not a wildcard here; both ids always go into the
            // filter, so only articles matching both the channel and the class are deleted.
            string filter = " [channelId]=" + channelId + " and [classId] = " + classId;
            return Delete(filter);
        }
        #endregion

        /// <summary>
        /// 快捷文章搜索功能。
        /// </summary>
        /// <param name="channelId">频道ID。</param>
        /// <param name="classId">类别ID。</param>
        /// <param name="articleOptionFilter">文章选项筛选条件。</param>
        /// <param name="deleted">文章是否已被删除至回收站。</param>
        public DataSet QuickSearch(int channelId, int classId, string articleOptionFilter, bool deleted)
        {
            return dal.QuickSearch(channelId, classId, articleOptionFilter, deleted);
        }

        /// <summary>
        /// 文章关键词搜索功能。
        /// </summary>
        /// <param name="channelId">频道ID。</param>
        /// <param name="classId">类别ID。</param>
        /// <param name="articleOptionFilter">文章选项筛选条件。</param>
        /// <param name="field">关键词指定搜索字段。</param>
        /// <param name="keywords">关键词</param>
        /// <param name="deleted">文章是否已被删除至回收站。</param>
        public DataSet KeywordsSearch(int channelId, int classId, string articleOptionFilter, string field, string keywords, bool deleted)
        {
            // Both values are lowercased, trimmed and passed through DataSecurity.ReplaceBadSQL;
            // if either is then empty the search returns null. articleOptionFilter is passed on
            // unchanged.
            field = DataSecurity.ReplaceBadSQL(field.Trim().ToLower());
            keywords = DataSecurity.ReplaceBadSQL(keywords.ToLower().Trim());
            if (string.IsNullOrEmpty(field) || string.IsNullOrEmpty(keywords))
                return null;
            return dal.KeywordsSearch(channelId, classId, articleOptionFilter, field, keywords, deleted);
        }

        #region 头条文章
        /// <summary>
        /// 是否头条文章。
        /// </summary>
        /// <param name="articleId">文章ID。</param>
        public bool IsHot(int articleId)
        {
            // The flag checks here and below treat only the value 1 as set; any other value, or a
            // missing article, gives false.
            ArticleInfo model = GetModel(articleId);
            if (model == null)
                return false;
            if (model.IsHot == 1)
                return true;
            return false;
        }

        /// <summary>
        /// 设置头条文章。
        /// </summary>
        /// <param name="articleId">文章ID。</param>
        /// <param name="action">是否确实操作。true表示设置头条文章。false表示取消头条文章。</param>
        public int IsHot(int articleId, bool action)
        {
            // Same pattern for OnTop, IsElite and Pass: load the row, set the flag to 1 or 0,
            // write the whole model back; a missing article returns 0 without writing.
            ArticleInfo model = GetModel(articleId);
            if (model == null)
                return 0;
            if (action)
            {
                model.IsHot = 1;
            }
            else
            {
                model.IsHot = 0;
            }
            return Update(model);
        }
        #endregion

        #region 置顶操作

        /// <summary>
        /// 是否置顶文章。
        /// </summary>
        /// <param name="articleId">文章ID。</param>
        public bool OnTop(int articleId)
        {
            ArticleInfo model = GetModel(articleId);
            if (model == null)
                return false;
            if (model.OnTop == 1)
                return true;
            return false;
        }

        /// <summary>
        /// 设置置顶文章。
        /// </summary>
        /// <param name="articleId">文章ID。</param>
        /// <param name="action">是否确实操作。true表示设置置顶文章。false表示取消置顶文章。</param>
        public int OnTop(int articleId, bool action)
        {
            ArticleInfo model = GetModel(articleId);
            if (model == null)
                return 0;
            if (action)
            {
                model.OnTop = 1;
            }
            else
            {
                model.OnTop = 0;
            }
            return Update(model);
        }
        #endregion

        #region 精华操作
        /// <summary>
        /// 是否精华文章。
        /// </summary>
        /// <param name="articleId">文章ID。</param>
        public bool IsElite(int articleId)
        {
            ArticleInfo model = GetModel(articleId);
            if (model == null)
                return false;
            if (model.IsElite == 1)
                return true;
            return false;
        }

        /// <summary>
        /// 设置精华文章。
        /// </summary>
        /// <param name="articleId">文章ID。</param>
        /// <param name="action">是否确实操作。true表示设置精华文章。false表示取消精华文章。</param>
        public int IsElite(int articleId, bool action)
        {
            ArticleInfo model = GetModel(articleId);
            if (model == null)
                return 0;
            if (action)
            {
                model.IsElite = 1;
            }
            else
            {
                model.IsElite = 0;
            }
            return Update(model);
        }

        #endregion

        #region 审核操作

        /// <summary>
        /// 文章是否审核通过。
        /// </summary>
        /// <param name="articleId">文章ID。</param>
        public bool Pass(int articleId)
        {
            ArticleInfo model = GetModel(articleId);
            if (model == null)
                return false;
            if (model.Status == 1)
                return true;
            return false;
        }

        /// <summary>
        /// 设置文章是否审核通过。
        /// </summary>
        /// <param name="articleId">文章ID。</param>
        /// <param name="action">是否确实操作。true表示设置通过审核。false表示未通过审核。</param>
        public int Pass(int articleId, bool action)
        {
            ArticleInfo model = GetModel(articleId);
            if (model == null)
                return 0;
            if (action)
            {
                // Status is the column GetArticlList requires to be 1, so only passed articles
                // appear in ShowArticleList.
                model.Status = 1;
            }
            else
            {
                model.Status = 0;
            }
            return Update(model);
        }
        #endregion

        #region 文章推荐图片
        /// <summary>
        /// 文章推荐图片是否设置。
        /// </summary>
        /// <param name="articleId">文章ID。</param>
        public bool HasDefaultPic(int articleId)
        {
            ArticleInfo model = GetModel(articleId);
            if (model == null)
                return false;
            // A URL needs more than two characters to count; "" or "ab" gives false.
            if (model.DefaultPicUrl.Length > 2)
                return true;
            return false;
        }
        #endregion

        #region 判断是否存在
        /// <summary>
        /// 文章标题是否已存在。
        /// </summary>
        /// <param name="title">文章标题。</param>
        public bool ExistTitle(string title)
        {
            title = title.Trim();
            if (string.IsNullOrEmpty(title))
                return false;
            // Uses an exact match on the title after trimming, unlike GetDataSetByTitle, which
            // matches any part of it.
            return Exist(" title ='" + DataSecurity.ReplaceBadSQL(title) + "'");
        }
        #endregion

        #region 回收站
        /// <summary>
        /// 把指定的文章移动至回收站。
        /// </summary>
        /// <param name="articleId">文章ID。</param>
        public int MoveToRecycle(int articleId)
        {
            ArticleInfo model = GetModel(articleId);
            if (model != null)
            {
                // Soft delete: the row stays in the table with Deleted = 1 and is hidden by the
                // list queries that require deleted = 0.
                model.Deleted = 1;
                return Update(model);
            }
            return 0;
        }

        /// <summary>
        /// 还原指定的回收站文章。
        /// </summary>
        /// <param name="articleId">文章ID。</param>
        public int RestoreFromRecycle(int articleId)
        {
            ArticleInfo model = GetModel(articleId);
            if (model != null)
            {
                model.Deleted = 0;
                return Update(model);
            }
            return 0;
        }

        /// <summary>
        /// 删除回收站的所有文章。
        /// </summary>
        public int DeleteAllFromRecycle()
        {
            // Permanently removes every row in the recycle bin in one data-layer call.
            string filter = " Deleted = 1 ";
            return Delete(filter);
        }

        /// <summary>
        /// 还原回收站的所有文章。
        /// </summary>
        public int RestoreAllFromRecycle()
        {
            string filter = " Deleted = 1 ";
            // Each recycled row is restored one at a time through RestoreFromRecycle, which reads
            // the article again by id and writes it back with Deleted = 0.
            DataSet ds = GetDataSet(filter);
            ArticleInfo model = new ArticleInfo();
            int i = 0;
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                model = GetModel(dr);
                if (model != null)
                    RestoreFromRecycle(model.ArticleID);
                // The count goes up for every row visited, whether or not its restore succeeded,
                // so the return value is the number of recycled rows found.
                i++;
            }
            return i;
        }
        #endregion

        /// <summary>
        /// 显示栏目文章列表  
        /// </summary>
        /// <param name="classId">栏目Id</param>
        /// <param name="count">条数</param>
        /// <param name="cssClass">css名称</param>
        /// <param name="titleMaxLength">标题长度</param>
        public string ShowArticleList(int classId, int count, String cssClass, Int32 titleMaxLength)
        {
            Class cls = new Class();
            // An unknown class gives an empty string, so the page shows nothing for it.
            ClassInfo clsInfo = cls.GetModel(classId);
            if (clsInfo == null)
                return "";
            string className = clsInfo.ClassName;
            // Uses the published, non-deleted list, with pinned articles first, then newest.
            DataSet ds = GetArticlList(-1, classId);
            ArticleInfo model = new ArticleInfo();
            string strHtmlContent = "";
            string showTitle = "";
            // Caps the loop at the rows available; for count 10 and 4 matching articles, 4 links
            // are written.
            int dsCount = Math.Min(count, ds.Tables[0].Rows.Count);
            for (int i = 0; i < dsCount; i++)
            {
                model = GetModel(ds.Tables[0].Rows[i]);
                // For titleMaxLength 5 and an 8-character title the link text is the first 5
                // characters followed by "…"; shorter titles are kept as they are.
                showTitle = model.Title.Length > titleMaxLength ? model.Title.Substring(0, titleMaxLength) + "…" : model.Title;
                // Links are built from configInfo.InstallDir, so that value must end with a path
                // separator for the URL to form correctly.
                strHtmlContent += "<li><A href=\"" + configInfo.InstallDir + "article/ShowArticle.aspx?articleId=" + model.ArticleID + "\" target=_blank>" + showTitle + "</A></li>\r\n";
            }

            strHtmlContent = "<ul>\r\n" + strHtmlContent + "</ul>\r\n";
            // The block wraps the class name, the link list and a fixed "more" link under the news
            // folder, with cssClass as the div's class.
            return "<div class=\"" + cssClass + "\">\r\n<span>" + className + " >></span>\r\n" + strHtmlContent + "<P class=\"More\"><A href=\"" + configInfo.InstallDir + "news\" target=_blank>更多&gt;&gt;</A></P></div>\r\n";

        }
    }
}
