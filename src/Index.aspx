<%@ Page Language="C#" AutoEventWireup="true" Inherits="MicroERP.Index" %>
<html>
<head><title>MicroERP</title></head>
<body>
<form id="form1" runat="server"></form>
</body>
</html>
