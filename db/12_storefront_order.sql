-- 会员登录、购物与订单页面的模板（Yx_VipLogin、Login_Stat、Basket、Basket_cj、ShoppingCart、OrderOk、OkOrderSave、orderSearch）
USE YX
GO

-- 会员登录 Yx_VipLogin.aspx：GetAllTag("VipLogin")；表单交给 login.aspx（类 login）处理
INSERT INTO YX_CMSModel (YX_CMSModelName, YX_CMSType, YX_CMSSM, YX_CMSContent, YX_TemplateType, ChannelID)
SELECT N'VipLogin', N'0', N'会员登录', N'<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>{$Hope_Context$}{$Hope_Brand$}{$Hope_Type$}{$Hope_Title$}</title>
</head>
<body>
<h1>会员登录</h1>
<form action="{$Hope_SitUrl$}login.aspx" method="post">
用户名：<input name="Yx_vipName" type="text"><br>
密　码：<input name="Yx_vipPassword" type="password"><br>
<input type="submit" value="登录">
</form>
</body>
</html>', YX_ID, 0
FROM YX_Template WHERE YX_ID = (SELECT MIN(YX_ID) FROM YX_Template WHERE YX_Template_SelectedFlag = 1)
GO

-- 登录状态 Login_Stat.aspx：YX_ModCms 模块 {$Hope_Login$}（未登录）与 {$Hope_LoginOk$}（已登录，{$Hope_SiteUser$} 为会员名）
INSERT INTO YX_ModCMS (YX_ModCMSName, YX_ModCMSSM, YX_ModCMSCode, YX_TemplateType, ChannelType)
SELECT N'{$Hope_Login$}', N'会员登录框', N'<form action="{$Hope_SitUrl$}login.aspx" method="post" target="_top">
用户名：<input name="Yx_vipName" type="text" size="10"> 密码：<input name="Yx_vipPassword" type="password" size="10">
<input type="submit" value="登录"> <a href="{$Hope_SitUrl$}VipUser/VipReg.aspx" target="_top">注册</a>
</form>', YX_ID, 0
FROM YX_Template WHERE YX_ID = (SELECT MIN(YX_ID) FROM YX_Template WHERE YX_Template_SelectedFlag = 1)
GO
INSERT INTO YX_ModCMS (YX_ModCMSName, YX_ModCMSSM, YX_ModCMSCode, YX_TemplateType, ChannelType)
SELECT N'{$Hope_LoginOk$}', N'会员登录后', N'欢迎您，{$Hope_SiteUser$}！
<a href="{$Hope_SitUrl$}VipUser/Managevip_index.aspx" target="_top">会员中心</a>
<a href="{$Hope_SitUrl$}Default.aspx?Flag=LoginOut" target="_top">退出登录</a>', YX_ID, 0
FROM YX_Template WHERE YX_ID = (SELECT MIN(YX_ID) FROM YX_Template WHERE YX_Template_SelectedFlag = 1)
GO

-- 一口价购买 Basket.aspx?YX_ID=：GetAllTag("Basket")；表单交给 BasketNext.aspx 下单
-- （{$yx_basket_shdz$} 带收货地址各栏、news 与隐藏的 yx_id；{$yx_basket_yhfs$} 带 yx_yhdyf 与 yhfs）
INSERT INTO YX_CMSModel (YX_CMSModelName, YX_CMSType, YX_CMSSM, YX_CMSContent, YX_TemplateType, ChannelID)
SELECT N'Basket', N'0', N'确认购买', N'<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>{$Hope_Context$}{$Hope_Brand$}{$Hope_Type$}{$Hope_Title$}</title>
</head>
<body>
<h1>确认购买</h1>
<form action="{$Hope_SitUrl$}BasketNext.aspx" method="post">
<table>
<tr><td>商品名称：</td><td>{$yx_basket_proname$}</td></tr>
<tr><td>卖家：</td><td>{$yx_basket_buy$}</td></tr>
<tr><td>单价：</td><td>{$yx_basket_price$}元</td></tr>
<tr><td>购买数量：</td><td><input name="dwnum" type="text" value="1" size="5">（{$yx_basket_gmxz$}，最多{$yx_basket_gmcount$}个）</td></tr>
<tr><td>运费：</td><td>{$yx_basket_yhfs$}</td></tr>
{$yx_basket_shdz$}
<tr><td>给卖家留言：</td><td><textarea name="BuyerNoteInfo" rows="3" cols="60"></textarea></td></tr>
<tr><td></td><td><input type="checkbox" name="Pnothide" value="1" checked>在购买记录中显示我的QQ</td></tr>
<tr><td></td><td><input type="submit" value="确认购买"></td></tr>
</table>
</form>
</body>
</html>', YX_ID, 0
FROM YX_Template WHERE YX_ID = (SELECT MIN(YX_ID) FROM YX_Template WHERE YX_Template_SelectedFlag = 1)
GO

