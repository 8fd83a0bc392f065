/*
 * Reads and writes rows of one channel table through OleDb, converting between table rows and
 * ChannelInfo objects for the IChannel data layer. The constructor fixes the table name once from
 * ConfigInfo, and every method builds its SQL against that name. Add and Update pass every
 * ChannelInfo column except ChannelID as OleDb parameters. Delete, Exist, the filtered GetDataSet
 * and Update append caller-supplied WHERE text directly to the statement. Reads return DataSets
 * from Database.ExecuteDataSet, and GetModel turns one returned row into a ChannelInfo, so callers
 * usually query first and then convert rows.
 */
using System;
using System.Data;
using System.Data.OleDb;
using MyShop.Model;

namespace MyShop.AccessDAL
{
	/// <summary>
	/// Channel implements the IChannel contract. Each instance carries its own table name, which is
	/// resolved when the instance is built.
	/// </summary>
	public class Channel:MyShop.IDAL.IChannel
	{
		/// <summary>
		/// This field is read only by the constructor, to get the table prefix.
		/// </summary>
		ConfigInfo configInfo=new ConfigInfo();
		/// <summary>
		/// This name is used whenever the configured prefix is empty or only whitespace.
		/// </summary>
		private string tableName="Obsavia_Channel";   
		public Channel()
		{
            // The whitespace test runs on a trimmed copy, but the untrimmed prefix is what gets
            // joined. For example, a TablePrefix of "Shop_" gives "Shop_Channel", while "" or "  "
            // keeps the default name.
            if (!string.IsNullOrEmpty(this.configInfo.TablePrefix.Trim())) this.tableName = this.configInfo.TablePrefix + "Channel";
		}
  		
