<%@ Page Language="C#" AutoEventWireup="true" Inherits="MicroERP.PostNews" %>
<html>
<head><title>发布新闻公告</title></head>
<body style="font-size: 9pt">
<form id="form1" runat="server">
<p>当前用户：<asp:Label ID="lblUserName" runat="server" /> 当前位置：<asp:Label ID="lblLocation" runat="server" /></p>
<table>
<tr><td>标题：</td><td><asp:TextBox ID="tbTitle" runat="server" Width="400px" MaxLength="100" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="tbTitle" ErrorMessage="请输入标题" /></td></tr>
<tr><td>内容：</td><td><asp:TextBox ID="tbContent" runat="server" TextMode="MultiLine" Rows="12" Width="400px" /></td></tr>
</table>
<asp:Button ID="btnSave" runat="server" Text="发布" OnClick="btnSave_Click" />
<asp:Button ID="btnCancel" runat="server" Text="取消" OnClick="btnCancel_Click" CausesValidation="false" />
</form>
</body>
</html>
