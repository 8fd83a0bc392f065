/*
 * Business logic for polls: filter-guarded CRUD forwarded to a factory-made dal, plus an instance
 * mode in which a Vote built with an id exposes that poll's fields as properties. A poll's options
 * live in its Content column as one string. Each option's text and count are joined by "◎n◎", and
 * the options are joined by "§c§". GetOptions parses this string into VoteOption structs, and the
 * Options setter rebuilds it. Every property read queries storage again, and every setter loads
 * the model, changes one field and writes the full row back through Update.
 */
using System;
using System.Data;

using MyShop;
using MyShop.Common;

using MyShop.IDAL;
using MyShop.DALFactory;

namespace MyShop.BLL
{
    /// <summary>
    /// Vote
    /// </summary>
    public class Vote : VoteRules
    {
        /// <summary>
        /// Poll id used by the instance properties. Only the Vote(int) constructor sets it;
        /// otherwise it stays 0.
        /// </summary>
        private int _id;
        private MyShop.IDAL.IVote dal = MyShop.DALFactory.DataAccess.CreateVote();
    
        #region 基本方法
        public Vote()
        {

        }

        public Vote(int id)
        {
            _id = id;
        }

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(MyShop.Model.VoteInfo model)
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
            filter = filter.Trim();
            if (string.IsNullOrEmpty(filter))
                return null;

            return dal.GetDataSet(filter);
        }


        /// <summary>
        /// 获得表中一行记录
        /// </summary>
        public MyShop.Model.VoteInfo GetModel(DataRow dr)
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
        public int Update(MyShop.Model.VoteInfo model, string filter)
        {
            if (model == null)
                return 0;
            filter = filter.Trim();
            if (string.IsNullOrEmpty(filter))
                return 0;
            return dal.Update(model, filter);
        }
		#endregion 
		
