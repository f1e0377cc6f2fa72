<%@ Page Language="C#" AutoEventWireup="true" Inherits="MicroERP.PostTrans" %>
<html>
<head><title>撰写待办事务</title></head>
<body style="font-size: 9pt">
<form id="form1" runat="server">
<p>当前用户：<asp:Label ID="lblUserName" runat="server" /> 当前位置：<asp:Label ID="lblLocation" runat="server" /></p>
<table>
<tr><td>标题：</td><td><asp:TextBox ID="tbTitle" runat="server" Width="400px" MaxLength="100" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="tbTitle" ErrorMessage="请输入标题" /></td></tr>
<tr><td>办理日期：</td><td><asp:TextBox ID="tbPostTime" runat="server" />
<asp:ImageButton ID="ImageButton1" runat="server" AlternateText="选择日期" CausesValidation="false" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="tbPostTime" ErrorMessage="请输入办理日期" />
<asp:RangeValidator ID="RangeValidator1" runat="server" ControlToValidate="tbPostTime" Type="Date" MinimumValue="1900-1-1" MaximumValue="2079-6-6" ErrorMessage="日期格式不正确" /></td></tr>
<tr><td>内容：</td><td><asp:TextBox ID="tbContent" runat="server" TextMode="MultiLine" Rows="12" Width="400px" /></td></tr>
</table>
<asp:Button ID="btnSave" runat="server" Text="保存" OnClick="btnSave_Click" />
<asp:Button ID="btnCancel" runat="server" Text="取消" OnClick="btnCancel_Click" CausesValidation="false" />
</form>
</body>
</html>
