/*
 * Reads and writes rows of the channel table in SQL Server behind the IChannel contract, building
 * each statement as text and running it through the shared Database helper. The table name is
 * settled once per instance by the constructor and then spliced into every statement. Add and
 * Update bind the fifty non-key columns of a ChannelInfo as typed parameters, while the filter
 * strings taken by Update, Delete, Exist and GetDataSet are appended as-is after a where keyword.
 * GetModel turns one row from these queries back into a ChannelInfo, so the column lists in Add,
 * Update and GetModel have to be kept in step. Add reports failure as -1, while the other methods
 * let database exceptions reach the caller.
 */
using MyShop.IDAL;
using System;
using System.Linq;
using System.Text;
using MyShop.Model;
using System.Data.SqlClient;
using System.Data;

namespace MyShop.SQLServerDAL
{
    /// <summary>
	/// 数据访问类:Channel
	/// </summary>
    public class Channel: IChannel
	{
		#region 构造函数
        /// <summary>
        /// Built per instance and read only in the constructor, where its TablePrefix decides the
        /// table name; TablePrefix must not be null, because the constructor calls Trim on it.
        /// </summary>
        ConfigInfo configInfo = new ConfigInfo();
        /// <summary>
        /// Name used when the configured prefix is empty or only whitespace; every method reads
        /// this field, so it must be final before any query runs.
        /// </summary>
        private string tableName = "Obsavia_Channel";
        public Channel()
        {
            // The prefix is tested after trimming but joined untrimmed, so a prefix of "Shop_"
            // gives "Shop_Channel", and one of "   " leaves the name as it was.
            if (!string.IsNullOrEmpty(configInfo.TablePrefix.Trim())) tableName = configInfo.TablePrefix + "Channel";
        }
		#endregion

		#region 基本方法===============
			
