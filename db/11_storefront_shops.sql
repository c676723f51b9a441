-- 店铺、求购、商品评论页面的模板（当前方案，GetAllTag 的名称）：
-- shop（品牌商城 shop.aspx）、showshop（店铺首页 showShop.aspx）、YX_ShopVotere（店铺留言回复）、
-- infouser（会员信息）、browse_offer（求购列表）、show_buyproduct（求购详情 showbuyproduct.aspx）、
-- BuyProduct_Comp（求购对比）、Pinglun（商品评论）。
USE YX
GO

-- 品牌商城 shop.aspx：GetAllTag("shop")，{#Hope_ShopList*条数,名称字数,0 全部/1 推荐#}
INSERT INTO YX_CMSModel (YX_CMSModelName, YX_CMSType, YX_CMSSM, YX_CMSContent, YX_TemplateType, ChannelID)
SELECT N'shop', N'0', N'品牌商城', N'<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>{$Hope_Context$}{$Hope_Brand$}{$Hope_Type$}{$Hope_Title$}</title>
<link href="{$Hope_SitUrl$}{$Hope_Skin$}style/main.css" type="text/css" rel="stylesheet">
</head>
<body>
<div id="top"><h1><a href="{$Hope_SitUrl$}Default.aspx">{$Hope_Title$}</a></h1></div>
<div id="tjshops">
<h2>推荐店铺</h2>
{#Hope_ShopList*10,20,1#}
</div>
<div id="shops">
<h2>品牌商城</h2>
{#Hope_ShopList*40,20,0#}
</div>
<div id="foot">{$Hope_Title$}</div>
</body>
</html>', YX_ID, 0
FROM YX_Template WHERE YX_ID = (SELECT MIN(YX_ID) FROM YX_Template WHERE YX_Template_SelectedFlag = 1)
GO

-- 店铺首页 showShop.aspx：GetAllTag("showshop")；菜单 Menu1..3，脚本 checkleavemsg()、CountWord()、refreshImg()
INSERT INTO YX_CMSModel (YX_CMSModelName, YX_CMSType, YX_CMSSM, YX_CMSContent, YX_TemplateType, ChannelID)
SELECT N'showshop', N'0', N'店铺首页', N'<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>{$YX_ShopName$}-{$Hope_Title$}</title>
<link href="{$Hope_SitUrl$}{$Hope_Skin$}style/main.css" type="text/css" rel="stylesheet">
<link href="{$Hope_SitUrl$}{$Hope_Skin$}shop/{$Hope_ShopCssDirName$}.css" type="text/css" rel="stylesheet">
<script type="text/javascript">
function checkleavemsg(){var n=document.getElementById("leavemsgarea").value.length;if(n<2||n>250){alert("咨询或评论的字数在2~250之间");return false;}return true;}
function CountWord(o,max){if(o.value.length>max){o.value=o.value.substring(0,max);}}
function refreshImg(){document.getElementById("ifrm").src="include/Image.aspx?"+Math.random();}
</script>
</head>
<body>
<div id="top"><h1><a href="{$Hope_SitUrl$}Default.aspx">{$Hope_Title$}</a></h1></div>
{$Hope_AD$}
<div id="shopmenu">
<a id="Menu1" href="{$Hope_SitUrl$}showShop.aspx?uin={$Hope_ShopUser$}">店铺首页</a>
<a id="Menu2" href="{$Hope_SitUrl$}showShop.aspx?uin={$Hope_ShopUser$}&order=1">店铺商品</a>
<a id="Menu3" href="{$Hope_SitUrl$}showShop.aspx?uin={$Hope_ShopUser$}&tj=1">推荐商品</a>
<a href="{$Hope_SitUrl$}showShop.aspx?uin={$Hope_ShopUser$}&Action=CollOk&ShopId={$YX_Collection$}&Shopname={$YX_ShopName$}">收藏本店</a>
</div>
<div id="shopinfo">
<h2>{$YX_ShopName$}</h2>
<div>店铺编号：{$Hope_ShopId$}</div>
<div>店铺标志：<img src="{$Hope_ShopLogo$}"></div>
<div>掌柜：<a href="{$Hope_SitUrl$}infouser.aspx?uin={$Hope_ShopUser$}">{$Hope_Tname$}</a> {$Hope_ShopQQ$}</div>
<div>店铺等级：{$Hope_Shopdj$} {$Hope_ShopGua$}</div>
<div>所在地区：{$Hope_ShopArea$}</div>
<div>商品数量：{$Hope_ShopProNum$}</div>
<div>创建时间：{$Hope_ShopDate$}</div>
<div>{$Hope_Opinion$}</div>
</div>
<div id="notice"><h3>店铺公告</h3>{$Hope_Notice$}</div>
<div id="shopclass"><h3>店铺分类</h3>{$Hope_ShopProClass$}</div>
<div id="shoplink"><h3>友情链接</h3>{$Hope_ShopLink$}</div>
<div id="shoptj"><h3>推荐商品</h3>{$Hope_ShopTj$}</div>
<div id="shopvote"><h3>留言咨询</h3>{$Hope_ShopVoteContent$}{$Hope_ShopVote$}</div>
<div id="foot">{$Hope_Title$}</div>
{$Hope_ymclass$}
</body>
</html>', YX_ID, 0
FROM YX_Template WHERE YX_ID = (SELECT MIN(YX_ID) FROM YX_Template WHERE YX_Template_SelectedFlag = 1)
GO

-- 店铺留言回复 YX_ShopVotere.aspx：GetAllTag("YX_ShopVotere")；回复表单的 onsubmit 调用 Validator.Validate(表单, 2)
INSERT INTO YX_CMSModel (YX_CMSModelName, YX_CMSType, YX_CMSSM, YX_CMSContent, YX_TemplateType, ChannelID)
SELECT N'YX_ShopVotere', N'0', N'店铺留言回复', N'<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>回复留言-{$Hope_Title$}</title>
<link href="{$Hope_SitUrl$}{$Hope_Skin$}style/main.css" type="text/css" rel="stylesheet">
<script type="text/javascript">
var Validator={Validate:function(f,mode){f=f||document.forms["formddd"];var n=f.replycontent.value.length;if(n<3||n>100){alert("回复最少3字,最多100字");return false;}return true;}};
</script>
</head>
<body>
<div id="top"><h1><a href="{$Hope_SitUrl$}Default.aspx">{$Hope_Title$}</a></h1>{$Hope_SiteUser$}</div>
<div id="vote"><h2>回复留言</h2>{$Hope_ShowWriteVote$}</div>
<div id="foot">{$Hope_Title$}</div>
</body>
</html>', YX_ID, 0
FROM YX_Template WHERE YX_ID = (SELECT MIN(YX_ID) FROM YX_Template WHERE YX_Template_SelectedFlag = 1)
GO

-- 会员信息 infouser.aspx：GetAllTag("infouser")
INSERT INTO YX_CMSModel (YX_CMSModelName, YX_CMSType, YX_CMSSM, YX_CMSContent, YX_TemplateType, ChannelID)
SELECT N'infouser', N'0', N'会员信息', N'<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>{$Hope_Context$}{$Hope_Brand$}{$Hope_Type$}{$Hope_Title$}</title>
<link href="{$Hope_SitUrl$}{$Hope_Skin$}style/main.css" type="text/css" rel="stylesheet">
<link href="{$Hope_SitUrl$}{$Hope_Skin$}shop/{$Hope_ShopCssDirName$}.css" type="text/css" rel="stylesheet">
</head>
<body>
<div id="top"><h1><a href="{$Hope_SitUrl$}Default.aspx">{$Hope_Title$}</a></h1></div>
<div id="userinfo">
<h2>{$Hope_Tname$}（{$Hope_ShopUser$}）</h2>
<div><img src="{$Hope_userPhoto$}"></div>
<div>店铺名称：<a href="{$Hope_SitUrl$}showShop.aspx?uin={$Hope_ShopUser$}">{$YX_ShopName$}</a></div>
<div>开店时间：{$Hope_ShopDate$}</div>
<div>所在地区：{$Hope_ShopArea$}</div>
<div>在线咨询：{$Hope_ShopQQ$}</div>
<div>登录次数：{$Hope_userLoginNum$}</div>
<div>最近登录：{$Hope_userLoginTime$}</div>
<div>登录地址：{$Hope_userLoginIP$}</div>
<div>{$Hope_Opinion$}</div>
<div>店铺介绍：{$Hope_ShopContent$}</div>
</div>
<div id="foot">{$Hope_Title$}</div>
</body>
</html>', YX_ID, 0
FROM YX_Template WHERE YX_ID = (SELECT MIN(YX_ID) FROM YX_Template WHERE YX_Template_SelectedFlag = 1)
GO

-- 求购列表 browse_offer.aspx：GetAllTag("browse_offer")，{#Hope_BuyPro_List*每页条数,名称字数#}（按 ClassId、searchpro 筛选）；
-- 勾选的求购（yx_id）提交到求购对比页
INSERT INTO YX_CMSModel (YX_CMSModelName, YX_CMSType, YX_CMSSM, YX_CMSContent, YX_TemplateType, ChannelID)
SELECT N'browse_offer', N'0', N'求购列表', N'<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>{$Hope_Context$}{$Hope_Brand$}{$Hope_Type$}{$Hope_Title$}</title>
<link href="{$Hope_SitUrl$}{$Hope_Skin$}style/main.css" type="text/css" rel="stylesheet">
</head>
<body>
<div id="top"><h1><a href="{$Hope_SitUrl$}Default.aspx">{$Hope_Title$}</a></h1></div>
<div id="buylist">
<h2>求购商品</h2>
<form action="{$Hope_SitUrl$}buyproduct_comp.aspx" method="post">
{#Hope_BuyPro_List*20,30#}
<input type="submit" value="对比选中的求购">
</form>
</div>
<div id="findbuy"><h3>搜索求购</h3>{$Hope_FindProBuy$}</div>
<div id="foot">{$Hope_Title$}</div>
</body>
</html>', YX_ID, 0
FROM YX_Template WHERE YX_ID = (SELECT MIN(YX_ID) FROM YX_Template WHERE YX_Template_SelectedFlag = 1)
GO

-- 求购对比 buyproduct_comp.aspx：GetAllTag("BuyProduct_Comp")，{#Hope_BuyPro_Comp#}（提交的 yx_id）
INSERT INTO YX_CMSModel (YX_CMSModelName, YX_CMSType, YX_CMSSM, YX_CMSContent, YX_TemplateType, ChannelID)
SELECT N'BuyProduct_Comp', N'0', N'求购对比', N'<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>{$Hope_Context$}{$Hope_Brand$}{$Hope_Type$}{$Hope_Title$}</title>
<link href="{$Hope_SitUrl$}{$Hope_Skin$}style/main.css" type="text/css" rel="stylesheet">
</head>
<body>
<div id="top"><h1><a href="{$Hope_SitUrl$}Default.aspx">{$Hope_Title$}</a></h1></div>
<div id="comp"><h2>求购对比</h2>{#Hope_BuyPro_Comp#}</div>
<div><a href="{$Hope_SitUrl$}browse_offer.aspx">返回求购列表</a></div>
<div id="foot">{$Hope_Title$}</div>
</body>
</html>', YX_ID, 0
FROM YX_Template WHERE YX_ID = (SELECT MIN(YX_ID) FROM YX_Template WHERE YX_Template_SelectedFlag = 1)
GO

-- 求购详情 showbuyproduct.aspx：GetAllTag("show_buyproduct")
INSERT INTO YX_CMSModel (YX_CMSModelName, YX_CMSType, YX_CMSSM, YX_CMSContent, YX_TemplateType, ChannelID)
SELECT N'show_buyproduct', N'0', N'求购详情', N'<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>{$Hope_Context$}{$Hope_Brand$}{$Hope_Type$}{$Hope_Title$}</title>
<link href="{$Hope_SitUrl$}{$Hope_Skin$}style/main.css" type="text/css" rel="stylesheet">
<link href="{$Hope_SitUrl$}{$Hope_proskin$}" type="text/css" rel="stylesheet">
</head>
<body>
<div id="top"><h1><a href="{$Hope_SitUrl$}Default.aspx">{$Hope_Title$}</a></h1></div>
<div id="path"><a href="{$Hope_SitUrl$}browse_offer.aspx?ClassId={$Hope_Show_ClassID$}">{$Hope_Show_ClassName$}</a>{$Hope_pals$}<a href="{$Hope_pal$}">{$Hope_palname$}</a></div>
<div id="product">
<h2>{$Hope_Show_ProName$}</h2>
<div><img src="{$Hope_Show_ProSPic$}"></div>
<ul>
<li>求购价格：{$Hope_Show_ProPic$} 元</li>
<li>求购数量：{$yx_num$}</li>
<li>新旧程度：{$YX_bx$}</li>
<li>所在地区：{$YX_area$}</li>
<li>浏览次数：{$YX_viewnum$}</li>
<li>剩余时间：{$yx_sysj$}</li>
{$yx_strxx$}
{$yx_strsx$}
</ul>
{$strpinpai$}
<div>买家：{$Hope_ShopUser$}（会员编号 {$Hope_Voteid$}，分类 {$Hope_classid$}）</div>
</div>
<div id="userinfo">{$YX_struserinfo$}</div>
<div id="procon"><h3>求购说明</h3>{$Hope_Show_Procon$}</div>
<div id="vote"><h3>留言咨询</h3>{$Hope_LyContent$}</div>
<div id="foot">{$Hope_Title$}</div>
</body>
</html>', YX_ID, 0
FROM YX_Template WHERE YX_ID = (SELECT MIN(YX_ID) FROM YX_Template WHERE YX_Template_SelectedFlag = 1)
GO

-- 商品评论 Pinglun.aspx：GetAllTag("Pinglun")；表单以 flag=Add 提交 pname、pemail、pnumber、pcontent
INSERT INTO YX_CMSModel (YX_CMSModelName, YX_CMSType, YX_CMSSM, YX_CMSContent, YX_TemplateType, ChannelID)
SELECT N'Pinglun', N'0', N'商品评论', N'<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>{$Hope_Show_ProName$}-商品评论-{$Hope_Title$}</title>
<link href="{$Hope_SitUrl$}{$Hope_Skin$}style/main.css" type="text/css" rel="stylesheet">
</head>
<body>
<div id="top"><h1><a href="{$Hope_SitUrl$}Default.aspx">{$Hope_Title$}</a></h1></div>
<div id="pinglun">
<h2><a href="{$Hope_SitUrl$}ShowProduct.aspx?YX_MID={$Hope_Show_ProID$}">{$Hope_Show_ProName$}</a> 的评论</h2>
{$Hope_ProPingLun$}
</div>
<div id="addpinglun">
<h3>发表评论</h3>
<form action="{$Hope_SitUrl$}Pinglun.aspx" method="get">
<input type="hidden" name="flag" value="Add">
<input type="hidden" name="YX_MID" value="{$Hope_Show_ProID$}">
<input type="hidden" name="YX_ProName" value="{$Hope_Show_ProName$}">
<div>昵称：<input type="text" name="pname" maxlength="50"></div>
<div>Email：<input type="text" name="pemail" maxlength="50"></div>
<div>评分：<select name="pnumber"><option value="5">5</option><option value="4">4</option><option value="3">3</option><option value="2">2</option><option value="1">1</option></select></div>
<div>内容：<textarea name="pcontent" rows="5" cols="50"></textarea></div>
<div><input type="submit" value="发表评论"></div>
</form>
</div>
<div id="foot">{$Hope_Title$}</div>
</body>
</html>', YX_ID, 0
FROM YX_Template WHERE YX_ID = (SELECT MIN(YX_ID) FROM YX_Template WHERE YX_Template_SelectedFlag = 1)
GO
