<%@ Page Language="C#" AutoEventWireup="true" Inherits="VipUser_law_list" %>
<%@ Register Src="Top_vip.ascx" TagName="Top_vip" TagPrefix="uc1" %>
<%@ Register Src="Left_vip.ascx" TagName="Left_vip" TagPrefix="uc1" %>
<%@ Register Src="YX_Foot_vip.ascx" TagName="Foot_vip" TagPrefix="uc1" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
<title>投诉举报 - <%= SetUrl() %></title>
<link href="../<%= SitSkinName() %>style/vip.css" type="text/css" rel="stylesheet" />
</head>
<body>
<uc1:Top_vip ID="top_vip1" runat="server" />
<uc1:Left_vip ID="left_vip2" runat="server" />
<table><tr>
<td><img src="<%= GetHeard("tj") %>" alt="" /><a href="law_list.aspx?falg=tj">投诉举报中心</a><img src="<%= GetFoot("tj") %>" alt="" /></td>
<td><img src="<%= GetHeard("ts") %>" alt="" /><a href="law_list.aspx?falg=ts">商品投诉</a><img src="<%= GetFoot("ts") %>" alt="" /></td>
<td><img src="<%= GetHeard("jb") %>" alt="" /><a href="law_list.aspx?falg=jb">会员举报</a><img src="<%= GetFoot("jb") %>" alt="" /></td>
</tr></table>
<form id="form1" runat="server">
<asp:Panel ID="paf" runat="server">
<h3>投诉举报中心</h3>
<p>我投诉的商品：处理中 <%= tszlose() %> 条，已处理 <%= tszsescc() %> 条；我被投诉的商品：处理中 <%= tsslose() %> 条，已处理 <%= tsssescc() %> 条。</p>
<p>我举报的会员：处理中 <%= jbzlose() %> 条，已处理 <%= jbzsescc() %> 条；我被举报：处理中 <%= jbslose() %> 条，已处理 <%= jbssescc() %> 条。</p>
<p><a href="law_list.aspx?falg=shit">举报会员</a></p>
</asp:Panel>
<asp:Panel ID="pas" runat="server">
<asp:Panel ID="ts" runat="server">
<ul>
<li id="top1"><asp:LinkButton ID="LinkButton1" runat="server" OnClick="LinkButton1_Click">我投诉的商品</asp:LinkButton></li>
<li id="top2"><asp:LinkButton ID="LinkButton2" runat="server" OnClick="LinkButton2_Click">我被投诉的商品</asp:LinkButton></li>
</ul>
<asp:Panel ID="Panel1" runat="server">
<asp:DataGrid ID="dg1" runat="server" AutoGenerateColumns="False" OnItemDataBound="dg1_ItemDataBound">
<Columns>
<asp:TemplateColumn HeaderText="选择"><ItemTemplate><input type="checkbox" name="YX_CH" value='<%# Eval("yx_id") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="商品"><ItemTemplate><a href='../ShowProduct.aspx?YX_MID=<%# Eval("yx_proid") %>' target="_blank"><%# Eval("yx_productname") %></a></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="yx_tstype" HeaderText="投诉类型" />
<asp:BoundColumn DataField="yx_tscontent" HeaderText="投诉内容" />
<asp:TemplateColumn HeaderText="状态"><ItemTemplate><%# Get_Sart(Convert.ToInt32(Eval("yx_tszt"))) %></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="yx_tsjg" HeaderText="处理结果" />
</Columns>
</asp:DataGrid>
<asp:Label ID="tsz1" runat="server" /> <asp:Label ID="tsz2" runat="server" />
<asp:HyperLink ID="tszstart" runat="server">首页</asp:HyperLink> <asp:HyperLink ID="tszprev" runat="server">上一页</asp:HyperLink>
<asp:HyperLink ID="tsznext" runat="server">下一页</asp:HyperLink> <asp:HyperLink ID="tszmax" runat="server">尾页</asp:HyperLink>
<asp:DropDownList ID="tsziPage" runat="server" AutoPostBack="True" OnSelectedIndexChanged="tszsic" />
<asp:Button ID="tsz" runat="server" Text="删除选中" OnClick="tsz_Click" />
</asp:Panel>
<asp:Panel ID="Panel2" runat="server" Visible="false">
<asp:DataGrid ID="dg2" runat="server" AutoGenerateColumns="False" OnItemDataBound="dg2_ItemDataBound">
<Columns>
<asp:TemplateColumn HeaderText="商品"><ItemTemplate><a href='../ShowProduct.aspx?YX_MID=<%# Eval("yx_proid") %>' target="_blank"><%# Eval("yx_productname") %></a></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="yx_tstype" HeaderText="投诉类型" />
<asp:BoundColumn DataField="yx_tscontent" HeaderText="投诉内容" />
<asp:TemplateColumn HeaderText="状态"><ItemTemplate><%# Get_Sart(Convert.ToInt32(Eval("yx_tszt"))) %></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="yx_tsjg" HeaderText="处理结果" />
</Columns>
</asp:DataGrid>
<asp:Label ID="tss1" runat="server" /> <asp:Label ID="tss2" runat="server" />
<asp:HyperLink ID="tssstart" runat="server">首页</asp:HyperLink> <asp:HyperLink ID="tssprev" runat="server">上一页</asp:HyperLink>
<asp:HyperLink ID="tssnext" runat="server">下一页</asp:HyperLink> <asp:HyperLink ID="tssmax" runat="server">尾页</asp:HyperLink>
<asp:DropDownList ID="tssiPage" runat="server" AutoPostBack="True" OnSelectedIndexChanged="tsssic" />
</asp:Panel>
</asp:Panel>
<asp:Panel ID="jb" runat="server" Visible="false">
<ul>
<li id="top3"><asp:LinkButton ID="LinkButton3" runat="server" OnClick="LinkButton3_Click">我举报的会员</asp:LinkButton></li>
<li id="top4"><asp:LinkButton ID="LinkButton4" runat="server" OnClick="LinkButton4_Click">举报我的会员</asp:LinkButton></li>
</ul>
<asp:Panel ID="Panel3" runat="server">
<asp:DataGrid ID="dg3" runat="server" AutoGenerateColumns="False" OnItemDataBound="dg3_ItemDataBound">
<Columns>
<asp:TemplateColumn HeaderText="选择"><ItemTemplate><input type="checkbox" name="YX_CH" value='<%# Eval("yx_id") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="yx_user" HeaderText="被举报会员" />
<asp:BoundColumn DataField="yx_tstype" HeaderText="举报类型" />
<asp:BoundColumn DataField="yx_tscontent" HeaderText="举报内容" />
<asp:TemplateColumn HeaderText="状态"><ItemTemplate><%# Get_Sart(Convert.ToInt32(Eval("yx_tszt"))) %></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<asp:Label ID="jbz1" runat="server" /> <asp:Label ID="jbz2" runat="server" />
<asp:HyperLink ID="jbzstart" runat="server">首页</asp:HyperLink> <asp:HyperLink ID="jbzprev" runat="server">上一页</asp:HyperLink>
<asp:HyperLink ID="jbznext" runat="server">下一页</asp:HyperLink> <asp:HyperLink ID="jbzmax" runat="server">尾页</asp:HyperLink>
<asp:DropDownList ID="jbziPage" runat="server" AutoPostBack="True" OnSelectedIndexChanged="jbzsic" />
<asp:Button ID="jbz" runat="server" Text="删除选中" OnClick="jbz_Click" />
</asp:Panel>
<asp:Panel ID="Panel4" runat="server" Visible="false">
<asp:DataGrid ID="dg4" runat="server" AutoGenerateColumns="False" OnItemDataBound="dg4_ItemDataBound">
<Columns>
<asp:BoundColumn DataField="yx_user" HeaderText="举报人" />
<asp:BoundColumn DataField="yx_tstype" HeaderText="举报类型" />
<asp:BoundColumn DataField="yx_tscontent" HeaderText="举报内容" />
<asp:TemplateColumn HeaderText="状态"><ItemTemplate><%# Get_Sart(Convert.ToInt32(Eval("yx_tszt"))) %></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<asp:Label ID="jbs1" runat="server" /> <asp:Label ID="jbs2" runat="server" />
<asp:HyperLink ID="jbsstart" runat="server">首页</asp:HyperLink> <asp:HyperLink ID="jbsprev" runat="server">上一页</asp:HyperLink>
<asp:HyperLink ID="jbsnext" runat="server">下一页</asp:HyperLink> <asp:HyperLink ID="jbsmax" runat="server">尾页</asp:HyperLink>
<asp:DropDownList ID="jbsiPage" runat="server" AutoPostBack="True" OnSelectedIndexChanged="jbssic" />
</asp:Panel>
</asp:Panel>
</asp:Panel>
<asp:Panel ID="pet" runat="server">
<h3>投诉商品：<%= proname() %></h3>
<p>请选择投诉原因：</p>
<ul>
<% string[] reasons = { "支付方式不符商品", "标题、图片、描述等不一致商品", "出售禁售品", "放错类目/属性", "重复铺货", "广告商品", "滥用关键字", "炒作信用度", "哄抬价格", "图片发布侵权", "发布广告信息" };
   for (int i = 1; i <= reasons.Length; i++) { %><li><a href="law_list.aspx?falg=context&amp;YX_MID=<%= proid() %>&amp;Proname=<%= Server.UrlEncode(proname()) %>&amp;type=<%= i %><%= btsuserid() %>"><%= reasons[i - 1] %></a></li><% } %>
