<%@ Page Language="C#" AutoEventWireup="true" Inherits="MicroERP.temp" %>
<html>
<head><title>模板页</title></head>
<body style="font-size: 9pt">
<form id="form1" runat="server">
<p>当前用户：<asp:Label ID="lblUserName" runat="server" /> 当前位置：<asp:Label ID="lblLocation" runat="server" /></p>

</form>
</body>
</html>