		/// <summary>
		/// 增加一条数据：若失败返回-1
		/// </summary>
		public int Add(MyShop.Model.ChannelInfo model)
		{
            // A null model gives the same -1 as a database failure, so callers cannot tell the two
            // apart by the return value.
            if (model == null)
            {
                return -1;
            }
            else
            {
                int ret;
                StringBuilder strSql = new StringBuilder();
                // The table name is concatenated rather than parameterised, since SQL parameters
                // can only carry values, not identifiers.
                strSql.Append("insert into " + tableName + "(");
                // The fifty columns here must match, one for one, the placeholders on the values
                // line; ChannelID is left out because the database assigns it.
                strSql.Append("ChannelName,ChannelShortName	,ChannelItemUnit,Meta_Keywords,Meta_Description,ChannelPicUrl,OrderID,OpenType,ChannelDir,ModuleType,Disabled,ShowName,ShowNameOnPath,ShowClassTreeGuide,ShowSuspensionPoints,CheckLevel,EnableUploadFile,UploadDir,MaxFileSize,HitsOfHot,DaysOfNew,UpFileType,DefaultSkinID,Template_Index,UseCreateHTML,CommentCount,SpecialCount,HitsCount,StructureType,AutoCreateType,FileExt_Index,FileExt_List,FileExt_Item,ChannelPurview,arrGroupID,JS_SpecialNum,AuthorInfoLen,MaxPerPage_Index,MaxPerPage_SearchResult,MaxPerPage_New,MaxPerPage_Hot,MaxPerPage_Elite,MaxPerPage_SpecialList,TimingCreateSetting,EmailOfReject,EmailOfPassed,Custom_Content,Fields_Options,ChannelType,LinkUrl");
                strSql.Append(")");
                strSql.Append(" values (");
                strSql.Append("@ChannelName,@ChannelShortName	,@ChannelItemUnit,@Meta_Keywords,@Meta_Description,@ChannelPicUrl,@OrderID,@OpenType,@ChannelDir,@ModuleType,@Disabled,@ShowName,@ShowNameOnPath,@ShowClassTreeGuide,@ShowSuspensionPoints,@CheckLevel,@EnableUploadFile,@UploadDir,@MaxFileSize,@HitsOfHot,@DaysOfNew,@UpFileType,@DefaultSkinID,@Template_Index,@UseCreateHTML,@CommentCount,@SpecialCount,@HitsCount,@StructureType,@AutoCreateType,@FileExt_Index,@FileExt_List,@FileExt_Item,@ChannelPurview,@arrGroupID,@JS_SpecialNum,@AuthorInfoLen,@MaxPerPage_Index,@MaxPerPage_SearchResult,@MaxPerPage_New,@MaxPerPage_Hot,@MaxPerPage_Elite,@MaxPerPage_SpecialList,@TimingCreateSetting,@EmailOfReject,@EmailOfPassed,@Custom_Content,@Fields_Options,@ChannelType,@LinkUrl");
                // Appending SELECT @@IDENTITY in the same batch makes the insert return the
                // identity value it just generated as a one-cell result, which is why the batch is
                // run through ExecuteDataSet rather than as a non-query.
                strSql.Append("); SELECT @@IDENTITY  ");
                // Each entry pairs a placeholder with its SQL type, size and model value; the
                // NVarChar sizes (20, 50, 200, 255) are the longest strings the parameters are
                // declared to carry, and the NText entries pass size 0.
                SqlParameter[] parameters ={
					Database.MakeInParam("@ChannelName", SqlDbType.NVarChar, 20, model.ChannelName),
					Database.MakeInParam("@ChannelShortName", SqlDbType.NVarChar, 20, model.ChannelShortName),
					Database.MakeInParam("@ChannelItemUnit", SqlDbType.NVarChar, 20, model.ChannelItemUnit),
					Database.MakeInParam("@Meta_Keywords", SqlDbType.NVarChar, 255, model.Meta_Keywords),
					Database.MakeInParam("@Meta_Description", SqlDbType.NVarChar, 255, model.Meta_Description),
					Database.MakeInParam("@ChannelPicUrl", SqlDbType.NVarChar, 50, model.ChannelPicUrl),
					Database.MakeInParam("@OrderID", SqlDbType.Int, 4, model.OrderID),
					Database.MakeInParam("@OpenType", SqlDbType.Int,4, model.OpenType),
					Database.MakeInParam("@ChannelDir", SqlDbType.NVarChar, 50, model.ChannelDir),
					Database.MakeInParam("@ModuleType", SqlDbType.Int,4, model.ModuleType),
					Database.MakeInParam("@Disabled", SqlDbType.TinyInt,1, model.Disabled),
					Database.MakeInParam("@ShowName", SqlDbType.TinyInt,1, model.ShowName),
					Database.MakeInParam("@ShowNameOnPath", SqlDbType.TinyInt,1, model.ShowNameOnPath),
					Database.MakeInParam("@ShowClassTreeGuide", SqlDbType.TinyInt,1, model.ShowClassTreeGuide),
					Database.MakeInParam("@ShowSuspensionPoInts", SqlDbType.TinyInt,1, model.ShowSuspensionPoints),
					Database.MakeInParam("@CheckLevel", SqlDbType.Int,4, model.CheckLevel),
					Database.MakeInParam("@EnableUploadFile", SqlDbType.TinyInt,1, model.EnableUploadFile),
					Database.MakeInParam("@UploadDir", SqlDbType.NVarChar, 50, model.UploadDir),
					Database.MakeInParam("@MaxFileSize", SqlDbType.Int,4, model.MaxFileSize),
					Database.MakeInParam("@HitsOfHot", SqlDbType.Int,4, model.HitsOfHot),
					Database.MakeInParam("@DaysOfNew", SqlDbType.Int,4, model.DaysOfNew),
					Database.MakeInParam("@UpFileType", SqlDbType.NVarChar, 255, model.UpFileType),
					Database.MakeInParam("@DefaultSkinID", SqlDbType.Int,4, model.DefaultSkinID),
					Database.MakeInParam("@Template_Index", SqlDbType.Int,4, model.Template_Index),
					Database.MakeInParam("@UseCreateHTML", SqlDbType.Int,4, model.UseCreateHTML),
					Database.MakeInParam("@CommentCount", SqlDbType.Int,4, model.CommentCount),
					Database.MakeInParam("@SpecialCount", SqlDbType.Int,4, model.SpecialCount),
					Database.MakeInParam("@HitsCount", SqlDbType.Int,4, model.HitsCount),
					Database.MakeInParam("@StructureType", SqlDbType.Int,4, model.StructureType),
					Database.MakeInParam("@AutoCreateType", SqlDbType.Int,4, model.AutoCreateType),
					Database.MakeInParam("@FileExt_Index", SqlDbType.Int,4, model.FileExt_Index),
					Database.MakeInParam("@FileExt_List", SqlDbType.Int,4, model.FileExt_List),
					Database.MakeInParam("@FileExt_Item", SqlDbType.Int,4, model.FileExt_Item),
					Database.MakeInParam("@ChannelPurview", SqlDbType.Int,4, model.ChannelPurview),
					Database.MakeInParam("@arrGroupID", SqlDbType.NVarChar, 255, model.arrGroupID),
					Database.MakeInParam("@JS_SpecialNum", SqlDbType.Int,4, model.JS_SpecialNum),
					Database.MakeInParam("@AuthorInfoLen", SqlDbType.Int,4, model.AuthorInfoLen),
					Database.MakeInParam("@MaxPerPage_Index", SqlDbType.Int,4, model.MaxPerPage_Index),
					Database.MakeInParam("@MaxPerPage_SearchResult", SqlDbType.Int,4, model.MaxPerPage_SearchResult),
					Database.MakeInParam("@MaxPerPage_New", SqlDbType.Int,4, model.MaxPerPage_New),
					Database.MakeInParam("@MaxPerPage_Hot", SqlDbType.Int,4, model.MaxPerPage_Hot),
					Database.MakeInParam("@MaxPerPage_Elite", SqlDbType.Int,4, model.MaxPerPage_Elite),
					Database.MakeInParam("@MaxPerPage_SpecialList", SqlDbType.Int,4, model.MaxPerPage_SpecialList),
					Database.MakeInParam("@TimingCreateSetting", SqlDbType.NText,0, model.TimingCreateSetting),
					Database.MakeInParam("@EmailOfReject", SqlDbType.NText,0, model.EmailOfReject),
					Database.MakeInParam("@EmailOfPassed", SqlDbType.NText,0, model.EmailOfPassed),
					Database.MakeInParam("@Custom_Content", SqlDbType.NText,0, model.Custom_Content),
					Database.MakeInParam("@Fields_Options", SqlDbType.NText,0, model.Fields_Options),
					Database.MakeInParam("@ChannelType", SqlDbType.TinyInt,1, model.ChannelType),
					Database.MakeInParam("@LinkUrl", SqlDbType.NVarChar,200, model.LinkUrl)};
                // The catch takes every exception, so a failed insert, an empty result or an
                // identity that cannot be converted all end as -1 instead of an exception.
                try
                {
                    // The new id is the first column of the first row of the first table;
                    // Convert.ToInt32 handles the numeric type @@IDENTITY comes back as, for
                    // example a value 17 becomes the int 17.
                    ret = Convert.ToInt32(Database.ExecuteDataSet(strSql.ToString(), parameters).Tables[0].Rows[0][0]);
                }
                catch
                {
                    // -1 can never be a real id handed back here, so it is the failure signal
                    // callers must check before using the result.
                    ret = -1;
                }
                return ret;
            }
        }

