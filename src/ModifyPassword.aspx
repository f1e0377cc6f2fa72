<%@ Page Language="C#" AutoEventWireup="true" Inherits="MicroERP.ModifyPassword" %>
<html>
<head><title>修改登录密码</title></head>
<body style="font-size: 9pt">
<form id="form1" runat="server">
<p>当前用户：<asp:Label ID="lblUserName" runat="server" /> 当前位置：<asp:Label ID="lblLocation" runat="server" /></p>
<table>
<tr><td>新密码：</td><td><asp:TextBox ID="TextBox1" runat="server" TextMode="Password" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="TextBox1" ErrorMessage="请输入新密码" /></td></tr>
<tr><td>确认新密码：</td><td><asp:TextBox ID="TextBox2" runat="server" TextMode="Password" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="TextBox2" ErrorMessage="请再次输入新密码" />
<asp:CompareValidator ID="CompareValidator1" runat="server" ControlToValidate="TextBox2" ControlToCompare="TextBox1" ErrorMessage="两次输入的密码不一致" /></td></tr>
</table>
<asp:Button ID="Button1" runat="server" Text="保存" OnClick="Button1_Click" />
<asp:Button ID="Button2" runat="server" Text="返回" OnClick="Button2_Click" CausesValidation="false" />
</form>
</body>
</html>
