-- MyShop 数据库 (SQL Server): 表(前缀 My_)、一行站点配置 My_Config、SQL Server 数据层调用的存储过程。
-- 批之间以单独一行 GO 分隔。

CREATE TABLE My_Admin (
    ID int IDENTITY(1,1) PRIMARY KEY,
    AdminName nvarchar(20), UserName nvarchar(20), Password nvarchar(32), Purview int, RoleName nvarchar(20),
    LastLoginIP nvarchar(15), LastLoginTime datetime, LastLogoutTime datetime, LoginTimes int,
    RndPassword nvarchar(16), EnableMultiLogin tinyint
);
GO
CREATE TABLE My_Announce (
    id int IDENTITY(1,1) PRIMARY KEY,
    title nvarchar(255), content nvarchar(4000), author nvarchar(255), addTime datetime, isSelected int, outTime int
);
GO
CREATE TABLE My_Article (
    ArticleID int IDENTITY(1,1) PRIMARY KEY,
    ChannelID int, ClassID int, Title nvarchar(255), Author nvarchar(255), CopyFrom nvarchar(255),
    Inputer nvarchar(20), Editor nvarchar(20), Keyword nvarchar(255), Hits int, CommentCount int,
    CreateTime datetime, OnTop int, Elite tinyint, Content ntext, DefaultPicUrl nvarchar(255),
    IncludePic int, Stars int, Deleted tinyint, Status int, IsHot int
);
GO
CREATE TABLE My_Bank (
    BankID int IDENTITY(1,1) PRIMARY KEY,
    BankShortName nvarchar(255), BankName nvarchar(255), Accounts nvarchar(255), CardNum nvarchar(255),
    HolderName nvarchar(255), BankIntro nvarchar(4000), BankPic nvarchar(255), IsDefault int, OrderId int, IsDisabled int
);
GO
CREATE TABLE My_BankrollItem (
    ItemId int IDENTITY(1,1) PRIMARY KEY,
    userName nvarchar(255), clientId int, dateAndTime nvarchar(255), money money, moneyType int,
    currencyType int, eBankId int, bank nvarchar(255), income_payout int, orderId int, paymentId int,
    remark nvarchar(4000), logTime nvarchar(255), inputer nvarchar(255), ip nvarchar(255)
);
GO
CREATE TABLE My_Cart (
    cartItemId int IDENTITY(1,1) PRIMARY KEY,
    productId int, cartId nvarchar(255), quantity smallint, updateTime datetime, subtotal money, presentId int
);
GO
CREATE TABLE My_ProductCategory (
    categoryId int IDENTITY(1,1) PRIMARY KEY,
    categoryName nvarchar(255), productKindId int, description nvarchar(4000), IsDisabled tinyint, OrderId int
);
GO
CREATE TABLE My_Channel (
    ChannelID int IDENTITY(1,1) PRIMARY KEY,
    ChannelName nvarchar(20), ChannelShortName nvarchar(20), ChannelItemUnit nvarchar(20),
    Meta_Keywords nvarchar(255), Meta_Description nvarchar(255), ChannelPicUrl nvarchar(50), OrderID int,
    OpenType int, ChannelDir nvarchar(50), ModuleType int, Disabled tinyint, ShowName tinyint,
    ShowNameOnPath tinyint, ShowClassTreeGuide tinyint, ShowSuspensionPoints tinyint, CheckLevel int,
    EnableUploadFile tinyint, UploadDir nvarchar(50), MaxFileSize int, HitsOfHot int, DaysOfNew int,
    UpFileType nvarchar(255), DefaultSkinID int, Template_Index int, UseCreateHTML int, CommentCount int,
    SpecialCount int, HitsCount int, StructureType int, AutoCreateType int, FileExt_Index int,
    FileExt_List int, FileExt_Item int, ChannelPurview int, arrGroupID nvarchar(255), JS_SpecialNum int,
    AuthorInfoLen int, MaxPerPage_Index int, MaxPerPage_SearchResult int, MaxPerPage_New int,
    MaxPerPage_Hot int, MaxPerPage_Elite int, MaxPerPage_SpecialList int, TimingCreateSetting ntext,
    EmailOfReject ntext, EmailOfPassed ntext, Custom_Content ntext, Fields_Options ntext,
    ChannelType tinyint, LinkUrl nvarchar(200)
);
GO
CREATE TABLE My_City (
    AreaId int IDENTITY(1,1) PRIMARY KEY,
    country nvarchar(255), province nvarchar(255), city nvarchar(255), area nvarchar(255),
    postCode nvarchar(255), areaCode nvarchar(255)
);
GO
CREATE TABLE My_Class (
    ClassID int IDENTITY(1,1) PRIMARY KEY,
    ChannelID int, ClassName nvarchar(255), ParentID int, ParentPath nvarchar(255), Child int, OrderID int,
    ClassDir nvarchar(255), ShowOnTop tinyint, Disabled tinyint, NextID int, Depth int
);
GO
CREATE TABLE My_Config (
    SiteName nvarchar(255), SiteTitle nvarchar(255), SiteUrl nvarchar(255), InstallDir nvarchar(255),
    LogoUrl nvarchar(255), BannerUrl nvarchar(255), WebmasterName nvarchar(255), WebmasterEmail nvarchar(255),
    Copyright nvarchar(4000), Meta_Keywords nvarchar(255), Meta_Description nvarchar(255),
    EnableCountFriendSiteHits smallint, ObjName_FSO nvarchar(255), AdminDir nvarchar(255), ADDir nvarchar(255),
    HitsOfHot int, LockIPType int, LockIP nvarchar(4000), EnableUserReg smallint, EmailCheckReg smallint,
    EnableMultiRegPerEmail smallint, UserName_RegDisabled nvarchar(4000), RegFields_MustFill nvarchar(255),
    EnableCheckCodeOfLogin smallint, PresentExpPerLogin int, EmailOfRegCheck nvarchar(4000),
    MailServer nvarchar(255), MailServerUserName nvarchar(255), MailServerPassWord nvarchar(255),
    MailDomain nvarchar(255), Thumb_DefaultWidth int, Thumb_DefaultHeight int, SearchContent smallint,
    EnableGuestBuy smallint, PayOnlineProvider int, PayOnlineShopID nvarchar(255), PayOnlineKey nvarchar(255),
    PayOnlineRate float, Prefix_PaymentNum nvarchar(255), Country nvarchar(255), Province nvarchar(255),
    City nvarchar(255), PostCode nvarchar(255), MessageOfOrderConfirm nvarchar(4000),
    EmailOfOrderConfirm nvarchar(4000), MessageOfReceiptMoney nvarchar(4000), EmailOfReceiptMoney nvarchar(4000),
    MessageOfRefund nvarchar(4000), EmailOfRefund nvarchar(4000), MessageOfDeliver nvarchar(4000),
    EmailOfDeliver nvarchar(4000), DatabaseVersion float, MessageOfOrder nvarchar(4000),
    MessageOfAddRemit nvarchar(4000), MessageOfAddIncome nvarchar(4000), MessageOfAddPayment nvarchar(4000),
    Thumb_BackgroundColor nvarchar(255), EnableCheckCodeOfReg int, PayOnlinePlusPoundage int,
    MessageOfInvoice nvarchar(4000), EmailOfInvoice nvarchar(4000)
);
GO
CREATE TABLE My_DeliverItem (
    DeliverID int IDENTITY(1,1) PRIMARY KEY,
    orderID int, deliverDate nvarchar(255), deliverDirection int, handlerName nvarchar(255),
    expressCompany nvarchar(255), expressNumber nvarchar(255), inputer nvarchar(255), remark nvarchar(4000), received int
);
GO
CREATE TABLE My_DeliverType (
    TypeId int IDENTITY(1,1) PRIMARY KEY,
    typeName nvarchar(255), intro nvarchar(4000), isDefault smallint, isDisabled smallint, orderId int, charge money
);
GO
CREATE TABLE My_GuestBook (
    GuestId int IDENTITY(1,1) PRIMARY KEY,
    GuestName nvarchar(20), content ntext, QQ nvarchar(50), Email nvarchar(255), HomePage nvarchar(50),
    LeaveTime datetime, Reply ntext, Gender tinyint, IsPassed tinyint, Face tinyint
);
GO
CREATE TABLE My_Help (
    ArticleID int IDENTITY(1,1) PRIMARY KEY,
    Title nvarchar(255), Inputer nvarchar(20), InputTime datetime, Content ntext
);
GO
CREATE TABLE My_InvoiceItem (
    invoiceID int IDENTITY(1,1) PRIMARY KEY,
    clientID int, userName nvarchar(255), orderID int, invoiceType int, invoiceNum nvarchar(255),
    invoiceTitle nvarchar(255), invoiceContent nvarchar(4000), invoiceDate datetime, totalMoney money,
    drawer nvarchar(255), inputer nvarchar(255), inputTime datetime
);
GO
CREATE TABLE My_Log (
    LogID int IDENTITY(1,1) PRIMARY KEY,
    LogType int, ChannelID int, LogTime datetime, UserName nvarchar(255), UserIP nvarchar(255),
    LogContent nvarchar(4000), ScriptName nvarchar(255), PostString nvarchar(4000)
);
GO
CREATE TABLE My_orders (
    orderId int IDENTITY(1,1) PRIMARY KEY,
    orderNum nvarchar(255), userName nvarchar(255), clientId int, moneyTotal money, moneyGoods money,
    needInvoice smallint, invoiced smallint, remark nvarchar(4000), inputTime datetime,
    contacterName nvarchar(255), address nvarchar(255), zipCode nvarchar(255), mobile nvarchar(255),
    phone nvarchar(255), email nvarchar(255), paymentType smallint, deliverType smallint, status smallint,
    presentExp int, chargeDeliver money, invoiceContent nvarchar(4000), DeliverStatus int, MoneyReceipt money
);
GO
CREATE TABLE My_OrderItems (
    itemId int IDENTITY(1,1) PRIMARY KEY,
    orderId int, productId int, saleType int, priceOriginal money, truePrice money, amount int,
    subTotal money, beginDate nvarchar(255), remark nvarchar(4000), presentExp int, price money
);
GO
CREATE TABLE My_PayPlatform (
    PayPlatformID int IDENTITY(1,1) PRIMARY KEY,
    PayPlatformName nvarchar(50), AccountsID nvarchar(50), MD5 nvarchar(255), Rate float, OrderId int,
    IsDisabled tinyint, IsDefault tinyint
);
GO
CREATE TABLE My_Payment (
    PaymentId int IDENTITY(1,1) PRIMARY KEY,
    userName nvarchar(255), orderId int, paymentNum nvarchar(255), eBankId int, moneyPay money,
    moneyTrue money, payTime nvarchar(255), status int, eBankInfo nvarchar(4000), remark nvarchar(4000)
);
GO
CREATE TABLE My_PaymentType (
    typeId int IDENTITY(1,1) PRIMARY KEY,
    typeName nvarchar(255), intro nvarchar(4000), discount float, isDefault smallint, orderId int, isDisabled smallint
);
GO
CREATE TABLE My_Producers (
    producerId int IDENTITY(1,1) PRIMARY KEY,
    producerName nvarchar(255), producerShortName nvarchar(255), producerPhoto nvarchar(255), birthDay datetime,
    address nvarchar(255), postcode nvarchar(255), phone nvarchar(255), fax nvarchar(255), email nvarchar(255),
    homePage nvarchar(255), producerIntro nvarchar(4000), lastUseTime datetime, passed smallint,
    onTop smallint, isElite smallint, hits int, producerType smallint
);
GO
CREATE TABLE My_Products (
    productId int IDENTITY(1,1) PRIMARY KEY,
    productName nvarchar(255), productNum nvarchar(255), productKindId int, productModel nvarchar(255),
    producerId int, trademarkName nvarchar(255), productIntro nvarchar(4000), productExplain nvarchar(4000),
    productThumb nvarchar(255), productType int, price money, priceOriginal money, priceMember money,
    unit nvarchar(255), onTop int, isElite int, hits int, stocks int, enableSale int, discount float,
    presentExp int, barCode nvarchar(255), productStandard nvarchar(255), presentId int, categoryId int,
    ProductPhoto nvarchar(255), InputTime datetime, isHot smallint, deleted int, inputer nvarchar(255),
    buyTimes int, UpdateTime nvarchar(255), CreateTime nvarchar(255), Keywords nvarchar(255),
    CommentCount int, Weight float, Price_Market money, OrderNum int, AlarmNum int, stars int
);
GO
CREATE TABLE My_ProductKinds (
    ProductKindId int IDENTITY(1,1) PRIMARY KEY,
    ProductKindName nvarchar(255), productKindIntro nvarchar(4000), IsDisabled tinyint, OrderId int
);
GO
CREATE TABLE My_Trademark (
    TrademarkID int IDENTITY(1,1) PRIMARY KEY,
    ChannelID int, ProducerID int, TrademarkName nvarchar(255), TrademarkPhoto nvarchar(255),
    TrademarkIntro nvarchar(4000), TrademarkType int, Passed tinyint, OnTop tinyint, IsElite tinyint, Hits int
);
GO
CREATE TABLE My_Users (
    userid int IDENTITY(1,1) PRIMARY KEY,
    username nvarchar(20), nickname nvarchar(20), userpassword nvarchar(32), realname nvarchar(20),
    groupid int, gender int, question nvarchar(50), answer nvarchar(50), email nvarchar(50), regtime datetime,
    address nvarchar(255), icq nvarchar(50), qq nvarchar(50), yahoo nvarchar(50), msn nvarchar(50),
    islocked int, balance money, userExp int, lastLoginIP nvarchar(15), loginTimes int, lastLoginTime datetime
);
GO
CREATE TABLE My_UserGroup (
    groupId int IDENTITY(1,1) PRIMARY KEY,
    groupName nvarchar(255), groupIntro nvarchar(4000), groupType smallint, arrClassBrowse nvarchar(4000),
    arrClassView nvarchar(4000), arrClassInput nvarchar(4000), groupSetting nvarchar(4000)
);
GO
-- 注册时不需邮件验证的用户归入组 1
INSERT INTO My_UserGroup (groupName, groupIntro, groupType) VALUES (N'注册用户', N'Registered users', 1);
GO
CREATE TABLE My_Vote (
    ID int IDENTITY(1,1) PRIMARY KEY,
    Title ntext, Content ntext, Number ntext, VoteTime datetime, EndTime datetime, VoteType tinyint, IsSelected tinyint
);
GO

