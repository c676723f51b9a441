-- 会员中心（二）：卖家的店铺与商品
USE YX
GO

-- 发布求购 VipUser/yx_buygoods.aspx 生成的静态求购页：GetAllTag("ShowBuyProduct")
INSERT INTO YX_CMSModel (YX_CMSModelName, YX_CMSType, YX_CMSSM, YX_CMSContent, YX_TemplateType, ChannelID)
SELECT N'ShowBuyProduct', N'0', N'求购静态页', N'<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>{$Hope_Show_ProName$}-{$Hope_Title$}</title>
<link href="{$Hope_SitUrl$}{$Hope_Skin$}style/main.css" type="text/css" rel="stylesheet">
<link href="{$Hope_SitUrl$}{$Hope_proskin$}" type="text/css" rel="stylesheet">
</head>
<body>
<div id="top"><h1><a href="{$Hope_SitUrl$}Default.aspx">{$Hope_Title$}</a></h1></div>
<div id="path"><a href="{$Hope_SitUrl$}browse_offer.aspx?ClassId={$Hope_Show_ClassID$}">{$Hope_Show_ClassName$}</a>{$Hope_pals$}<a href="{$Hope_pal$}">{$Hope_palname$}</a></div>
<div id="product">
<h2>{$Hope_Show_ProName$}</h2>
<div><img src="{$Hope_SitUrl$}{$Hope_Show_ProSPic$}"></div>
<ul>
<li>求购价格：{$Hope_Show_ProPic$} 元</li>
<li>求购数量：{$Hope_Show_Prokc$}</li>
<li>所在地区：{$YX_area$}</li>
<li>浏览次数：{$YX_viewnum$}</li>
<li>剩余时间：{$yx_sysj$}</li>
{$yx_strxx$}
{$yx_strsx$}
</ul>
{$strpinpai$}
<div>买家：{$Hope_ShopUser$}</div>
<input type="hidden" id="classid" value="{$Hope_classid$}">
</div>
<div id="userinfo">{$YX_struserinfo$}</div>
<div id="procon"><h3>求购说明</h3>{$Hope_Show_Procon$}</div>
<div id="vote"><h3>留言咨询</h3>{$Hope_Vote$}</div>
<div id="foot">{$Hope_Title$}</div>
</body>
</html>', YX_ID, 0
FROM YX_Template WHERE YX_ID = (SELECT MIN(YX_ID) FROM YX_Template WHERE YX_Template_SelectedFlag = 1)
GO
