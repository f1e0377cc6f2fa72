<%@ Page Language="C#" AutoEventWireup="true" Inherits="MicroERP.m.AccountHZ" %>
<html>
<head><meta name="viewport" content="width=device-width" /><title>银行账户余额</title></head>
<body>
<form id="form1" runat="server">
<p><b>银行账户余额</b></p>
<%= ItemList %>
<p><a href="Main.aspx">返回</a></p>
</form>
</body>
</html>