-- 站点配置: 开放注册, 不需邮件验证, 一个邮箱可注册多个用户, 允许游客购物。
INSERT INTO My_Config (SiteName, SiteTitle, SiteUrl, InstallDir, LogoUrl, BannerUrl, WebmasterName,
    WebmasterEmail, Copyright, Meta_Keywords, Meta_Description, EnableCountFriendSiteHits, ObjName_FSO,
    AdminDir, ADDir, HitsOfHot, LockIPType, LockIP, EnableUserReg, EmailCheckReg, EnableMultiRegPerEmail,
    UserName_RegDisabled, RegFields_MustFill, EnableCheckCodeOfLogin, PresentExpPerLogin, EmailOfRegCheck,
    MailServer, MailServerUserName, MailServerPassWord, MailDomain, Thumb_DefaultWidth, Thumb_DefaultHeight,
    SearchContent, EnableGuestBuy, PayOnlineProvider, PayOnlineShopID, PayOnlineKey, PayOnlineRate,
    Prefix_PaymentNum, Country, Province, City, PostCode, MessageOfOrderConfirm, EmailOfOrderConfirm,
    MessageOfReceiptMoney, EmailOfReceiptMoney, MessageOfRefund, EmailOfRefund, MessageOfDeliver,
    EmailOfDeliver, DatabaseVersion, MessageOfOrder, MessageOfAddRemit, MessageOfAddIncome,
    MessageOfAddPayment, Thumb_BackgroundColor, EnableCheckCodeOfReg, PayOnlinePlusPoundage,
    MessageOfInvoice, EmailOfInvoice)
