/*
 * Maps the shop's site-wide configuration between a SQL Server table and the ConfigInfo model. The
 * constructor fixes the table name once, from the TablePrefix of a fresh ConfigInfo or a built-in
 * default, and both GetDataSet and Update build their SQL from that name. The usual round trip is
 * GetDataSet to load the rows, GetModel to turn one DataRow into a ConfigInfo, then Update to
 * write an edited model back through 61 named parameters. All SQL runs through the shared Database
 * helper, and any exception it raises is rethrown to the caller.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using MyShop.Model;

namespace MyShop.SQLServerDAL
{
	/// <summary>
	/// 数据访问类:Config
	/// </summary>
	public class Config:IDAL.IConfig
	{
		/// <summary>
		/// Created only so the constructor can read its TablePrefix; no other member reads this
		/// instance, and the model that GetModel returns is a separate object.
		/// </summary>
		private ConfigInfo configInfo = new ConfigInfo();
		/// <summary>
		/// Default table name, kept when the prefix is blank; every query in this class is built by
		/// concatenating this field, so it must hold a valid table identifier.
		/// </summary>
		private string tableName = "Obsavia_Config";
        /// <summary>
        /// Runs the prefix check once per instance, so the table name is fixed for the lifetime of
        /// the object and is never recomputed by later calls.
        /// </summary>
        public Config()
		{
            // Trimming is used only for the test: a prefix made of spaces counts as empty and
            // keeps the default name, while a non-blank prefix is used untrimmed below.
            if (!string.IsNullOrEmpty(configInfo.TablePrefix.Trim()))
            {
                // Example: a TablePrefix of "Shop_" gives the table name "Shop_Config"; a prefix
                // of " Shop_" would give " Shop_Config" with the leading space kept.
                tableName = configInfo.TablePrefix + "Config";
            }
 		}
        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(MyShop.Model.ConfigInfo model)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public int Delete(string filter)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exist(string filter)
        {
            throw new Exception("The method or operation is not implemented.");
        }


        /// <summary>
        /// 根据条件获得数据列表
        /// </summary>
        public DataSet GetDataSet(string filter)
        {
            throw new Exception("The method or operation is not implemented.");
        }


        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetDataSet()
        {
            // Selects every column of every row with no filter; GetModel later reads columns by
            // name, so the table must contain each column it indexes.
            string strSql="select * from "+ tableName;
            // This empty DataSet is replaced by the helper's result on success, and is never
            // returned on failure because the catch rethrows.
            DataSet ds = new DataSet();
            // Nothing is logged or swallowed here, so no partial DataSet ever reaches the caller.
            try
            {
                // Database.ExecuteDataSet runs the statement and supplies the DataSet that is
                // returned.
                ds = Database.ExecuteDataSet(strSql);
            }
            catch (Exception ex)
            {
                throw ex;//应传给上一层
            }
            // Returned as received from the helper; rows are not converted here, GetModel does
            // that one row at a time.
            return ds;
        }

        /// <summary>
        /// 根据DataRow创建配置模型
        /// </summary>
        public MyShop.Model.ConfigInfo GetModel(DataRow dr)
        {
            // A null row yields a null model rather than an exception, so callers must check the
            // result before use.
            if (dr == null)
            {
                return null;
            }
            else
            {
                // A fresh model is filled field by field; any property whose column is skipped
                // below keeps whatever default ConfigInfo gives it.
                MyShop.Model.ConfigInfo model = new MyShop.Model.ConfigInfo();

                // Each column follows the same rule: DBNull.Value.ToString() returns an empty
                // string, so a database NULL and an empty text value are both skipped. A missing
                // column name makes the DataRow indexer throw ArgumentException, so the table
                // schema must include every column read here. A value of only spaces is not empty
                // and is copied as is.
                if (dr["SiteName"].ToString() != "")
                    model.SiteName = dr["SiteName"].ToString();
                if (dr["SiteTitle"].ToString() != "")
                    model.SiteTitle = dr["SiteTitle"].ToString();
                if (dr["SiteUrl"].ToString() != "")
                    model.SiteUrl = dr["SiteUrl"].ToString();
                if (dr["InstallDir"].ToString() != "")
                    model.InstallDir = dr["InstallDir"].ToString();
                if (dr["LogoUrl"].ToString() != "")
                    model.LogoUrl = dr["LogoUrl"].ToString();
                if (dr["BannerUrl"].ToString() != "")
                    model.BannerUrl = dr["BannerUrl"].ToString();
                if (dr["WebmasterName"].ToString() != "")
                    model.WebmasterName = dr["WebmasterName"].ToString();
                if (dr["WebmasterEmail"].ToString() != "")
                    model.WebmasterEmail = dr["WebmasterEmail"].ToString();
                if (dr["Copyright"].ToString() != "")
                    model.Copyright = dr["Copyright"].ToString();
                if (dr["Meta_Keywords"].ToString() != "")
                    model.Meta_Keywords = dr["Meta_Keywords"].ToString();
                if (dr["Meta_Description"].ToString() != "")
                    model.Meta_Description = dr["Meta_Description"].ToString();
                // Numeric columns are converted only after the emptiness test, so NULL never
                // reaches Convert; a value outside the Int16 range of -32768 to 32767 throws
                // OverflowException, and non-numeric text throws FormatException.
                if (dr["EnableCountFriendSiteHits"].ToString() != "")
                    model.EnableCountFriendSiteHits = Convert.ToInt16(dr["EnableCountFriendSiteHits"]);
                if (dr["ObjName_FSO"].ToString() != "")
                    model.ObjName_FSO = dr["ObjName_FSO"].ToString();
                if (dr["AdminDir"].ToString() != "")
                    model.AdminDir = dr["AdminDir"].ToString();
                if (dr["ADDir"].ToString() != "")
                    model.ADDir = dr["ADDir"].ToString();
                // Here the value goes through ToString() before parsing, so its text form is
                // parsed as Int32; for example a stored 150 becomes the string "150" and then 150.
                if (dr["HitsOfHot"].ToString() != "")
                    model.HitsOfHot = Convert.ToInt32(dr["HitsOfHot"].ToString());
                if (dr["LockIPType"].ToString() != "")
                    model.LockIPType = Convert.ToInt16(dr["LockIPType"].ToString());
                if (dr["LockIP"].ToString() != "")
                    model.LockIP = dr["LockIP"].ToString();
                if (dr["EnableUserReg"].ToString() != "")
                    model.EnableUserReg = Convert.ToInt16(dr["EnableUserReg"]);
                if (dr["EmailCheckReg"].ToString() != "")
                    model.EmailCheckReg = Convert.ToInt16(dr["EmailCheckReg"]);
                if (dr["EnableMultiRegPerEmail"].ToString() != "")
                    model.EnableMultiRegPerEmail = Convert.ToInt16(dr["EnableMultiRegPerEmail"]);
                // Text settings such as this are copied verbatim; no splitting, trimming or
                // validation happens at this layer.
                if (dr["UserName_RegDisabled"].ToString() != "")
                    model.UserName_RegDisabled = dr["UserName_RegDisabled"].ToString();
                if (dr["RegFields_MustFill"].ToString() != "")
                    model.RegFields_MustFill = dr["RegFields_MustFill"].ToString();
                if (dr["EnableCheckCodeOfLogin"].ToString() != "")
                    model.EnableCheckCodeOfLogin = Convert.ToInt16(dr["EnableCheckCodeOfLogin"]);
                // Converted straight from the column object to Int32 rather than through its
                // string form.
                if (dr["PresentExpPerLogin"].ToString() != "")
                    model.PresentExpPerLogin = Convert.ToInt32(dr["PresentExpPerLogin"]);
                if (dr["EmailOfRegCheck"].ToString() != "")
                    model.EmailOfRegCheck = dr["EmailOfRegCheck"].ToString();
                if (dr["MailServer"].ToString() != "")
                    model.MailServer = dr["MailServer"].ToString();
                if (dr["MailServerUserName"].ToString() != "")
                    model.MailServerUserName = dr["MailServerUserName"].ToString();
                if (dr["MailServerPassWord"].ToString() != "")
                    model.MailServerPassWord = dr["MailServerPassWord"].ToString();
                if (dr["MailDomain"].ToString() != "")
                    model.MailDomain = dr["MailDomain"].ToString();
                // Width and height are read independently; if only one is set, the other keeps the
                // model default.
                if (dr["Thumb_DefaultWidth"].ToString() != "")
                    model.Thumb_DefaultWidth = Convert.ToInt32(dr["Thumb_DefaultWidth"].ToString());
                if (dr["Thumb_DefaultHeight"].ToString() != "")
                    model.Thumb_DefaultHeight = Convert.ToInt32(dr["Thumb_DefaultHeight"].ToString());
                if (dr["SearchContent"].ToString() != "")
                    model.SearchContent = Convert.ToInt16(dr["SearchContent"]);
                if (dr["EnableGuestBuy"].ToString() != "")
                    model.EnableGuestBuy = Convert.ToInt16(dr["EnableGuestBuy"]);
                if (dr["PayOnlineProvider"].ToString() != "")
                    model.PayOnlineProvider = Convert.ToInt32(dr["PayOnlineProvider"].ToString());
                if (dr["PayOnlineShopID"].ToString() != "")
                    model.PayOnlineShopID = dr["PayOnlineShopID"].ToString();
                if (dr["PayOnlineKey"].ToString() != "")
                    model.PayOnlineKey = dr["PayOnlineKey"].ToString();
                // Convert.ToSingle on a string parses with the current thread culture, and the
                // column's ToString() formats with the same culture, so the round trip stays
                // consistent within one culture; a rate whose text is "0.5" reads as 0.5 where the
                // decimal separator is a period.
                if (dr["PayOnlineRate"].ToString() != "")
                    model.PayOnlineRate = Convert.ToSingle(dr["PayOnlineRate"].ToString());
                if (dr["Prefix_PaymentNum"].ToString() != "")
                    model.Prefix_PaymentNum = dr["Prefix_PaymentNum"].ToString();
                if (dr["Country"].ToString() != "")
                    model.Country = dr["Country"].ToString();
                if (dr["Province"].ToString() != "")
                    model.Province = dr["Province"].ToString();
                if (dr["City"].ToString() != "")
                    model.City = dr["City"].ToString();
                if (dr["PostCode"].ToString() != "")
                    model.PostCode = dr["PostCode"].ToString();
                if (dr["MessageOfOrderConfirm"].ToString() != "")
                    model.MessageOfOrderConfirm = dr["MessageOfOrderConfirm"].ToString();
                if (dr["EmailOfOrderConfirm"].ToString() != "")
                    model.EmailOfOrderConfirm = dr["EmailOfOrderConfirm"].ToString();
                if (dr["MessageOfReceiptMoney"].ToString() != "")
                    model.MessageOfReceiptMoney = dr["MessageOfReceiptMoney"].ToString();
                if (dr["EmailOfReceiptMoney"].ToString() != "")
                    model.EmailOfReceiptMoney = dr["EmailOfReceiptMoney"].ToString();
                if (dr["MessageOfRefund"].ToString() != "")
                    model.MessageOfRefund = dr["MessageOfRefund"].ToString();
                if (dr["EmailOfRefund"].ToString() != "")
                    model.EmailOfRefund = dr["EmailOfRefund"].ToString();
                if (dr["MessageOfDeliver"].ToString() != "")
                    model.MessageOfDeliver = dr["MessageOfDeliver"].ToString();
                if (dr["EmailOfDeliver"].ToString() != "")
                    model.EmailOfDeliver = dr["EmailOfDeliver"].ToString();
                // DatabaseVersion goes through the same culture-dependent string round trip as
                // PayOnlineRate and ends up as a single-precision value.
                if (dr["DatabaseVersion"].ToString() != "")
                    model.DatabaseVersion = Convert.ToSingle(dr["DatabaseVersion"].ToString());
                if (dr["MessageOfOrder"].ToString() != "")
                    model.MessageOfOrder = dr["MessageOfOrder"].ToString();
                if (dr["MessageOfAddRemit"].ToString() != "")
                    model.MessageOfAddRemit = dr["MessageOfAddRemit"].ToString();
                if (dr["MessageOfAddIncome"].ToString() != "")
                    model.MessageOfAddIncome = dr["MessageOfAddIncome"].ToString();
                if (dr["MessageOfAddPayment"].ToString() != "")
                    model.MessageOfAddPayment = dr["MessageOfAddPayment"].ToString();
                if (dr["Thumb_BackgroundColor"].ToString() != "")
                    model.Thumb_BackgroundColor = dr["Thumb_BackgroundColor"].ToString();
                // EnableCheckCodeOfReg and PayOnlinePlusPoundage are read as Int32, matching the
                // Int parameters Update sends for them.
                if (dr["EnableCheckCodeOfReg"].ToString() != "")
                    model.EnableCheckCodeOfReg = Convert.ToInt32(dr["EnableCheckCodeOfReg"]);
                if (dr["PayOnlinePlusPoundage"].ToString() != "")
                    model.PayOnlinePlusPoundage = Convert.ToInt32(dr["PayOnlinePlusPoundage"]);
                if (dr["MessageOfInvoice"].ToString() != "")
                    model.MessageOfInvoice = dr["MessageOfInvoice"].ToString();
                if (dr["EmailOfInvoice"].ToString() != "")
                    model.EmailOfInvoice = dr["EmailOfInvoice"].ToString();
                // A model is returned even when every column is empty; in that case all its
                // properties hold their defaults.
                return model;
            }
        }

        /// <summary>
        /// 执行简单SQL语句
        /// </summary>
        public DataSet Query(string sql)
        {
            throw new Exception("The method or operation is not implemented.");
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public int Update(MyShop.Model.ConfigInfo model,string filter)
        {
            // The SET clause lists 61 column assignments, each bound to a parameter of the same
            // name; SqlClient binds parameters by name, so every @name used here must exist in the
            // array below.
            string strSql = "update " + tableName + " set " +
                            " siteName =@siteName,"+
                            "siteTitle =@siteTitle,"+
                            "siteUrl =@siteUrl,"+
                            "installDir =@installDir,"+
                            "logoUrl =@logoUrl,"+
                            "bannerUrl =@bannerUrl,"+
                            "webmasterName =@webmasterName,"+
                            "webmasterEmail =@webmasterEmail,"+
                            "copyright =@copyright,"+
                            "meta_Keywords =@meta_Keywords,"+
                            "meta_Description =@meta_Description,"+
                            "enableCountFriendSiteHits =@enableCountFriendSiteHits,"+
                            "objName_FSO =@objName_FSO,"+
                            "adminDir =@adminDir,"+
                            "adDir =@adDir,"+
                            "hitsOfHot =@hitsOfHot,"+
                            "lockIPType =@lockIPType,"+
                            "lockIP =@lockIP,"+
                            "enableUserReg =@enableUserReg,"+
                            "emailCheckReg =@emailCheckReg,"+
                            "enableMultiRegPerEmail =@enableMultiRegPerEmail,"+
                            "userName_RegDisabled =@userName_RegDisabled,"+
                            "regFields_mustFill =@regFields_mustFill,"+
                            "enableCheckCodeOfLogin =@enableCheckCodeOfLogin,"+
                            "presentExpPerLogin =@presentExpPerLogin,"+
                            "emailOfRegCheck =@emailOfRegCheck,"+
                            "mailServer =@mailServer,"+
                            "mailServerUserName =@mailServerUserName,"+
                            "mailServerPassword =@mailServerPassword,"+
                            "mailDomain =@mailDomain,"+
                            "thumb_defaultWidth =@thumb_defaultWidth,"+
                            "thumb_defaultHeight =@thumb_defaultHeight,"+
                            "searchContent =@searchContent,"+
                            "enableGuestBuy =@enableGuestBuy,"+
                            "payOnlineProvider =@payOnlineProvider,"+
                            "payOnlineShopID =@payOnlineShopID,"+
                            "payOnlineKey =@payOnlineKey,"+
                            "payOnlineRate =@payOnlineRate,"+
                            "prefix_PaymentNum =@prefix_PaymentNum,"+
                            "country =@country,"+
                            "province =@province,"+
                            "city =@city,"+
                            "postCode =@postCode,"+
                            "messageOfOrderConfirm =@messageOfOrderConfirm,"+
                            "emailOfOrderConfirm =@emailOfOrderConfirm,"+
                            "messageOfReceiptMoney =@messageOfReceiptMoney,"+
                            "emailOfReceiptMoney =@emailOfReceiptMoney,"+
                            "messageOfRefund =@messageOfRefund,"+
                            "emailOfRefund =@emailOfRefund,"+
                            "messageOfDeliver =@messageOfDeliver,"+
                            "emailOfDeliver =@emailOfDeliver,"+
                            "DatabaseVersion =@DatabaseVersion,"+
                            "messageOfOrder =@messageOfOrder,"+
                            "messageOfAddRemit =@messageOfAddRemit,"+
                            "messageOfAddIncome =@messageOfAddIncome,"+
                            "messageOfAddPayment =@messageOfAddPayment,"+
                            "thumb_BackgroundColor =@thumb_BackgroundColor,"+
                            "EnableCheckCodeOfReg=@EnableCheckCodeOfReg,"+
                            "PayOnlinePlusPoundage=@PayOnlinePlusPoundage,"+
                            "MessageOfInvoice=@MessageOfInvoice,"+
                            "EmailOfInvoice=@EmailOfInvoice ";
            // The array is positional for the value assignments that follow: index 0 is @siteName
            // and index 60 is @EmailOfInvoice, so inserting a parameter in the middle shifts every
            // later index and must be mirrored in the assignments.
            SqlParameter[] parameters = {
					new SqlParameter("@siteName", SqlDbType.NVarChar),
					new SqlParameter("@siteTitle", SqlDbType.NVarChar),
					new SqlParameter("@siteUrl", SqlDbType.NVarChar),
					new SqlParameter("@installDir", SqlDbType.NVarChar),
					new SqlParameter("@logoUrl", SqlDbType.NVarChar),
					new SqlParameter("@bannerUrl", SqlDbType.NVarChar),
					new SqlParameter("@webmasterName", SqlDbType.NVarChar),
					new SqlParameter("@webmasterEmail", SqlDbType.NVarChar),
					new SqlParameter("@copyright", SqlDbType.NVarChar),
					new SqlParameter("@meta_Keywords", SqlDbType.NVarChar),
					new SqlParameter("@meta_Description", SqlDbType.NVarChar),
					new SqlParameter("@enableCountFriendSiteHits", SqlDbType.SmallInt),
					new SqlParameter("@objName_FSO", SqlDbType.NVarChar),
					new SqlParameter("@adminDir", SqlDbType.NVarChar),
					new SqlParameter("@adDir", SqlDbType.NVarChar),
					new SqlParameter("@hitsOfHot", SqlDbType.Int),
					new SqlParameter("@lockIPType", SqlDbType.Int),
					new SqlParameter("@lockIP", SqlDbType.NVarChar),
					new SqlParameter("@enableUserReg", SqlDbType.NVarChar),
					new SqlParameter("@emailCheckReg", SqlDbType.NVarChar),
					new SqlParameter("@enableMultiRegPerEmail", SqlDbType.SmallInt),
					new SqlParameter("@userName_RegDisabled", SqlDbType.NVarChar),
					new SqlParameter("@regFields_mustFill", SqlDbType.NVarChar),
					new SqlParameter("@enableCheckCodeOfLogin", SqlDbType.SmallInt),
					new SqlParameter("@presentExpPerLogin", SqlDbType.Int),
					new SqlParameter("@emailOfRegCheck", SqlDbType.NVarChar),
					new SqlParameter("@mailServer", SqlDbType.NVarChar),
					new SqlParameter("@mailServerUserName", SqlDbType.NVarChar),
					new SqlParameter("@mailServerPassword", SqlDbType.NVarChar),
					new SqlParameter("@mailDomain", SqlDbType.NVarChar),
					new SqlParameter("@thumb_defaultWidth", SqlDbType.Int),
					new SqlParameter("@thumb_defaultHeight", SqlDbType.Int),
					new SqlParameter("@searchContent", SqlDbType.SmallInt),
					new SqlParameter("@enableGuestBuy", SqlDbType.SmallInt),
					new SqlParameter("@payOnlineProvider", SqlDbType.Int),
					new SqlParameter("@payOnlineShopID", SqlDbType.NVarChar),
					new SqlParameter("@payOnlineKey", SqlDbType.NVarChar),
					new SqlParameter("@payOnlineRate", SqlDbType.Float),
					new SqlParameter("@prefix_PaymentNum", SqlDbType.NVarChar),
                    new SqlParameter("@country", SqlDbType.NVarChar),
					new SqlParameter("@province", SqlDbType.NVarChar),
					new SqlParameter("@city", SqlDbType.NVarChar),
					new SqlParameter("@postCode", SqlDbType.NVarChar),
					new SqlParameter("@messageOfOrderConfirm", SqlDbType.NVarChar),
					new SqlParameter("@emailOfOrderConfirm", SqlDbType.NVarChar),
					new SqlParameter("@messageOfReceiptMoney", SqlDbType.NVarChar),
					new SqlParameter("@emailOfReceiptMoney", SqlDbType.NVarChar),
					new SqlParameter("@messageOfRefund", SqlDbType.NVarChar),
					new SqlParameter("@emailOfRefund", SqlDbType.NVarChar),
					new SqlParameter("@messageOfDeliver", SqlDbType.NVarChar),
					new SqlParameter("@emailOfDeliver", SqlDbType.NVarChar),
					new SqlParameter("@DatabaseVersion", SqlDbType.Float),
					new SqlParameter("@messageOfOrder", SqlDbType.NVarChar),
					new SqlParameter("@messageOfAddRemit", SqlDbType.NVarChar),
					new SqlParameter("@messageOfAddIncome", SqlDbType.NVarChar),
					new SqlParameter("@messageOfAddPayment", SqlDbType.NVarChar),
					new SqlParameter("@thumb_BackgroundColor", SqlDbType.NVarChar),
					new SqlParameter("@EnableCheckCodeOfReg", SqlDbType.Int),
                    new SqlParameter("@PayOnlinePlusPoundage", SqlDbType.Int),
                    new SqlParameter("@MessageOfInvoice", SqlDbType.NVarChar),
                    new SqlParameter("@EmailOfInvoice",SqlDbType.NVarChar)};
			// Values are copied by index; for example parameters[28] is @mailServerPassword and
			// receives model.MailServerPassWord. A new column needs a SET entry, a parameter at
			// the end of the array and a matching assignment at the next index, 61.
			parameters[0].Value = model.SiteName;
			parameters[1].Value = model.SiteTitle;
			parameters[2].Value = model.SiteUrl;
			parameters[3].Value = model.InstallDir;
			parameters[4].Value = model.LogoUrl;
			parameters[5].Value = model.BannerUrl;
			parameters[6].Value = model.WebmasterName;
			parameters[7].Value = model.WebmasterEmail;
			parameters[8].Value = model.Copyright;
			parameters[9].Value = model.Meta_Keywords;
			parameters[10].Value = model.Meta_Description;
			// Numeric properties are boxed into the parameter Value, and the declared SqlDbType
			// decides how SqlClient sends them, SmallInt for this flag.
			parameters[11].Value = model.EnableCountFriendSiteHits;
			parameters[12].Value = model.ObjName_FSO;
			parameters[13].Value = model.AdminDir;
			parameters[14].Value = model.ADDir;
			parameters[15].Value = model.HitsOfHot;
			parameters[16].Value = model.LockIPType;
			parameters[17].Value = model.LockIP;
			parameters[18].Value = model.EnableUserReg;
			parameters[19].Value = model.EmailCheckReg;
			parameters[20].Value = model.EnableMultiRegPerEmail;
			parameters[21].Value = model.UserName_RegDisabled;
			parameters[22].Value = model.RegFields_MustFill;
			parameters[23].Value = model.EnableCheckCodeOfLogin;
			parameters[24].Value = model.PresentExpPerLogin;
			parameters[25].Value = model.EmailOfRegCheck;
			parameters[26].Value = model.MailServer;
			parameters[27].Value = model.MailServerUserName;
			parameters[28].Value = model.MailServerPassWord;
			parameters[29].Value = model.MailDomain;
			parameters[30].Value = model.Thumb_DefaultWidth;
			parameters[31].Value = model.Thumb_DefaultHeight;
			parameters[32].Value = model.SearchContent;
			parameters[33].Value = model.EnableGuestBuy;
			parameters[34].Value = model.PayOnlineProvider;
			parameters[35].Value = model.PayOnlineShopID;
			parameters[36].Value = model.PayOnlineKey;
			// Sent as SqlDbType.Float, but GetModel reads it back with Convert.ToSingle, so
			// precision beyond single precision is not kept on the next read.
			parameters[37].Value = model.PayOnlineRate;
			parameters[38].Value = model.Prefix_PaymentNum;
			parameters[39].Value = model.Country;
			parameters[40].Value = model.Province;
			parameters[41].Value = model.City;
			parameters[42].Value = model.PostCode;
			parameters[43].Value = model.MessageOfOrderConfirm;
			parameters[44].Value = model.EmailOfOrderConfirm;
			parameters[45].Value = model.MessageOfReceiptMoney;
			parameters[46].Value = model.EmailOfReceiptMoney;
			parameters[47].Value = model.MessageOfRefund;
			parameters[48].Value = model.EmailOfRefund;
			parameters[49].Value = model.MessageOfDeliver;
			parameters[50].Value = model.EmailOfDeliver;
			// DatabaseVersion is written from the model as well, so the stored value becomes
			// whatever the passed model holds; a model not loaded through GetModel carries its own
			// default here.
			parameters[51].Value = model.DatabaseVersion;
			parameters[52].Value = model.MessageOfOrder;
			parameters[53].Value = model.MessageOfAddRemit;
			parameters[54].Value = model.MessageOfAddIncome;
			parameters[55].Value = model.MessageOfAddPayment;
			parameters[56].Value = model.Thumb_BackgroundColor;
			// Indexes 57 to 60 come last in both the SET clause and the array, keeping the
			// positional pairing with the parameter list intact.
			parameters[57].Value = model.EnableCheckCodeOfReg;
            parameters[58].Value = model.PayOnlinePlusPoundage;
            parameters[59].Value = model.MessageOfInvoice;
            parameters[60].Value = model.EmailOfInvoice;
            try
            {
                // Returns the integer that Database.ExecuteNonQuery reports for the statement; a
                // failure is rethrown from the catch below rather than turned into a return value.
                return Database.ExecuteNonQuery(strSql, parameters);
            }
            catch (Exception ex)
            {
                throw ex;//应传给上一层
            }
		}
	}
}
