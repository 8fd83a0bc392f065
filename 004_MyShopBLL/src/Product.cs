/*
 * Business-layer logic for products: CRUD guarded against null and blank input, list queries by
 * kind, category, sale state and deletion state, flag toggles, and a recycle bin built on a
 * Deleted column. Most flag and recycle operations follow one pattern. They load the row as a
 * model by id, change one field, and write the whole model back through Update, which keys the
 * write on the model's ProductId. An instance constructed with an id also acts as a handle to that
 * product through ID, Model and isExist, and each of these queries storage again on every access.
 */
using System;
using System.Data;
using System.Web;
using MyShop;
using MyShop.Common;
using MyShop.IDAL;
using MyShop.DALFactory;

namespace MyShop.BLL
{
    /// <summary>
    /// Product
    /// </summary>
    public class Product
    {
        /// <summary>
        /// Per-instance data-access object from the factory; every query and write below ends in a
        /// call on it.
        /// </summary>
        private MyShop.IDAL.IProduct dal = MyShop.DALFactory.DataAccess.CreateProduct();
        /// <summary>
        /// Supplies TablePrefix. When the prefix is not blank, the constructors change tableName
        /// from its default to the prefix followed by "Products".
        /// </summary>
        private MyShop.Model.ConfigInfo configInfo = new MyShop.Model.ConfigInfo();
        private string tableName = "Obsavia_Products";
        public Product()
        {
            if (!string.IsNullOrEmpty(configInfo.TablePrefix.Trim()))
                tableName = configInfo.TablePrefix + "Products";
        }

        /// <summary>
        /// Binds the instance to one product id, which ID, Model and isExist read later. The
        /// parameterless constructor leaves it at 0.
        /// </summary>
        public Product(int id)
        {
            if (!string.IsNullOrEmpty(configInfo.TablePrefix.Trim()))
                tableName = configInfo.TablePrefix + "Products";
            _id = id;
        }


        #region  BasicMethod

        private int _id;


        public int ID
        {
            get
            {
                return _id;
            }
        }

        /// <summary>
        /// Each get runs a fresh GetModel(_id) query, so two reads can differ if the row changed
        /// between them. The setter writes to the row named by value.ProductId, not by _id, and a
        /// null value makes Update return 0 without writing.
        /// </summary>
        public MyShop.Model.ProductInfo Model
        {
            get
            {
                return GetModel(_id);
            }
            set
            {
                Update(value);
            }
        }

        public bool isExist
        {
            get
            {
                // Loads the full model only to test whether it exists. The result is true when
                // GetModel finds a row for _id.
                return Model == null ? false : true;
            }
        }

        public DataSet GetNew()
        {
            // Defaults to the 50 newest items, while GetHot and GetElite default to a count of
            // 9999.
            return GetNew(50);
        }

        public DataSet GetNew(int count)
        {
            return dal.GetNew(count);
        }

        public DataSet GetHot()
        {
            return GetHot(9999);
        }

        public DataSet GetHot(int count)
        {
            return dal.GetHot(count);
        }

        public DataSet GetElite()
        {
            return GetElite(9999);
        }

        public DataSet GetElite(int count)
        {
            return dal.GetElite(count);
        }

        public DataSet GetDataSetByProductName(string productName)
        {
            if (string.IsNullOrEmpty(productName))
                return null;

            // Matches the name anywhere in productName, so "phone" becomes " productName like
            // '%phone%'" after DataSecurity.ReplaceBadSQL. A null or empty name returns null
            // before any query runs.
            return GetDataSet(" productName like '%" + DataSecurity.ReplaceBadSQL(productName) + "%'");
        }
        public DataSet SalePlace(int count)
        {
            return dal.SalePlace(count);

        }