VALUES ('MyShop', 'MyShop', 'http://localhost/', '/', 'images/logo.gif', 'images/banner.gif', 'Webmaster',
    'webmaster@localhost', 'Copyright MyShop', 'MyShop', 'MyShop', 0, 'Scripting.FileSystemObject',
    'Admin', 'AD', 100, 0, '', 1, 0, 1,
    'admin|administrator|system|webmaster|guest', '', 0, 0, 'Welcome to MyShop.',
    'localhost', '', '', 'localhost', 120, 90,
    0, 1, 0, '', '', 0,
    'PAY', 'China', '', '', '', 'Your order has been received.', 'Your order has been received.',
    'Your payment has been received.', 'Your payment has been received.', 'Your refund has been made.', 'Your refund has been made.', 'Your order has been shipped.',
    'Your order has been shipped.', 1, 'Thank you for your order.', 'Remittance recorded.', 'Income recorded.',
    'Payment recorded.', '#FFFFFF', 0, 0,
    'Your invoice has been issued.', 'Your invoice has been issued.');
GO

CREATE PROCEDURE My_ProductsQuickSearch
    @type int,
    @deleted nvarchar(20)
AS
SET NOCOUNT ON;
SELECT * FROM My_Products
WHERE deleted = CASE WHEN @deleted = 'true' THEN 1 ELSE 0 END
    AND (@type < 1 OR @type > 11
        OR (@type = 1 AND enableSale = 1) OR (@type = 2 AND enableSale = 0)
        OR (@type = 3 AND productType = 1) OR (@type = 4 AND productType = 2) OR (@type = 5 AND productType = 3)
        OR (@type = 6 AND stocks - OrderNum <= AlarmNum) OR (@type = 7 AND stocks <= AlarmNum)
        OR (@type = 8 AND stocks = 0) OR (@type = 9 AND onTop = 1)
        OR (@type = 10 AND isHot = 1) OR (@type = 11 AND isElite = 1))