		///<summary>
		/// 添加一条新数据
		///</summary>
		public int Add(ChannelInfo model)
		{
			// A null model is turned away before any SQL is built, so nothing reaches the
			// database.
			if(model==null)
			{
				// -1 signals a rejected model here rather than a database result.
				return -1;
			}
			// ChannelID is not in the column list, so the insert never supplies it. GetModel still
			// reads ChannelID back from queried rows.
			string sql="insert into "+tableName+"(ChannelName,ChannelShortName	,ChannelItemUnit,Meta_Keywords,Meta_Description,ChannelPicUrl,OrderID,OpenType,ChannelDir,ModuleType,Disabled,ShowName,ShowNameOnPath,ShowClassTreeGuide,ShowSuspensionPoints,CheckLevel,EnableUploadFile,UploadDir,MaxFileSize,HitsOfHot,DaysOfNew,UpFileType,DefaultSkinID,Template_Index,UseCreateHTML,CommentCount,SpecialCount,HitsCount,StructureType,AutoCreateType,FileExt_Index,FileExt_List,FileExt_Item,ChannelPurview,arrGroupID,JS_SpecialNum,AuthorInfoLen,MaxPerPage_Index,MaxPerPage_SearchResult,MaxPerPage_New,MaxPerPage_Hot,MaxPerPage_Elite,MaxPerPage_SpecialList,TimingCreateSetting,EmailOfReject,EmailOfPassed,Custom_Content,Fields_Options,ChannelType,LinkUrl) ";
            sql += " values(@ChannelName,@ChannelShortName	,@ChannelItemUnit,@Meta_Keywords,@Meta_Description,@ChannelPicUrl,@OrderID,@OpenType,@ChannelDir,@ModuleType,@Disabled,@ShowName,@ShowNameOnPath,@ShowClassTreeGuide,@ShowSuspensionPoints,@CheckLevel,@EnableUploadFile,@UploadDir,@MaxFileSize,@HitsOfHot,@DaysOfNew,@UpFileType,@DefaultSkinID,@Template_Index,@UseCreateHTML,@CommentCount,@SpecialCount,@HitsCount,@StructureType,@AutoCreateType,@FileExt_Index,@FileExt_List,@FileExt_Item,@ChannelPurview,@arrGroupID,@JS_SpecialNum,@AuthorInfoLen,@MaxPerPage_Index,@MaxPerPage_SearchResult,@MaxPerPage_New,@MaxPerPage_Hot,@MaxPerPage_Elite,@MaxPerPage_SpecialList,@TimingCreateSetting,@EmailOfReject,@EmailOfPassed,@Custom_Content,@Fields_Options,@ChannelType,@LinkUrl)  ";
                        // OleDb binds parameters by position rather than by name. This array must
                        // therefore follow the exact order of the placeholders in the values
                        // clause above. A new column needs its parameter inserted at the matching
                        // position in both places.
                        OleDbParameter[] parameters = {
					Database.MakeInParam("@ChannelName",OleDbType.VarWChar,20,model.ChannelName),
					Database.MakeInParam("@ChannelShortName",OleDbType.VarWChar,20,model.ChannelShortName),
					Database.MakeInParam("@ChannelItemUnit",OleDbType.VarWChar,20,model.ChannelItemUnit),
					Database.MakeInParam("@Meta_Keywords",OleDbType.VarWChar,255,model.Meta_Keywords),
					Database.MakeInParam("@Meta_Description",OleDbType.VarWChar,255,model.Meta_Description),
					Database.MakeInParam("@ChannelPicUrl",OleDbType.VarWChar,50,model.ChannelPicUrl),
					Database.MakeInParam("@OrderID",OleDbType.Integer,4,model.OrderID),
					Database.MakeInParam("@OpenType",OleDbType.Integer,4,model.OpenType),
					Database.MakeInParam("@ChannelDir",OleDbType.VarWChar,50,model.ChannelDir),
					Database.MakeInParam("@ModuleType",OleDbType.Integer,4,model.ModuleType),
					Database.MakeInParam("@Disabled",OleDbType.UnsignedTinyInt,1,model.Disabled),
					Database.MakeInParam("@ShowName",OleDbType.UnsignedTinyInt,1,model.ShowName),
					Database.MakeInParam("@ShowNameOnPath",OleDbType.UnsignedTinyInt,1,model.ShowNameOnPath),
					Database.MakeInParam("@ShowClassTreeGuide",OleDbType.UnsignedTinyInt,1,model.ShowClassTreeGuide),
					Database.MakeInParam("@ShowSuspensionPoInts",OleDbType.UnsignedTinyInt,1,model.ShowSuspensionPoints),
					Database.MakeInParam("@CheckLevel",OleDbType.Integer,4,model.CheckLevel),
					Database.MakeInParam("@EnableUploadFile",OleDbType.UnsignedTinyInt,1,model.EnableUploadFile),
					Database.MakeInParam("@UploadDir",OleDbType.VarWChar,50,model.UploadDir),
					Database.MakeInParam("@MaxFileSize",OleDbType.Integer,4,model.MaxFileSize),
					Database.MakeInParam("@HitsOfHot",OleDbType.Integer,4,model.HitsOfHot),
					Database.MakeInParam("@DaysOfNew",OleDbType.Integer,4,model.DaysOfNew),
					Database.MakeInParam("@UpFileType",OleDbType.VarWChar,255,model.UpFileType),
					Database.MakeInParam("@DefaultSkinID",OleDbType.Integer,4,model.DefaultSkinID),
					Database.MakeInParam("@Template_Index",OleDbType.Integer,4,model.Template_Index),
					Database.MakeInParam("@UseCreateHTML",OleDbType.Integer,4,model.UseCreateHTML),
					Database.MakeInParam("@CommentCount",OleDbType.Integer,4,model.CommentCount),
					Database.MakeInParam("@SpecialCount",OleDbType.Integer,4,model.SpecialCount),
					Database.MakeInParam("@HitsCount",OleDbType.Integer,4,model.HitsCount),
					Database.MakeInParam("@StructureType",OleDbType.Integer,4,model.StructureType),
					Database.MakeInParam("@AutoCreateType",OleDbType.Integer,4,model.AutoCreateType),
					Database.MakeInParam("@FileExt_Index",OleDbType.Integer,4,model.FileExt_Index),
					Database.MakeInParam("@FileExt_List",OleDbType.Integer,4,model.FileExt_List),
					Database.MakeInParam("@FileExt_Item",OleDbType.Integer,4,model.FileExt_Item),
					Database.MakeInParam("@ChannelPurview",OleDbType.Integer,4,model.ChannelPurview),
					Database.MakeInParam("@arrGroupID",OleDbType.VarWChar,255,model.arrGroupID),
					Database.MakeInParam("@JS_SpecialNum",OleDbType.Integer,4,model.JS_SpecialNum),
					Database.MakeInParam("@AuthorInfoLen",OleDbType.Integer,4,model.AuthorInfoLen),
					Database.MakeInParam("@MaxPerPage_Index",OleDbType.Integer,4,model.MaxPerPage_Index),
					Database.MakeInParam("@MaxPerPage_SearchResult",OleDbType.Integer,4,model.MaxPerPage_SearchResult),
					Database.MakeInParam("@MaxPerPage_New",OleDbType.Integer,4,model.MaxPerPage_New),
					Database.MakeInParam("@MaxPerPage_Hot",OleDbType.Integer,4,model.MaxPerPage_Hot),
					Database.MakeInParam("@MaxPerPage_Elite",OleDbType.Integer,4,model.MaxPerPage_Elite),
					Database.MakeInParam("@MaxPerPage_SpecialList",OleDbType.Integer,4,model.MaxPerPage_SpecialList),
					Database.MakeInParam("@TimingCreateSetting",OleDbType.VarWChar,0,model.TimingCreateSetting),
					Database.MakeInParam("@EmailOfReject",OleDbType.VarWChar,0,model.EmailOfReject),
					Database.MakeInParam("@EmailOfPassed",OleDbType.VarWChar,0,model.EmailOfPassed),
					Database.MakeInParam("@Custom_Content",OleDbType.VarWChar,0,model.Custom_Content),
					Database.MakeInParam("@Fields_Options",OleDbType.VarWChar,0,model.Fields_Options),
					Database.MakeInParam("@ChannelType",OleDbType.UnsignedTinyInt,1,model.ChannelType),
					Database.MakeInParam("@LinkUrl",OleDbType.VarWChar,200,model.LinkUrl)	};
			// result starts at 0, but the out argument below always overwrites it before it is
			// returned.
			int result=0;
			try
			{
			    // This overload reports its outcome through the out argument, not through a return
			    // value, and that number is what Add returns.
			    Database.ExecuteNonQuery(CommandType.Text,out result, sql, parameters);
			}
			catch(Exception ex)
			{
				// Any database exception is passed on to the caller, so Add never returns normally
				// after a failed insert.
				throw ex;
			}
			return result;
		}
		
