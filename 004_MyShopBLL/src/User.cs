/*
 * Registers, authenticates and maintains shop users on top of the object from
 * DataAccess.CreateUser, using the site configuration loaded in the constructor. Registration
 * tests the configuration switches first. It then gathers every validation error into one HTML
 * list message, and only after that hashes the password and answer with MD5 and inserts the row.
 * Logins and password changes compare the MD5 of the supplied password with the stored value. The
 * search methods build their own conditions, quoting names with QuoteName and literals with
 * EscapeSql.
 */
using System;
using System.Data;


namespace MyShop.BLL
{
    /// <summary>
    /// 业务逻辑类:User
    /// </summary>
    public class User
    {
        /// <summary>
        /// Public, and replaced in the constructor by Config.GetModel, so registration and update
        /// rules follow the configuration as it was when this User was built.
        /// </summary>
        public MyShop.Model.ConfigInfo configInfo = new MyShop.Model.ConfigInfo();
        private readonly MyShop.IDAL.IUser dal = MyShop.DALFactory.DataAccess.CreateUser();

        #region 构造函数

        /// <summary>
        /// 系统设置
        /// </summary>
        public User()
        {
            Config config = new Config();
            configInfo = config.GetModel();
        }
        #endregion  成员方法

        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        private static string QuoteName(string name)
        {
            // Wraps a column name in brackets and doubles any closing bracket, so a]b becomes
            // [a]]b]; null becomes [].
            return "[" + (name ?? string.Empty).Trim().Replace("]", "]]") + "]";
        }
        /// <summary>
        /// 增加一条数据
        /// </summary>
        protected int Add(MyShop.Model.UserInfo model)
        {
            // A null model inserts nothing and reports 0.
            if (model == null) return 0;
            return dal.Add(model);

        }
        /// <summary>
        /// 根据条件删除户
        /// </summary>
        /// <param name="filter">筛选条件 如 where name = name</param>
        /// <returns></returns>
        public int Delete(string filter)
        {
            // Only null or empty filters are rejected; the filter is passed on untrimmed.
            if (string.IsNullOrEmpty(filter)) return 0;
            return dal.Delete(filter);
        }
        /// <summary>
        /// 是否存在数据,返回是否存在，如果传入的值为空将强人返回false
        /// </summary>
        /// <param name="filter">筛选条件 如 where name = name</param>
        /// <returns>是否存在</returns>
        public bool Exist(string filter)
        {
            filter = filter.Trim();
            if (string.IsNullOrEmpty(filter)) return false;
            return dal.Exist(filter);
        }
        /// <summary>
        /// 得到数据集
        /// </summary>
        /// <returns></returns>
        public DataSet GetDataSet()
        {
            return dal.GetDataSet();
        }
        /// <summary>
        /// 得到数据集
        /// </summary>
        /// <param name="filter">筛选条件 如 where name = name</param>
        /// <returns></returns>
        public DataSet GetDataSet(string filter)
        {
            // Returns null for a blank filter, so callers check ds before reading Tables[0].
            filter = filter.Trim();
            if (string.IsNullOrEmpty(filter)) return null;
            return dal.GetDataSet(filter);
        }
        /// <summary>
        /// 得到对象实体
        /// </summary>
        /// <param name="dr">数据行</param>
        /// <returns></returns>
        public MyShop.Model.UserInfo GetModel(DataRow dr)
        {
            if (dr == null) return null;


            return dal.GetModel(dr);
        }
        /// <summary>
        /// 执行查询语句，返回DataSet
        /// </summary>
        /// <param name="sql"> Sql 语句</param>
        /// <returns>DataSet</returns>
        private DataSet Query(string sql)
        {
            sql = sql.Trim();
            if (string.IsNullOrEmpty(sql)) return null;
            return dal.Query(sql);
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        /// <param name="model">对象实体</param>
        /// <param name="filter">筛选条件 如 where name = name</param>
        /// <returns>受影响的行数</returns>
        public int Update(MyShop.Model.UserInfo model, string filter)
        {
            if (model == null) return 0;
            // The filter must not be null; a blank one returns 0, so this method does not call the
            // data layer without a condition.
            filter = filter.Trim();
            if (string.IsNullOrEmpty(filter)) return 0;
            return dal.Update(model, filter);
        }

        #region 扩展方法

        /// <summary>
        /// 增加一条数据 带返回
        /// </summary>
        /// <param name="model">对象实体</param>
        /// <param name="msg">消息弹出控制</param>
        /// <returns>是否成功</returns>
        public int Add(MyShop.Model.UserInfo model, out string msg)
        {
            msg = "";
            // Return codes: -1 when registration is switched off or the name is on the disallowed
            // list, 0 for a null model or any failed check, otherwise the data layer's result.
            if (1 != configInfo.EnableUserReg)
            {
                msg = "<li> 本站暂时不能注册</li>";
                return -1;
            }
            if (model == null)
            {
                msg = "<li> 数据不用为空</li>";
                return 0;
            }

            // UserName_RegDisabled is a '|'-separated list; a match stops registration at once
            // with -1.
            if (MyShop.Common.StringHelper.FoundStringInArr(configInfo.UserName_RegDisabled, model.UserName, '|')) //限制用户名和禁止注册用户名
            {
                msg += "<li> 该用户名被禁止注册</li>";
                return -1;
            }

            //记录是否通过检测
            bool hasError = false;

            //用户名是否重复
            if (Exist(" username='" + EscapeSql(model.UserName) + "'"))
            {
                msg += "<li> 用户名已经被注册</li>";
                hasError = true;
            }
            // From here on, every failed check appends its own list item and sets hasError, so one
            // attempt reports all its problems, e.g. a short name and a short password together.
            if (MyShop.Common.StringHelper.GetStringLength(model.UserName) < 4)
            {
                msg += "<li> 用户名长度不得小于4(汉字不小于2个)</li>";
                hasError = true;
            }
            if (String.IsNullOrEmpty(model.UserName))
            {
                msg += "<li>用户名不能为空</li>";
                hasError = true;
            }
            // Both the ASCII space and the full-width space U+3000 are refused.
            if (model.UserName.IndexOf(" ") > -1)
            {
                msg += "<li>用户名中不允许包含空格</li>";
                hasError = true;
            }

            if (model.UserName.IndexOf("　") > -1)
            {
                msg += "<li>用户名中不允许包含空格</li>";
                hasError = true;
            }
            if (MyShop.Common.DataSecurity.ChkBadChar(model.UserName))
            {
                msg += "<li>用户名中含有非法字符</li>";
                hasError = true;
            }

            if (model.UserPassword == "")
            {
                msg += "<li>密码不能为空</li>";
                hasError = true;
            }
            if (model.UserPassword.IndexOf(" ") > -1)
            {
                msg += "<li>用户名中不允许包含空格</li>";
                hasError = true;
            }
            if (string.IsNullOrEmpty(model.UserPassword))
            {
                msg += "<li>用户密码不能为空</li>";
                hasError = true;
            }
            if (MyShop.Common.StringHelper.GetStringLength(model.UserPassword) < 6)
            {
                msg += "<li>用户密码长度不得小于6</li>";
                hasError = true;
            }
            if (model.Answer == "")
            {
                msg += "<li>问题答案不能为空</li>";
                hasError = true;
            }

            // The email is looked up even when several registrations per address are allowed; only
            // EnableMultiRegPerEmail 0 turns a match into an error.
            if (Exist(" email='" + EscapeSql(model.Email) + "'") && 0 == configInfo.EnableMultiRegPerEmail)
            {
                msg += "<li> 邮箱已经被其它用户注册使用</li>";
                hasError = true;
            }

            if (!MyShop.Common.DataValidate.IsEmail(model.Email))
            {
                msg += "<li> 用户电子邮箱格式不对</li>";
                hasError = true;
            }
            if (model.Email == string.Empty)
            {
                msg += "<li>用户电子邮件不能为空</li>";
                hasError = true;
            }
            if (hasError)
            {
                return 0;
            }


            // When EmailCheckReg is 0, the account goes straight into group 1; otherwise the group
            // already on the model is kept.
            if (0 == this.configInfo.EmailCheckReg)
            {
                //不需要验证时从新设置组
                model.GroupId = 1;
            }



            //系统要求对密码和密码问题的答案进行MD5加密
            model.UserPassword = MyShop.Common.StringHelper.MD5(model.UserPassword);
            // The answer is stored as its hash too, so any later comparison has to hash the
            // supplied answer first.
            model.Answer = MyShop.Common.StringHelper.MD5(model.Answer);


            // Hashing happens after all checks, so the length rule applies to the plain password,
            // not to the MD5 string.
            int result = Add(model);

            // Both outcomes replace msg entirely rather than appending to it.
            if (result <= 0)
                msg = "<li>系统发生错误,请重新注册!</li>";

            if (result > 0)
            {
                msg = "<li>注册成功!欢迎 " + model.UserName + " 的加入</li>";

            }
            return result;
        }


        /// <summary>
        /// 删除一条数据
        /// </summary>
        public int Delete(int userId)
        {
            // Deletes by id directly through the data layer, with no checks.
            return dal.Delete(userId);
        }
        /// <summary>
        /// 根据用户名删除用户
        /// </summary>
        /// <param name="userName">用户名</param>
        /// <returns>受影响的行数</returns>
        public int DelteUserByName(string userName)
        {
            if (string.IsNullOrEmpty(userName.ToString())) return 0;
            // Removes every user with that name; the name is quoted after EscapeSql.
            string filter = " userName ='" + EscapeSql(userName) + "'";
            return Delete(filter);
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        /// <param name="model">对象实体</param>
        /// <returns>受影响的行数</returns>
        public int Update(MyShop.Model.UserInfo model)
        {
            if (string.IsNullOrEmpty(model.UserId.ToString())) return 0;
            // Matches the row by UserId alone.
            string filter = "userid = " + model.UserId;
            return Update(model, filter);
        }
        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        /// <param name="userId">用户ID</param>
        /// <returns>对象实体</returns>
        public MyShop.Model.UserInfo GetModel(int userId)
        {

            // -1 returns null without a query.
            if (userId == -1) return null;
            DataSet ds = GetDataSet(" userId=" + userId);
            if (ds != null && ds.Tables[0].Rows.Count > 0) return GetModel(ds.Tables[0].Rows[0]);
            return null;

        }

        /// <summary>
        /// 根据用户名得到一个用户信息实体
        /// </summary>
        /// <param name="username">用户名</param>
        /// <returns>对象实体</returns>
        public MyShop.Model.UserInfo GetModel(string username)
        {
            // Uses ReplaceBadChar rather than EscapeSql before quoting; a name that becomes empty
            // returns null.
            username = MyShop.Common.DataSecurity.ReplaceBadChar(username);
            if (string.IsNullOrEmpty(username)) return null;
            DataSet ds = GetDataSet(" username='" + username + "'");
            if (ds != null && ds.Tables[0].Rows.Count > 0) return GetModel(ds.Tables[0].Rows[0]);
            return null;
        }
        /// <summary>
        /// 是否存在指定的用户名
        /// </summary>
        ///<param name="userName">用户名</param>
        /// <returns>是否存在</returns>
        public bool ExistUserName(string userName)
        {
            // An empty name counts as existing, so an availability check treats it as taken.
            if (string.IsNullOrEmpty(userName)) return true;
            return Exist(" username ='" + MyShop.Common.DataSecurity.ReplaceBadSQL(userName.Trim()) + "'");

        }
        /// <summary>
        /// 是否存在指定用户名与密码的用户(密码为未加密的)
        /// </summary>
        /// <param name="userName">用户名</param>
        /// <param name="password">密码</param>
        /// <returns>是否存在</returns>
        public bool Exist(string userName, string password)
        {
            //系统要求对密码和密码问题的答案进行MD5加密
            if (Exist("username = '" + EscapeSql(userName) + "' and userpassword = '" + MyShop.Common.StringHelper.MD5(password) + "'"))
            {
                // Matches only when the stored password equals the MD5 of the plain text supplied.
                return true;
            }

            return false;
        }
        /// <summary>
        /// 是否存在指定用户名与密码的用户(密码设置是否加密)
        /// </summary>
        /// <param name="userName">用户名</param>
        /// <param name="password">密码</param>
        /// <param name="MD5">密码是否为MD5加密</param>
        /// <returns>是否存在</returns>
        public bool Exist(string userName, string password, bool MD5)
        {

            // MD5 true means password is already a hash and is compared as given, after EscapeSql;
            // false hashes it first, as the two-argument overload does.
            if (MD5)
            {
                if (Exist("username = '" + EscapeSql(userName) + "' and userpassword = '" + EscapeSql(password) + "'"))
                {
                    return true;
                }
            }
            else
            {
                if (Exist("username = '" + EscapeSql(userName) + "' and userpassword = '" + MyShop.Common.StringHelper.MD5(password) + "'"))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// 修改用户密码
        /// </summary>
        /// <param name="username">用户名</param>
        /// <param name="OldPwd">旧密码</param>
        /// <param name="NewPwd">新密码</param>
        /// <param name="msg">消息提示</param>
        /// <returns>是否更改成功</returns>
        public bool ChangePassword(string username, string OldPwd, string NewPwd, out string msg)
        {
            msg = "";
            // Any empty argument returns false with msg left empty.
            if (string.IsNullOrEmpty(username) || string.IsNullOrEmpty(OldPwd) || string.IsNullOrEmpty(NewPwd))
                return false;

            bool hasError = false;

            // The old password is verified by hashing it and matching it together with the name in
            // one filter.
            string filter = " username ='" + EscapeSql(username) + "' and userpassword='" + MyShop.Common.StringHelper.MD5(OldPwd) + "' ";

            if (!Exist(filter))
            {
                msg += "<li>旧密码输入不正确</li>";
                hasError = true;
            }

            // The new password is trimmed before both the length check and hashing, so ' abc123 '
            // is stored as the hash of abc123.
            if (MyShop.Common.StringHelper.GetStringLength(NewPwd.Trim()) < 6)
            {
                msg += "<li>密码长度须不小于６</li>";
                hasError = true;
            }

            if (hasError)
                return false;

            //查找出实体 更改后直接更新数据
            MyShop.Model.UserInfo model = GetModel(username);
            // The model is re-read by name, so apart from the password every field written back
            // comes from the stored row.
            model.UserPassword = MyShop.Common.StringHelper.MD5(NewPwd.Trim());

            // The row is matched by username; an update that touches no rows is reported as an
            // error and returns false.
            if (Update(model, "username = '" + EscapeSql(model.UserName) + "'") > 0)
                msg += "<li> 修改成功,新密码为{" + NewPwd.Trim() + "}</li>";
            else
            {
                msg += "<li> 系统发生错误，请重新更改</li>";
                return false;
            }

            return true;
        }

        /// <summary>
        /// 修改一条数据
        /// </summary>
        /// <param name="model">对象实体</param>
        /// <returns>是否更新成功</returns>
        public bool Update(out string msg, MyShop.Model.UserInfo model)
        {
            msg = "";
            bool hasError = false;
            // Match is not anchored, so it succeeds when an address-like substring appears
            // anywhere in Email.
            System.Text.RegularExpressions.Regex reg = new System.Text.RegularExpressions.Regex(@"\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*");


            if (!reg.Match(model.Email).Success)
            {
                msg += "<li>Email格式不正确！</li>";
                hasError = true;
            }
            // A second User instance performs the duplicate check, and constructing it loads the
            // configuration again.
            User userBll = new User();
            //设置了不允许一个邮箱可以重复注册，而数据库中有存在
            if (configInfo.EnableMultiRegPerEmail == 0 && userBll.Exist(" email='" + EscapeSql(model.Email) + "' and userId <> " + model.UserId))
            {
                msg += "<li>您的Email在本站已被人注册，请换一个！</li>";
                hasError = true;
            }
            // Question and Answer must both be non-empty; these errors add to any email errors
            // above.
            if (string.IsNullOrEmpty(model.Question))
            {
                msg += "<li>密码保护问题不能为空！</li>";
                hasError = true;
            }
            if (string.IsNullOrEmpty(model.Answer))
            {
                msg += "<li>密码保护问题答案不能为空！</li>";
                hasError = true;
            }
            if (hasError)
            {
                return false;
            }

            //更新数据
            if (Update(model) > 0)
            {
                msg = "<li>修改成功！</li>";
                return true;
            }
            // Reached only when there were no validation errors, so a zero row count returns false
            // with msg still empty.
            return false;
        }
        /// <summary>
        /// 获得用户列表
        /// </summary>
        /// <returns>DataSet</returns>
        public DataSet GetUserList()
        {
            return dal.GetUserList();
        }
        /// <summary>
        /// 快速搜索
        /// </summary>
        /// <param name="searchType">搜索类型</param>
        /// <returns></returns>
        public DataSet QuickSearch(int searchType)
        {
            // Each case chooses an extra join condition on My_users; any unlisted value, including
            // 0, returns all users with their group.
            string wherestr = "";
            int defaultType = 0;
            switch (searchType)
            {
                case 1: //当日登陆过的
                    // Cases 1 and 2 look back 24 hours from the database clock, not to midnight.
                    wherestr = " datediff(hh,LastLoginTime,getdate()) <= 24  ";
                    break;
                case 2: //当日注册
                    wherestr = " datediff(hh,regTime,getdate()) <= 24";
                    break;
                case 3:
                    wherestr = " Islocked=1 ";
                    break;
                case 4:
                    wherestr =  "  userExp > 0 ";
                    break;
                case 5:
                    wherestr =  "  balance > 0 ";
                    break;
                case 6: //最近一次登陆的时间30天没有登陆者
                    // Cases 6 to 8 count whole days since LastLoginTime, so 31 days qualifies for
                    // case 6 but 30 does not.
                    wherestr =  "  datediff(d,LastLoginTime,getdate()) > 30 ";
                    break;
                case 7: //最近一次登陆的时间90天没有登陆者
                    wherestr = " datediff(d,LastLoginTime,getdate()) > 90 ";
                    break;
                case 8: //最近一次登陆的时间180天没有登陆者
                    wherestr = " datediff(d,LastLoginTime,getdate()) > 180 ";
                    break;
                default:
                    defaultType = 1;
                    break;
            }
            // The condition is appended to the ON clause with and, which for an inner join filters
            // rows the same way a WHERE would.
            string sql = " select My_users.*,My_userGroup.groupId,My_userGroup.groupName from  My_users inner join My_userGroup  on  My_users.groupId = My_userGroup.groupId and " + wherestr;
            // The default case replaces the whole statement, so no trailing and is left behind.
            if (defaultType == 1) sql = " select My_users.*,My_userGroup.groupId,My_userGroup.groupName  from  My_users inner join  My_userGroup on  My_users.groupId = My_userGroup.groupId  ";
            return Query(sql);

        }
        public DataSet KeywordsSearch(string field, string keywords)
        {
            // The column passes through ReplaceBadSQL and is then bracketed; the keyword is
            // cleaned, quote-doubled and wrapped in % signs for a substring match.
            string wherestr = " " + QuoteName(MyShop.Common.DataSecurity.ReplaceBadSQL(field)) + "  like '%" + EscapeSql(MyShop.Common.DataSecurity.ReplaceBadSQL(keywords)) + "%'";

            // For the userid column the search is an exact match on the parsed number; text that
            // does not parse leaves userId at 0, so keywords abc produce [userid]=0.
            if (field.ToLower() == "userid")
            {
                int userId;
                int.TryParse(keywords, out userId);
                wherestr = " " + QuoteName(field) + "=" + userId;
            }

            // Same join as QuickSearch, with the search condition added to the ON clause.
            string sql = " select My_users.*,My_userGroup.groupId,My_userGroup.groupName  from  My_users inner join  My_userGroup on  My_users.groupId = My_userGroup.groupId  and " + wherestr;
            return Query(sql);
        }
        #endregion
    }
}