		/// <summary>
		/// 更新一条数据
		/// </summary>
		public int Update(MyShop.Model.ChannelInfo model,string filter)
		{
            // Only null or empty is rejected; a filter of spaces passes this check and yields a
            // statement ending in a bare where.
            if (string.IsNullOrEmpty(filter))
            {
                throw new Exception("The 'filter' can not be null!");
            }
            int ret;
			StringBuilder strSql=new StringBuilder();
			// Every column in the set list is overwritten from the model, so a caller changing one
			// field must pass a fully loaded ChannelInfo, for example one from GetModel, or the
			// other columns take the model's defaults.
			strSql.Append("update "+tableName+" set ");
			strSql.Append("ChannelName=@ChannelName,");
			strSql.Append("ChannelShortName=@ChannelShortName,");
			strSql.Append("ChannelItemUnit=@ChannelItemUnit,");
			strSql.Append("Meta_Keywords=@Meta_Keywords,");
			strSql.Append("Meta_Description=@Meta_Description,");
			strSql.Append("ChannelPicUrl=@ChannelPicUrl,");
			strSql.Append("OrderID=@OrderID,");
			strSql.Append("OpenType=@OpenType,");
			strSql.Append("ChannelDir=@ChannelDir,");
			strSql.Append("ModuleType=@ModuleType,");
			strSql.Append("Disabled=@Disabled,");
			strSql.Append("ShowName=@ShowName,");
			strSql.Append("ShowNameOnPath=@ShowNameOnPath,");
            strSql.Append("ShowClassTreeGuide=@ShowClassTreeGuide,");
            strSql.Append("ShowSuspensionPoints=@ShowSuspensionPoints,");
			strSql.Append("CheckLevel=@CheckLevel,");
			strSql.Append("EnableUploadFile=@EnableUploadFile,");
			strSql.Append("UploadDir=@UploadDir,");
			strSql.Append("MaxFileSize=@MaxFileSize,");
			strSql.Append("HitsOfHot=@HitsOfHot,");
			strSql.Append("DaysOfNew=@DaysOfNew,");
			strSql.Append("UpFileType=@UpFileType,");
			strSql.Append("DefaultSkinID=@DefaultSkinID,");
			strSql.Append("Template_Index=@Template_Index,");
			strSql.Append("UseCreateHTML=@UseCreateHTML,");
			strSql.Append("CommentCount=@CommentCount,");
			strSql.Append("SpecialCount=@SpecialCount,");
			strSql.Append("HitsCount=@HitsCount,");
			strSql.Append("StructureType=@StructureType,");
			strSql.Append("AutoCreateType=@AutoCreateType,");
			strSql.Append("FileExt_Index=@FileExt_Index,");
			strSql.Append("FileExt_List=@FileExt_List,");
			strSql.Append("FileExt_Item=@FileExt_Item,");
			strSql.Append("ChannelPurview=@ChannelPurview,");
			strSql.Append("arrGroupID=@arrGroupID,");
			strSql.Append("JS_SpecialNum=@JS_SpecialNum,");
			strSql.Append("AuthorInfoLen=@AuthorInfoLen,");
			strSql.Append("MaxPerPage_Index=@MaxPerPage_Index,");
			strSql.Append("MaxPerPage_SearchResult=@MaxPerPage_SearchResult,");
			strSql.Append("MaxPerPage_New=@MaxPerPage_New,");
			strSql.Append("MaxPerPage_Hot=@MaxPerPage_Hot,");
			strSql.Append("MaxPerPage_Elite=@MaxPerPage_Elite,");
			strSql.Append("MaxPerPage_SpecialList=@MaxPerPage_SpecialList,");
			strSql.Append("TimingCreateSetting=@TimingCreateSetting,");
			strSql.Append("EmailOfReject=@EmailOfReject,");
			strSql.Append("EmailOfPassed=@EmailOfPassed,");
			strSql.Append("Custom_Content=@Custom_Content,");
			strSql.Append("Fields_Options=@Fields_Options,");
			strSql.Append("ChannelType=@ChannelType,");
			strSql.Append("LinkUrl=@LinkUrl ");
			// The filter is the whole where condition written by the caller, such as
			// "ChannelID=5"; it decides how many rows the same values are written to.
			strSql.Append(" where "+filter);

			// The same fifty parameters as in Add, with the same types and sizes; a change to one
			// list must be made to both, and to the set list above.
			SqlParameter[] parameters ={
					Database.MakeInParam("@ChannelName", SqlDbType.NVarChar,20, model.ChannelName),
					Database.MakeInParam("@ChannelShortName", SqlDbType.NVarChar,20, model.ChannelShortName),
					Database.MakeInParam("@ChannelItemUnit", SqlDbType.NVarChar,20, model.ChannelItemUnit),
					Database.MakeInParam("@Meta_Keywords", SqlDbType.NVarChar,255, model.Meta_Keywords),
					Database.MakeInParam("@Meta_Description", SqlDbType.NVarChar,255, model.Meta_Description),
					Database.MakeInParam("@ChannelPicUrl", SqlDbType.NVarChar,50, model.ChannelPicUrl),
					Database.MakeInParam("@OrderID", SqlDbType.Int,4, model.OrderID),
					Database.MakeInParam("@OpenType", SqlDbType.Int,4, model.OpenType),
					Database.MakeInParam("@ChannelDir", SqlDbType.NVarChar,50, model.ChannelDir),
					Database.MakeInParam("@ModuleType", SqlDbType.Int,4, model.ModuleType),
					Database.MakeInParam("@Disabled", SqlDbType.TinyInt,1, model.Disabled),
					Database.MakeInParam("@ShowName", SqlDbType.TinyInt,1, model.ShowName),
					Database.MakeInParam("@ShowNameOnPath", SqlDbType.TinyInt,1, model.ShowNameOnPath),
					Database.MakeInParam("@ShowClassTreeGuide", SqlDbType.TinyInt,1, model.ShowClassTreeGuide),
					Database.MakeInParam("@ShowSuspensionPoInts", SqlDbType.TinyInt,1, model.ShowSuspensionPoints),
					Database.MakeInParam("@CheckLevel", SqlDbType.Int,4, model.CheckLevel),
					Database.MakeInParam("@EnableUploadFile", SqlDbType.TinyInt,1, model.EnableUploadFile),
					Database.MakeInParam("@UploadDir", SqlDbType.NVarChar,50, model.UploadDir),
					Database.MakeInParam("@MaxFileSize", SqlDbType.Int,4, model.MaxFileSize),
					Database.MakeInParam("@HitsOfHot", SqlDbType.Int,4, model.HitsOfHot),
					Database.MakeInParam("@DaysOfNew", SqlDbType.Int,4, model.DaysOfNew),
					Database.MakeInParam("@UpFileType", SqlDbType.NVarChar,255, model.UpFileType),
					Database.MakeInParam("@DefaultSkinID", SqlDbType.Int,4, model.DefaultSkinID),
					Database.MakeInParam("@Template_Index", SqlDbType.Int,4, model.Template_Index),
					Database.MakeInParam("@UseCreateHTML", SqlDbType.Int,4, model.UseCreateHTML),
					Database.MakeInParam("@CommentCount", SqlDbType.Int,4, model.CommentCount),
					Database.MakeInParam("@SpecialCount", SqlDbType.Int,4, model.SpecialCount),
					Database.MakeInParam("@HitsCount", SqlDbType.Int,4, model.HitsCount),
					Database.MakeInParam("@StructureType", SqlDbType.Int,4, model.StructureType),
					Database.MakeInParam("@AutoCreateType", SqlDbType.Int,4, model.AutoCreateType),
					Database.MakeInParam("@FileExt_Index", SqlDbType.Int,4, model.FileExt_Index),
					Database.MakeInParam("@FileExt_List", SqlDbType.Int,4, model.FileExt_List),
					Database.MakeInParam("@FileExt_Item", SqlDbType.Int,4, model.FileExt_Item),
					Database.MakeInParam("@ChannelPurview", SqlDbType.Int,4, model.ChannelPurview),
					Database.MakeInParam("@arrGroupID", SqlDbType.NVarChar,255, model.arrGroupID),
					Database.MakeInParam("@JS_SpecialNum", SqlDbType.Int,4, model.JS_SpecialNum),
					Database.MakeInParam("@AuthorInfoLen", SqlDbType.Int,4, model.AuthorInfoLen),
					Database.MakeInParam("@MaxPerPage_Index", SqlDbType.Int,4, model.MaxPerPage_Index),
					Database.MakeInParam("@MaxPerPage_SearchResult", SqlDbType.Int,4, model.MaxPerPage_SearchResult),
					Database.MakeInParam("@MaxPerPage_New", SqlDbType.Int,4, model.MaxPerPage_New),
					Database.MakeInParam("@MaxPerPage_Hot", SqlDbType.Int,4, model.MaxPerPage_Hot),
					Database.MakeInParam("@MaxPerPage_Elite", SqlDbType.Int,4, model.MaxPerPage_Elite),
					Database.MakeInParam("@MaxPerPage_SpecialList", SqlDbType.Int,4, model.MaxPerPage_SpecialList),
					Database.MakeInParam("@TimingCreateSetting", SqlDbType.NText,0, model.TimingCreateSetting),
					Database.MakeInParam("@EmailOfReject", SqlDbType.NText,0, model.EmailOfReject),
					Database.MakeInParam("@EmailOfPassed", SqlDbType.NText,0, model.EmailOfPassed),
					Database.MakeInParam("@Custom_Content", SqlDbType.NText,0, model.Custom_Content),
					Database.MakeInParam("@Fields_Options", SqlDbType.NText,0, model.Fields_Options),
					Database.MakeInParam("@ChannelType", SqlDbType.TinyInt,1, model.ChannelType),
					Database.MakeInParam("@LinkUrl", SqlDbType.NVarChar,200, model.LinkUrl)};
            try
            {
                // The returned count is the number of rows ExecuteNonQuery reports as affected, so
                // 0 means the filter matched nothing.
                ret = Database.ExecuteNonQuery(strSql.ToString(), parameters);
            }
            catch (Exception ex)
            {
                throw (ex);
            }
            return ret;

        }