        public DataSet GetDataSetUndeleted()
        {
            // Returns rows marked Deleted=0 with the newest productId first. GetDataSetDeleted
            // below runs the same query for Deleted=1.
            string filter = " Deleted=0 order by  productId desc "; // filter is order by here.
            return GetDataSet(filter);
        }
        public DataSet GetDataSetDeleted()
        {
            string filter = " Deleted=1 order by  productId desc "; // filter is order by here.
            return GetDataSet(filter);
        }
        /// <summary>
        /// 快捷搜索
        /// </summary>
        /// <param name="searchType">搜索类型：1、最近添加；2、点击最多；3、热卖商品，4：促销商品，5：推荐商品</param>
        /// <param name="deleted">是否搜索已删除商品</param>
        /// <returns></returns>
        public DataSet QuickSearch(int searchType, bool deleted) //快捷搜索
        {
            return dal.QuickSearch(searchType, deleted);
        }
        /// <summary>
        /// 搜索关键字 于dr字段
        /// </summary>
        /// <param name="field"> productName,productDesc,ModelNum,productNum</param>
        /// <param name="keywords"></param>
        /// <returns></returns>
        public DataSet KeywordsSearch(string field, string keywords, bool deleted)
        {
            // field and keywords are trimmed, lowercased and passed through
            // DataSecurity.ReplaceBadSQL. If either is empty after that, the method returns null
            // and does not call the dal.
            field = DataSecurity.ReplaceBadSQL(field.Trim().ToLower());
            keywords = DataSecurity.ReplaceBadSQL(keywords.ToLower().Trim());
            if (string.IsNullOrEmpty(field) || string.IsNullOrEmpty(keywords))
                return null;
            return dal.KeywordsSearch(field, keywords, deleted);
        }

        /// <summary>
        /// 检查商品ID 的商品是否有订单
        /// </summary>
        /// <param name="productId">商品Id</param>
        /// <returns>bool</returns>
        public bool HasOrder(int productId)
        {
            MyShop.BLL.OrderItem order = new OrderItem();
            // Asks OrderItem for the order lines of this product, and any row in the first table
            // counts as an order. MoveToRecycle relies on this check to keep ordered products out
            // of the recycle bin.
            if (order.GetDataSetByProductId(productId).Tables[0].Rows.Count > 0)
                return true;
            else
                return false;

        }

        /// <summary>
        /// 检查ID的商品是否是热销商品
        /// </summary>
        /// <param name="productId">商品Id</param>
        /// <returns>bool</returns>
        public bool IsHot(int productId)
        {
            // IsHot, OnTop, IsElite and EnableSale all read an int flag. Only a value of exactly 1
            // gives true, and a missing product gives false.
            MyShop.Model.ProductInfo p = GetModel(productId);
            if (p == null)
                return false;
            if (p.IsHot == 1)
                return true;
            else
                return false;
        }
        /// <summary>
        /// 设置或者取消ID的商品为热销商品
        /// </summary>
        /// <param name="productId">商品Id</param>
        /// <param name="action">设置:true 取消:false</param>
        /// <returns>最终受影响的行数</returns>
        public int IsHot(int productId, bool action)
        {
            // All the setter overloads share one pattern. They load the product, set the flag to 1
            // or 0, and save the whole model through Update(p), returning its row count, or 0 when
            // the product is missing. Every other field is written back exactly as it was read.
            MyShop.Model.ProductInfo p = GetModel(productId);
            if (p == null)
                return 0;
            if (action == true)
            {
                p.IsHot = 1;
            }
            else
            {
                p.IsHot = 0;
            }

            return Update(p);
        }

        /// <summary>
        /// 检查ID的商品是否是推荐商品
        /// </summary>
        /// <param name="productId">商品Id</param>
        /// <returns>bool</returns>
        public bool OnTop(int productId)
        {
            MyShop.Model.ProductInfo p = GetModel(productId);
            if (p == null)
                return false;
            if (p.OnTop == 1)
                return true;
            else
                return false;
        }
        /// <summary>
        /// 设置或者取消ID为productId的商品为推荐商品
        /// </summary>
        /// <param name="productId">商品Id</param>
        /// <param name="action">设置:true 取消:false</param>
        /// <returns>最终受影响的行数</returns>
        public int OnTop(int productId, bool action)
        {
            MyShop.Model.ProductInfo p = GetModel(productId);
            if (p == null)
                return 0;
            if (action == true)
            {
                p.OnTop = 1;
            }
            else
            {
                p.OnTop = 0;
            }
            return Update(p);
        }