		///<summary>
		/// 删除数据
		///</summary>
		public int Delete( string filter)
		{
		    // The -1 start value is replaced by the executed statement's result whenever the call
		    // returns.
		    var result=-1;
			// With no WHERE clause this statement targets every row of the table.
			string sql="delete from "+tableName;
			// The filter is trimmed before the emptiness test. An empty or whitespace-only filter
			// therefore adds no WHERE clause, and every row is deleted.
			if( !string.IsNullOrEmpty(filter.Trim()))
			{
				// The filter text is inserted as-is, so it must be a complete SQL condition such
				// as "ChannelID=5".
				sql=sql+"  where  "+filter;
			}
			try
			{
                // The number returned comes straight from the parameterless ExecuteNonQuery
                // overload and is passed back unchanged.
                result = Database.ExecuteNonQuery(sql);
			}
			catch(Exception ex)
			{
				throw ex;
			}
			
			return result;	
		}
		
		///<summary>
		/// 验证是否存在数据
		///</summary>
		public bool Exist(string filter)
		{
			// false is returned unless the query below yields at least one row.
			bool result=false;
			string sql="select * from "+tableName;
			// A null or empty filter leaves the query unfiltered, so Exist then reports whether
			// the table holds any row at all.
			if( !string.IsNullOrEmpty(filter))
			{
				sql=sql+"  where  "+filter;
			}
			try
			{
				// The whole matching row set is loaded just to count it.
				DataSet dataset=Database.ExecuteDataSet(sql);
				// Only the first table of the returned DataSet is inspected.
				if(dataset.Tables[0].Rows.Count>0)
				{
					result=true;
				}
			}
			catch(Exception ex)
			{
				throw ex;
			}
			return result;
		}
		
