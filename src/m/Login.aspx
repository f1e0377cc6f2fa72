<%@ Page Language="C#" AutoEventWireup="true" Inherits="MicroERP.m.Login" %>
<html>
<head><meta name="viewport" content="width=device-width" /><title>手机登录</title></head>
<body>
<form id="form1" runat="server">
<p>用户名：<asp:TextBox ID="tbLoginName" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="tbLoginName" ErrorMessage="*" /></p>
<p>密　码：<asp:TextBox ID="tbPassword" runat="server" TextMode="Password" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="tbPassword" ErrorMessage="*" /></p>
<p><asp:Button ID="Button1" runat="server" Text="登录" OnClick="Button1_Click" /></p>
</form>
</body>
</html>