        /// <summary>
        /// 检查ID的商品是否是精品商品
        /// </summary>
        /// <param name="productId">商品Id</param>
        /// <returns>bool</returns>
        public bool IsElite(int productId)
        {

            MyShop.Model.ProductInfo p = GetModel(productId);
            if (p == null)
                return false;
            if (p.IsElite == 1)
                return true;
            else
                return false;
        }
        /// <summary>
        /// 设置或者取消ID为productId的商品为精品商品
        /// </summary>
        /// <param name="productId">商品Id</param>
        /// <param name="action">设置:true 取消:false</param>
        /// <returns>最终受影响的行数</returns>
        public int IsElite(int productId, bool action)
        {
            MyShop.Model.ProductInfo p = GetModel(productId);
            if (p == null)
                return 0;
            if (action == true)
            {
                p.IsElite = 1;
            }
            else
            {
                p.IsElite = 0;
            }
            return Update(p);
        }

        public bool EnableSale(int productId)
        {
            MyShop.Model.ProductInfo p = GetModel(productId);
            if (p == null)
                return false;
            if (p.EnableSale == 1)
                return true;
            else
                return false;
        }

        public int EnableSale(int productId, bool action)
        {
            MyShop.Model.ProductInfo p = GetModel(productId);
            if (p == null)
                return 0;
            if (action == true)
            {
                p.EnableSale = 1;
            }
            else
            {
                p.EnableSale = 0;
            }
            return Update(p);
        }

        /// <summary>
        /// 检测商品是否有商品缩略图
        /// </summary>
        /// <param name="productId">商品产品</param>
        /// <returns>bool</returns>
        public bool HasThumb(int productId)
        {
            MyShop.Model.ProductInfo p = GetModel(productId);
            if (p == null)
                return false;
            // A product counts as having a thumbnail only when the stored value is longer than two
            // characters. A null ProductThumb throws here.
            if (p.ProductThumb.Length > 2)
                return true;
            return false;
        }

        /// <summary>
        /// 检测某商品名称是否已经存在
        /// </summary>
        /// <param name="productName">商品名称</param>
        /// <returns>bool</returns>
        public bool ExistProductName(string productName)
        {
            productName = productName.Trim();
            if (string.IsNullOrEmpty(productName))
                return false;

            // Here the name is trimmed and checked for empty before DataSecurity.ReplaceBadSQL
            // runs. ExistProductNum runs ReplaceBadSQL first, so there a number that it reduces to
            // empty returns false.
            return Exist(" productName ='" + DataSecurity.ReplaceBadSQL(productName) + "'");
        }

        public bool ExistProductNum(string productNum)
        {
            productNum = DataSecurity.ReplaceBadSQL(productNum.Trim());
            if (string.IsNullOrEmpty(productNum))
                return false;

            return Exist(" productNum='" + productNum + "'");
        }

        /// <summary>
        /// 把ID为productId的商品移动到回收站
        /// </summary>
        /// <param name="productId">商品Id</param>
        /// <returns>最终受影响的行数</returns>
        public int MoveToRecycle(int productId)
        {
            // A product that has orders is never moved. The move itself is a soft delete: it sets
            // Deleted to 1 and saves, returning Update's row count or 0.
            if (HasOrder(productId))
                return 0;
            MyShop.Model.ProductInfo p = GetModel(productId);
            if (p != null)
            {
                p.Deleted = 1;
                return Update(p);
            }
            return 0;

        }

