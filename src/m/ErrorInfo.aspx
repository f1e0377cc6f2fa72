<%@ Page Language="C#" AutoEventWireup="true" Inherits="MicroERP.m.ErrorInfo" %>
<html>
<head><meta name="viewport" content="width=device-width" /><title>提示</title></head>
<body>
<form id="form1" runat="server">
<p><asp:Label ID="lblInfo" runat="server" /></p>
<p><asp:HyperLink ID="hlReturn" runat="server" /></p>
</form>
</body>
</html>