		/// <summary>
		/// 删除一条或多条数据
		/// </summary>
		public int Delete(string filter)
		{
            // Starts at -1 and is overwritten by the row count when the statement runs; an
            // exception leaves this method without returning it.
            int ret = -1;
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from "+tableName);
            // Trim is called on filter before any test, so a null filter throws here before any
            // SQL is built.
            if (!string.IsNullOrEmpty(filter.Trim()))
            {
                // An empty or whitespace filter skips the where clause, so the delete then applies
                // to every row in the table.
                strSql.Append("  where  " + filter);
            }
            try
			{
                // Runs the statement with no parameters; any values the caller wants to match must
                // already be written into the filter text.
                ret= Database.ExecuteNonQuery(strSql.ToString());
            }
            catch (Exception ex)
            {
                throw (ex);
            }
			return ret;
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public MyShop.Model.ChannelInfo GetModel(DataRow dr)
		{
            // A null row gives a null model rather than an empty one, so callers must check for
            // null before reading fields.
            if (dr == null) return null;
            ChannelInfo model=new ChannelInfo();
            // The row must come from a table that has every column read below, or the DataRow
            // indexer throws; a select * from this table meets that.
            if (dr["ChannelID"].ToString() != "")
            {
                // Database nulls arrive as DBNull, whose ToString is an empty string, so each test
                // leaves the model's default value in place for a null column.
                model.ChannelID = Convert.ToInt32(dr["ChannelID"].ToString());
            }
            if (dr["ChannelName"].ToString() != "")
            {
                // Text columns holding an empty string are skipped the same way as nulls, so an
                // empty name and a missing name look alike in the model.
                model.ChannelName = dr["ChannelName"].ToString();
            }
            if (dr["ChannelShortName"].ToString() != "")
            {
                model.ChannelShortName = dr["ChannelShortName"].ToString();
            }
            if (dr["ChannelItemUnit"].ToString() != "")
            {
                model.ChannelItemUnit = dr["ChannelItemUnit"].ToString();
            }
            if (dr["Meta_Keywords"].ToString() != "")
            {
                model.Meta_Keywords = dr["Meta_Keywords"].ToString();
            }
            if (dr["Meta_Description"].ToString() != "")
            {
                model.Meta_Description = dr["Meta_Description"].ToString();
            }
            if (dr["ChannelPicUrl"].ToString() != "")
            {
                model.ChannelPicUrl = dr["ChannelPicUrl"].ToString();
            }
            if (dr["OrderID"].ToString() != "")
            {
                model.OrderID = Convert.ToInt32(dr["OrderID"].ToString());
            }
            if (dr["OpenType"].ToString() != "")
            {
                model.OpenType = Convert.ToInt32(dr["OpenType"].ToString());
            }
            if (dr["ChannelDir"].ToString() != "")
            {
                model.ChannelDir = dr["ChannelDir"].ToString();
            }
            if (dr["ModuleType"].ToString() != "")
            {
                model.ModuleType = Convert.ToInt32(dr["ModuleType"].ToString());
            }
            if (dr["Disabled"].ToString() != "")
            {
                // Flag columns such as this one are converted straight from the cell value instead
                // of through ToString, as the TinyInt parameters in Add and Update store them.
                model.Disabled = Convert.ToInt32(dr["Disabled"]);
            }
            if (dr["ShowName"].ToString() != "")
            {
                model.ShowName = Convert.ToInt32(dr["ShowName"]);
            }
            if (dr["ShowNameOnPath"].ToString() != "")
            {
                model.ShowNameOnPath = Convert.ToInt32(dr["ShowNameOnPath"]);
            }
            if (dr["ShowClassTreeGuide"].ToString() != "")
            {
                model.ShowClassTreeGuide = Convert.ToInt32(dr["ShowClassTreeGuide"]);
            }
            if (dr["ShowSuspensionPoints"].ToString() != "")
            {
                model.ShowSuspensionPoints = Convert.ToInt32(dr["ShowSuspensionPoints"]);
            }
            if (dr["CheckLevel"].ToString() != "")
            {
                model.CheckLevel = Convert.ToInt32(dr["CheckLevel"].ToString());
            }
            if (dr["EnableUploadFile"].ToString() != "")
            {
                model.EnableUploadFile = Convert.ToInt32(dr["EnableUploadFile"]);
            }
            if (dr["UploadDir"].ToString() != "")
            {
                model.UploadDir = dr["UploadDir"].ToString();
            }
            if (dr["MaxFileSize"].ToString() != "")
            {
                model.MaxFileSize = Convert.ToInt32(dr["MaxFileSize"].ToString());
            }
            if (dr["HitsOfHot"].ToString() != "")
            {
                model.HitsOfHot = Convert.ToInt32(dr["HitsOfHot"].ToString());
            }
            if (dr["DaysOfNew"].ToString() != "")
            {
                // Converted straight from the cell like the flag columns, while most other numeric
                // fields go through ToString first; both give the same int for a numeric cell.
                model.DaysOfNew = Convert.ToInt32(dr["DaysOfNew"]);
            }
            if (dr["UpFileType"].ToString() != "")
            {
                model.UpFileType = dr["UpFileType"].ToString();
            }
            if (dr["DefaultSkinID"].ToString() != "")
            {
                model.DefaultSkinID = Convert.ToInt32(dr["DefaultSkinID"].ToString());
            }
            if (dr["Template_Index"].ToString() != "")
            {
                model.Template_Index = Convert.ToInt32(dr["Template_Index"].ToString());
            }
            if (dr["UseCreateHTML"].ToString() != "")
            {
                model.UseCreateHTML = Convert.ToInt32(dr["UseCreateHTML"].ToString());
            }
            if (dr["CommentCount"].ToString() != "")
            {
                model.CommentCount = Convert.ToInt32(dr["CommentCount"].ToString());
            }
            if (dr["SpecialCount"].ToString() != "")
            {
                model.SpecialCount = Convert.ToInt32(dr["SpecialCount"].ToString());
            }
            if (dr["HitsCount"].ToString() != "")
            {
                model.HitsCount = Convert.ToInt32(dr["HitsCount"].ToString());
            }
            if (dr["StructureType"].ToString() != "")
            {
                model.StructureType = Convert.ToInt32(dr["StructureType"].ToString());
            }
            if (dr["AutoCreateType"].ToString() != "")
            {
                model.AutoCreateType = Convert.ToInt32(dr["AutoCreateType"].ToString());
            }
            if (dr["FileExt_Index"].ToString() != "")
            {
                model.FileExt_Index = Convert.ToInt32(dr["FileExt_Index"].ToString());
            }
            if (dr["FileExt_List"].ToString() != "")
            {
                model.FileExt_List = Convert.ToInt32(dr["FileExt_List"].ToString());
            }
            if (dr["FileExt_Item"].ToString() != "")
            {
                model.FileExt_Item = Convert.ToInt32(dr["FileExt_Item"].ToString());
            }
            if (dr["ChannelPurview"].ToString() != "")
            {
                model.ChannelPurview = Convert.ToInt32(dr["ChannelPurview"].ToString());
            }
            if (dr["arrGroupID"].ToString() != "")
            {
                model.arrGroupID = dr["arrGroupID"].ToString();
            }
            if (dr["JS_SpecialNum"].ToString() != "")
            {
                model.JS_SpecialNum = Convert.ToInt32(dr["JS_SpecialNum"].ToString());
            }
            if (dr["AuthorInfoLen"].ToString() != "")
            {
                model.AuthorInfoLen = Convert.ToInt32(dr["AuthorInfoLen"].ToString());
            }
            if (dr["MaxPerPage_Index"].ToString() != "")
            {
                model.MaxPerPage_Index = Convert.ToInt32(dr["MaxPerPage_Index"].ToString());
            }
            if (dr["MaxPerPage_SearchResult"].ToString() != "")
            {
                model.MaxPerPage_SearchResult = Convert.ToInt32(dr["MaxPerPage_SearchResult"].ToString());
            }
            if (dr["MaxPerPage_New"].ToString() != "")
            {
                model.MaxPerPage_New = Convert.ToInt32(dr["MaxPerPage_New"].ToString());
            }
            if (dr["MaxPerPage_Hot"].ToString() != "")
            {
                model.MaxPerPage_Hot = Convert.ToInt32(dr["MaxPerPage_Hot"].ToString());
            }
            if (dr["MaxPerPage_Elite"].ToString() != "")
            {
                model.MaxPerPage_Elite = Convert.ToInt32(dr["MaxPerPage_Elite"].ToString());
            }
            if (dr["MaxPerPage_SpecialList"].ToString() != "")
            {
                model.MaxPerPage_SpecialList = Convert.ToInt32(dr["MaxPerPage_SpecialList"].ToString());
            }
            if (dr["TimingCreateSetting"].ToString() != "")
            {
                model.TimingCreateSetting = dr["TimingCreateSetting"].ToString();
            }
            if (dr["EmailOfReject"].ToString() != "")
            {
                model.EmailOfReject = dr["EmailOfReject"].ToString();
            }
            if (dr["EmailOfPassed"].ToString() != "")
            {
                model.EmailOfPassed = dr["EmailOfPassed"].ToString();
            }
            if (dr["Custom_Content"].ToString() != "")
            {
                model.Custom_Content = dr["Custom_Content"].ToString();
            }
            if (dr["Fields_Options"].ToString() != "")
            {
                model.Fields_Options = dr["Fields_Options"].ToString();
            }
            if (dr["ChannelType"].ToString() != "")
            {
                // ChannelType is written as a TinyInt parameter and read back here as an int.
                model.ChannelType = Convert.ToInt32(dr["ChannelType"]);
            }
            if (dr["LinkUrl"].ToString() != "")
            {
                model.LinkUrl = dr["LinkUrl"].ToString();
            }
            // The returned model has ChannelID filled in as well, which Add and Update never
            // write, so a model from here can be edited and its id used to build an Update filter.
            return model;
		}

        /// <summary>
        /// Tells whether any row matches the filter; a null or empty filter asks only whether the
        /// table has any rows at all.
        /// </summary>
        public bool Exist(string filter)
        {
            bool ret = false;
            StringBuilder strSql = new StringBuilder();
            // Selects whole rows instead of counting, so every matching row is loaded into memory
            // just to check that the count is above zero.
            strSql.Append("select * from " + tableName);
            if (!string.IsNullOrEmpty(filter))
            {
                strSql.Append("  where  " + filter);
            }
            try
            {
                DataSet ds = Database.ExecuteDataSet(strSql.ToString());
                // The first table of the result holds the selected rows; one or more rows makes
                // the answer true.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ret = true;
                }
            }
            catch (Exception ex)
            {
                throw (ex);
            }
            return ret;
        }

