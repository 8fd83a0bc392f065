/*
 * Reads and writes payment platform records in a SQL Server table named "PayPlatform", with the
 * configured table prefix put in front of it. Add and Update bind all seven column values as typed
 * parameters. Delete, Exist and the filtered GetDataSet instead append caller-supplied filter text
 * as the WHERE clause. GetModel turns a row returned by GetDataSet or Query into a
 * PayPlatformInfo. CheckSameName builds a quoted filter and reuses Exist, while SetDefault and
 * SetOrderId call stored procedures through the static Database helper.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using MyShop.IDAL;
using MyShop.Model;

namespace MyShop.SQLServerDAL
{
  /// <summary>
  ///PayPlatform 的摘要说明。
  /// </summary>
  public class PayPlatform : IPayPlatform
  {
    /// <summary>
    /// Read once per instance, in the constructor, to build the table name.
    /// </summary>
    ConfigInfo configInfo = new ConfigInfo();
    private string tableName = "PayPlatform";

    public PayPlatform()
    {
      // A prefix such as "x_" gives "x_PayPlatform"; a blank prefix keeps the plain name.
      if (!string.IsNullOrEmpty(configInfo.TablePrefix.Trim()))
        tableName = configInfo.TablePrefix + "PayPlatform";
    }
    #region IPayPlatform 成员

    /// <summary>
    /// Returns -1 for a null model or for any failure in the query or the conversion. Otherwise it
    /// returns the identity value selected right after the insert.
    /// </summary>
    public int Add(PayPlatformInfo model)
    {
      if (model == null)
      {
        return -1;
      }
      int ret;
      // PayPlatformID is not listed, so the database assigns it; the appended SELECT @@IDENTITY
      // returns that new value as a one-cell result set.
      string sql = "insert into " + tableName + "("
        + "[PayPlatformName]"
        + "\t,[AccountsID]"
        + "\t,[MD5]"
        + "\t,[Rate]"
        + "\t,OrderId"
        + "\t,IsDisabled"
        + "\t,IsDefault"
        + "\t) values("
        + "@PayPlatformName"
        + ",@AccountsID"
        + ",@MD5"
        + ",@Rate"
        + ",@OrderId"
        + ",@IsDisabled"
        + ",@IsDefault) ; SELECT @@IDENTITY  ";

      SqlParameter[] parm = {
                  Database.MakeInParam("@PayPlatformName", SqlDbType.NVarChar,50,model.PayPlatformName)
                  ,Database.MakeInParam("@AccountsID", SqlDbType.NVarChar,50,model.AccountsID)
                  ,Database.MakeInParam("@MD5", SqlDbType.NVarChar,255,model.MD5)
                  ,Database.MakeInParam("@Rate", SqlDbType.Float,8,model.Rate)
                  ,Database.MakeInParam("@OrderId",SqlDbType.Int,4,model.OrderId)
                  ,Database.MakeInParam("@IsDisabled", SqlDbType.TinyInt,1,model.IsDisabled)
                  ,Database.MakeInParam("@IsDefault", SqlDbType.TinyInt,1,model.IsDefault)
                         };
      try
      {
        // The new id is read from the first cell of the first table. An empty result or a
        // non-numeric value throws here and falls to -1.
        ret = Convert.ToInt32(Database.ExecuteDataSet(sql, parm).Tables[0].Rows[0][0]);
      }
      catch
      {
        ret = -1;
      }
      return ret;
    }

    /// <summary>
    /// The filter must not be null, because Trim is called on it. A blank filter deletes every row,
    /// and the count comes straight from ExecuteNonQuery.
    /// </summary>
    public int Delete(string filter)
    {
      int result = -1;
      string sql = "delete from " + tableName;
      if (!string.IsNullOrEmpty(filter.Trim()))
      {
        sql = sql + "  where  " + filter;
      }
      try
      {
        result = Database.ExecuteNonQuery(sql);
      }
      catch (Exception ex)
      {
        throw ex;
      }
      return result;
    }

    /// <summary>
    ///根据给出的过滤条件判断该条记录是否存在
    /// </summary>
    /// <param name="filter">过滤条件</param>
    /// <returns>存在返回true，反之返回false</returns>
    public bool Exist(string filter)
    {
      bool result = false;

      // Fetches every matching row just to test whether the count is above zero. A null or empty
      // filter tests the whole table.
      string sql = "select * from " + tableName;
      if (!string.IsNullOrEmpty(filter))
      {
        sql = sql + "  where  " + filter;
      }
      try
      {
        DataSet ds = Database.ExecuteDataSet(sql);
        if (ds.Tables[0].Rows.Count > 0)
        {
          result = true;
        }

      }
      catch (Exception ex)
      {
        throw ex;
      }
      return result;
    }

    public DataSet GetDataSet()
    {
      string sql = "select * from " + tableName;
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
    /// Unlike the parameterless overload, a null or empty filter returns null instead of all rows.
    /// </summary>
    public DataSet GetDataSet(string filter)
    {
      if (string.IsNullOrEmpty(filter))
        return null;
      string sql = "select * from " + tableName + " where " + filter;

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
    /// Every column from PayPlatformID to IsDefault must exist in the row, or the indexer throws.
    /// Columns that hold DBNull turn into an empty string, so they are skipped and the model keeps
    /// its default values.
    /// </summary>
    public PayPlatformInfo GetModel(DataRow dr)
    {
      if (dr == null)
        return null;
      PayPlatformInfo model = new PayPlatformInfo();

      if (dr["PayPlatformID"].ToString() != "")
        model.PayPlatformID = Convert.ToInt32(dr["PayPlatformID"]);
      if (dr["PayPlatformName"].ToString() != "")
        model.PayPlatformName = dr["PayPlatformName"].ToString();
      if (dr["AccountsID"].ToString() != "")
        model.AccountsID = dr["AccountsID"].ToString();
      if (dr["MD5"].ToString() != "")
        model.MD5 = dr["MD5"].ToString();
      if (dr["Rate"].ToString() != "")
        model.Rate = Convert.ToDouble(dr["Rate"]);
      if (dr["OrderId"].ToString() != "")
        model.OrderId = Convert.ToInt32(dr["OrderId"]);
      if (dr["IsDisabled"].ToString() != "")
        model.IsDisabled = Convert.ToInt32(dr["IsDisabled"]);
      if (dr["IsDefault"].ToString() != "")
        model.IsDefault = Convert.ToInt32(dr["IsDefault"]);

      return model;
    }


    /// <summary>
    /// Runs any SQL text as given and returns null only for a null or empty string.
    /// </summary>
    public DataSet Query(string sql)
    {
      if (string.IsNullOrEmpty(sql))
        return null;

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
    /// An empty filter is rejected, so the statement always has a WHERE clause and can never update
    /// every row. All seven columns are overwritten from the model, so fields the caller does not
    /// mean to change must already hold their current values.
    /// </summary>
    public int Update(PayPlatformInfo model, string filter)
    {
      if (string.IsNullOrEmpty(filter))
      {
        throw new Exception("The 'filter' can not be null!");
      }
      int result;
      string sql = "update " + tableName + " set"
        + " PayPlatformName\t=@PayPlatformName"
        + ",AccountsID\t=@AccountsID"
        + ",MD5\t=@MD5"
        + ",[Rate]\t=@Rate"
        + ",OrderId\t=@OrderId"
        + ",IsDisabled\t=@IsDisabled"
        + ",IsDefault\t=@IsDefault" + "    where " + filter;
      SqlParameter[] parm = {
                  Database.MakeInParam("@PayPlatformName", SqlDbType.NVarChar,50,model.PayPlatformName)
                  ,Database.MakeInParam("@AccountsID", SqlDbType.NVarChar,50,model.AccountsID)
                  ,Database.MakeInParam("@MD5", SqlDbType.NVarChar,255,model.MD5)
                  ,Database.MakeInParam("@Rate", SqlDbType.Float,8,model.Rate)
                  ,Database.MakeInParam("@OrderId",SqlDbType.Int,4,model.OrderId)
                  ,Database.MakeInParam("@IsDisabled", SqlDbType.TinyInt,1,model.IsDisabled)
                  ,Database.MakeInParam("@IsDefault", SqlDbType.TinyInt,1,model.IsDefault)
                         };
      try
      {
        result = Database.ExecuteNonQuery(sql, parm);
      }
      catch (Exception ex)
      {
        throw ex;
      }
      return result;
    }

    #endregion
    #region 扩展函数 
    /// <summary>
    ///检查同名支付平台
    /// </summary>
    /// <param name="payPlatformName">平台名,不能为空</param>
    public bool CheckSameName(string payPlatformName)
    {
      if (string.IsNullOrEmpty(payPlatformName))
        return false;
      // Doubling single quotes keeps the name inside the string literal; for example, a'b becomes
      // 'a''b'.
      string filter = " payPlatformName='" + payPlatformName.Replace("'", "''") + "'";
      return Exist(filter);
    }
    /// <summary>
    ///  设置默认支付平台
    /// </summary>
    public bool SetDefault(int payPlatformId)
    {
      SqlParameter[] parm = {
                  Database.MakeInParam("@PayPlatformId", SqlDbType.Int,4,payPlatformId)
                              };
      // Success means the procedure reported exactly 1; any other value, including 0, gives false.
      if (Database.RunProc("My_PayPlatform_SetDefault", parm) == 1)
        return true;
      else
        return false;
    }
    /// <summary>
    ///  设置支付平台排列ID
    /// </summary>
    public bool SetOrderId(int payPlatformId, int orderId)
    {
      SqlParameter[] parm = {
                  Database.MakeInParam("@PayPlatformId", SqlDbType.Int,4,payPlatformId),
                  Database.MakeInParam("@OrderId", SqlDbType.Int,4,orderId)
                              };
      // Same rule as SetDefault: true only when RunProc returns 1.
      if (Database.RunProc("My_PayPlatform_SetOrderId", parm) == 1)
        return true;
      else
        return false;
    }
    #endregion
  }
}
