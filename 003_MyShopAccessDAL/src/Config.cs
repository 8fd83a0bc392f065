/*
 * Reads and writes the site configuration table of an Access database through OLE DB, as the
 * IConfig data layer. The constructor fixes the table name once, either from the TablePrefix of a
 * new ConfigInfo or from a default, and every query below uses that name. GetDataSet loads the
 * whole table, and GetModel turns one DataRow of that result into a ConfigInfo by copying each
 * non-empty column into the matching property. Update goes the other way: it writes every
 * ConfigInfo property back in one parameterised UPDATE statement. Both paths call the Database
 * helper, and any exception it raises is passed on to the caller.
 */
using System;
using System.Data;
using MyShop.IDAL;
using System.Data.OleDb;
using MyShop.Model;

namespace MyShop.AccessDAL
{
    /// <summary>
    /// 配置表数据库访问层
    /// </summary>
    public class Config : IConfig
    {
        /// <summary>
        /// A ConfigInfo created only so the constructor can read its TablePrefix. GetModel and
        /// Update build or receive their own ConfigInfo objects and never touch this one.
        /// </summary>
        ConfigInfo configInfo = new ConfigInfo();
        /// <summary>
        /// Default table name. It is kept when the prefix check in the constructor finds nothing,
        /// and it is concatenated into every SQL string, so it must be a valid Access table name as
        /// it stands.
        /// </summary>
        string tableName = "Obsavia_Config";
        /// <summary>
        /// The table name must be settled here, before any query method runs. A prefix of "Shop_"
        /// gives "Shop_Config". A prefix that is empty or only spaces keeps the default. Trim is
        /// used only for the emptiness test, so a prefix such as " Shop_" is concatenated with its
        /// leading space.
        /// </summary>
        public Config()
        {
            //动态赋值表名
            if (!string.IsNullOrEmpty(configInfo.TablePrefix.Trim()))
                tableName = configInfo.TablePrefix + "Config";
        }
        #region IConfig 成员

