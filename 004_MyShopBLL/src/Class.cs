/*
 * Manages category records through the IClass dal and treats parentId as the link from a category
 * to its parent. On top of the guarded CRUD methods it offers channel-scoped lists, ordering by
 * orderId or parentpath, enable/disable, and child counting. An instance built with an id exposes
 * that record through Model and isExist, reloading it on every read. Deletion works bottom-up:
 * Delete(channelId, classId) repeatedly descends through GetLeftChild to a leaf and removes it
 * with DeleteClassAndItsContent. That method first clears the content for the channel's module
 * type, for example articles through Article, and then deletes the row.
 */
using System;
using System.Data;
using MyShop.Common;
using MyShop.Model;
using MyShop.IDAL;
using MyShop.DALFactory;
namespace MyShop.BLL
{
    /// <summary>
    /// 栏目信息
    /// </summary>
    public class Class
    {
        private IClass dal = DataAccess.CreateClass();

        /// <summary>

        /// 构造新的对象实体

        /// </summary>

        public Class()
        { }

        /// <summary>

        /// 构造并指定级别号

        /// </summary>

        /// <param name="id"></param>

        public Class(int id)
        {
            // _id is set only here; the parameterless constructor leaves it 0, so Model then looks
            // up ClassId=0.
            _id = id;
        }

        private int _id;

        #region 代码

        /// <summary>

        /// 增加一条数据

        /// </summary>

        protected int Add(ClassInfo model)
        {
            // A null model returns 0 without reaching the dal.
            if (model == null)
            {
                return 0;
            }
            else
                return dal.Add(model);
        }

        /// <summary>

        /// 删除一条数据

        /// </summary>

        protected int Delete(string filter)
        {
            // A null or empty filter returns 0, so no delete without a condition is issued through
            // this method.
            if (string.IsNullOrEmpty(filter)) return 0;
            return dal.Delete(filter);
        }

        /// <summary>

        /// 是否存在该记录

        /// </summary>

        public bool Exist(string filter)
        {
            // A null filter throws at Trim; a filter of only spaces returns false.
            filter = filter.Trim();
            if (string.IsNullOrEmpty(filter)) return false;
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
            // A blank filter returns null; the tree methods below always pass a non-blank filter.
            filter = filter.Trim();
            if (string.IsNullOrEmpty(filter)) return null;
            return dal.GetDataSet(filter);
        }

        /// <summary>

        /// 获得数据模型

        /// </summary>

        public ClassInfo GetModel(DataRow dr)
        {
            if (dr == null) return null;
            return dal.GetModel(dr);
        }

        /// <summary>

        /// 执行一条SQL语句，如:Select board1 from inbbsp where id=@id or username=@username

        /// </summary>

        private DataSet Query(string sql)
        {
            sql = sql.Trim();
            if (string.IsNullOrEmpty(sql)) return null;
            return dal.Query(sql);
        }


        /// <summary>

        /// 修改一条数据

        /// </summary>

        public int Update(ClassInfo model, string filter)
        {
            // A null model or blank filter returns 0; the filter alone decides which rows change.
            if (model == null) return 0;
            filter = filter.Trim();
            if (string.IsNullOrEmpty(filter)) return 0;
            return dal.Update(model, filter);
        }

        /// <summary>

        /// 增加一条数据

        /// </summary>

        public int Add(ClassInfo model, out string msg)
        {
            // msg is always assigned and holds an HTML list item.
            msg = "";
            if (model == null)
            {
                msg += "<li>数据不能为空</li>";
                return 0;
            }
            #region 附加检测
            bool hasError = false;
            if (hasError == true) return 0;
            #endregion
            // A return of 0 or less selects the error text; a positive return selects the success
            // text.
            int retValue = Add(model);
            if (retValue <= 0) msg = "<li>系统发生错误,请重新添加!</li>";
            if (retValue > 0) msg = "<li>添加成功!</li>";
            return retValue;
        }

        /// <summary>

        /// 删除一条指定数据

        /// </summary>

        protected int Delete(int classId)
        {

            // An unknown id returns 0; this removes only the one row, and Delete(channelId,
            // classId) is what also removes children and content.
            ClassInfo model = GetModel(classId);
            if (model == null) return 0;
            string filter = " ClassId =" + classId;
            return Delete(filter);
        }


        /// <summary>

        /// 修改一条数据

        /// </summary>

        public int Update(ClassInfo model)
        {

            if (model == null)
            {
                return 0;
            }
            // The row to update is selected by model.ClassID.
            string filter = " ClassId=" + model.ClassID;

            return Update(model, filter);
        }

        /// <summary>

        /// 获得数据模型

        /// </summary>

        public ClassInfo GetModel(int classId)
        {

            // The first matching row becomes the model; an empty result gives null.
            DataSet ds = GetDataSet(" ClassId=" + classId);
            if (!(ds == null || ds.Tables[0].Rows.Count <= 0))
                return GetModel(ds.Tables[0].Rows[0]);
            else
                return null;
        }

        /// <summary>

        /// 根据className得到一个 ClassInfo对象实体