        /// <summary>
        /// Returns every row and column of the channel table in one DataSet, with the rows in the
        /// first table.
        /// </summary>
        public System.Data.DataSet GetDataSet()
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select * from " + tableName);
            // This empty DataSet is replaced by the query result; it is returned only if
            // ExecuteDataSet returns normally, since errors are rethrown.
            DataSet ds = new DataSet();
            try
            {
                ds = Database.ExecuteDataSet(strSql.ToString());
            }
            catch (Exception ex)
            {
                throw (ex);
            }
            return ds;
        }

        /// <summary>
        /// Same as the parameterless overload but limited by a caller-written condition such as
        /// "Disabled=0".
        /// </summary>
        public System.Data.DataSet GetDataSet(string filter)
        {
            // An empty filter gives null here, unlike Exist, which treats an empty filter as no
            // condition; callers must check for null.
            if (string.IsNullOrEmpty(filter)) return null;
            StringBuilder strSql = new StringBuilder();
            // The where keyword is always added, so the filter must be a complete condition on its
            // own.
            strSql.Append("select * from " + tableName + " where "+filter);
            DataSet ds = new DataSet();
            try
            {
                ds = Database.ExecuteDataSet(strSql.ToString());
            }
            catch (Exception ex)
            {
                throw (ex);
            }
            return ds;
        }

        /// <summary>
        /// Runs any SQL text the caller supplies, not limited to the channel table, and returns
        /// whatever result sets it produces.
        /// </summary>
        public System.Data.DataSet Query(string sql)
        {
            // Null or empty SQL returns null without touching the database.
            if (string.IsNullOrEmpty(sql)) return null;
            DataSet ds = new DataSet();
            try
            {
                // The statement is passed unchanged, so it must name its own tables; the
                // configured prefix is not applied here.
                ds = Database.ExecuteDataSet(sql);
            }
            catch (Exception ex)
            {
                throw (ex);
            }
            return ds;
        }

		#endregion  
	}
}