        public int Add(ConfigInfo model)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public int Delete(string filter)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public bool Exist(string filter)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Selects every column of every row in the configuration table. Callers typically take
        /// Tables[0].Rows[0] from the result and pass it to GetModel, which expects the columns
        /// named there to be present.
        /// </summary>
        public DataSet GetDataSet()
        {
            //初始化参数
            string strSql = "select * from " + tableName;

            // This empty DataSet is replaced by the result of Database.ExecuteDataSet. It is
            // returned only if that call assigns it, which cannot happen because an exception
            // skips the return.
            DataSet ds = new DataSet();
            try
            {
                //执行
                ds = Database.ExecuteDataSet(strSql);

                //返回数据集
                return ds;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        public DataSet GetDataSet(string filter)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Maps one configuration row to a new ConfigInfo. A null row gives null rather than an
        /// exception. Each property is set only when its column's text is non-empty. Every listed
        /// column must exist in the row's table, because the DataRow indexer throws
        /// ArgumentException for an unknown column name.
        /// </summary>
        public ConfigInfo GetModel(DataRow dr)
        {

            if (dr == null)
                return null;
            // Properties whose column is skipped below keep whatever default ConfigInfo gives
            // them, so an empty or null cell leaves the model default in place rather than setting
            // an empty string.
            ConfigInfo model = new ConfigInfo();
            // The ToString comparison acts as the null check for every column.
            // DBNull.Value.ToString() returns an empty string, so a database NULL and an empty
            // text cell are both skipped the same way.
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
            // Numeric flags are converted straight from the cell object. A stored 1 becomes the
            // short 1. Text that is not a number throws FormatException, and a value outside the
            // Int16 range throws OverflowException, which stops the whole mapping.
            if (dr["EnableCountFriendSiteHits"].ToString() != "")
                model.EnableCountFriendSiteHits = Convert.ToInt16(dr["EnableCountFriendSiteHits"]);

            if (dr["ObjName_FSO"].ToString() != "")
                model.ObjName_FSO = dr["ObjName_FSO"].ToString();

            if (dr["AdminDir"].ToString() != "")
                model.AdminDir = dr["AdminDir"].ToString();

            if (dr["ADDir"].ToString() != "")
                model.ADDir = dr["ADDir"].ToString();

            // Some numeric columns go through ToString before conversion, others convert the
            // object directly. Both routes parse a cell holding "50" to 50, and both throw on
            // non-numeric text.
            if (dr["HitsOfHot"].ToString() != "")
                model.HitsOfHot = Convert.ToInt32(dr["HitsOfHot"].ToString());

            // LockIPType is read as a short here but written back as an OleDbType.Integer
            // parameter in Update, so the stored value must fit in Int16 to survive a read.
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

            if (dr["UserName_RegDisabled"].ToString() != "")
                model.UserName_RegDisabled = dr["UserName_RegDisabled"].ToString();

            if (dr["RegFields_MustFill"].ToString() != "")
                model.RegFields_MustFill = dr["RegFields_MustFill"].ToString();

            if (dr["EnableCheckCodeOfLogin"].ToString() != "")
                model.EnableCheckCodeOfLogin = Convert.ToInt16(dr["EnableCheckCodeOfLogin"]);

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
            // Thumbnail sizes are parsed from their text form. A cell of "120" gives
            // Thumb_DefaultWidth 120, and an empty cell leaves the model default.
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

            // Convert.ToSingle on a string uses the current culture. "0.5" parses to 0.5f under a
            // culture with a dot decimal separator, but under a comma culture the text form
            // decides the result, so the thread culture matters here.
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

            // DatabaseVersion is parsed the same way as PayOnlineRate, as a float from the cell
            // text, and is written back as OleDbType.Double in Update.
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

            // This flag and PayOnlinePlusPoundage are read with Convert.ToInt32, unlike the Int16
            // flags above, to match the property types used in Update.
            if (dr["EnableCheckCodeOfReg"].ToString() != "")
                model.EnableCheckCodeOfReg = Convert.ToInt32(dr["EnableCheckCodeOfReg"]);

            if (dr["PayOnlinePlusPoundage"].ToString() != "")
                model.PayOnlinePlusPoundage = Convert.ToInt32(dr["PayOnlinePlusPoundage"]);

            if (dr["MessageOfInvoice"].ToString() != "")
                model.MessageOfInvoice = dr["MessageOfInvoice"].ToString();

            if (dr["EmailOfInvoice"].ToString() != "")
                model.EmailOfInvoice = dr["EmailOfInvoice"].ToString();

            // Every column was either copied or skipped, so the returned model is never partly
            // converted. Any conversion failure throws before this point.
            return model;
        }

        public DataSet Query(string sql)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Writes all configuration fields from model in one statement. The statement has no WHERE
        /// clause, so it sets these columns on every row of the table. The method returns whatever
        /// Database.ExecuteNonQuery reports.
        /// </summary>
        public int Update(ConfigInfo model, string filter)
        {
            // The statement names sixty-one columns, each paired with an @ placeholder. Adding or
            // removing a column means changing the SQL text, the parameters array and the value
            // assignments together, in the same position.
            try
            {
                //初始化参数
                string strSql = "update " + tableName + " set " + 
                " siteName =@siteName,siteTitle =@siteTitle,siteUrl =@siteUrl,installDir =@installDir,"+
                "logoUrl =@logoUrl,bannerUrl =@bannerUrl,webmasterName =@webmasterName,webmasterEmail =@webmasterEmail,"+
                "copyright =@copyright,meta_Keywords =@meta_Keywords,meta_Description =@meta_Description,"+
                "enableCountFriendSiteHits =@enableCountFriendSiteHits,objName_FSO =@objName_FSO,adminDir =@adminDir,"+
                "adDir =@adDir,hitsOfHot =@hitsOfHot,lockIPType =@lockIPType,lockIP =@lockIP,enableUserReg =@enableUserReg,"+
                "emailCheckReg =@emailCheckReg,enableMultiRegPerEmail =@enableMultiRegPerEmail,"+
                "userName_RegDisabled =@userName_RegDisabled,regFields_mustFill =@regFields_mustFill,"+
                "enableCheckCodeOfLogin =@enableCheckCodeOfLogin,presentExpPerLogin =@presentExpPerLogin,"+
                "emailOfRegCheck =@emailOfRegCheck,mailServer =@mailServer,mailServerUserName =@mailServerUserName,"+
                "mailServerPassword =@mailServerPassword,mailDomain =@mailDomain,thumb_defaultWidth =@thumb_defaultWidth,"+
                "thumb_defaultHeight =@thumb_defaultHeight,searchContent =@searchContent,enableGuestBuy =@enableGuestBuy,"+
                "payOnlineProvider =@payOnlineProvider,payOnlineShopID =@payOnlineShopID,payOnlineKey =@payOnlineKey,"+
                "payOnlineRate =@payOnlineRate,prefix_PaymentNum =@prefix_PaymentNum,country =@country,"+
                "province =@province,city =@city,postCode =@postCode,messageOfOrderConfirm =@messageOfOrderConfirm,"+
                "emailOfOrderConfirm =@emailOfOrderConfirm,messageOfReceiptMoney =@messageOfReceiptMoney,"+
                "emailOfReceiptMoney =@emailOfReceiptMoney,messageOfRefund =@messageOfRefund,emailOfRefund =@emailOfRefund,"+
                "messageOfDeliver =@messageOfDeliver,emailOfDeliver =@emailOfDeliver,DatabaseVersion =@DatabaseVersion,"+
                "messageOfOrder =@messageOfOrder,messageOfAddRemit =@messageOfAddRemit,"+
                "messageOfAddIncome =@messageOfAddIncome,messageOfAddPayment =@messageOfAddPayment,"+
                "thumb_BackgroundColor =@thumb_BackgroundColor,EnableCheckCodeOfReg=@EnableCheckCodeOfReg," +
                "PayOnlinePlusPoundage=@PayOnlinePlusPoundage,MessageOfInvoice=@MessageOfInvoice,EmailOfInvoice=@EmailOfInvoice ";

                // The OLE DB provider binds parameters by position, not by name. This array must
                // list the placeholders in exactly the order they appear in the SQL above; a
                // swapped pair would put values into the wrong columns without an error.
                OleDbParameter[] parameters = { 
											  new OleDbParameter("@siteName", OleDbType.VarWChar),
											  new OleDbParameter("@siteTitle", OleDbType.VarWChar),
											  new OleDbParameter("@siteUrl", OleDbType.VarWChar),
											  new OleDbParameter("@installDir", OleDbType.VarWChar),
											  new OleDbParameter("@logoUrl", OleDbType.VarWChar),
											  new OleDbParameter("@bannerUrl", OleDbType.VarWChar),
											  new OleDbParameter("@webmasterName", OleDbType.VarWChar),
											  new OleDbParameter("@webmasterEmail", OleDbType.VarWChar),
											  new OleDbParameter("@copyright", OleDbType.VarWChar),
											  new OleDbParameter("@meta_Keywords", OleDbType.VarWChar),
											  new OleDbParameter("@meta_Description", OleDbType.VarWChar),
											  new OleDbParameter("@enableCountFriendSiteHits", OleDbType.SmallInt),
											  new OleDbParameter("@objName_FSO", OleDbType.VarWChar),
											  new OleDbParameter("@adminDir", OleDbType.VarWChar),
											  new OleDbParameter("@adDir", OleDbType.VarWChar),
											  new OleDbParameter("@hitsOfHot", OleDbType.Integer),
											  new OleDbParameter("@lockIPType", OleDbType.Integer),
											  new OleDbParameter("@lockIP", OleDbType.VarWChar),
											  new OleDbParameter("@enableUserReg", OleDbType.VarWChar),
											  new OleDbParameter("@emailCheckReg", OleDbType.VarWChar),
											  new OleDbParameter("@enableMultiRegPerEmail", OleDbType.SmallInt),
											  new OleDbParameter("@userName_RegDisabled", OleDbType.VarWChar),
											  new OleDbParameter("@regFields_mustFill", OleDbType.VarWChar),
											  new OleDbParameter("@enableCheckCodeOfLogin", OleDbType.SmallInt),
											  new OleDbParameter("@presentExpPerLogin", OleDbType.Integer),
											  new OleDbParameter("@emailOfRegCheck", OleDbType.VarWChar),
											  new OleDbParameter("@mailServer", OleDbType.VarWChar),
											  new OleDbParameter("@mailServerUserName", OleDbType.VarWChar),
											  new OleDbParameter("@mailServerPassword", OleDbType.VarWChar),
											  new OleDbParameter("@mailDomain", OleDbType.VarWChar),
											  new OleDbParameter("@thumb_defaultWidth", OleDbType.Integer),
											  new OleDbParameter("@thumb_defaultHeight", OleDbType.Integer),
											  new OleDbParameter("@searchContent", OleDbType.SmallInt),
											  new OleDbParameter("@enableGuestBuy", OleDbType.SmallInt),
											  new OleDbParameter("@payOnlineProvider", OleDbType.Integer),
											  new OleDbParameter("@payOnlineShopID", OleDbType.VarWChar),
											  new OleDbParameter("@payOnlineKey", OleDbType.VarWChar),
											  new OleDbParameter("@payOnlineRate", OleDbType.Double),
											  new OleDbParameter("@prefix_PaymentNum", OleDbType.VarWChar),
											  new OleDbParameter("@country", OleDbType.VarWChar),
											  new OleDbParameter("@province", OleDbType.VarWChar),
											  new OleDbParameter("@city", OleDbType.VarWChar),
											  new OleDbParameter("@postCode", OleDbType.VarWChar),
											  new OleDbParameter("@messageOfOrderConfirm", OleDbType.VarWChar),
											  new OleDbParameter("@emailOfOrderConfirm", OleDbType.VarWChar),
											  new OleDbParameter("@messageOfReceiptMoney", OleDbType.VarWChar),
											  new OleDbParameter("@emailOfReceiptMoney", OleDbType.VarWChar),
											  new OleDbParameter("@messageOfRefund", OleDbType.VarWChar),
											  new OleDbParameter("@emailOfRefund", OleDbType.VarWChar),
											  new OleDbParameter("@messageOfDeliver", OleDbType.VarWChar),
											  new OleDbParameter("@emailOfDeliver", OleDbType.VarWChar),
											  new OleDbParameter("@DatabaseVersion", OleDbType.Double),
											  new OleDbParameter("@messageOfOrder", OleDbType.VarWChar),
											  new OleDbParameter("@messageOfAddRemit", OleDbType.VarWChar),
											  new OleDbParameter("@messageOfAddIncome", OleDbType.VarWChar),
											  new OleDbParameter("@messageOfAddPayment", OleDbType.VarWChar),
											  new OleDbParameter("@thumb_BackgroundColor", OleDbType.VarWChar),
											  new OleDbParameter("@EnableCheckCodeOfReg", OleDbType.Integer),
											  new OleDbParameter("@PayOnlinePlusPoundage", OleDbType.Integer),
											  new OleDbParameter("@MessageOfInvoice", OleDbType.VarWChar),
											  new OleDbParameter("@EmailOfInvoice", OleDbType.VarWChar)};
                // Indices 0 to 60 match the array above one for one. Index 28 must stay the mail
                // server password and index 60 the invoice email, because only the array position
                // decides which column receives each value.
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
                // Short and int properties are boxed into Value as they are, and the OleDbType
                // given when each parameter was created decides how the provider sends them.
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
                // PayOnlineRate is a float in the model but the parameter is declared Double, so
                // the value is widened when it is sent. 0.5f stays 0.5, while a value such as 0.1f
                // arrives as its nearest float, not exactly 0.1.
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
                // DatabaseVersion is widened from float to Double in the same way as PayOnlineRate
                // before it is stored.
                parameters[51].Value = model.DatabaseVersion;
                parameters[52].Value = model.MessageOfOrder;
                parameters[53].Value = model.MessageOfAddRemit;
                parameters[54].Value = model.MessageOfAddIncome;
                parameters[55].Value = model.MessageOfAddPayment;
                parameters[56].Value = model.Thumb_BackgroundColor;
                parameters[57].Value = model.EnableCheckCodeOfReg;
                parameters[58].Value = model.PayOnlinePlusPoundage;
                parameters[59].Value = model.MessageOfInvoice;
                parameters[60].Value = model.EmailOfInvoice;
                // Execution happens only after all sixty-one values are set. A property left null
                // is assigned as a null Value, and how that is stored is up to the provider and
                // Database.ExecuteNonQuery.
                return Database.ExecuteNonQuery(strSql, parameters);
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        #endregion
    }
}
