-- 会员中心（VipUser/）第三部分：订单、收货地址与交易状态页面的模板（Yx_VipOder、Yx_OderSearch、Yx_ProVipInfo、Pay_state_info）
USE YX
GO

-- 我的订单 VipUser/Yx_VipOder.aspx：GetAllTag("Yx_VipOder")，{$Hope_UserOrder$} 为订单表格的行（订单号、日期、状态、金额、查看）
INSERT INTO YX_CMSModel (YX_CMSModelName, YX_CMSType, YX_CMSSM, YX_CMSContent, YX_TemplateType, ChannelID)
SELECT N'Yx_VipOder', N'0', N'我的订单', N'<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>我的订单 - {$Hope_Title$}</title>
<link href="{$Hope_SitUrl$}{$Hope_Skin$}style/main.css" type="text/css" rel="stylesheet">
</head>
<body>
{$Hope_VipTop$}
<h1>我的订单</h1>
<table width="100%">
<tr><th>订单号</th><th>下单时间</th><th>状态</th><th>金额</th><th>操作</th></tr>
{$Hope_UserOrder$}
</table>
{$Hope_VipFoot$}
</body>
</html>', YX_ID, 0
FROM YX_Template WHERE YX_ID = (SELECT MIN(YX_ID) FROM YX_Template WHERE YX_Template_SelectedFlag = 1)
GO

-- 订单详情 VipUser/Yx_OderSearch.aspx?type=1&id=订单号：GetAllTag("Yx_OrderSearch")，{$Hope_SiteOrderPro$} 为订购商品表
INSERT INTO YX_CMSModel (YX_CMSModelName, YX_CMSType, YX_CMSSM, YX_CMSContent, YX_TemplateType, ChannelID)
SELECT N'Yx_OrderSearch', N'0', N'订单详情', N'<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>订单详情 - {$Hope_Title$}</title>
<link href="{$Hope_SitUrl$}{$Hope_Skin$}style/main.css" type="text/css" rel="stylesheet">
</head>
<body>
{$Hope_VipTop$}
<h1>订单详情</h1>
<table>
<tr><td>订单号：</td><td>{$Hope_SiteUserOrderID$}</td></tr>
<tr><td>下单时间：</td><td>{$Hope_SiteUserOrderIDTime$}</td></tr>
<tr><td>订购人：</td><td>{$Hope_SiteUser$}</td></tr>
<tr><td>收货人：</td><td>{$Hope_SiteProSHR$}</td></tr>
<tr><td>电子邮件：</td><td>{$Hope_SiteProShrEmail$}</td></tr>
<tr><td>电话：</td><td>{$Hope_SiteProShrTel$}</td></tr>
<tr><td>地址：</td><td>{$Hope_SiteProAddr$}</td></tr>
<tr><td>邮编：</td><td>{$Hope_SiteProCode$}</td></tr>
<tr><td>备注：</td><td>{$Hope_SiteProVoit$}</td></tr>
<tr><td>总金额：</td><td>{$Hope_SiteProMany$} 元</td></tr>
</table>
{$Hope_SiteOrderPro$}
<p><a href="{$Hope_SitUrl$}VipUser/Yx_VipOder.aspx">返回我的订单</a></p>
{$Hope_VipFoot$}
</body>
</html>', YX_ID, 0
FROM YX_Template WHERE YX_ID = (SELECT MIN(YX_ID) FROM YX_Template WHERE YX_Template_SelectedFlag = 1)
GO

-- 收货地址 VipUser/Yx_ProVipInfo.aspx：GetAllTag("Yx_ProVipInfo")；表单交给 Yx_ProVipInfo.aspx?Action=Update
INSERT INTO YX_CMSModel (YX_CMSModelName, YX_CMSType, YX_CMSSM, YX_CMSContent, YX_TemplateType, ChannelID)
SELECT N'Yx_ProVipInfo', N'0', N'收货地址', N'<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>收货地址 - {$Hope_Title$}</title>
<link href="{$Hope_SitUrl$}{$Hope_Skin$}style/main.css" type="text/css" rel="stylesheet">
</head>
<body>
{$Hope_VipTop$}
<h1>收货地址</h1>
<form action="{$Hope_SitUrl$}VipUser/Yx_ProVipInfo.aspx?Action=Update" method="post">
<table>
<tr><td>收货人：</td><td><input name="vippname" type="text" value="{$Hope_ProUserName$}"></td></tr>
<tr><td>地址：</td><td><input name="vippaddr" type="text" size="50" value="{$Hope_ProUserAddr$}"></td></tr>
<tr><td>电子邮件：</td><td><input name="vippemail" type="text" value="{$Hope_ProUserEmail$}"></td></tr>
<tr><td>邮编：</td><td><input name="vipppost" type="text" value="{$Hope_ProUserPost$}"></td></tr>
<tr><td>电话：</td><td><input name="vipptel" type="text" value="{$Hope_ProUserTel$}"></td></tr>
<tr><td></td><td><input type="submit" value="保存"></td></tr>
</table>
</form>
{$Hope_VipFoot$}
</body>
</html>', YX_ID, 0
FROM YX_Template WHERE YX_ID = (SELECT MIN(YX_ID) FROM YX_Template WHERE YX_Template_SelectedFlag = 1)
GO

-- 交易状态 VipUser/Pay_state_info.aspx?orderid=&YX_proID=[&usertype=1 卖家]：GetAllTag("Pay_state_info")；
-- {$YX_OrderInfo$} 订单表，{$YX_czts$} 付款与流程的表格行，{$Hope_Jyzt$} 当前状态；
-- 卖家发货表单的日期框点击时调用 setday(框)
INSERT INTO YX_CMSModel (YX_CMSModelName, YX_CMSType, YX_CMSSM, YX_CMSContent, YX_TemplateType, ChannelID)
SELECT N'Pay_state_info', N'0', N'交易状态', N'<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>{$Hope_Context$} - {$Hope_Type$} - {$Hope_Title$}</title>
<link href="{$Hope_SitUrl$}{$Hope_Skin$}style/main.css" type="text/css" rel="stylesheet">
<script type="text/javascript">
function setday(box) { var d = prompt(''日期（yyyy-mm-dd）'', box.value); if (d) box.value = d; }
</script>
</head>
<body>
{$Hope_VipTop$}
<h1>交易状态：{$Hope_Jyzt$}</h1>
{$YX_OrderInfo$}
<table width="100%">
{$YX_czts$}
</table>
{$Hope_VipFoot$}
</body>
</html>', YX_ID, 0
FROM YX_Template WHERE YX_ID = (SELECT MIN(YX_ID) FROM YX_Template WHERE YX_Template_SelectedFlag = 1)
GO