ORDER BY CASE WHEN @type = 12 THEN hits ELSE productId END DESC;
GO

CREATE PROCEDURE My_ProductsKeywordsSearch
    @field nvarchar(50),
    @keywords nvarchar(50),
    @deleted nvarchar(20)
AS
SET NOCOUNT ON;
SELECT * FROM My_Products
WHERE deleted = CASE WHEN @deleted = 'true' THEN 1 ELSE 0 END
    AND (CASE @field WHEN 'productname' THEN productName WHEN 'productintro' THEN productIntro
            WHEN 'trademarkname' THEN trademarkName WHEN 'productexplain' THEN productExplain END LIKE '%' + @keywords + '%'
        OR (@field = 'producername' AND producerId IN
            (SELECT producerId FROM My_Producers WHERE producerName LIKE '%' + @keywords + '%'))
        OR (@field = 'productkindname' AND productKindId IN
            (SELECT ProductKindId FROM My_ProductKinds WHERE ProductKindName LIKE '%' + @keywords + '%'))
        OR (@field NOT IN ('productname', 'productintro', 'trademarkname', 'productexplain', 'producername', 'productkindname')
            AND categoryId IN (SELECT categoryId FROM My_ProductCategory WHERE categoryName LIKE '%' + @keywords + '%')))