-- 竞拍出价 Basket_cj.aspx?YX_ID=：GetAllTag("Basket_cj")；表单交给 Basket_cjNext.aspx
-- （{$yx_basket_cjprice$} 带隐藏的 dq_price；dl=1 时以 dwPrice 作代理出价）
INSERT INTO YX_CMSModel (YX_CMSModelName, YX_CMSType, YX_CMSSM, YX_CMSContent, YX_TemplateType, ChannelID)
SELECT N'Basket_cj', N'0', N'竞拍出价', N'<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>{$Hope_Context$}{$Hope_Brand$}{$Hope_Type$}{$Hope_Title$}</title>
</head>
<body>
<h1>出价</h1>
<form action="{$Hope_SitUrl$}Basket_cjNext.aspx" method="post">
<input type="hidden" name="yx_id" value="{$yx_id$}">
<table>
<tr><td>商品名称：</td><td>{$yx_basket_proname$}</td></tr>
<tr><td>卖家：</td><td>{$yx_basket_buy$}</td></tr>
<tr><td>当前价格：</td><td>{$yx_basket_price$}元</td></tr>
<tr><td>加价幅度：</td><td>{$yx_basket_jjprice$}元</td></tr>
<tr><td>本次出价：</td><td>{$yx_basket_cjprice$}元</td></tr>
<tr><td>代理出价：</td><td><input type="checkbox" name="dl" value="1">最高出到 <input name="dwPrice" type="text" size="8">元</td></tr>
<tr><td>运费：</td><td>{$yx_basket_yhfs$}</td></tr>
{$yx_basket_shdz$}
<tr><td></td><td><input type="submit" value="确认出价"></td></tr>
</table>
</form>
</body>
</html>', YX_ID, 0
FROM YX_Template WHERE YX_ID = (SELECT MIN(YX_ID) FROM YX_Template WHERE YX_Template_SelectedFlag = 1)
GO

-- 购物车 ShoppingCart.aspx：GetAllTag("ShoppingCart")；改数量的表单交给 ShoppingCart.aspx?Action=Update，结算表单交给 OrderOk.aspx?flag=Add
INSERT INTO YX_CMSModel (YX_CMSModelName, YX_CMSType, YX_CMSSM, YX_CMSContent, YX_TemplateType, ChannelID)
SELECT N'ShoppingCart', N'0', N'购物车', N'<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>购物车-{$Hope_Title$}</title>
<link href="{$Hope_SitUrl$}{$Hope_Skin$}style/main.css" type="text/css" rel="stylesheet">
</head>
<body>
<h1>购物车</h1>
<form action="{$Hope_SitUrl$}ShoppingCart.aspx?Action=Update" method="post">
<table>
<tr><th>编号</th><th>商品名称</th><th>原价</th><th>折扣</th><th>售价</th><th>数量</th><th>小计</th><th></th></tr>
{$Hope_ShopeCart$}
</table>
商品总价：{$Hope_ProSumPrice$}元 <input type="submit" value="修改数量">
</form>
<form action="{$Hope_SitUrl$}OrderOk.aspx?flag=Add" method="post">
<table>
<tr><td>收货人：</td><td><input type="text" name="shr"></td></tr>
<tr><td>邮政编码：</td><td><input type="text" name="Post"></td></tr>
<tr><td>电子邮件：</td><td><input type="text" name="Email"></td></tr>
<tr><td>电话：</td><td><input type="text" name="Tel"></td></tr>
<tr><td>地址：</td><td><input type="text" name="addr"></td></tr>
<tr><td>备注：</td><td><input type="text" name="BZ"></td></tr>
<tr><td>付款方式：</td><td>{$Hope_ProFKFS$}</td></tr>
<tr><td>配送方式：</td><td>{$Hope_ProPSFS$}</td></tr>
</table>
<input type="submit" value="去结算">
</form>
</body>
</html>', YX_ID, 0
FROM YX_Template WHERE YX_ID = (SELECT MIN(YX_ID) FROM YX_Template WHERE YX_Template_SelectedFlag = 1)
GO