        /// <summary>
        /// 把ID为productId的商品从回收站中恢复
        /// </summary>
        /// <param name="productId">商品Id</param>
        /// <returns>最终受影响的行数</returns>
        public int RestoreFromRecycle(int productId)
        {
            // Clears Deleted without the order check that MoveToRecycle makes, and returns 0 when
            // the product is not found.
            MyShop.Model.ProductInfo p = GetModel(productId);
            if (p != null)
            {
                p.Deleted = 0;
                return Update(p);
            }
            return 0;
        }

        /// <summary>
        /// 清空回收站中所有商品
        /// </summary>
        /// <returns>最终受影响的行数</returns>
        public int DeleteAllFromRecycle()
        {
            // Unlike MoveToRecycle, this removes rows permanently: one dal call deletes every
            // product with Deleted = 1.
            string filter = " Deleted = 1 ";
            return Delete(filter);
        }

        /// <summary>
        /// 从回收站中恢复所有商品
        /// </summary>
        /// <returns>最终受影响的行数</returns>
        public int RestoreAllFromRecycle()
        {
            string filter = " Deleted = 1 ";
            DataSet ds = GetDataSet(filter);
            MyShop.Model.ProductInfo p = new MyShop.Model.ProductInfo();
            int i = 0;
            // Each row is mapped and then restored by id, which loads the product again and saves
            // it, one round trip per product. i counts every row read, so the return value is the
            // number of recycled rows found, not the number Update changed. For example, three
            // rows with one failed restore still return 3.
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                p = GetModel(dr);
                if (p != null)
                    RestoreFromRecycle(p.ProductId);
                i++;
            }
            return i;
        }


        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(MyShop.Model.ProductInfo model)
        {
            if (model == null)
            {
                return 0;
            }
            return dal.Add(model);
        }	

        /// <summary>
        /// 删除数据
        /// </summary>
        public int Delete(string filter)
        {
            if (string.IsNullOrEmpty(filter))
                return 0;

            return dal.Delete(filter);
        }