ORDER BY productId DESC;
GO

CREATE PROCEDURE My_BankrollItemQuickSearch
    @type int
AS
SET NOCOUNT ON;
SELECT * FROM My_BankrollItem
WHERE @type < 1 OR @type > 5
    OR (@type = 1 AND DateDiff(d, dateAndTime, getdate()) < 10)
    OR (@type = 2 AND DateDiff(m, dateAndTime, getdate()) < 1)
    OR (@type = 3 AND income_payout = 1) OR (@type IN (4, 5) AND income_payout = 2)
ORDER BY ItemId DESC;
GO

CREATE PROCEDURE My_BankrollItemKeywordsSearch
    @field nvarchar(50),
    @keywords nvarchar(50)
AS
SET NOCOUNT ON;
SELECT * FROM My_BankrollItem
WHERE (@field = 'bankname' AND bank LIKE '%' + @keywords + '%')
    OR (@field = 'dateandtime' AND DateDiff(d, dateAndTime, CASE WHEN @field = 'dateandtime' THEN @keywords END) = 0)
    OR (@field NOT IN ('bankname', 'dateandtime') AND userName LIKE '%' + @keywords + '%')
ORDER BY ItemId DESC;
GO

CREATE PROCEDURE My_CartQuickSearch
    @type int
AS
SET NOCOUNT ON;
SELECT * FROM My_Cart
WHERE @type < 1 OR @type > 3
    OR (@type = 1 AND DateDiff(d, updateTime, getdate()) = 0)
    OR (@type = 2 AND DateDiff(wk, updateTime, getdate()) = 0)
    OR (@type = 3 AND DateDiff(m, updateTime, getdate()) = 0)