		///<summary>
		/// 查询数据
		///</summary>
		public DataSet GetDataSet()
		{
			// Every row and column of the table is returned, with no filter or ordering.
			string sql="select * from "+tableName;
			DataSet dataset=new DataSet();
			try
			{
				dataset=Database.ExecuteDataSet(sql);
			}
			catch(Exception ex)
			{
				throw ex;
			}
			return dataset;
		}
		
		///<summary>
		/// 获取数据集
		///</summary>
		public DataSet GetDataSet(string filter)
		{
             // A null or empty filter returns null rather than all rows, so callers must check for
             // null. The parameterless overload is the one that returns the full table.
             if (string.IsNullOrEmpty(filter)) return null;
			 // The filter becomes the WHERE condition verbatim, for example "Disabled=0".
			 string sql="select * from " +tableName +" where "+filter ;
			DataSet dataset=new DataSet();
			try
			{
				dataset=Database.ExecuteDataSet(sql);
			}
			catch(Exception ex)
			{
				throw ex;
			}
			return dataset;
		}
		
		///<summary>
		/// 获取一个对象实体
		///</summary>
		public ChannelInfo GetModel(DataRow dr)
		{
			// A null row gives a null model, so a missing row passes through instead of throwing.
			if(dr==null)return null;
			// Each property is assigned only when its column holds a value. Otherwise it keeps
			// whatever default ChannelInfo gives it.
			ChannelInfo model=new ChannelInfo();
			// A DBNull value turns into an empty string through ToString, so this test skips null
			// columns. Every column named here must exist in the row, or the DataRow indexer
			// throws.
			if(dr["ChannelID"].ToString()!="")model.ChannelID=Convert.ToInt32(dr["ChannelID"].ToString());
			if(dr["ChannelName"].ToString()!="")model.ChannelName=dr["ChannelName"].ToString();
			if(dr["ChannelShortName"].ToString()!="")model.ChannelShortName=dr["ChannelShortName"].ToString();
			if(dr["ChannelItemUnit"].ToString()!="")model.ChannelItemUnit=dr["ChannelItemUnit"].ToString();
			if(dr["Meta_Keywords"].ToString()!="")model.Meta_Keywords=dr["Meta_Keywords"].ToString();
			if(dr["Meta_Description"].ToString()!="")model.Meta_Description=dr["Meta_Description"].ToString();
			if(dr["ChannelPicUrl"].ToString()!="")model.ChannelPicUrl=dr["ChannelPicUrl"].ToString();
			// Numeric columns go through their string form. A value such as 12 becomes "12" and
			// then 12.
			if(dr["OrderID"].ToString()!="")model.OrderID=Convert.ToInt32(dr["OrderID"].ToString());
			if(dr["OpenType"].ToString()!="")model.OpenType=Convert.ToInt32(dr["OpenType"].ToString());
			if(dr["ChannelDir"].ToString()!="")model.ChannelDir=dr["ChannelDir"].ToString();
			if(dr["ModuleType"].ToString()!="")model.ModuleType=Convert.ToInt32(dr["ModuleType"].ToString());
			// These columns pass the raw value to Convert.ToInt32 instead of its string. That way
			// a boolean true becomes 1 and a byte 3 becomes 3, whereas converting the string
			// "True" would throw a FormatException.
			if(dr["Disabled"].ToString()!="")model.Disabled=Convert.ToInt32(dr["Disabled"]);
			if(dr["ShowName"].ToString()!="")model.ShowName=Convert.ToInt32(dr["ShowName"]);
			if(dr["ShowNameOnPath"].ToString()!="")model.ShowNameOnPath=Convert.ToInt32(dr["ShowNameOnPath"]);
			if(dr["ShowClassTreeGuide"].ToString()!="")model.ShowClassTreeGuide=Convert.ToInt32(dr["ShowClassTreeGuide"]);
			if(dr["ShowSuspensionPoints"].ToString()!="")model.ShowSuspensionPoints=Convert.ToInt32(dr["ShowSuspensionPoints"]);
			if(dr["CheckLevel"].ToString()!="")model.CheckLevel=Convert.ToInt32(dr["CheckLevel"].ToString());
			if(dr["EnableUploadFile"].ToString()!="")model.EnableUploadFile=Convert.ToInt32(dr["EnableUploadFile"]);
			if(dr["UploadDir"].ToString()!="")model.UploadDir=dr["UploadDir"].ToString();
			if(dr["MaxFileSize"].ToString()!="")model.MaxFileSize=Convert.ToInt32(dr["MaxFileSize"].ToString());
			if(dr["HitsOfHot"].ToString()!="")model.HitsOfHot=Convert.ToInt32(dr["HitsOfHot"].ToString());
			// DaysOfNew is also converted from the raw value rather than from its string, like the
			// flag columns above.
			if(dr["DaysOfNew"].ToString()!="")model.DaysOfNew=Convert.ToInt32(dr["DaysOfNew"]);
			if(dr["UpFileType"].ToString()!="")model.UpFileType=dr["UpFileType"].ToString();
			if(dr["DefaultSkinID"].ToString()!="")model.DefaultSkinID=Convert.ToInt32(dr["DefaultSkinID"].ToString());
			if(dr["Template_Index"].ToString()!="")model.Template_Index=Convert.ToInt32(dr["Template_Index"].ToString());
			if(dr["UseCreateHTML"].ToString()!="")model.UseCreateHTML=Convert.ToInt32(dr["UseCreateHTML"].ToString());
			if(dr["CommentCount"].ToString()!="")model.CommentCount=Convert.ToInt32(dr["CommentCount"].ToString());
			if(dr["SpecialCount"].ToString()!="")model.SpecialCount=Convert.ToInt32(dr["SpecialCount"].ToString());
			if(dr["HitsCount"].ToString()!="")model.HitsCount=Convert.ToInt32(dr["HitsCount"].ToString());
			if(dr["StructureType"].ToString()!="")model.StructureType=Convert.ToInt32(dr["StructureType"].ToString());
			if(dr["AutoCreateType"].ToString()!="")model.AutoCreateType=Convert.ToInt32(dr["AutoCreateType"].ToString());
			if(dr["FileExt_Index"].ToString()!="")model.FileExt_Index=Convert.ToInt32(dr["FileExt_Index"].ToString());
			if(dr["FileExt_List"].ToString()!="")model.FileExt_List=Convert.ToInt32(dr["FileExt_List"].ToString());
			if(dr["FileExt_Item"].ToString()!="")model.FileExt_Item=Convert.ToInt32(dr["FileExt_Item"].ToString());
			if(dr["ChannelPurview"].ToString()!="")model.ChannelPurview=Convert.ToInt32(dr["ChannelPurview"].ToString());
			if(dr["arrGroupID"].ToString()!="")model.arrGroupID=dr["arrGroupID"].ToString();
			if(dr["JS_SpecialNum"].ToString()!="")model.JS_SpecialNum=Convert.ToInt32(dr["JS_SpecialNum"].ToString());
			if(dr["AuthorInfoLen"].ToString()!="")model.AuthorInfoLen=Convert.ToInt32(dr["AuthorInfoLen"].ToString());
			if(dr["MaxPerPage_Index"].ToString()!="")model.MaxPerPage_Index=Convert.ToInt32(dr["MaxPerPage_Index"].ToString());
			if(dr["MaxPerPage_SearchResult"].ToString()!="")model.MaxPerPage_SearchResult=Convert.ToInt32(dr["MaxPerPage_SearchResult"].ToString());
			if(dr["MaxPerPage_New"].ToString()!="")model.MaxPerPage_New=Convert.ToInt32(dr["MaxPerPage_New"].ToString());
			if(dr["MaxPerPage_Hot"].ToString()!="")model.MaxPerPage_Hot=Convert.ToInt32(dr["MaxPerPage_Hot"].ToString());
			if(dr["MaxPerPage_Elite"].ToString()!="")model.MaxPerPage_Elite=Convert.ToInt32(dr["MaxPerPage_Elite"].ToString());
			if(dr["MaxPerPage_SpecialList"].ToString()!="")model.MaxPerPage_SpecialList=Convert.ToInt32(dr["MaxPerPage_SpecialList"].ToString());
			// The long text columns are copied as strings with no length check.
			if(dr["TimingCreateSetting"].ToString()!="")model.TimingCreateSetting=dr["TimingCreateSetting"].ToString();
			if(dr["EmailOfReject"].ToString()!="")model.EmailOfReject=dr["EmailOfReject"].ToString();
			if(dr["EmailOfPassed"].ToString()!="")model.EmailOfPassed=dr["EmailOfPassed"].ToString();
			if(dr["Custom_Content"].ToString()!="")model.Custom_Content=dr["Custom_Content"].ToString();
			if(dr["Fields_Options"].ToString()!="")model.Fields_Options=dr["Fields_Options"].ToString();
			// ChannelType uses the same raw-value conversion as the flag columns.
			if(dr["ChannelType"].ToString()!="")model.ChannelType=Convert.ToInt32(dr["ChannelType"]);
			if(dr["LinkUrl"].ToString()!="")model.LinkUrl=dr["LinkUrl"].ToString();
            // The returned model has ChannelID set from the row, unlike the models that Add
            // writes.
            return model;
		}
		
