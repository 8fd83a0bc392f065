/*
 * Contract for ArticleInfo data access. It has the shared add, update, delete, exist, fetch and
 * row-mapping members, plus searches scoped by channel and class and three article lists limited
 * by a count.
 */
using System;
using System.Data;
using MyShop.Model;

namespace MyShop.IDAL
{
    /// <summary>
    /// Article 数据访问接口
    /// </summary>
    public interface IArticle
    {
        int Add(ArticleInfo model);
        int Delete(string filter);
        bool Exist(string filter);
        DataSet GetDataSet();
        DataSet GetDataSet(string filter);
        ArticleInfo GetModel(DataRow dr);
        DataSet Query(string sql);
        int Update(ArticleInfo model, string filter);
        /// <summary>
        /// Both searches take the same channel, class, option filter and deleted flag, and
        /// KeywordsSearch also takes a field and keywords.
        /// </summary>
        DataSet QuickSearch(int channelId, int classId, string articleOptionFilter, bool deleted);
        DataSet KeywordsSearch(int channelId, int classId, string articleOptionFilter, string field, string keywords, bool deleted);
        DataSet GetLastArticles(int count);
        DataSet GetHotArticles(int count);
        DataSet GetRecommendedArticles(int count);
    }
}