ORDER BY cartId DESC;
GO

CREATE PROCEDURE My_createorder
    @orderNum nvarchar(255),
    @userName nvarchar(255),
    @clientId int,
    @moneyTotal money,
    @moneyGoods money,
    @needInvoice smallint,
    @invoiced smallint,
    @remark nvarchar(4000),
    @inputTime datetime,
    @contacterName nvarchar(255),
    @address nvarchar(255),
    @zipCode nvarchar(255),
    @mobile nvarchar(255),
    @phone nvarchar(255),
    @email nvarchar(255),
    @paymentType smallint,
    @deliverType smallint,
    @status smallint,
    @presentExp int,
    @chargeDeliver money,
    @invoiceContent nvarchar(4000),
    @DeliverStatus int,
    @MoneyReceipt money
AS
SET NOCOUNT ON;
INSERT INTO My_orders (orderNum, userName, clientId, moneyTotal, moneyGoods, needInvoice, invoiced, remark,
    inputTime, contacterName, address, zipCode, mobile, phone, email, paymentType, deliverType, status,
    presentExp, chargeDeliver, invoiceContent, DeliverStatus, MoneyReceipt)
VALUES (@orderNum, @userName, @clientId, @moneyTotal, @moneyGoods, @needInvoice, @invoiced, @remark,
    @inputTime, @contacterName, @address, @zipCode, @mobile, @phone, @email, @paymentType, @deliverType, @status,
    @presentExp, @chargeDeliver, @invoiceContent, @DeliverStatus, @MoneyReceipt);
SELECT @@IDENTITY;
GO

CREATE PROCEDURE My_AddUserExp
    @orderId int
AS
SET NOCOUNT ON;
UPDATE My_Users
SET userExp = COALESCE(userExp, 0) + (SELECT COALESCE(SUM(presentExp), 0) FROM My_OrderItems WHERE orderId = @orderId)
WHERE userid = (SELECT clientId FROM My_orders WHERE orderId = @orderId);
RETURN CASE WHEN @@ROWCOUNT > 0
    THEN (SELECT COALESCE(SUM(presentExp), 0) FROM My_OrderItems WHERE orderId = @orderId) ELSE -1 END;
GO

CREATE PROCEDURE My_GetUserList
AS
SET NOCOUNT ON;
SELECT My_Users.*, My_UserGroup.groupId, My_UserGroup.groupName
FROM My_Users LEFT JOIN My_UserGroup ON My_Users.groupid = My_UserGroup.groupId;
GO

CREATE PROCEDURE My_DeleteUserByUserId
    @userId int
AS
SET NOCOUNT ON;
DELETE FROM My_OrderItems WHERE orderId IN
    (SELECT orderId FROM My_orders WHERE clientId = @userId AND clientId IN (SELECT userid FROM My_Users));
DELETE FROM My_orders WHERE clientId = @userId AND clientId IN (SELECT userid FROM My_Users);
DELETE FROM My_Users WHERE userid = @userId;
RETURN CASE WHEN @@ROWCOUNT > 0 THEN 1 ELSE -1 END;
GO

CREATE PROCEDURE My_createorderItem
    @orderId int,
    @productId nvarchar(50),
    @saleType int,
    @priceOriginal money,
    @truePrice money,
    @amount int,
    @subTotal money,
    @beginDate nvarchar(255),
    @remark nvarchar(4000),
    @presentExp nvarchar(50),
    @price money
AS
SET NOCOUNT ON;
INSERT INTO My_OrderItems (orderId, productId, saleType, priceOriginal, truePrice, amount, subTotal,
    beginDate, remark, presentExp, price)
VALUES (@orderId, @productId, @saleType, @priceOriginal, @truePrice, @amount, @subTotal,
    @beginDate, @remark, @presentExp, @price);
SELECT @@IDENTITY;
GO

CREATE PROCEDURE My_OrderItemQuickSearch
    @type int
AS
SET NOCOUNT ON;
SELECT * FROM My_OrderItems
WHERE @type < 1 OR @type > 3
    OR orderId IN (SELECT orderId FROM My_orders
        WHERE (@type = 1 AND DateDiff(d, inputTime, getdate()) < 1)
            OR (@type = 2 AND DateDiff(wk, inputTime, getdate()) < 1)
            OR (@type = 3 AND DateDiff(m, inputTime, getdate()) < 1))