</ul>
</asp:Panel>
<asp:Panel ID="shit" runat="server">
<h3>举报会员</h3>
<p>请选择举报原因：</p>
<ul>
<% string[] reasons = { "支付方式不符商品", "标题、图片、描述等不一致商品", "出售禁售品", "放错类目/属性", "重复铺货", "广告商品", "滥用关键字", "炒作信用度", "哄抬价格", "图片发布侵权", "发布广告信息" };
   for (int i = 1; i <= reasons.Length; i++) { %><li><a href="law_list.aspx?falg=context&amp;YX_MID=0&amp;type=<%= i %>"><%= reasons[i - 1] %></a></li><% } %>
</ul>
</asp:Panel>
<asp:Panel ID="tsneir" runat="server">
<h3><%= Jump() == "ts" && proid() != "0" ? "投诉商品：" + proname() + "（卖家 " + username() + "）" : "举报会员" %></h3>
<asp:HiddenField ID="Hid_proid" runat="server" />
<asp:HiddenField ID="Hidd_type" runat="server" />
<p>原因：<%= Hidd_type.Value %></p>
<p>会员用户名：<asp:TextBox ID="Textname" runat="server" /></p>
<p>内容：<asp:TextBox ID="text" runat="server" TextMode="MultiLine" Rows="6" Columns="60" /></p>
<asp:Button ID="But_add" runat="server" Text="提交" OnClick="But_add_Click" />
</asp:Panel>
<asp:Label ID="Label1" runat="server" />
</form>
<uc1:Foot_vip ID="foot_vip3" runat="server" />
</body>
</html>
