<%@ Page Language="C#" AutoEventWireup="true" Inherits="Receive" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>网银在线支付结果</title></head>
<body>
<p>订单号：<%: v_oid %> 金额：<%: v_amount %> <%: v_moneytype %></p>
<p>支付状态：<%: v_pstatus %> 校验结果：<%: status_msg %></p>
</body>
</html>
