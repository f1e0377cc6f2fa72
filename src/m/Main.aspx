<%@ Page Language="C#" AutoEventWireup="true" Inherits="MicroERP.m.Main" %>
<html>
<head><meta name="viewport" content="width=device-width" /><title>MicroERP</title></head>
<body>
<form id="form1" runat="server">
<p><a href="YSHZ.aspx">应收款汇总</a><br />
<a href="YFHZ.aspx">应付款汇总</a><br />
<a href="AccountHZ.aspx">银行账户余额</a><br />
<a href="DepotHZ.aspx">库存汇总</a><br />
<a href="Trans.aspx">我的待办事务</a></p>
</form>
</body>
</html>
