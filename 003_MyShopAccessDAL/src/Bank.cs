/*
 * Reads and writes bank account rows in an Access table through OLE DB. It builds SQL text and
 * hands it to the static Database helpers, which open a fresh connection for each call. The table
 * name is fixed at construction and used by every later statement. Add and Update bind the ten
 * BankInfo fields as positional parameters, while Delete, Exist and the filtered queries append a
 * caller-supplied where-clause text as it is. GetModel turns one returned DataRow back into a
 * BankInfo.
 */
using System;
using System.Data;
using System.Data.OleDb;
using MyShop.Model;
using MyShop.IDAL;
namespace MyShop.AccessDAL
{
    /// <summary>
    /// 银行账户 数据层
    /// </summary>
    public class Bank : IBank
    {
        /// <summary>
        /// Created per Bank instance and only read in the constructor, to pick the table name.
        /// </summary>
        ConfigInfo configInfo = new ConfigInfo();
        /// <summary>
        /// Kept only when the configured prefix is blank; otherwise the constructor replaces it,
        /// e.g. a prefix of "Shop_" gives "Shop_Bank".
        /// </summary>
        string tableName = "Obsavia_Bank";

        public Bank()
        {
            // Trim is used only for the blank test; the untrimmed prefix is what gets concatenated
            // into the name.
            if (!string.IsNullOrEmpty(configInfo.TablePrefix.Trim()))
                tableName = configInfo.TablePrefix + "Bank";
        }

        #region 增删改


