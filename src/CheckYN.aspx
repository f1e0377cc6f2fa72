<%@ Page Language="C#" AutoEventWireup="true" Inherits="MicroERP.CheckYN" %>
<html>
<head><title>预算单</title><base target="_self" /></head>
<body style="font-size: 9pt">
<form id="form1" runat="server">
<h3>预算单</h3>
<table>
<tr><td>单据编号：</td><td><asp:Label ID="lblBillCode" runat="server" /></td><td>摘要：</td><td><asp:Label ID="lblZY" runat="server" /></td></tr>
<tr><td>经办人：</td><td><asp:Label ID="lblEmployee" runat="server" /></td><td>金额：</td><td><asp:Label ID="lblPrice" runat="server" /></td></tr>
<tr><td>制单人：</td><td><asp:Label ID="lblCreate" runat="server" /></td><td>制单日期：</td><td><asp:Label ID="lblDate" runat="server" /></td></tr>
</table>
<asp:GridView ID="gv" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundField HeaderText="预算项目" DataField="YNItem" />
<asp:BoundField HeaderText="预算金额" DataField="YNPrice" />
</Columns>
</asp:GridView>
<asp:Button ID="Button1" runat="server" Text="审批通过" OnClick="Button1_Click" />
<asp:Button ID="Button3" runat="server" Text="关闭" OnClientClick="window.close();return false;" />
</form>
</body>
</html>
