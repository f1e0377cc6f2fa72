<%@ Page Language="C#" AutoEventWireup="true" Inherits="MicroERP.ShowNews" %>
<html>
<head><title>查看新闻公告</title></head>
<body style="font-size: 9pt">
<form id="form1" runat="server">
<p>当前用户：<asp:Label ID="lblUserName" runat="server" /> 当前位置：<asp:Label ID="lblLocation" runat="server" /></p>
<h3><asp:Label ID="lblTitle" runat="server" /></h3>
<p>发布人：<asp:Label ID="lblUser" runat="server" /> 发布日期：<asp:Label ID="lblTime" runat="server" /></p>
<asp:TextBox ID="tbContent" runat="server" TextMode="MultiLine" Rows="12" Width="400px" ReadOnly="true" />
<p><a href="Main.aspx">返回首页</a></p>
</form>
</body>
</html>