        public int Add(BankInfo model)
        {
            // A null model is reported as -1 without touching the database.
            if (model == null)
            {
                return -1;
            }
            string strSql = "insert into " + tableName + "(BankShortName,bankName,accounts,cardNum,holderName,bankIntro,bankPic,isDefault,orderId,isDisabled)  values(@BankShortName,@bankName,@accounts,@cardNum,@holderName,@bankIntro,@bankPic,@isDefault,@orderId,@isDisabled)  ";
            // OLE DB binds these by position, not by name, so the array order must match the order
            // of the placeholders in the values list.
            OleDbParameter[] parameters = {
					new OleDbParameter("@BankShortName",  OleDbType.VarWChar),
					new OleDbParameter("@bankName",  OleDbType.VarWChar),
					new OleDbParameter("@accounts",  OleDbType.VarWChar),
					new OleDbParameter("@cardNum",  OleDbType.VarWChar),
					new OleDbParameter("@holderName",  OleDbType.VarWChar),
					new OleDbParameter("@bankIntro",  OleDbType.VarWChar),
					new OleDbParameter("@bankPic",  OleDbType.VarWChar),
					new OleDbParameter("@isDefault",  OleDbType.Integer),
					new OleDbParameter("@orderId",  OleDbType.Integer),
					new OleDbParameter("@isDisabled",  OleDbType.Integer)};

            parameters[0].Value = model.BankShortName;
            parameters[1].Value = model.BankName;
            parameters[2].Value = model.Accounts;
            parameters[3].Value = model.CardNum;
            parameters[4].Value = model.HolderName;
            parameters[5].Value = model.BankIntro;
            parameters[6].Value = model.BankPic;
            parameters[7].Value = model.IsDefault;
            parameters[8].Value = model.OrderId;
            parameters[9].Value = model.IsDisabled;

            // Receives the new BankID: the out overload runs SELECT @@identity on the same
            // connection right after the insert, so Add returns the identity rather than the
            // affected row count.
            int intIdentity = 0;
            try
            {
                Database.ExecuteNonQuery(CommandType.Text, out intIdentity, strSql, parameters);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return intIdentity;
        }


        public int Delete(string filter)
        {
            int rows = -1;
            string strSql = "delete from " + tableName;
            // A blank or whitespace-only filter adds no where clause, so every row in the table is
            // deleted; a non-blank filter is inserted as raw SQL.
            if (!string.IsNullOrEmpty(filter.Trim()))
            {
                strSql += "  where  " + filter;
            }

            try
            {
                // The result is the provider's affected row count; the initial -1 is never
                // returned, because failures are rethrown.
                rows = Database.ExecuteNonQuery(strSql);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return rows;
        }



        public int Update(BankInfo model, string filter)
        {
            // Unlike Delete, an empty filter is refused, so an update cannot rewrite the whole
            // table by passing "".
            if (string.IsNullOrEmpty(filter))
            {
                throw new Exception("The 'filter' can not be null!");
            }
            int rows;
            string strSql = "update " + tableName + " set BankShortName=@BankShortName,BankName=@BankName,Accounts=@Accounts,CardNum=@CardNum,HolderName=@HolderName,BankIntro=@BankIntro,BankPic=@BankPic,IsDefault=@IsDefault,OrderId=@OrderId,IsDisabled=@IsDisabled  where " + filter;
            // The placeholder names differ in case from these parameter names, which works because
            // OLE DB matches by position; keep the ten entries in the same order as the set list.
            OleDbParameter[] parameters = {
					new OleDbParameter("@BankShortName",  OleDbType.VarWChar),
					new OleDbParameter("@bankName",  OleDbType.VarWChar),
					new OleDbParameter("@accounts",  OleDbType.VarWChar),
					new OleDbParameter("@cardNum",  OleDbType.VarWChar),
					new OleDbParameter("@holderName",  OleDbType.VarWChar),
					new OleDbParameter("@bankIntro",  OleDbType.VarWChar),
					new OleDbParameter("@bankPic",  OleDbType.VarWChar),
					new OleDbParameter("@isDefault",  OleDbType.Integer),
					new OleDbParameter("@orderId",  OleDbType.Integer),
					new OleDbParameter("@isDisabled",  OleDbType.Integer)};

            parameters[0].Value = model.BankShortName;
            parameters[1].Value = model.BankName;
            parameters[2].Value = model.Accounts;
            parameters[3].Value = model.CardNum;
            parameters[4].Value = model.HolderName;
            parameters[5].Value = model.BankIntro;
            parameters[6].Value = model.BankPic;
            parameters[7].Value = model.IsDefault;
            parameters[8].Value = model.OrderId;
            parameters[9].Value = model.IsDisabled;

            try
            {
                // Returns the number of rows the where clause matched and rewrote.
                rows = Database.ExecuteNonQuery(strSql, parameters);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return rows;
        }
        #endregion

        #region 查
        public bool Exist(string filter)
        {
            bool exists = false;
            // Fetches whole matching rows just to count them; a null or empty filter only checks
            // whether the table holds any row at all.
            string strSql = "select * from " + tableName;
            if (!string.IsNullOrEmpty(filter))
            {
                strSql += "  where  " + filter;
            }
            try
            {
                DataSet ds = Database.ExecuteDataSet(strSql);
                // Tables[0] is the single result table filled by the adapter.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    exists = true;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return exists;

        }



        public DataSet GetDataSet()
        {
            // Unfiltered, so every row of the table is loaded.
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
            return ds;
        }



        public DataSet GetDataSet(string filter)
        {
            // Returns null rather than the whole table when no filter is given, so callers must
            // null-check; the parameterless GetDataSet is the unfiltered variant.
            if (string.IsNullOrEmpty(filter)) return null;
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
            return ds;
        }



        /// <summary>
        /// 获得模式
        /// </summary>
        public BankInfo GetModel(DataRow dr)
        {
            if (dr == null)
            {
                return null;
            }
            BankInfo model = new BankInfo();
            // A DBNull column converts to an empty string, so each test leaves the model's default
            // for NULL columns and only parses present values; e.g. an OrderId of 3 comes back as
            // "3" and is parsed to 3.
            if (dr["BankID"].ToString() != "")
                model.BankID = Convert.ToInt32(dr["BankID"].ToString());
            if (dr["BankShortName"].ToString() != "")
                model.BankShortName = dr["BankShortName"].ToString();
            if (dr["BankName"].ToString() != "")
                model.BankName = dr["BankName"].ToString();
            if (dr["Accounts"].ToString() != "")
                model.Accounts = dr["Accounts"].ToString();
            if (dr["CardNum"].ToString() != "")
                model.CardNum = dr["CardNum"].ToString();
            if (dr["HolderName"].ToString() != "")
                model.HolderName = dr["HolderName"].ToString();
            if (dr["BankIntro"].ToString() != "")
                model.BankIntro = dr["BankIntro"].ToString();
            if (dr["BankPic"].ToString() != "")
                model.BankPic = dr["BankPic"].ToString();
            // IsDefault and IsDisabled are converted from the raw column object, while BankID and
            // OrderId go through their string form.
            if (dr["IsDefault"].ToString() != "")
                model.IsDefault = Convert.ToInt32(dr["IsDefault"]);
            if (dr["OrderId"].ToString() != "")
                model.OrderId = Convert.ToInt32(dr["OrderId"].ToString());
            if (dr["IsDisabled"].ToString() != "")
                model.IsDisabled = Convert.ToInt32(dr["IsDisabled"]);
            return model;
        }

        public DataSet Query(string sql)
        {
            // Runs whatever SQL the caller built; null or empty text yields null, not an empty
            // DataSet.
            if (string.IsNullOrEmpty(sql)) return null;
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

        #endregion


    }
}