-- 订单确认 OrderOk.aspx?flag=Add：GetAllTag("OrderOk")；确认后交给 OrderOk.aspx?flag=SaveOrder 保存
INSERT INTO YX_CMSModel (YX_CMSModelName, YX_CMSType, YX_CMSSM, YX_CMSContent, YX_TemplateType, ChannelID)
SELECT N'OrderOk', N'0', N'订单确认', N'<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>订单确认-{$Hope_Title$}</title>
</head>
<body>
<h1>订单确认</h1>
<table>
<tr><th>编号</th><th>商品名称</th><th>原价</th><th>折扣</th><th>售价</th><th>数量</th><th>小计</th></tr>
{$Hope_ShopeCart$}
</table>
<table>
<tr><td>收货人：</td><td>{$Hope_Pro_Shr$}</td></tr>
<tr><td>邮政编码：</td><td>{$Hope_Pro_Post$}</td></tr>
<tr><td>电子邮件：</td><td>{$Hope_Pro_Email$}</td></tr>
<tr><td>电话：</td><td>{$Hope_Pro_Tel$}</td></tr>
<tr><td>地址：</td><td>{$Hope_Pro_Addr$}</td></tr>
<tr><td>备注：</td><td>{$Hope_Pro_BZ$}</td></tr>
<tr><td>商品总价：</td><td>{$Hope_ProSumPrice$}元</td></tr>
<tr><td>付款方式：</td><td>{$Hope_ProFKFS$}</td></tr>
<tr><td>配送方式：</td><td>{$Hope_ProPSFS$}</td></tr>
<tr><td>重量：</td><td>{$Hope_ProWeight$}</td></tr>
<tr><td>总费用：</td><td>{$Hope_ProSumMonye$}元</td></tr>
</table>
<form action="{$Hope_SitUrl$}OrderOk.aspx?flag=SaveOrder" method="post">
<input type="submit" value="提交订单">
</form>
</body>
</html>', YX_ID, 0
FROM YX_Template WHERE YX_ID = (SELECT MIN(YX_ID) FROM YX_Template WHERE YX_Template_SelectedFlag = 1)
GO

-- 订单已保存 OkOrderSave.aspx：GetAllTag("OkOrderSave")；{$Hope_Alipay$} 为在线支付链接
INSERT INTO YX_CMSModel (YX_CMSModelName, YX_CMSType, YX_CMSSM, YX_CMSContent, YX_TemplateType, ChannelID)
SELECT N'OkOrderSave', N'0', N'订单已保存', N'<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>订单已保存-{$Hope_Title$}</title>
</head>
<body>
<h1>订单已保存</h1>
<p>订单号：{$Hope_OrderID$}</p>
<p>应付金额：{$Hope_SumPrice$}元</p>
<p>{$Hope_Alipay$}</p>
</body>
</html>', YX_ID, 0
FROM YX_Template WHERE YX_ID = (SELECT MIN(YX_ID) FROM YX_Template WHERE YX_Template_SelectedFlag = 1)
GO

-- 订单查询 orderSearch.aspx：GetAllTag("OrderSearch")；查询交给会员中心 VipUser/Yx_OderSearch.aspx?type=1&id=订单号
INSERT INTO YX_CMSModel (YX_CMSModelName, YX_CMSType, YX_CMSSM, YX_CMSContent, YX_TemplateType, ChannelID)
SELECT N'OrderSearch', N'0', N'订单查询', N'<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>订单查询-{$Hope_Title$}</title>
</head>
<body>
<h1>订单查询</h1>
<form action="{$Hope_SitUrl$}VipUser/Yx_OderSearch.aspx" method="get">
<input type="hidden" name="type" value="1">
订单号：<input name="id" type="text">
<input type="submit" value="查询">
</form>
</body>
</html>', YX_ID, 0
FROM YX_Template WHERE YX_ID = (SELECT MIN(YX_ID) FROM YX_Template WHERE YX_Template_SelectedFlag = 1)
GO

-- 配送方式 YX_Matches（OrderOk 的 2_rid；Yx_VipOder.IsPay 认 1 EMS、2 平邮、3 快递）：首重（公斤）、首重价格、续重每公斤价格
INSERT INTO YX_Matches (YX_DowryType, YX_QdWeight, YX_Qdprice, YX_XFDW) VALUES (N'EMS', 1, 20, 10)
INSERT INTO YX_Matches (YX_DowryType, YX_QdWeight, YX_Qdprice, YX_XFDW) VALUES (N'平邮', 1, 8, 3)
INSERT INTO YX_Matches (YX_DowryType, YX_QdWeight, YX_Qdprice, YX_XFDW) VALUES (N'快递', 1, 12, 5)
GO
