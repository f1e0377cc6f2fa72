<%@ Page Language="C#" AutoEventWireup="true" Inherits="MicroERP.m.Trans" %>
<html>
<head><meta name="viewport" content="width=device-width" /><title>我的待办事务</title></head>
<body>
<form id="form1" runat="server">
<p><b>我的待办事务</b></p>
<%= ItemList %>
<p><a href="Main.aspx">返回</a></p>
</form>
</body>
</html>
