/*
 * Maps member-account rows in a SQL Server table to UserInfo objects and back, using the same
 * pattern as the cart code. The table name is chosen once in the constructor from the configured
 * prefix. Add and Update bind all twenty-one columns through Database.MakeInParam, while Delete,
 * Exist and the filtered read append a caller-supplied WHERE filter. GetModel converts a row read
 * back into a UserInfo. GetUserList and the integer Delete overload call prefixed stored
 * procedures, the first through Query as an exec statement and the second through RunProc.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using System.Collections.Generic;   //泛型
using MyShop.Model;
using MyShop.IDAL;

namespace MyShop.SQLServerDAL
{
    public class User : IUser
    {
        //读取配置文件信息
        private ConfigInfo configInfo = new ConfigInfo();
        /// <summary>
        /// Used only when the configured prefix is blank after trimming.
        /// </summary>
        private string tableName = "Obsavia_Users";
        public User()
        {
            // TablePrefix must be non-null, or Trim throws in the constructor. A prefix such as
            // "shop_" produces the table "shop_Users".
            if (!string.IsNullOrEmpty(configInfo.TablePrefix.Trim()))
                tableName = configInfo.TablePrefix + "Users";
        }


        #region IUser 成员

        /// <summary>
        /// Returns the identity of the inserted user, or -1 for a null model or for any exception,
        /// since the catch discards the error. userid is left out of the insert, so the database
        /// assigns it.
        /// </summary>
        public int Add(UserInfo model)
        {
            if (model == null)
            { return -1; }
            
            // The SELECT @@IDENTITY in the same batch returns the new id as the first cell of the
            // first result table.
            string strSql = "insert into " + tableName + "(username,nickname,userpassword,realname,groupid,gender,question,answer,email,regtime,address,icq,qq,yahoo,msn,islocked,balance,userExp,lastLoginIP,loginTimes, lastLoginTime)  "
                + "values(@username,@nickname,@userpassword,@realname,@groupid,@gender,@question,@answer,@email,@regtime,@address,@icq,@qq,@yahoo,@msn,@islocked,@balance,@userExp,@lastLoginIP,@loginTimes, @lastLoginTime) ;  SELECT @@IDENTITY  ";
            // The values passed to MakeInParam here are replaced by the index assignments that
            // follow, so whatever those assignments set is what is sent.
            SqlParameter[] parm = {
                                      Database.MakeInParam("@username",SqlDbType.NVarChar,20,model.UserName),
                                      Database.MakeInParam("@nickname",SqlDbType.NVarChar,20,model.NickName),
                                      Database.MakeInParam("@userpassword",SqlDbType.NVarChar,32,model.UserPassword),
                                      Database.MakeInParam("@realname",SqlDbType.NVarChar,20,model.RealName),
                                      Database.MakeInParam("@groupid",SqlDbType.Int,4,model.GroupId),
                                      Database.MakeInParam("@gender",SqlDbType.Int,4,model.Gender),                                     
                                      Database.MakeInParam("@question",SqlDbType.NVarChar,50,model.Question),
                                      Database.MakeInParam("@answer",SqlDbType.NVarChar,50,model.Answer),
                                      Database.MakeInParam("@email",SqlDbType.NVarChar,50,model.Email),
                                      Database.MakeInParam("@regtime",SqlDbType.DateTime,8,System.DateTime.Now.ToString()),
                                      Database.MakeInParam("@address",SqlDbType.NVarChar,255,model.Address),
                                      Database.MakeInParam("@icq",SqlDbType.NVarChar,50,model.Icq),
                                      Database.MakeInParam("@qq",SqlDbType.NVarChar,50,model.Qq),
                                      Database.MakeInParam("@yahoo",SqlDbType.NVarChar,50,model.Yahoo),
                                      Database.MakeInParam("@msn",SqlDbType.NVarChar,50,model.Msn),
                                      Database.MakeInParam("@islocked",SqlDbType.Int,4,model.Islocked),
                                      Database.MakeInParam("@balance",SqlDbType.Money,8,model.Balance),
                                      Database.MakeInParam("@userExp",SqlDbType.Int,4,model.UserExp),
                                      Database.MakeInParam("@LastLoginIP",SqlDbType.NVarChar,15,model.LastLoginIP),
                                      Database.MakeInParam("@LoginTimes",SqlDbType.Int,4,model.LoginTimes),
                                      Database.MakeInParam("@LastLoginTime",SqlDbType.DateTime,8,model.LastLoginTime)
                    };
            // The indices follow the array order above. Inserting a parameter in the middle of the
            // array shifts every later index, so these assignments must be moved to match.
            parm[0].Value=model.UserName;
            parm[1].Value=model.NickName;
            parm[2].Value = model.UserPassword;
            parm[3].Value = model.RealName;
            parm[4].Value = model.GroupId;
            parm[5].Value = model.Gender;
            parm[6].Value = model.Question;
            parm[7].Value = model.Answer;
            parm[8].Value = model.Email;
            // regtime is always the current local time, not the model's Regtime.
            parm[9].Value = System.DateTime.Now;
            parm[10].Value = model.Address;
            parm[11].Value = model.Icq;
            parm[12].Value = model.Qq;
            parm[13].Value = model.Yahoo;
            parm[14].Value = model.Msn;
            parm[15].Value = model.Islocked;
            parm[16].Value = model.Balance;
            parm[17].Value = model.UserExp;
            parm[18].Value = model.LastLoginIP;
            parm[19].Value = model.LoginTimes;
            // lastLoginTime is also forced to now, replacing the model.LastLoginTime that was
            // given to MakeInParam.
            parm[20].Value = System.DateTime.Now;
            //执行插入
            int result = -1;
            try
            {
                // The numeric @@IDENTITY value is converted to int; an empty result set would
                // throw and end up as -1.
                result = Convert.ToInt32(Database.ExecuteDataSet(strSql,parm).Tables[0].Rows[0][0]);
            }
            catch
            {
                result = -1;
            }
            return result;
        }

        /// <summary>
        /// Same rules as the other Delete methods here: a blank filter clears the table, a null one
        /// throws from Trim, and the result is the number of rows removed.
        /// </summary>
        public int Delete(string filter)
        {
            int result = -1;
            string strSql = "delete from "+ tableName;
            if (!string.IsNullOrEmpty(filter.Trim()))
            {
                strSql += "  where  " + filter;
            }

            try
            {
                result = Database.ExecuteNonQuery(strSql);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return result;
        }

        /// <summary>
        /// Counts matching rows in SQL instead of loading them. COUNT(userId) ignores rows whose
        /// userId is NULL. A blank filter checks the whole table, and a null one throws.
        /// </summary>
        public bool Exist(string filter)
        {
            string sql = "SELECT COUNT(userId) FROM " + tableName;
            if (!string.IsNullOrEmpty(filter.Trim()))
            {
                sql += "  where  " + filter;
            }
            try
            {
                // ExecuteScalar's single count is converted, so a count of 1 or more gives true
                // and 0 gives false.
                return Convert.ToInt32(Database.ExecuteScalar(sql)) >= 1 ? true : false;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns every user row; errors from Database propagate.
        /// </summary>
        public DataSet GetDataSet()
        {
            string strSql = "select * from " + tableName;
            DataSet ds = new DataSet();
            try
            {
                ds = Database.ExecuteDataSet(strSql);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return ds; ;
        }

        /// <summary>
        /// A null or empty filter returns null instead of the full table; a non-empty one is
        /// appended after WHERE.
        /// </summary>
        public DataSet GetDataSet(string filter)
        {
            if (string.IsNullOrEmpty(filter))
            { return null; }
            string strSql = "select * from " + tableName + " where " + filter;
            DataSet ds = new DataSet();
            try
            {
                ds = Database.ExecuteDataSet(strSql);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return ds; ;
        }

        /// <summary>
        /// Each NULL column turns into "" and leaves its property unset. Some checks use
        /// capitalised names such as "Question" while the reads use "question"; DataRow falls back
        /// to a case-insensitive lookup, so both reach the same column. Regtime and LastLoginTime
        /// stay as strings, and a missing column throws.
        /// </summary>
        public UserInfo GetModel(DataRow dr)
        {
            if (dr == null)
                return null;
            UserInfo model = new UserInfo();
            if (dr["userid"].ToString() != "")
                model.UserId = Convert.ToInt32(dr["userid"]);
            if (dr["username"].ToString() != "")
                model.UserName = dr["username"].ToString();
            if (dr["nickname"].ToString() != "")
                model.NickName = dr["nickname"].ToString();
            if (dr["userpassword"].ToString() != "")
                model.UserPassword = dr["userpassword"].ToString();
            if (dr["realname"].ToString() != "")
                model.RealName = dr["realname"].ToString();
            if (dr["groupid"].ToString() != "")
                model.GroupId = Convert.ToInt32(dr["groupid"]);
            if (dr["gender"].ToString() != "")
                model.Gender = Convert.ToInt32(dr["gender"]);
            if (dr["Question"].ToString() != "")
                model.Question = dr["question"].ToString();
            if (dr["Answer"].ToString() != "")
                model.Answer = dr["answer"].ToString();
            if (dr["Email"].ToString() != "")
                model.Email = dr["email"].ToString();
            if (dr["Regtime"].ToString() != "")
                model.Regtime = dr["regtime"].ToString();
            if (dr["Address"].ToString() != "")
                model.Address = dr["address"].ToString();
            if (dr["Icq"].ToString() != "")
                model.Icq = dr["icq"].ToString();
            if (dr["qq"].ToString() != "")
                model.Qq = dr["qq"].ToString();
            if (dr["Yahoo"].ToString() != "")
                model.Yahoo = dr["yahoo"].ToString();
            if (dr["msn"].ToString() != "")
                model.Msn = dr["msn"].ToString();
            if (dr["Islocked"].ToString() != "")
                model.Islocked = Convert.ToInt32(dr["islocked"]);
            if (dr["Balance"].ToString() != "")
                model.Balance = Convert.ToDecimal(dr["balance"]);
            if (dr["UserExp"].ToString() != "")
                model.UserExp = Convert.ToInt32(dr["userExp"]);
            if (dr["LastLoginIP"].ToString() != "")
                model.LastLoginIP = dr["LastLoginIP"].ToString();
            if (dr["LoginTimes"].ToString() != "")
                model.LoginTimes = Convert.ToInt32(dr["LoginTimes"].ToString());
            if (dr["LastLoginTime"].ToString() != "")
                model.LastLoginTime = dr["LastLoginTime"].ToString();

            return model;

        }

        /// <summary>
        /// Executes arbitrary SQL text; null or empty text returns null. GetUserList uses this to
        /// run its stored procedure.
        /// </summary>
        public DataSet Query(string sql)
        {
            if (string.IsNullOrEmpty(sql))
            { return null; }
            DataSet ds = new DataSet();
            try
            {
                ds = Database.ExecuteDataSet(sql);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return ds;
        }

        /// <summary>
        /// A filter is required. Every column is rewritten from the model, and unlike Add no time
        /// is replaced with now, so Regtime and LastLoginTime must hold the stored values (for
        /// example, as read back by GetModel) or those dates are overwritten. Returns the number of
        /// rows affected.
        /// </summary>
        public int Update(UserInfo model, string filter)
        {
            if (string.IsNullOrEmpty(filter))
            {
                throw new Exception("The 'filter' can not be null!");
            }            
            string strSql = "update " + tableName + " set " 
                +" username=@username, nickname=@nickname,userpassword=@userpassword, realname=@realname, groupid=@groupid, gender = @gender,question=@question, answer =@answer, email=@email, regtime =@regtime,address=@address,icq =@icq,qq =@qq,yahoo=@yahoo,msn= @msn,islocked=@islocked,balance=@balance,userExp=@userExp,LastLoginIP=@LastLoginIP,LoginTimes=@LoginTimes,LastLoginTime=@LastLoginTime  "
                + "where " + filter;
            // There are no index reassignments here: the values given to MakeInParam are the ones
            // sent.
            SqlParameter[] parm = {
                                      Database.MakeInParam("@username",SqlDbType.NVarChar,20,model.UserName),
                                      Database.MakeInParam("@nickname",SqlDbType.NVarChar,20,model.NickName),
                                      Database.MakeInParam("@userpassword",SqlDbType.NVarChar,32,model.UserPassword),
                                      Database.MakeInParam("@realname",SqlDbType.NVarChar,20,model.RealName),
                                      Database.MakeInParam("@groupid",SqlDbType.Int,4,model.GroupId),
                                      Database.MakeInParam("@gender",SqlDbType.Int,4,model.Gender),                                     
                                      Database.MakeInParam("@question",SqlDbType.NVarChar,50,model.Question),
                                      Database.MakeInParam("@answer",SqlDbType.NVarChar,50,model.Answer),
                                      Database.MakeInParam("@email",SqlDbType.NVarChar,50,model.Email),
                                      Database.MakeInParam("@regtime",SqlDbType.DateTime,8,model.Regtime),
                                      Database.MakeInParam("@address",SqlDbType.NVarChar,255,model.Address),
                                      Database.MakeInParam("@icq",SqlDbType.NVarChar,50,model.Icq),
                                      Database.MakeInParam("@qq",SqlDbType.NVarChar,50,model.Qq),
                                      Database.MakeInParam("@yahoo",SqlDbType.NVarChar,50,model.Yahoo),
                                      Database.MakeInParam("@msn",SqlDbType.NVarChar,50,model.Msn),
                                      Database.MakeInParam("@islocked",SqlDbType.Int,4,model.Islocked),
                                      Database.MakeInParam("@balance",SqlDbType.Money,8,model.Balance),
                                      Database.MakeInParam("@userExp",SqlDbType.Int,4,model.UserExp),
                                      Database.MakeInParam("@LastLoginIP",SqlDbType.NVarChar,15,model.LastLoginIP),
                                      Database.MakeInParam("@LoginTimes",SqlDbType.Int,4,model.LoginTimes),
                                      Database.MakeInParam("@LastLoginTime",SqlDbType.DateTime,8,model.LastLoginTime)
                                  };

            int result = -1;
            try
            {
                result = Database.ExecuteNonQuery(strSql, parm);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return result;
        }

        #endregion
        //获取会员列表
        public DataSet GetUserList()
        {
            // Sends "exec <prefix>GetUserList" through Query, so the result is whatever the
            // procedure selects. The prefix is not trimmed and has no default fallback.
            return Query(" exec " + configInfo.TablePrefix + "GetUserList ");
        }
        //删除会员信息
        public int Delete(int userId)
        {
            // This overload is picked for an int argument, while a string argument goes to the
            // filter-based Delete. The id is passed as @userId.
            SqlParameter[] parm =  { 
                                      Database.MakeInParam("@userId",SqlDbType.Int,4,userId)

                                  };
            // Returns RunProc's int result for the prefixed DeleteUserByUserId procedure.
            return Database.RunProc(configInfo.TablePrefix + "DeleteUserByUserId", parm);
        }
    }
}
