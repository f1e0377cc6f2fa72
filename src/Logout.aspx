<%@ Page Language="C#" AutoEventWireup="true" Inherits="MicroERP.Logout" %>
<html>
<head><title>退出登录</title></head>
<body>
<form id="form1" runat="server"></form>
</body>
</html>
