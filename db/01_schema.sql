-- The site's database YX as SQL Server holds it: every table, view and stored procedure the
-- code uses. Loaded in name order with 02_seed.sql (settings, admin), 03_priteren.sql (the
-- second database) and 05_templates.sql (page templates). Batches end with a line GO.
CREATE DATABASE YX
GO
USE YX
GO
CREATE TABLE YX_WebInfo (
    YX_ID int IDENTITY(1,1) PRIMARY KEY,
    YX_WebName varchar(100),
    YX_WebUrl varchar(200),
    YX_Edition varchar(20),
    YX_Ratio int DEFAULT (0),
    YX_ShopOpen int DEFAULT (0),
    YX_Rui float DEFAULT (0),
    YX_ComsOpen int DEFAULT (0),
    YX_GuaOpen int DEFAULT (0),
    YX_JackClose int DEFAULT (0),
    YX_Email varchar(100),
    YX_Email_Server varchar(100),
    YX_Email_User varchar(100),
    YX_Email_Pwd varchar(100),
    YX_Send int DEFAULT (0),
    YX_RegMail text,
    YX_BuyMail text,
    YX_SellMail text,
    YX_BBSOpen int DEFAULT (0),
    YX_Top int DEFAULT (0),
    YX_Foot int DEFAULT (0)
)
GO
CREATE TABLE YX_UserParameter (
    YX_ID int IDENTITY(1,1) PRIMARY KEY,
    YX_UserReg int DEFAULT (1),
    YX_UserVer int DEFAULT (1),
    YX_SenderEmail int DEFAULT (0)
)
GO
-- Admins: YX_Pwd is FormsAuthentication.HashPasswordForStoringInConfigFile(password, "md5"), upper-case hex; YX_Diction is 9 flags 0|1 joined by '|'.
CREATE TABLE YX_Manage (
    YX_ID int IDENTITY(1,1) PRIMARY KEY,
    YX_AdminUser varchar(20),
    YX_Pwd varchar(50),
    YX_Diction varchar(50),
    YX_Stat int DEFAULT (0),
    YX_Num int DEFAULT (0),
    YX_LoginTime datetime
)
GO
CREATE TABLE YX_LoginInfo (
    YX_ID int IDENTITY(1,1) PRIMARY KEY,
    YX_AdminUser varchar(50),
    YX_Pwd varchar(50),
    YX_LoginTime datetime,
    YX_LoginIP varchar(50),
    YX_LoginSuccess int DEFAULT (0)
)
GO
-- Column order matters: the login pages read SELECT * by position (0 id, 1 name, 2 rank). YX_UserPassWd is the upper-case hex MD5 of the password.
CREATE TABLE YX_UserInfo (
    YX_UserID int IDENTITY(1,1) PRIMARY KEY,
    YX_User varchar(50),
    YX_UserRank int DEFAULT (1),
    YX_UserPassWd varchar(50),
    YX_NickName varchar(50),
    YX_UserPwdQuestion varchar(100),
    YX_UserAnswer varchar(100),
    YX_UserEmail varchar(100),
    YX_Area varchar(50),
    YX_UserQQ int DEFAULT (0),
    YX_SHE int DEFAULT (0),
    YX_Sf int DEFAULT (0),
    YX_Cs int DEFAULT (0),
    YX_LoginNum int DEFAULT (0),
    YX_LoginTime datetime,
    YX_LoginIP varchar(50),
    YX_RegTime datetime DEFAULT (getdate()),
    YX_Money float DEFAULT (0),
    YX_JF int DEFAULT (0),
    YX_Num int DEFAULT (100),
    YX_Credit int DEFAULT (0),
    YX_BCredit int DEFAULT (0),
    YX_Authentication int DEFAULT (0),
    YX_SfzPic varchar(100),
    YX_UserTName varchar(50),
    YX_User_ICD varchar(50),
    YX_Mobel varchar(50),
    YX_UserAddr varchar(200),
    YX_Sfz varchar(50),
    YX_DJ int DEFAULT (0),
    YX_ProductAddr varchar(50),
    YX_ProductEmail varchar(50),
    YX_ProductCode varchar(50),
    YX_ProductTel varchar(50),
    YX_ProductPerson varchar(50),
    YX_UserBrithday varchar(50),
    YX_UserHttp varchar(100),
    YX_UserMSN varchar(100),
    YX_UserCode varchar(50),
    YX_UserSex int DEFAULT (0),
    YX_UserTel varchar(50),
    photo varchar(100)
)
GO
CREATE TABLE YX_UserRank (
    YX_ID int IDENTITY(1,1) PRIMARY KEY,
    YX_SFSJ int DEFAULT (0)
)
GO
CREATE TABLE YX_ProManger (
    YX_ID int IDENTITY(1,1) PRIMARY KEY,
    YX_UserID int DEFAULT (0),
    YX_UserProName varchar(50),
    YX_UserProTel varchar(50),
    YX_UserProAddress varchar(200),
    YX_UserProPost varchar(50),
    YX_UserProMoble varchar(50)
)
GO
CREATE TABLE YX_BankCard (
    YX_ID int IDENTITY(1,1) PRIMARY KEY,
    YX_BankName varchar(50),
    YX_CardNo varchar(50) UNIQUE,
    YX_Name varchar(50),
    YX_UserID int DEFAULT (0)
)
GO
-- Column order matters: the ChinaBank pages read SELECT * by position (2 key, 3 merchant id). Rows 1 and 2 (YX_UserID 0) are the site's own accounts, the others members'.
CREATE TABLE YX_OnlinePayment (
    YX_ID int IDENTITY(1,1) PRIMARY KEY,
    YX_HankName varchar(50),
    YX_HankUser varchar(100),
    YX_HankXX varchar(100),
    YX_HankOk int DEFAULT (0),
    YX_AdiUser varchar(100),
    YX_UserID int DEFAULT (0),
    YX_CaiFuTongUser varchar(100),
    YX_CaiFuTongKey varchar(100),
    YX_CaiFuTongZH varchar(100)
)
GO
CREATE TABLE YX_RUI (
    YX_ID int IDENTITY(1,1) PRIMARY KEY,
    YX_UserID int DEFAULT (0),
    YX_Money float DEFAULT (0),
    YX_Time datetime DEFAULT (getdate()),
    YX_Start int DEFAULT (0),
    YX_OrderID varchar(50)
)
GO
CREATE TABLE YX_Worth (
    YX_OrderID varchar(50),
    YX_UserID int DEFAULT (0),
    YX_Money float DEFAULT (0),
    YX_Start int DEFAULT (0),
    YX_OrderIDStart int DEFAULT (0)
)
GO
CREATE TABLE YX_Divide (
    YX_Name varchar(50),
    YX_Divide int DEFAULT (0),
    YX_Comparison varchar(50)
)
GO
CREATE TABLE YX_Credit (
    YX_ID int IDENTITY(1,1) PRIMARY KEY,
    YX_Grade varchar(50),
    YX_Point int DEFAULT (0),
    YX_Map varchar(100)
)
GO
CREATE TABLE YX_Area (
    YX_ID int IDENTITY(1,1) PRIMARY KEY,
    YX_AreaName varchar(50),
    YX_ParentID int DEFAULT (0)
)
GO
CREATE TABLE YX_Collection (
    YX_ID int IDENTITY(1,1) PRIMARY KEY,
    YX_CollUser varchar(50),
    YX_CollName varchar(50),
    YX_CollID int DEFAULT (0),
    YX_CollTime datetime DEFAULT (getdate()),
    YX_TypeClass int DEFAULT (0)
)
GO
CREATE TABLE YX_Mark (
    YX_ID int IDENTITY(1,1) PRIMARY KEY,
    YX_UserID int DEFAULT (0),
    YX_ClassID int DEFAULT (0),
    YX_Name varchar(50)
)
GO
CREATE TABLE YX_MailSubscribe (
    YX_ID int IDENTITY(1,1) PRIMARY KEY,
    YX_Mail varchar(100)
)
GO
CREATE TABLE YX_Messages (
    Yx_ID int IDENTITY(1,1) PRIMARY KEY,
    Yx_UserName varchar(50),
    Yx_SendID int DEFAULT (0),
    Yx_GetID int DEFAULT (0),
    Yx_Title varchar(100),
    Yx_Content varchar(2000),
    Yx_Hf int DEFAULT (0),
    Yx_Back varchar(2000),
    Yx_IsRead int DEFAULT (0),
    Yx_Time datetime DEFAULT (getdate())
)
GO
CREATE TABLE YX_LP (
    YX_ID int IDENTITY(1,1) PRIMARY KEY,
    YX_LpName varchar(50),
    YX_LpPic varchar(100),
    YX_LpPrie float DEFAULT (0),
    YX_LpJF int DEFAULT (0),
    YX_LpNum int DEFAULT (0)
)
GO
CREATE TABLE YX_OKJP (
    YX_UserName varchar(50),
    YX_JPPic varchar(50),
    YX_JPName varchar(50),
    YX_JF float DEFAULT (0),
    YX_LpStat int DEFAULT (0)
)
GO
CREATE TABLE YX_Shop (
    YX_ShopID int IDENTITY(1,1) PRIMARY KEY,
    YX_ShopUserID int DEFAULT (0),
    YX_ShopUser varchar(50),
    YX_ShopName varchar(500),
    YX_ShopClass int DEFAULT (0),
    YX_ShopProject varchar(500),
    YX_ShopContent varchar(3000),
    YX_ShopLogo varchar(100),
    YX_Notice varchar(3000),
    YX_ADDisplay int DEFAULT (0),
    YX_ADType int DEFAULT (0),
    YX_ADTitle varchar(40),
    YX_ADTel varchar(60),
    YX_ADText varchar(60),
    YX_BanerContent varchar(1000),
    YX_ShopPinPai int DEFAULT (0),
    YX_ShopTemplate int DEFAULT (0),
    YX_ShopDJ int DEFAULT (0),
    YX_ShopMS int DEFAULT (0),
    YX_DayTime int DEFAULT (0),
    YX_EndTime datetime,
    YX_GuaStart int DEFAULT (0),
    YX_GuaTime datetime,
    YX_ShopFlag int DEFAULT (1),
    YX_ShopTJ int DEFAULT (0),
    YX_CreateShopTime datetime DEFAULT (getdate()),
    YX_ShopDJStart int DEFAULT (0),
    YX_Stat int DEFAULT (0)
)
GO
CREATE TABLE YX_ShopClass (
    YX_ShopClassID int IDENTITY(1,1) PRIMARY KEY,
    YX_ShopName varchar(50),
    YX_ShopOrder int DEFAULT (0),
    YX_UserID int DEFAULT (0)
)
GO
CREATE TABLE YX_ShopTemplate (
    YX_ID int IDENTITY(1,1) PRIMARY KEY,
    YX_ShopTemplateName varchar(50),
    YX_ShopTemplateExc varchar(200),
    YX_ShopTempPic varchar(100),
    YX_CssName varchar(50),
    YX_Default int DEFAULT (0)
)
GO
CREATE TABLE YX_Store (
    YX_ID int IDENTITY(1,1) PRIMARY KEY,
    YX_Name varchar(50),
    YX_Money float DEFAULT (0),
    YX_Num int DEFAULT (0),
    YX_Ordinal int DEFAULT (0)
)
GO
CREATE TABLE YX_Link (
    YX_ID int IDENTITY(1,1) PRIMARY KEY,
    YX_WebName varchar(50),
    YX_Type int DEFAULT (0),
    YX_Url varchar(100),
    YX_Logo varchar(100),
    YX_Ver int DEFAULT (0),
    YX_UserID int DEFAULT (0),
    YX_SetUsername varchar(50),
    YX_LinkUserID int DEFAULT (0)
)
GO
CREATE TABLE YX_Vote (
    YX_ID int IDENTITY(1,1) PRIMARY KEY,
    YX_SellUser int DEFAULT (0),
    YX_MaiUser int DEFAULT (0),
    YX_ProID int DEFAULT (0),
    YX_VoidType int DEFAULT (0),
    YX_VoteContent text,
    YX_HfContent varchar(1000),
    YX_VoteTiem datetime DEFAULT (getdate()),
    YX_VoidHfTime datetime
)
GO
CREATE TABLE YX_TS (
    YX_ID int IDENTITY(1,1) PRIMARY KEY,
    YX_UserID int DEFAULT (0),
    YX_ProID int DEFAULT (0),
    YX_TsUserID int DEFAULT (0),
    YX_TsZt int DEFAULT (0),
    YX_TsJg varchar(50),
    YX_TsContent varchar(1000),
    YX_TsType varchar(50)
)
GO
CREATE TABLE YX_TsType (
    YX_ID int IDENTITY(1,1) PRIMARY KEY,
    YX_Name varchar(50)
)
GO
CREATE TABLE YX_Sell (
    YX_ID int IDENTITY(1,1) PRIMARY KEY,
    YX_UserID int DEFAULT (0),
    YX_ProID int DEFAULT (0),
    YX_SellUserID int DEFAULT (0),
    YX_SellContent varchar(200),
    YX_SellType int DEFAULT (0),
    YX_PjType varchar(50),
    YX_SellDate datetime DEFAULT (getdate()),
    YX_Lxfs varchar(200),
    YX_Fhsj varchar(200),
    YX_Xfcd varchar(200),
    YX_Ddzt varchar(200),
    YX_Thfw varchar(200)
)
GO
-- YX_ID is given by the code (max+1) when a class is added, so it is no IDENTITY.
CREATE TABLE YX_ProductClass (
    YX_ID int NOT NULL PRIMARY KEY,
    YX_ClassName varchar(50),
    YX_ParentID int DEFAULT (0),
    YX_ParentPath varchar(200),
    YX_DePath int DEFAULT (0),
    YX_RootID int DEFAULT (0),
    YX_Child int DEFAULT (0),
    YX_PrevID int DEFAULT (0),
    YX_NextID int DEFAULT (0),
    YX_OrderID int DEFAULT (0),
    YX_PaientCSID int,
    YX_Money float DEFAULT (0),
    YX_KeysWord varchar(200),
    YX_ClassTxt varchar(200),
    YX_Channel int DEFAULT (0)
)
GO
CREATE TABLE YX_Product (
    YX_ID int IDENTITY(1,1) PRIMARY KEY,
    YX_UserID int DEFAULT (0),
    YX_Class int DEFAULT (0),
    YX_ProductName varchar(200),
    YX_ProCon text,
    YX_ProXXCon text,
    YX_YnNum int DEFAULT (0),
    YX_KcNum int DEFAULT (0),
    YX_Py float DEFAULT (0),
    YX_Kd float DEFAULT (0),
    YX_EMS float DEFAULT (0),
    YX_Yb int DEFAULT (0),
    YX_ProYxq int DEFAULT (0),
    YX_Hp int DEFAULT (0),
    YX_Bx int DEFAULT (0),
    YX_Jyfs int DEFAULT (0),
    YX_Yhdyf int DEFAULT (0),
    YX_GmCount int DEFAULT (0),
    YX_ProPrice float DEFAULT (0),
    YX_ProJjfd float DEFAULT (0),
    YX_ShopClassID int DEFAULT (0),
    YX_Spic varchar(200),
    YX_Bpic varchar(200),
    YX_Num int DEFAULT (0),
    YX_Sf int DEFAULT (0),
    YX_Cs int DEFAULT (0),
    YX_ProGmfs int DEFAULT (0),
    YX_ProSxID varchar(200),
    YX_PinPai int DEFAULT (0),
    YX_OpenStart int DEFAULT (0),
    YX_SStart int DEFAULT (0),
    YX_ViewNum int DEFAULT (0),
    YX_XSNum int DEFAULT (0),
    YX_Zt int DEFAULT (0),
    YX_XjSj datetime,
    YX_Wgyy varchar(200),
    YX_XjZt int DEFAULT (0),
    YX_AddTime datetime DEFAULT (getdate()),
    YX_Comity varchar(50),
    YX_SpTj int DEFAULT (0),
    YX_Veri int DEFAULT (1),
    YX_BMa varchar(50),
    YX_ProDw varchar(50),
    YX_ProDZ varchar(200),
    YX_ProWeight float DEFAULT (0),
    YX_Tj int DEFAULT (0),
    YX_TPrice int DEFAULT (0),
    YX_Sm int DEFAULT (0),
    YX_ProSkin int DEFAULT (0)
)
GO
CREATE TABLE YX_BuyProduct (
    YX_ID int IDENTITY(1,1) PRIMARY KEY,
    YX_UserID int DEFAULT (0),
    YX_Class int DEFAULT (0),
    YX_ProductName varchar(200),
    YX_OpenStart int DEFAULT (0),
    YX_ProSxID varchar(200),
    YX_ProSkin int DEFAULT (0),
    YX_PinPai int DEFAULT (0),
    YX_Spic varchar(200),
    YX_ProCon text,
    YX_KcNum int DEFAULT (0),
    YX_ProYxq int DEFAULT (0),
    YX_Sf int DEFAULT (0),
    YX_Cs int DEFAULT (0),
    YX_Yb int DEFAULT (0),
    YX_Zt int DEFAULT (0),
    YX_ProPrice float DEFAULT (0),
    YX_ViewNum int DEFAULT (0),
    YX_SStart int DEFAULT (0),
    YX_AddTime datetime DEFAULT (getdate())
)
GO
CREATE TABLE YX_Prosx (
    YX_ID int IDENTITY(1,1) PRIMARY KEY,
    YX_ParentID int DEFAULT (0),
    YX_ClassID int DEFAULT (0),
    YX_Name varchar(50),
    YX_Check int DEFAULT (0)
)
GO
CREATE TABLE YX_PinPai (
    YX_ID int IDENTITY(1,1) PRIMARY KEY,
    YX_PinPaiName varchar(50),
    YX_ClassID varchar(200),
    YX_PinPaiPic varchar(100)
)
GO
CREATE TABLE YX_ProSkin (
    YX_ID int IDENTITY(1,1) PRIMARY KEY,
    YX_SkinName varchar(50),
    YX_SkinContent varchar(50),
    YX_Default int DEFAULT (0)
)
GO
CREATE TABLE YX_Commend (
    YX_UserID int DEFAULT (0),
    YX_ProductID int DEFAULT (0),
    YX_ClassID int DEFAULT (0),
    YX_Days int DEFAULT (0),
    YX_Name varchar(50),
    YX_Price float DEFAULT (0),
    YX_Special varchar(200)
)
GO
CREATE TABLE YX_PingLun (
    YX_ID int IDENTITY(1,1) PRIMARY KEY,
    Yx_UserName varchar(50),
    Yx_Email varchar(50),
    Yx_Number varchar(10),
    Yx_Content varchar(500),
    YX_MID varchar(10),
    Yx_ProName varchar(50),
    Yx_Reply varchar(500),
    Yx_Time datetime DEFAULT (getdate())
)
GO
CREATE TABLE QueHuo (
    ProclassClass1 varchar(50),
    ProName1 varchar(100),
    ProclassClass2 varchar(50),
    ProName2 varchar(100),
    ProclassClass3 varchar(50),
    ProName3 varchar(100),
    ProclassClass4 varchar(50),
    ProName4 varchar(100),
    ProclassClass5 varchar(50),
    ProName5 varchar(100),
    PresonName varchar(50),
    Tel varchar(50),
    email varchar(50)
)
GO
CREATE TABLE TanGou (
    ProInfo varchar(50),
    Plany_Num int DEFAULT (0),
    Plany_Price varchar(50),
    ComPany_Name varchar(50),
    ComPany_Person varchar(50),
    ComPany_Email varchar(50),
    ComPany_Tel varchar(50),
    ComPany_Post varchar(50),
    ComPany_ddr varchar(50),
    Content varchar(500),
    Pro_ID int DEFAULT (0)
)
GO
CREATE TABLE YX_OrderForm (
    YX_ID int IDENTITY(1,1) PRIMARY KEY,
    YX_OrderFormID varchar(50),
    YX_ProID int DEFAULT (0),
    YX_ProName varchar(50),
    YX_UserID int DEFAULT (0),
    YX_ReUserID int DEFAULT (0),
    YX_OrderUser varchar(50),
    YX_SumPrice varchar(50),
    YX_SumCount int DEFAULT (0),
    YX_OrderDate datetime DEFAULT (getdate()),
    YX_RGoodsUser varchar(50),
    YX_UserProMoble varchar(50),
    YX_RGoodsTel varchar(50),
    YX_RGoodsAddr varchar(200),
    YX_RGoodsCode varchar(50),
    YX_RGoodsEmail varchar(50),
    YX_RGoodsFY varchar(200),
    YX_DGoodsType varchar(50),
    YX_DGoodsPrice float DEFAULT (0),
    YX_PaymentType varchar(50),
    YX_PaymentPrice float DEFAULT (0),
    YX_Ok int DEFAULT (0),
    YX_OrderDis int DEFAULT (0),
    YX_OrderStart int DEFAULT (0),
    YX_IsPj int DEFAULT (0),
    YX_IsPj2 int DEFAULT (0),
    YX_ZfType int DEFAULT (0),
    YX_ZfbOrderID varchar(50),
    YX_SumWB float DEFAULT (0)
)
GO
CREATE TABLE YX_Shoping (
    YX_OrderID varchar(50),
    YX_User varchar(50),
    YX_ProBianMa varchar(50),
    YX_ProName varchar(50),
    YX_ProID int DEFAULT (0),
    YX_OrderProNum int DEFAULT (0),
    YX_Price float DEFAULT (0),
    YX_ShopPrice float DEFAULT (0),
    YX_OrderAddtime datetime DEFAULT (getdate())
)
GO
CREATE TABLE YX_PaiPai (
    YX_OrderFormID varchar(200),
    YX_ProID int DEFAULT (0),
    YX_ProName varchar(50),
    YX_UserID int DEFAULT (0),
    YX_ReUserID int DEFAULT (0),
    YX_ReUserCj float DEFAULT (0),
    YX_SumCount int DEFAULT (0),
    YX_OrderStart int DEFAULT (0),
    YX_AddDate datetime DEFAULT (getdate()),
    YX_RGoodsUser varchar(50),
    YX_UserProMoble varchar(50),
    YX_RGoodsTel varchar(50),
    YX_RGoodsAddr varchar(200),
    YX_RGoodsCode varchar(50),
    YX_DGoodsType varchar(50),
    YX_DGoodsPrice float DEFAULT (0),
    YX_EndDate datetime
)
GO
CREATE TABLE YX_PostForm (
    YX_OrderID nvarchar(50),
    YX_Fhsj datetime,
    YX_Dhsj datetime,
    YX_Ydgs varchar(50),
    YX_Lxfs varchar(50)
)
GO
CREATE TABLE YX_Matches (
    YX_ID int IDENTITY(1,1) PRIMARY KEY,
    YX_DowryType varchar(50),
    YX_QdWeight float DEFAULT (0),
    YX_Qdprice float DEFAULT (0),
    YX_XFDW float DEFAULT (0)
)
GO
-- YX_ChannelType (1 internal), YX_ChannelOpen (1 open) and YX_TemplateType feed admin/channel's list helpers.
CREATE TABLE YX_Channel (
    YX_ID int IDENTITY(1,1) PRIMARY KEY,
    YX_ChannelName varchar(50),
    YX_ChannelDir varchar(50),
    YX_ChannelMode int DEFAULT (1),
    YX_ChannelType int DEFAULT (1),
    YX_ChannelOpen int DEFAULT (1),
    YX_TemplateType int DEFAULT (0)
)
GO
CREATE TABLE YX_Article_CMSClass (
    YX_ID int IDENTITY(1,1) PRIMARY KEY,
    YX_ClassName varchar(50),
    YX_ParentID int DEFAULT (0),
    YX_ParentPath varchar(200),
    YX_DePath int DEFAULT (0),
    YX_RootID int DEFAULT (0),
    YX_Child int DEFAULT (0),
    YX_PrevID int DEFAULT (0),
    YX_NextID int DEFAULT (0),
    YX_OrderID int DEFAULT (0),
    YX_ChannelClass int DEFAULT (0),
    YX_KeyWords varchar(200),
    YX_PageContent text,
    YX_PageType int DEFAULT (0)
)
GO
CREATE TABLE YX_CMSArticle (
    YX_ID int IDENTITY(1,1) PRIMARY KEY,
    YX_NewsTitle varchar(200),
    YX_Content text,
    YX_Addtime datetime DEFAULT (getdate()),
    YX_ViewNum int DEFAULT (0),
    YX_NewsClass int DEFAULT (0),
    YX_ChannelID int DEFAULT (0),
    YX_NewsSH int DEFAULT (0),
    Default_Html int DEFAULT (0),
    YX_PicUrl varchar(200),
    YX_ShowPic int DEFAULT (0),
    YX_Stat1 int DEFAULT (0),
    YX_Stat2 int DEFAULT (0),
    YX_Stat3 int DEFAULT (0)
)
GO
CREATE TABLE YX_News (
    YX_ID int IDENTITY(1,1) PRIMARY KEY,
    YX_NewsTitle varchar(200),
    YX_Content text,
    YX_Addtime datetime DEFAULT (getdate()),
    YX_ViewNum int DEFAULT (0)
)
GO
CREATE TABLE YX_NewsClass (
    YX_ID int IDENTITY(1,1) PRIMARY KEY,
    YX_ClassName varchar(50),
    YX_ParentID int DEFAULT (0),
    YX_DePath int DEFAULT (0),
    YX_RootID int DEFAULT (0),
    YX_OrderID int DEFAULT (0)
)
GO
CREATE TABLE YX_WebHelp (
    YX_ID int IDENTITY(1,1) PRIMARY KEY,
    YX_TypeID int DEFAULT (0),
    YX_Disply int DEFAULT (0),
    YX_TitleHelp varchar(50),
    YX_TitleContent text,
    YX_Addtime datetime DEFAULT (getdate()),
    YX_Write_Prson varchar(50)
)
GO
CREATE TABLE YX_LY (
    YX_ID int IDENTITY(1,1) PRIMARY KEY,
    YX_LyTime datetime DEFAULT (getdate()),
    YX_LyHF int DEFAULT (0),
    YX_LyXS int DEFAULT (0),
    YX_HFProson varchar(50),
    YX_HFContent varchar(200),
    YX_HFTime datetime
)
GO
CREATE TABLE YX_Inves (
    YX_ID int IDENTITY(1,1) PRIMARY KEY,
    YX_InvesName varchar(50),
    YX_OkNum int DEFAULT (0)
)
GO
CREATE TABLE YX_Ad (
    YX_ID int IDENTITY(1,1) PRIMARY KEY,
    YX_AdType int DEFAULT (0),
    YX_AdName varchar(500),
    YX_AdUrl varchar(500),
    YX_AdExp varchar(100),
    YX_AdWidth int DEFAULT (0),
    YX_AdHeight int DEFAULT (0),
    YX_AdAddr varchar(2000),
    YX_AdBz varchar(200),
    YX_Addtime datetime DEFAULT (getdate())
)
GO
CREATE TABLE YX_QQ (
    Yx_ID int IDENTITY(1,1) PRIMARY KEY,
    Yx_QQ varchar(50),
    Yx_Title varchar(50),
    Yx_Tel varchar(50),
    Yx_Email varchar(50)
)
GO
CREATE TABLE YX_MSN (
    YX_ID int IDENTITY(1,1) PRIMARY KEY,
    YX_MSNID varchar(50),
    YX_Name varchar(50),
    YX_Exc varchar(50)
)
GO
CREATE TABLE YX_MYT (
    YX_ID int IDENTITY(1,1) PRIMARY KEY,
    YX_MYTID varchar(50),
    YX_MYTName varchar(50),
    YX_MYTExe varchar(50)
)
GO
CREATE TABLE YX_Template (
    YX_ID int IDENTITY(1,1) PRIMARY KEY,
    YX_Template_Name varchar(50),
    YX_Template_Dir varchar(50),
    YX_Template_Desc varchar(50),
    YX_Template_SelectedFlag int DEFAULT (0)
)
GO
-- Page templates (GetAllTag by YX_CMSModelName and YX_TemplateType = YX_Template.YX_ID). Column order matters: admin YX_SitModel reads SELECT * by position (2 name, 3 type, 5 content).
CREATE TABLE YX_CMSModel (
    YX_ID int IDENTITY(1,1) PRIMARY KEY,
    YX_TemplateType int DEFAULT (0),
    YX_CMSModelName varchar(50),
    YX_CMSType varchar(50),
    YX_CMSSM varchar(50),
    YX_CMSContent text,
    ChannelID int DEFAULT (0)
)
GO
CREATE TABLE YX_ModCMS (
    YX_ID int IDENTITY(1,1) PRIMARY KEY,
    YX_ModCMSName varchar(100),
    YX_ModCMSSM varchar(50),
    YX_ModCMSCode text,
    YX_TemplateType int DEFAULT (0),
    ChannelType int DEFAULT (0)
)
GO
CREATE TABLE YX_CMS (
    YX_ID int IDENTITY(1,1) PRIMARY KEY,
    YX_CMS_Name varchar(50),
    YX_CMS_Code text,
    YX_CMS_SM varchar(5000),
    YX_CMS_Type varchar(50),
    YX_TemplateType int DEFAULT (0),
    ChannelType int DEFAULT (0)
)
GO
CREATE TABLE YX_CMSCSS (
    YX_ID int IDENTITY(1,1) PRIMARY KEY,
    YX_TemplateType int DEFAULT (0)
)
GO
CREATE TABLE YX_PageType (
    Page_Type varchar(50),
    Page_TypeValue varchar(50)
)
GO
-- Template tags; column order matters: YX_labe/Yx_labeadd reads SELECT * by position (0 id, 1 name).
CREATE TABLE YX_LabeWrite (
    YX_ID int IDENTITY(1,1) PRIMARY KEY,
    YX_Name varchar(50),
    YX_Type int DEFAULT (0),
    YX_Value varchar(100)
)
GO
CREATE TABLE YX_LabeViwe (
    YX_ID int IDENTITY(1,1) PRIMARY KEY,
    YX_Name varchar(50),
    YX_Value varchar(200),
    YX_Tpye int DEFAULT (0),
    YX_BigID int DEFAULT (0),
    YX_ParetID int DEFAULT (0)
)
GO
-- Forum tables (prefix dnt_), written by member registration/login and the forum stand-in.
CREATE TABLE dnt_users (
    uid int IDENTITY(1,1) PRIMARY KEY,
    username varchar(50),
    password varchar(50),
    groupid int DEFAULT (10),
    regip varchar(50),
    oltime int DEFAULT (0),
    email varchar(50),
    sigstatus int DEFAULT (0),
    pmsound varchar(50),
    showemail int DEFAULT (0),
    newsletter int DEFAULT (0),
    newpm int DEFAULT (0),
    newpmcount int DEFAULT (0),
    onlinestate int DEFAULT (0),
    lastvisit datetime,
    lastip varchar(50),
    credits int DEFAULT (0),
    posts int DEFAULT (0),
    digestposts int DEFAULT (0)
)
GO
CREATE TABLE dnt_userfields (
    uid int NOT NULL PRIMARY KEY
)
GO
CREATE TABLE dnt_statistics (
    totalusers int DEFAULT (0),
    lastusername varchar(50),
    lastuserid int DEFAULT (0),
    highestonlineusercount int DEFAULT (0),
    highestonlineusertime datetime
)
GO
CREATE TABLE dnt_online (
    userid int DEFAULT (0),
    username varchar(50),
    groupid int DEFAULT (0),
    ip varchar(50),
    action int DEFAULT (0),
    forumid int DEFAULT (0),
    lastupdatetime datetime
)
GO
CREATE TABLE dnt_failedlogins (
    ip varchar(50),
    errcount int DEFAULT (0),
    lastupdate datetime
)
GO
-- Views the member centre pages through (VipUser/leavingmsg_seller): questions on products,
-- questions on buy offers, messages to shops; filtered there on yx_selluser and yx_voidtype.
CREATE VIEW YX_Viewvote AS
select v.YX_ID, v.YX_SellUser, v.YX_MaiUser, v.YX_ProID, v.YX_VoidType, v.YX_VoteContent, v.YX_VoteTiem, v.YX_HfContent, v.YX_VoidHfTime, p.YX_ProductName, u.YX_User
from YX_Vote as v inner join YX_Product as p on v.YX_ProID = p.YX_ID inner join YX_UserInfo as u on v.YX_MaiUser = u.YX_UserID
GO
CREATE VIEW YX_ViewBuyvote AS
select v.YX_ID, v.YX_SellUser, v.YX_MaiUser, v.YX_ProID, v.YX_VoidType, v.YX_VoteContent, v.YX_VoteTiem, v.YX_HfContent, v.YX_VoidHfTime, b.YX_ProductName, u.YX_User
from YX_Vote as v inner join YX_BuyProduct as b on v.YX_ProID = b.YX_ID inner join YX_UserInfo as u on v.YX_MaiUser = u.YX_UserID
GO
CREATE VIEW YX_viewshopvote AS
select v.YX_ID, v.YX_SellUser, v.YX_MaiUser, v.YX_ProID, v.YX_VoidType, v.YX_VoteContent, v.YX_VoteTiem, v.YX_HfContent, v.YX_VoidHfTime, u.YX_User
from YX_Vote as v inner join YX_UserInfo as u on v.YX_MaiUser = u.YX_UserID
GO
-- VipUser/YX_ShopBasis: saves the shop's base data; a member's first save opens the shop
-- (the row is added with the member's name) and makes the member a shop member (rank 2).
CREATE PROCEDURE UpdateShopbase
@YX_ShopName varchar(500),
@YX_ShopClass int,
@YX_ShopProject varchar(500),
@YX_ShopContent varchar(3000),
@YX_SHOPUserID int,
@YX_SHOPPinPai int
AS
BEGIN
SET NOCOUNT ON
DECLARE @n int
DECLARE @user varchar(50)
SET @n = (select count(*) from YX_Shop where YX_ShopUserID = @YX_SHOPUserID)
SET @user = (select YX_User from YX_UserInfo where YX_UserID = @YX_SHOPUserID)
IF @n > 0
update YX_Shop set YX_ShopName = @YX_ShopName, YX_ShopClass = @YX_ShopClass, YX_ShopProject = @YX_ShopProject, YX_ShopContent = @YX_ShopContent, YX_ShopPinPai = @YX_SHOPPinPai where YX_ShopUserID = @YX_SHOPUserID
ELSE
insert into YX_Shop (YX_ShopUserID, YX_ShopUser, YX_ShopName, YX_ShopClass, YX_ShopProject, YX_ShopContent, YX_ShopPinPai) values (@YX_SHOPUserID, @user, @YX_ShopName, @YX_ShopClass, @YX_ShopProject, @YX_ShopContent, @YX_SHOPPinPai)
update YX_UserInfo set YX_UserRank = 2 where YX_UserID = @YX_SHOPUserID
END
GO
-- The same with a new shop logo (no brand).
CREATE PROCEDURE Pro_UpdateShopbase_pic
@YX_ShopName varchar(50),
@YX_Shoppic varchar(50),
@YX_ShopClass int,
@YX_ShopProject varchar(60),
@YX_ShopContent varchar(3000),
@YX_SHOPUserID int,
@YX_SHOPPinPai int
AS
BEGIN
SET NOCOUNT ON
DECLARE @n int
DECLARE @user varchar(50)
SET @n = (select count(*) from YX_Shop where YX_ShopUserID = @YX_SHOPUserID)
SET @user = (select YX_User from YX_UserInfo where YX_UserID = @YX_SHOPUserID)
IF @n > 0
update YX_Shop set YX_ShopName = @YX_ShopName, YX_ShopLogo = @YX_Shoppic, YX_ShopClass = @YX_ShopClass, YX_ShopProject = @YX_ShopProject, YX_ShopContent = @YX_ShopContent, YX_ShopPinPai = @YX_SHOPPinPai where YX_ShopUserID = @YX_SHOPUserID
ELSE
insert into YX_Shop (YX_ShopUserID, YX_ShopUser, YX_ShopName, YX_ShopLogo, YX_ShopClass, YX_ShopProject, YX_ShopContent, YX_ShopPinPai) values (@YX_SHOPUserID, @user, @YX_ShopName, @YX_Shoppic, @YX_ShopClass, @YX_ShopProject, @YX_ShopContent, @YX_SHOPPinPai)
update YX_UserInfo set YX_UserRank = 2 where YX_UserID = @YX_SHOPUserID
END
GO
-- ShowSql (also called as showsql): runs the select text it is given and returns its rows.
CREATE PROCEDURE ShowSql
@str varchar(8000)
AS
BEGIN
SET NOCOUNT ON
exec(@str)
END
GO
-- showShop: the messages left in a shop (newest first).
CREATE PROCEDURE ShowVote
@Uid int
AS
BEGIN
SET NOCOUNT ON
select YX_ID, YX_MaiUser, YX_VoteContent, YX_VoteTiem, YX_HfContent, YX_VoidHfTime from YX_Vote where YX_SellUser = @Uid and YX_VoidType = 0 order by YX_ID desc
END
GO
-- showShop: the shop's own product classes (id, name).
CREATE PROCEDURE Pro_ShopProClass
@Uid int
AS
BEGIN
SET NOCOUNT ON
select YX_ShopClassID, YX_ShopName from YX_ShopClass where YX_UserID = @Uid order by YX_ShopOrder, YX_ShopClassID
END
GO
-- showShop: the shop's links to other shops (id, shop name, the other shop's member name).
CREATE PROCEDURE Proc_ShopLink
@Uid int
AS
BEGIN
SET NOCOUNT ON
select YX_ID, YX_WebName, YX_SetUsername from YX_Link where YX_UserID = @Uid order by YX_ID
END
GO
-- admin/Default: the channels of the selected template set (id first, then name) for the menu.
CREATE PROCEDURE GetMentList
@TempID int
AS
BEGIN
SET NOCOUNT ON
select YX_ID, YX_ChannelName from YX_Channel where YX_TemplateType = @TempID order by YX_ID
END
GO
-- admin/YX_Product/add: deletes a product class that has no sub-classes, unlinking it from its
-- siblings, its parent's child count and the order of its tree.
CREATE PROCEDURE Pro_deleteProclass
@id int
AS
BEGIN
SET NOCOUNT ON
DECLARE @ParentID int
DECLARE @PrevID int
DECLARE @NextID int
DECLARE @RootID int
DECLARE @OrderID int
SET @ParentID = (select YX_ParentID from YX_ProductClass where YX_ID = @id)
SET @PrevID = (select YX_PrevID from YX_ProductClass where YX_ID = @id)
SET @NextID = (select YX_NextID from YX_ProductClass where YX_ID = @id)
SET @RootID = (select YX_RootID from YX_ProductClass where YX_ID = @id)
SET @OrderID = (select YX_OrderID from YX_ProductClass where YX_ID = @id)
IF @ParentID > 0
update YX_ProductClass set YX_Child = YX_Child - 1 where YX_ID = @ParentID
IF @PrevID > 0
update YX_ProductClass set YX_NextID = @NextID where YX_ID = @PrevID
IF @NextID > 0
update YX_ProductClass set YX_PrevID = @PrevID where YX_ID = @NextID
delete from YX_ProductClass where YX_ID = @id
update YX_ProductClass set YX_OrderID = YX_OrderID - 1 where YX_RootID = @RootID and YX_OrderID > @OrderID
END
GO