		///<summary>
		/// 执行一条SQL语句
		///</summary>
		public DataSet Query(string sql ){
		    // Any SQL text is run as given. A null or empty string returns null instead of a
		    // DataSet.
		    if (string.IsNullOrEmpty(sql)) return null;
			DataSet dataset=new DataSet();
			try
			{
				// Only statements that produce rows give a useful DataSet here, because the result
				// comes from ExecuteDataSet.
				dataset=Database.ExecuteDataSet(sql);
			}
			catch(Exception ex)
			{
				throw ex;
			}
			return dataset;
		}

		
		///<summary>
		/// 修改数据
		///</summary>
		public int Update(ChannelInfo model,string filter)
		{
			// A missing filter throws before any SQL is built, so this method can never update
			// every row by accident.
			if(string.IsNullOrEmpty(filter))
			{
				throw new Exception("The 'filter' can not be null!");
			}
			int result;
			// The SET list names every column that Add inserts, again leaving out ChannelID. Every
			// matching row therefore receives all of the model's values, including empty or
			// default ones.
			string sql="update "+tableName+" set ChannelName=@ChannelName,ChannelShortName=@ChannelShortName,ChannelItemUnit=@ChannelItemUnit,Meta_Keywords=@Meta_Keywords,Meta_Description=@Meta_Description,ChannelPicUrl=@ChannelPicUrl,OrderID=@OrderID,OpenType=@OpenType,ChannelDir=@ChannelDir,ModuleType=@ModuleType,Disabled=@Disabled,ShowName=@ShowName,ShowNameOnPath=@ShowNameOnPath,ShowClassTreeGuide=@ShowClassTreeGuide,ShowSuspensionPoints=@ShowSuspensionPoints,CheckLevel=@CheckLevel,EnableUploadFile=@EnableUploadFile,UploadDir=@UploadDir,MaxFileSize=@MaxFileSize,HitsOfHot=@HitsOfHot,DaysOfNew=@DaysOfNew,UpFileType=@UpFileType,DefaultSkinID=@DefaultSkinID,Template_Index=@Template_Index,UseCreateHTML=@UseCreateHTML,CommentCount=@CommentCount,SpecialCount=@SpecialCount,HitsCount=@HitsCount,StructureType=@StructureType,AutoCreateType=@AutoCreateType,FileExt_Index=@FileExt_Index,FileExt_List=@FileExt_List,FileExt_Item=@FileExt_Item,ChannelPurview=@ChannelPurview,arrGroupID=@arrGroupID,JS_SpecialNum=@JS_SpecialNum,AuthorInfoLen=@AuthorInfoLen,MaxPerPage_Index=@MaxPerPage_Index,MaxPerPage_SearchResult=@MaxPerPage_SearchResult,MaxPerPage_New=@MaxPerPage_New,MaxPerPage_Hot=@MaxPerPage_Hot,MaxPerPage_Elite=@MaxPerPage_Elite,MaxPerPage_SpecialList=@MaxPerPage_SpecialList,TimingCreateSetting=@TimingCreateSetting,EmailOfReject=@EmailOfReject,EmailOfPassed=@EmailOfPassed,Custom_Content=@Custom_Content,Fields_Options=@Fields_Options,ChannelType=@ChannelType,LinkUrl=@LinkUrl ";
			// The filter is appended without trimming, so it must be a complete condition such as
			// "ChannelID=3".
			sql=sql+" where "+filter;
			// As in Add, these parameters are bound by position and must follow the order of the
			// placeholders in the SET list. None of them belongs to the WHERE text.
			OleDbParameter[] parameters = {
				Database.MakeInParam("@ChannelName",OleDbType.VarWChar,20,model.ChannelName),
				Database.MakeInParam("@ChannelShortName",OleDbType.VarWChar,20,model.ChannelShortName),
				Database.MakeInParam("@ChannelItemUnit",OleDbType.VarWChar,20,model.ChannelItemUnit),
				Database.MakeInParam("@Meta_Keywords",OleDbType.VarWChar,255,model.Meta_Keywords),
				Database.MakeInParam("@Meta_Description",OleDbType.VarWChar,255,model.Meta_Description),
				Database.MakeInParam("@ChannelPicUrl",OleDbType.VarWChar,50,model.ChannelPicUrl),
				Database.MakeInParam("@OrderID",OleDbType.Integer,4,model.OrderID),
				Database.MakeInParam("@OpenType",OleDbType.Integer,4,model.OpenType),
				Database.MakeInParam("@ChannelDir",OleDbType.VarWChar,50,model.ChannelDir),
				Database.MakeInParam("@ModuleType",OleDbType.Integer,4,model.ModuleType),
				Database.MakeInParam("@Disabled",OleDbType.UnsignedTinyInt,1,model.Disabled),
				Database.MakeInParam("@ShowName",OleDbType.UnsignedTinyInt,1,model.ShowName),
				Database.MakeInParam("@ShowNameOnPath",OleDbType.UnsignedTinyInt,1,model.ShowNameOnPath),
				Database.MakeInParam("@ShowClassTreeGuide",OleDbType.UnsignedTinyInt,1,model.ShowClassTreeGuide),
				Database.MakeInParam("@ShowSuspensionPoInts",OleDbType.UnsignedTinyInt,1,model.ShowSuspensionPoints),
				Database.MakeInParam("@CheckLevel",OleDbType.Integer,4,model.CheckLevel),
				Database.MakeInParam("@EnableUploadFile",OleDbType.UnsignedTinyInt,1,model.EnableUploadFile),
				Database.MakeInParam("@UploadDir",OleDbType.VarWChar,50,model.UploadDir),
				Database.MakeInParam("@MaxFileSize",OleDbType.Integer,4,model.MaxFileSize),
				Database.MakeInParam("@HitsOfHot",OleDbType.Integer,4,model.HitsOfHot),
				Database.MakeInParam("@DaysOfNew",OleDbType.Integer,4,model.DaysOfNew),
				Database.MakeInParam("@UpFileType",OleDbType.VarWChar,255,model.UpFileType),
				Database.MakeInParam("@DefaultSkinID",OleDbType.Integer,4,model.DefaultSkinID),
				Database.MakeInParam("@Template_Index",OleDbType.Integer,4,model.Template_Index),
				Database.MakeInParam("@UseCreateHTML",OleDbType.Integer,4,model.UseCreateHTML),
				Database.MakeInParam("@CommentCount",OleDbType.Integer,4,model.CommentCount),
				Database.MakeInParam("@SpecialCount",OleDbType.Integer,4,model.SpecialCount),
				Database.MakeInParam("@HitsCount",OleDbType.Integer,4,model.HitsCount),
				Database.MakeInParam("@StructureType",OleDbType.Integer,4,model.StructureType),
				Database.MakeInParam("@AutoCreateType",OleDbType.Integer,4,model.AutoCreateType),
				Database.MakeInParam("@FileExt_Index",OleDbType.Integer,4,model.FileExt_Index),
				Database.MakeInParam("@FileExt_List",OleDbType.Integer,4,model.FileExt_List),
				Database.MakeInParam("@FileExt_Item",OleDbType.Integer,4,model.FileExt_Item),
				Database.MakeInParam("@ChannelPurview",OleDbType.Integer,4,model.ChannelPurview),
				Database.MakeInParam("@arrGroupID",OleDbType.VarWChar,255,model.arrGroupID),
				Database.MakeInParam("@JS_SpecialNum",OleDbType.Integer,4,model.JS_SpecialNum),
				Database.MakeInParam("@AuthorInfoLen",OleDbType.Integer,4,model.AuthorInfoLen),
				Database.MakeInParam("@MaxPerPage_Index",OleDbType.Integer,4,model.MaxPerPage_Index),
				Database.MakeInParam("@MaxPerPage_SearchResult",OleDbType.Integer,4,model.MaxPerPage_SearchResult),
				Database.MakeInParam("@MaxPerPage_New",OleDbType.Integer,4,model.MaxPerPage_New),
				Database.MakeInParam("@MaxPerPage_Hot",OleDbType.Integer,4,model.MaxPerPage_Hot),
				Database.MakeInParam("@MaxPerPage_Elite",OleDbType.Integer,4,model.MaxPerPage_Elite),
				Database.MakeInParam("@MaxPerPage_SpecialList",OleDbType.Integer,4,model.MaxPerPage_SpecialList),
				Database.MakeInParam("@TimingCreateSetting",OleDbType.VarWChar,0,model.TimingCreateSetting),
				Database.MakeInParam("@EmailOfReject",OleDbType.VarWChar,0,model.EmailOfReject),
				Database.MakeInParam("@EmailOfPassed",OleDbType.VarWChar,0,model.EmailOfPassed),
				Database.MakeInParam("@Custom_Content",OleDbType.VarWChar,0,model.Custom_Content),
				Database.MakeInParam("@Fields_Options",OleDbType.VarWChar,0,model.Fields_Options),
				Database.MakeInParam("@ChannelType",OleDbType.UnsignedTinyInt,1,model.ChannelType),
				Database.MakeInParam("@LinkUrl",OleDbType.VarWChar,200,model.LinkUrl)	};
			try
			{
			     // Unlike Add, this overload hands back its count as the return value, and Update
			     // returns it unchanged.
			     result = Database.ExecuteNonQuery(sql, parameters);
			}
			catch(Exception ex)
			{
				throw ex;
			}
			return result;
		}

	}
}