		#region 扩展方法

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(MyShop.Model.VoteInfo model,out string msg)
        {
            msg = "";
            if (model == null)
            {
                msg += "<li>数据不能为空</li>";
                return 0;
            }

            bool err = false;
            if (model.Title.Trim().Equals(""))
            {
                msg += "<li>主题不能为空</li>";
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
        public int Delete(int id)
        {
             if (id.ToString()==string.Empty)
                return 0;
             string filter = " id =" + id;
            return Delete(filter);
        }

        /// <summary>
        /// 更新数据
        /// </summary>
        public int Update(MyShop.Model.VoteInfo model)
        {
            if (model == null)
            {
                return 0;
            }
            // Writes to the row whose id matches model.ID, for example " id=3".
            string filter = " id=" + model.ID;
            return Update(model, filter);
        }

        /// <summary>
        /// 查询某个Id的model
        /// </summary>
        public MyShop.Model.VoteInfo GetModel(int id)
        {
            DataSet ds = GetDataSet(" id=" + id);
            if (ds == null || ds.Tables[0].Rows.Count <= 0)
                return null;
            return GetModel(ds.Tables[0].Rows[0]); 
        }

        public DataSet GetDataSetDesc()
        {
            // Returns every row with a positive id, newest first. The ordering clause travels
            // inside the filter string.
            return GetDataSet(" [id] > 0  order by [Id] desc ");
        }

        public VoteOption[] GetOptions(int id)
        {
            MyShop.Model.VoteInfo vote = GetModel(id);
            if (vote == null)
                return null;
            // For the Content "Yes◎n◎3§c§No◎n◎5" this gives two entries, which become {Yes,3} and
            // {No,5}. An entry without a count keeps number at 0, the struct default. A count that
            // cannot be read gets the 0 passed to DataConverter.StrToInt.
            string[] optionList = StringHelper.SplitString(vote.Content, "§c§");
            VoteOption[] options = new VoteOption[optionList.Length];
            for (int i = 0; i < optionList.Length; ++i)
            {
                string[] entry = StringHelper.SplitString(optionList[i], "◎n◎");
                if (entry.Length > 1)
                {
                    // VoteOption is a struct, but array elements are variables, so these
                    // assignments change the stored element in place.
                    options[i].content = entry[0];
                    options[i].number = DataConverter.StrToInt(entry[1], 0);
                }
                else
                    options[i].content = entry[0];
            }
            return options;
        }

        public DataSet GetDataSetSelected
        {
            get
            {
                return GetDataSet(" [IsSelected] = 1  ");
            }
        }

        public MyShop.Model.VoteInfo GetModelSelected
        {
            get
            {
                // Reads GetDataSetSelected twice, so two queries run. It maps the first row
                // flagged IsSelected = 1 and returns null when there is none.
                if (GetDataSetSelected.Tables[0].Rows.Count > 0)
                    return GetModel(GetDataSetSelected.Tables[0].Rows[0]);
                else
                    return null;
            }
        }

        public VoteOption[] GetOptionsSelected
        {
            get
            {
                MyShop.Model.VoteInfo model = GetModelSelected;
                if (model == null)
                    return null;
                return GetOptions(model.ID);
            }
        }

        public string OptionsToContent(VoteOption[] options)
        {
            // Produces the exact format GetOptions parses, with no trailing separator:
            // {Yes,3},{No,5} gives "Yes◎n◎3§c§No◎n◎5". Option text that contains either separator
            // splits differently when it is read back.
            string content = "";
            for (int i = 0; i < options.Length; ++i)
            {
                content += options[i].content + "◎n◎" + options[i].number;
                if (i < options.Length - 1)
                    content += "§c§";
            }
            return content;
        }

        public void AddNumber(int optionIndex, int num)
        {
            // A read-modify-write on the instance's own poll. The options are loaded from Content,
            // one count is changed, and the Options setter saves the whole row. An index outside
            // 0..Length-1 changes nothing. For example, AddNumber(1, 1) on counts 3 and 5 stores 3
            // and 6.
            VoteOption[] options = Options;
            if (optionIndex < 0 || optionIndex >= options.Length)
                return;
            options[optionIndex].number += num;
            Options = options;
        }

        public int ID
        {
            get
            {
                return _id;
            }
        }

        public MyShop.Model.VoteInfo Model
        {
            get
            {
                // Each get queries storage again for _id. The setter saves by value.ID, not by
                // _id.
                return GetModel(_id);
            }
            set
            {
                Update(value);
            }
        }

        public bool IsExist
        {
            get
            {
                return Model == null ? false : true;
            }
        }


        public bool IsTimeOut
        {
            get
            {
                // Parses Model.EndTime on every call. It returns true while the current time is at
                // or before EndTime and false once that time has passed. A missing poll makes
                // Model null, and this line then throws.
                return System.DateTime.Compare(System.DateTime.Now, System.DateTime.Parse(Model.EndTime)) > 0 ? false : true;
            }
        }

        public System.DateTime EndTime
        {
            get
            {
                return System.DateTime.Parse(Model.EndTime);
            }
            set
            {
                // Stores the DateTime in its default string form, which the getter and IsTimeOut
                // read back with DateTime.Parse.
                MyShop.Model.VoteInfo model = Model;
                model.EndTime = value.ToString();
                Update(model);
            }
        }
 
        public bool IsMultiType
        {
            get
            {
                // VoteType 0 reads as false, and any other value reads as true. The setter stores
                // 1 or 0.
                return Model.VoteType == 0 ? false : true;
            }
            set
            {
                MyShop.Model.VoteInfo model = this.Model;
                model.VoteType = value ? 1 : 0;
                Update(model);
            }
        }

        public VoteOption[] Options
        {
            get
            {
                return GetOptions(ID);
            }

            set
            {
                // Builds the same string that OptionsToContent builds. Both must keep the
                // separators that GetOptions splits on.
                string optionList = "";
                for (int i = 0; i < value.Length; ++i)
                {
                    optionList += value[i].content + "◎n◎" + value[i].number;
                    if (i < value.Length-1)
                        optionList += "§c§";
                }
                MyShop.Model.VoteInfo vote = this.Model;
                vote.Content = optionList;
                // Saves through the Model setter, which means Update keyed on vote.ID.
                this.Model = vote;
            }
        }

        public int VoterCount
        {
            get
            {
                // Sums all option counts, so counts of 3 and 5 give 8. Each access parses Content
                // again.
                int sum = 0;
                foreach (VoteOption option in Options)
                    sum += option.number;
                return sum;
            }
        }

        public int OptionCount
        {
            get
            {
                return Options.Length;
            }
        }

        public bool IsSelected
        {
            get
            {
                return Model.IsSelected == 1 ? true : false;
            }
            set
            {
                // Selecting keeps at most one poll selected. Every other row with IsSelected = 1
                // is cleared and saved first, comparing ids as strings, and then this poll is set.
                // Deselecting only clears this poll.
                MyShop.Model.VoteInfo vote = new MyShop.Model.VoteInfo();
                if (value == true)
                {
                    string filter = " [IsSelected] = 1 ";
                    DataSet ds = GetDataSet(filter);
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        if (!dr["id"].ToString().Equals(_id.ToString()))
                        {
                            vote = GetModel(dr);
                            vote.IsSelected = 0;
                            Update(vote);
                        }
                    }
                }
                vote = this.Model;
                vote.IsSelected = value ? 1 : 0;
                this.Model = vote;
            }
        }
        #endregion

        public bool IsAllowed(out string msg)//检查时间是否可以投票
        {
            bool isAllowed = true;
            msg = "";
            // TimeAllowed compares against DateTime.Now.Hour, so "9" refuses voting from 9:00 to
            // 9:59 local time.
            if (!TimeAllowed("9"))
            {
                msg = "<li>当前时间不允许投票<li>";
                isAllowed = false;
            }
            if (TimeAllowed("9") && IPAllowed("127.0.0.1", "127.0.0.1"))
            {
                msg += "<li>当前IP不允许投票<li>";
                isAllowed = false;
            }
            return isAllowed;
        }
    }

    /// <summary>
    /// One poll option, holding its text and its vote count as parsed from Content and written back
    /// to it.
    /// </summary>
    public struct VoteOption
    {
        public string content;
        public int number;

        public VoteOption(string content, int number)
        {
            this.content = content;
            this.number = number;
        }
    }
}
