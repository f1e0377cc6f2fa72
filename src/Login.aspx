<%@ Page Language="C#" AutoEventWireup="true" Inherits="MicroERP.Login" %>
<html>
<head><title>MicroERP 用户登录</title></head>
<body>
<form id="form1" runat="server">
<h2>MicroERP 用户登录</h2>
<table>
<tr><td>用户名：</td><td><asp:TextBox ID="tbLoginName" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="tbLoginName" ErrorMessage="请输入用户名" Display="None" /></td></tr>
<tr><td>密　码：</td><td><asp:TextBox ID="tbPassword" runat="server" TextMode="Password" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="tbPassword" ErrorMessage="请输入密码" Display="None" /></td></tr>
<tr><td>验证码：</td><td><asp:TextBox ID="tbCode" runat="server" Width="60px" />
<asp:Image ID="Image1" runat="server" ImageUrl="CheckCode.aspx" AlternateText="验证码" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="tbCode" ErrorMessage="请输入验证码" Display="None" /></td></tr>
<tr><td></td><td><asp:Button ID="btnLogin" runat="server" Text="登录" OnClick="btnLogin_Click" /></td></tr>
</table>
<asp:ValidationSummary ID="ValidationSummary1" runat="server" ShowMessageBox="true" ShowSummary="false" />
</form>
</body>
</html>
