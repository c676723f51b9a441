-- The rows a fresh site needs to run: the settings row, the member settings, one admin, the
-- selected template set, the default shop template, the member level 0 (members without a shop),
-- the site's two payment accounts and the forum's statistics row. Page templates: 05_templates.sql.
USE YX
GO
-- Site settings. yx_weburl is the site's address with the trailing slash (Application_Start
-- compares yx_weburl + "admin/YX_AdminWeb.aspx"). The switches YX_ShopOpen and YX_ComsOpen are on
-- at 0. YX_GuaOpen is what the order page (VipUser/Pay_state_info) offers: 0 only 官方担保 (the site's
-- escrow from the balance), 1 the product's own way (the seller's 支付宝, 网银在线 or 财付通 account)
-- beside 官方担保, 2 the product's own way alone. The forum (YX_BBSOpen) is off at 0; YX_Send 0 sends
-- no mail on registration. YX_Top/YX_Foot name the YX_ModCMS rows of the member centre's header and footer
-- (set by 05_templates.sql).
SET IDENTITY_INSERT YX_WebInfo ON
GO
INSERT INTO YX_WebInfo (YX_ID, YX_WebName, YX_WebUrl, YX_Edition, YX_Ratio, YX_ShopOpen, YX_Rui, YX_ComsOpen, YX_GuaOpen, YX_JackClose, YX_Email, YX_Email_Server, YX_Email_User, YX_Email_Pwd, YX_Send, YX_RegMail, YX_BuyMail, YX_SellMail, YX_BBSOpen, YX_Top, YX_Foot) VALUES (1, N'网上商城', N'http://127.0.0.1:8080/', N'V2008_2.2', 5, 0, 100, 0, 1, 0, N'shop@example.com', N'127.0.0.1', N'shop@example.com', N'', 0, N'', N'', N'', 0, 0, 0)
GO
SET IDENTITY_INSERT YX_WebInfo OFF
GO
-- Member settings: registration open (YX_UserReg 1), new members approved at once (YX_UserVer 1
-- goes into YX_UserInfo.YX_SHE), no mail to new members (YX_SenderEmail 0).
SET IDENTITY_INSERT YX_UserParameter ON
GO
INSERT INTO YX_UserParameter (YX_ID, YX_UserReg, YX_UserVer, YX_SenderEmail) VALUES (1, 1, 1, 0)
GO
SET IDENTITY_INSERT YX_UserParameter OFF
GO
-- The admin: login admin, password admin888. admin/Index stores and compares
-- FormsAuthentication.HashPasswordForStoringInConfigFile(password, "md5"): the upper-case hex MD5,
-- here MD5("admin888"). YX_Diction: all 9 permissions; YX_Stat 0 = may log in.
SET IDENTITY_INSERT YX_Manage ON
GO
INSERT INTO YX_Manage (YX_ID, YX_AdminUser, YX_Pwd, YX_Diction, YX_Stat, YX_Num) VALUES (1, N'admin', N'7FEF6171469E80D32C0559F88B377245', N'1|1|1|1|1|1|1|1|1', 0, 0)
GO
SET IDENTITY_INSERT YX_Manage OFF
GO
-- The selected template set (skin folder Skin/default/); its id is the YX_TemplateType of the
-- template rows.
SET IDENTITY_INSERT YX_Template ON
GO
INSERT INTO YX_Template (YX_ID, YX_Template_Name, YX_Template_Dir, YX_Template_Desc, YX_Template_SelectedFlag) VALUES (1, N'默认模板', N'default', N'默认模板', 1)
GO
SET IDENTITY_INSERT YX_Template OFF
GO
-- The default shop template (showShop falls back to YX_Default = 1 for shops without one).
SET IDENTITY_INSERT YX_ShopTemplate ON
GO
INSERT INTO YX_ShopTemplate (YX_ID, YX_ShopTemplateName, YX_ShopTemplateExc, YX_ShopTempPic, YX_CssName, YX_Default) VALUES (1, N'默认风格', N'', N'YX_Image/ShopTemplate/preview1.gif', N'default', 1)
GO
SET IDENTITY_INSERT YX_ShopTemplate OFF
GO
-- Member level 0: members without a shop (YX_Shop.YX_ShopDJ 0) may list YX_Num products.
SET IDENTITY_INSERT YX_Store ON
GO
INSERT INTO YX_Store (YX_ID, YX_Name, YX_Money, YX_Num, YX_Ordinal) VALUES (0, N'注册会员', 0, 100, 0)
GO
SET IDENTITY_INSERT YX_Store OFF
GO
-- The site's own payment accounts, edited in admin/YX_OnlineHK: 1 Alipay, 2 online bank
-- (ChinaBank: YX_HankUser the key, YX_HankXX the merchant id). Off (YX_HankOk 0) until set.
SET IDENTITY_INSERT YX_OnlinePayment ON
GO
INSERT INTO YX_OnlinePayment (YX_ID, YX_HankName, YX_HankUser, YX_HankXX, YX_HankOk, YX_AdiUser, YX_UserID, YX_CaiFuTongUser, YX_CaiFuTongKey, YX_CaiFuTongZH) VALUES (1, N'支付宝', N'', N'', 0, N'', 0, N'', N'', N'')
GO
INSERT INTO YX_OnlinePayment (YX_ID, YX_HankName, YX_HankUser, YX_HankXX, YX_HankOk, YX_AdiUser, YX_UserID, YX_CaiFuTongUser, YX_CaiFuTongKey, YX_CaiFuTongZH) VALUES (2, N'网银在线', N'', N'', 0, N'', 0, N'', N'', N'')
GO
SET IDENTITY_INSERT YX_OnlinePayment OFF
GO
-- The forum's statistics row (registration updates it).
INSERT INTO dnt_statistics (totalusers, lastusername, lastuserid, highestonlineusercount) VALUES (0, N'', 0, 0)
GO
