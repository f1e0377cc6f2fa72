<%@ Page Language="C#" AutoEventWireup="true" Inherits="MicroERP.ShowTrans" %>
<html>
<head><title>查看待办事项</title></head>
<body style="font-size: 9pt">
<form id="form1" runat="server">
<p>当前用户：<asp:Label ID="lblUserName" runat="server" /> 当前位置：<asp:Label ID="lblLocation" runat="server" /></p>
<h3><asp:Label ID="lblTitle" runat="server" /></h3>
<p>办理日期：<asp:Label ID="lblOptTime" runat="server" /> 撰写日期：<asp:Label ID="lblTime" runat="server" />
办理状态：<asp:DropDownList ID="ddlTag" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlTag_SelectedIndexChanged">
<asp:ListItem>未办理</asp:ListItem>
<asp:ListItem>已办理</asp:ListItem>
</asp:DropDownList></p>
<asp:TextBox ID="tbContent" runat="server" TextMode="MultiLine" Rows="12" Width="400px" ReadOnly="true" />
<p><a href="Main.aspx">返回首页</a></p>
</form>
</body>
</html>