        /// </summary>

        public ClassInfo GetModel(string className)
        {
            // The name is trimmed and passed through ReplaceBadSQL before the blank test; a null
            // name throws.
            className = DataSecurity.ReplaceBadSQL(className.Trim());
            if (string.IsNullOrEmpty(className.ToString())) return null;
            DataSet ds = GetDataSet(" className='" + className + "'");
            if (!(ds == null || ds.Tables[0].Rows.Count <= 0))
            {
                return GetModel(ds.Tables[0].Rows[0]);
            }
            else
                return null;
        }

        /// <summary>
        /// 级别号
        /// </summary>
        public int ID
        {
            get
            {
                return _id;
            }
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public ClassInfo Model
        {
            get
            {
                // Each read queries the database again, so two reads can return different objects
                // or values.
                return GetModel(_id);
            }
            set
            {
                // The setter writes by value.ClassID, not by _id, so the id inside the assigned
                // model decides which row changes.
                Update(value);
            }
        }

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool isExist
        {
            // Reading isExist performs a full load of the record through Model.
            get { return (Model == null) ? false : true; }
        }
        #endregion


        #region 扩展方法


        /// <summary>

        /// 找到此栏目下的子栏目

        /// </summary>

        /// <param name="classId">要查询的栏目iD</param>

        public DataSet GetClassList(int classId)
        {
            // For example, classId 3 gives " [parentId] = 3 and [disabled] = 0  Order by orderId";
            // the filter carries its own ORDER BY clause, and only enabled direct children are
            // listed.
            return GetDataSet(" [parentId] = " + classId + " and [disabled] = 0  Order by orderId  ");
        }

        /// <summary>

        /// 找到频道下的顶级栏目

        /// </summary>

        /// <param name="channelId">要查询的频道iD</param>

        public DataSet GetTopClassList(int channelId)
        {
            // A parentId of 0 marks a top-level category; only enabled ones in the given channel
            // are returned.
            return GetDataSet(" [parentId] = 0 and [channelId] = " + channelId + " and [disabled] = 0  Order by orderId  ");
        }

        /// <summary>

        /// 获得栏目导航条数据列表

        /// </summary>
        public DataSet GetDataSetTopNav(int channelId)
        {
            // Only depth-1 rows of the channel are returned, ordered by parentpath so that rows
            // sharing a path stay together.
            return GetDataSet(" [channelId] = " + channelId + " and [depth] = 1  Order by  parentpath,depth,orderId  ");
        }

        /// <summary>

        /// 获得栏目导航条数据列表

        /// </summary>
        public DataSet GetDataSetOrderByOrderId()
        {
            // Returns every category with a positive id across all channels, grouped by channelId.
            return GetDataSet(" [classId] > 0  order by channelId, parentpath,orderId  ");
        }
        /// <summary>

        /// 获得栏目导航条数据列表

        /// </summary>
        public DataSet GetDataSetOrderByOrderId(int channelId)
        {
            return GetDataSet(" [channelId] = " + channelId + "  Order by  parentpath,depth,orderId  ");
        }

        /// <summary>

        /// 栏目启用与禁用

        /// </summary>

        /// <param name="action">bool类型 true:启用 false:禁用</param>

        public int Enable(int classId, bool action)
        {
            ClassInfo model = GetModel(classId);
            if (model == null) return 0;
            // true maps to Disabled 0 (enabled) and false to Disabled 1; the whole model is then
            // rewritten through Update.
            model.Disabled = action == true ? 0 : 1;
            return Update(model);
        }

        /// <summary>

        /// 检验是否存在相同栏目

        /// </summary>

        public bool IsExist(string className)
        {
            className = className.Trim();
            // If ChkBadChar flags the name, the result is false, as if no such category existed,
            // and no query is made.
            if (DataSecurity.ChkBadChar(className)) return false;
            string filter = " [className] = '" + DataSecurity.ReplaceBadSQL(className.Trim()) + "' ";
            if (Exist(filter))
            {
                return true;
            }
            else
                return false;
        }

        /// <summary>

        /// 排序

        /// </summary>

        public int Order(int classId, int orderId)
        {
            ClassInfo model = GetModel(classId);
            if (model != null)
            {
                // Only OrderID is changed; the other fields are written back as loaded.
                model.OrderID = orderId;
                return Update(model);
            }
            return 0;
        }

        /// <summary>

        /// 增加栏目的子栏目数给parentid栏目

        /// </summary>

        /// <param name="classId">要增加的栏目id</param>

        /// <param name="num">要增加的数量</param>

        public int AddChildNumber(int classId, int num)
        {
            ClassInfo model = GetModel(classId);
            if (model == null) return 0;
            // The delta is added to the stored count; for example, Child 2 with num -1 gives 1.
            model.Child = model.Child + num;
            return Update(model);
        }

        /// <summary>

        /// 增加栏目的子栏目数(包括所有子栏目)是针对 本身及以上父栏目

        /// </summary>

        /// <param name="classId">要增加的栏目id</param>

        /// <param name="num">要增加的数量</param>

        public int AddChildren(int classId, int num)
        {
            ClassInfo model = GetModel(classId);
            if (model == null) return 0;
            //不管找多少级就是为了触发下面的语句,改变parentchild栏目的下级数
            ClassInfo model2 = GetModel(model.ParentID);
            // The count being changed belongs to the parent of classId; if no row matches
            // ParentID, 0 is returned and nothing is updated.
            if (model2 == null) return 0;
            model2.Child = model2.Child + num;
            return Update(model2);
        }

        /// <summary>

        /// 上下移动板块

        /// </summary>

        /// <param name="classId">要移动的栏目id</param>

        /// <param name="moveUp">true移动</param>

        public void MoveClass(int classId, bool moveUp)
        {
        }

        #endregion

        #region 栏目

        /// <summary>

        /// 负责删除栏目及其下级栏目 并负责调用以下了DeleteClassAndItsContent来删除栏目内容

        /// </summary>

        /// <param name="channelId">栏目所属的频道id</param>

        /// <param name="classId">要删除的栏目id</param>

        /// <returns></returns>

        public int Delete(int channelId, int classId)
        {
            // An unknown classId returns 0 before any row is touched.
            ClassInfo classinfo = GetModel(classId);
            if (classinfo == null) return 0;
            string filter = " ClassId =" + classId;
            int i = classId;
            // The outer loop repeats until classId has no children left. Each pass follows first
            // children by orderId down to a node with none and deletes that leaf. For example, in
            // the chain 10 → 11 → 12, the first pass deletes 12 and the next deletes 11.
            while (HasChild(classId))
            {
                for (i = classId; HasChild(i); i = GetLeftChild(i)) ;
                DeleteClassAndItsContent(channelId, i);
            }
            // The parent's Child count drops by one before classId itself is removed; the leaves
            // deleted above belong to parents that are themselves being deleted.
            AddChildren(classId, -1);
            return DeleteClassAndItsContent(channelId, classId);
        }

        /// <summary>

        /// 删除栏目和所属的内容

        /// </summary>

        /// <param name="channelId">栏目所属的频道id</param>

        /// <param name="classId">要删除的栏目id</param>

        /// <returns></returns>

        protected int DeleteClassAndItsContent(int channelId, int classId)
        {
            //读到频道模型类型
            Channel chan = new Channel();
            // A missing channel turns the switch value into 0, so no content is removed but the
            // category row is still deleted.
            ChannelInfo chaninfo = chan.GetModel(channelId);
            int retValue = 0;
            switch (chaninfo == null ? 0 : chaninfo.ModuleType)
            {

                // Only module type 1 removes content here, through Article.Delete; the other types
                // go straight on to the row delete.
                case 1:
                    Article art = new Article();
                    art.Delete(channelId, classId);
                    break;
                case 2:
                    //Picture
                    break;
                case 3:
                    //Download
                    break;
                case 4:
                    //Shop
                    break;
                case 5:
                    //Guestbook
                    break;
            }
            // The protected Delete(int) checks again that the row exists and returns 0 if it does
            // not.
            retValue = Delete(classId);
            return retValue;
        }

        /// <summary>

        /// 是否有下级栏目

        /// </summary>

        /// <param name="classId">要判断的栏目id</param>

        /// <returns></returns>

        public bool HasChild(int classId)
        {
            string filter = " [parentId] = " + classId;
            // The filter is never blank, so the dal's result is read directly; Tables[0] must
            // exist for this to work.
            if (this.GetDataSet(filter).Tables[0].Rows.Count > 0)
                return true;
            else
                return false;
        }
        /// <summary>

        /// 是否有文章

        /// </summary>

        /// <param name="classId">要判断的栏目id</param>

        /// <returns></returns>

        public bool HasArticle(int classId)
        {
            Article arts = new Article();
            // Article rows with this classId are counted; any row at all makes the result true.
            if (arts.GetDataSetByClassId(classId).Tables[0].Rows.Count > 0)
                return true;
            else
                return false;
        }

        /// <summary>

        /// 取得左子栏目

        /// </summary>

        /// <param name="classId">要获取左子栏目的栏目id</param>

        /// <returns></returns>

        public int GetLeftChild(int classId)
        {
            // The child with the smallest orderId is chosen; 0 is returned when there are none.
            // Delete(channelId, classId) tests HasChild first, so it never receives that 0.
            if (HasChild(classId))
            {
                string filter = " [parentId] = " + classId + " order by [orderId] ";
                return Convert.ToInt32(this.GetDataSet(filter).Tables[0].Rows[0]["classId"]);
            }
            else
                return 0;
        }

        /// <summary>

        /// 获得指定栏目的下级栏目的记录条数

        /// </summary>

        /// <param name="parentId">指定要查看的栏目id</param>

        /// <returns>叶子节点数</returns>

        public int GetChildrenCount(int parentId)
        {
            // Only direct children are counted, including disabled ones.
            string sql = "[parentId] = " + parentId;
            return this.GetDataSet(sql).Tables[0].Rows.Count;
        }


        #endregion

    }
}
