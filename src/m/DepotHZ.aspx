<%@ Page Language="C#" AutoEventWireup="true" Inherits="MicroERP.m.DepotHZ" %>
<html>
<head><meta name="viewport" content="width=device-width" /><title>库存汇总</title></head>
<body>
<form id="form1" runat="server">
<p><b>库存汇总</b></p>
<%= ItemList %>
<p><a href="Main.aspx">返回</a></p>
</form>
</body>
</html>