ORDER BY itemId DESC;
GO

CREATE PROCEDURE My_OrderItemsKeywordsSearch
    @field nvarchar(50),
    @keywords nvarchar(50)
AS
SET NOCOUNT ON;
SELECT * FROM My_OrderItems
WHERE (@field IN ('username', 'contactername', 'inputtime') AND orderId IN (SELECT orderId FROM My_orders
        WHERE (@field = 'username' AND userName LIKE '%' + @keywords + '%')
            OR (@field = 'contactername' AND contacterName LIKE '%' + @keywords + '%')
            OR (@field = 'inputtime' AND DateDiff(d, inputTime, CASE WHEN @field = 'inputtime' THEN @keywords END) = 0)))
    OR (@field NOT IN ('username', 'contactername', 'inputtime')
        AND productId IN (SELECT productId FROM My_Products WHERE productName LIKE '%' + @keywords + '%'))
ORDER BY itemId DESC;
GO

CREATE PROCEDURE My_SaleCount
    @countType int
AS
SET NOCOUNT ON;
SELECT productId, SUM(amount) AS amount, SUM(subTotal) AS subTotal FROM My_OrderItems
WHERE @countType <> 0 OR orderId IN (SELECT orderId FROM My_orders WHERE DeliverStatus = 1)
GROUP BY productId
ORDER BY SUM(amount) DESC;
GO

CREATE PROCEDURE My_SaleCount_QuickSearch
    @type int,
    @countType int
AS
SET NOCOUNT ON;
SELECT productId, SUM(amount) AS amount, SUM(subTotal) AS subTotal FROM My_OrderItems
WHERE (@countType <> 0 AND (@type < 1 OR @type > 3))
    OR orderId IN (SELECT orderId FROM My_orders
        WHERE (@countType <> 0 OR DeliverStatus = 1)
            AND (@type < 1 OR @type > 3
                OR (@type = 1 AND DateDiff(d, inputTime, getdate()) = 0)
                OR (@type = 2 AND DateDiff(wk, inputTime, getdate()) = 0)
                OR (@type = 3 AND DateDiff(m, inputTime, getdate()) = 0)))
GROUP BY productId
ORDER BY SUM(amount) DESC;
GO

CREATE PROCEDURE My_SaleCount_KeywordsSearch
    @field nvarchar(50),
    @keywords nvarchar(50),
    @countType int
AS
SET NOCOUNT ON;
SELECT productId, SUM(amount) AS amount, SUM(subTotal) AS subTotal FROM My_OrderItems
WHERE (@countType <> 0 OR orderId IN (SELECT orderId FROM My_orders WHERE DeliverStatus = 1))
    AND ((@field = 'inputtime' AND orderId IN (SELECT orderId FROM My_orders
            WHERE DateDiff(d, inputTime, CASE WHEN @field = 'inputtime' THEN @keywords END) = 0))
        OR (@field <> 'inputtime' AND productId IN
            (SELECT productId FROM My_Products WHERE productName LIKE '%' + @keywords + '%')))
GROUP BY productId
ORDER BY SUM(amount) DESC;
GO

CREATE PROCEDURE My_InvoiceQuickSearch
    @type int
AS
SET NOCOUNT ON;
SELECT * FROM My_InvoiceItem
WHERE @type < 1 OR @type > 5
    OR (@type = 1 AND DateDiff(d, inputTime, getdate()) < 10)
    OR (@type = 2 AND DateDiff(m, inputTime, getdate()) = 0)
    OR (@type = 3 AND invoiceType = 0) OR (@type = 4 AND invoiceType = 1) OR (@type = 5 AND invoiceType = 2)
ORDER BY invoiceID DESC;
GO

CREATE PROCEDURE My_InvoiceItemKeywordsSearch
    @field nvarchar(50),
    @keywords nvarchar(50)