        /// <summary>
        /// 判断是否存在该记录
        /// </summary>
        public bool Exist(string filter)
        {
            filter = filter.Trim();
            if (string.IsNullOrEmpty(filter))
                return false;

            return dal.Exist(filter);
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetDataSet()
        {
            return dal.GetDataSet();
        }
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetDataSet(string filter)
        {
            // Trim comes before the empty check, so a null filter throws and a blank filter
            // returns null without a query.
            filter = filter.Trim();
            if (string.IsNullOrEmpty(filter))
                return null;

            return dal.GetDataSet(filter);
        }

        /// <summary>
        /// 获得数据列表-productId
        /// </summary>
        public DataSet GetDataSet(int productId)
        {
            // Ids of 0 or below return null here. GetModel(int) builds its filter without this
            // guard and simply finds no row.
            if (productId <= 0)
                return null;
            string filter = " productId=" + productId;
            return GetDataSet(filter);
        }

        /// <summary>
        /// 获得表中一行记录
        /// </summary>
        public MyShop.Model.ProductInfo GetModel(DataRow dr)
        {
            if (dr == null)
                return null;

            return dal.GetModel(dr);
        }

        /// <summary>
        /// 外部执行sql
        /// </summary>
        /// <param name="sql">被执行的sql语句</param>
        /// <returns>Dataset</returns>
        private DataSet Query(string sql)
        {
            sql = sql.Trim();
            if (string.IsNullOrEmpty(sql))
                return null;
            return dal.Query(sql);
        }
        /// <summary>
        /// 更新表中的一行记录data
        /// </summary>
        public int Update(MyShop.Model.ProductInfo model, string filter)
        {
            if (model == null)
                return 0;
            filter = filter.Trim();
            if (string.IsNullOrEmpty(filter))
                return 0;
            return dal.Update(model, filter);
        }
		
        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(MyShop.Model.ProductInfo model,out string msg)
        {
            msg = "";
            if (model == null)
            {
                msg += "<li>数据不能为空</li>";
                return 0;
            }

            bool err = false;

            // A blank ProductName sets the error and returns 0 before storage is touched. After a
            // dal call, msg is replaced by a single success or failure list item. A null
            // ProductName throws at Trim.
            if (model.ProductName.Trim().Equals(""))
            {
                msg = msg + "请输入商品名称";
                err = true;
            }

            if (err)
                return 0;
 
            int result = Add(model);
            if (result<=0)
                msg = "<li>系统发生错误,请重新添加!</li>";
            if (result>0)
                msg = "<li>添加成功!</li>";
            return result;
        }
		

        /// <summary>
        /// 删除数据
        /// </summary>
        public int Delete(int productId)
        {
             if (productId.ToString()==string.Empty)
                return 0;
            // For example, productId 42 deletes through Delete(string) with the filter " productId
            // =42".
            string filter = " productId =" + productId;
            return Delete(filter);
        }
		

        /// <summary>
        /// 更新数据
        /// </summary>
        public int Update(MyShop.Model.ProductInfo model)
        {
            if (model == null)
            {
                return 0;
            }
            // Keys the write on model.ProductId, for example " productId=42". A caller that loaded
            // a model and changed its fields therefore updates the same row.
            string filter = " productId=" + model.ProductId;
            return Update(model, filter);
        }

        /// <summary>
        /// 查询某个Id的model
        /// </summary>
        public MyShop.Model.ProductInfo GetModel(int productId)
        {
            // Only the first matching row is mapped. The method returns null when the DataSet is
            // null or empty.
            DataSet ds = GetDataSet(" productId=" + productId);
            if (ds == null || ds.Tables[0].Rows.Count <= 0)
                return null;
            return GetModel(ds.Tables[0].Rows[0]); 
        }

        /// <summary>
        /// The overloads from here on pass their arguments straight to the dal without checks, so
        /// zero ids or false flags reach it unchanged.
        /// </summary>
        public DataSet GetDataSet(bool enableSale, bool deleted)
        {
            return dal.GetDataSet(enableSale, deleted);
        }

        public DataSet GetDataSet(int productKindId, int categoryId)
        {
            return dal.GetDataSet(productKindId, categoryId);
        }

        public DataSet GetDataSet(int productKindId, int categoryId, bool enableSale, bool deleted)
        {
            return dal.GetDataSet(productKindId, categoryId, enableSale, deleted);
        }

        public DataSet GetDataSetByProductKindId(int productKindId)
        {
            return dal.GetDataSetByProductKindId(productKindId);
        }

        public DataSet GetDataSetByProductKindId(int productKindId, bool deleted)
        {
            return dal.GetDataSetByProductKindId(productKindId, deleted);
        }

        public DataSet GetDataSetByProductKindId(int productKindId, bool enableSale, bool deleted)
        {
            return dal.GetDataSetByProductKindId(productKindId, enableSale, deleted);
        }

        public DataSet GetDataSetByCategoryId(int categoryId)
        {
            return dal.GetDataSetByCategoryId(categoryId);
        }

        public DataSet GetDataSetByCategoryId(int categoryId, bool deleted)
        {
            return dal.GetDataSetByCategoryId(categoryId, deleted);
        }

        public DataSet GetDataSetByCategoryId(int categoryId, bool enableSale, bool deleted)
        {
            return dal.GetDataSetByCategoryId(categoryId, enableSale, deleted);
        }

        public DataSet KeywordsSearch(string keywords)
        {
            // The keywords are trimmed and passed through DataSecurity.ReplaceBadSQL. If the
            // result then fails DataSecurity.ChkBadChar or is blank, the method returns null and
            // does not query the dal. Case is left as typed, unlike in the field-based search.
            keywords = DataSecurity.ReplaceBadSQL(keywords.Trim());
            if (DataSecurity.ChkBadChar(keywords.Trim()) || string.IsNullOrEmpty(keywords.Trim()))
                return null;
            return dal.KeywordsSearch(keywords);
        }


        #endregion 
    }

}
