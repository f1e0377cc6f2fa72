<%@ Page Language="C#" AutoEventWireup="true" Inherits="MicroERP._Default" %>
<html>
<head><title>MicroERP</title></head>
<body>
<form id="form1" runat="server">
<h2>MicroERP</h2>
<p><a href="Login.aspx">登录系统</a> | <a href="m/Login.aspx">手机版</a></p>
<p>Copyright &copy; <asp:Label ID="lblCopyright" runat="server" /> MicroERP</p>
</form>
</body>
</html>