AS
SET NOCOUNT ON;
SELECT * FROM My_InvoiceItem
WHERE (@field = 'contactername' AND orderID IN
        (SELECT orderId FROM My_orders WHERE contacterName LIKE '%' + @keywords + '%'))
    OR (@field IN ('expresscompany', 'expressnumber', 'handlername') AND orderID IN (SELECT orderID FROM My_DeliverItem
        WHERE CASE @field WHEN 'expresscompany' THEN expressCompany WHEN 'expressnumber' THEN expressNumber
            WHEN 'handlername' THEN handlerName END LIKE '%' + @keywords + '%'))
    OR (@field = 'invoicedate' AND DateDiff(d, CASE WHEN @field = 'invoicedate' THEN @keywords END, invoiceDate) = 0)
    OR (@field NOT IN ('contactername', 'expresscompany', 'expressnumber', 'handlername', 'invoicedate')
        AND userName LIKE '%' + @keywords + '%')
ORDER BY invoiceID DESC;
GO

CREATE PROCEDURE My_DeliverItemQuickSearch
    @type int
AS
SET NOCOUNT ON;
SELECT * FROM My_DeliverItem
WHERE @type < 1 OR @type > 4
    OR (@type = 1 AND DateDiff(d, deliverDate, getdate()) < 10)
    OR (@type = 2 AND DateDiff(m, deliverDate, getdate()) < 1)
    OR (@type = 3 AND deliverDirection = 1) OR (@type = 4 AND deliverDirection = 2)
ORDER BY DeliverID DESC;
GO

CREATE PROCEDURE My_DeliverItemKeywordsSearch
    @field nvarchar(50),
    @keywords nvarchar(50)
AS
SET NOCOUNT ON;
SELECT * FROM My_DeliverItem
WHERE CASE @field WHEN 'expresscompany' THEN expressCompany WHEN 'expressnumber' THEN expressNumber
        WHEN 'handlername' THEN handlerName END LIKE '%' + @keywords + '%'
    OR (@field = 'deliverdate' AND DateDiff(d, CASE WHEN @field = 'deliverdate' THEN @keywords END, deliverDate) = 0)
    OR (@field NOT IN ('expresscompany', 'expressnumber', 'handlername', 'deliverdate') AND orderID IN
        (SELECT orderId FROM My_orders WHERE CASE WHEN @field = 'contactername' THEN contacterName ELSE userName END
            LIKE '%' + @keywords + '%'))
ORDER BY DeliverID DESC;
GO

CREATE PROCEDURE My_ProducerKeywordsSearch
    @field nvarchar(50),
    @keywords nvarchar(50)
AS
SET NOCOUNT ON;
SELECT * FROM My_Producers
WHERE CASE @field WHEN 'producername' THEN producerName WHEN 'producershortname' THEN producerShortName
    WHEN 'producerphoto' THEN producerPhoto WHEN 'address' THEN address WHEN 'postcode' THEN postcode
    WHEN 'phone' THEN phone WHEN 'fax' THEN fax WHEN 'email' THEN email WHEN 'homepage' THEN homePage
    WHEN 'producerintro' THEN producerIntro END LIKE '%' + @keywords + '%'
ORDER BY producerId DESC;
GO

CREATE PROCEDURE My_TrademarkKeywordsSearch
    @field nvarchar(50),
    @keywords nvarchar(50)
AS
SET NOCOUNT ON;
SELECT * FROM My_Trademark
WHERE CASE @field WHEN 'trademarkname' THEN TrademarkName WHEN 'trademarkphoto' THEN TrademarkPhoto
    WHEN 'trademarkintro' THEN TrademarkIntro END LIKE '%' + @keywords + '%'
ORDER BY TrademarkID DESC;
GO

CREATE PROCEDURE My_PayPlatform_SetDefault
    @PayPlatformId int
AS
SET NOCOUNT ON;
UPDATE My_PayPlatform SET IsDefault = CASE WHEN PayPlatformID = @PayPlatformId THEN 1 ELSE 0 END
WHERE @PayPlatformId IN (SELECT PayPlatformID FROM My_PayPlatform);
RETURN CASE WHEN @@ROWCOUNT > 0 THEN 1 ELSE 0 END;
GO

CREATE PROCEDURE My_PayPlatform_SetOrderId
    @PayPlatformId int,
    @OrderId int
AS
SET NOCOUNT ON;
UPDATE My_PayPlatform SET OrderId = @OrderId WHERE PayPlatformID = @PayPlatformId;
RETURN CASE WHEN @@ROWCOUNT > 0 THEN 1 ELSE 0 END;
GO
