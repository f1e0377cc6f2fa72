<%@ Page Language="C#" AutoEventWireup="true" Inherits="MicroERP.DepotHZ" %>
<html>
<head><title>实时库存</title></head>
<body style="font-size: 9pt">
<form id="form1" runat="server">
<p>当前用户：<asp:Label ID="lblUserName" runat="server" /> 当前位置：<asp:Label ID="lblLocation" runat="server" /></p>
<asp:GridView ID="gv" runat="server" AutoGenerateColumns="False" ShowFooter="True" OnRowDataBound="gv_RowDataBound">
<Columns>
<asp:BoundField HeaderText="商品编号" DataField="Code" />
<asp:BoundField HeaderText="商品名称" DataField="GoodsName" />
<asp:BoundField HeaderText="规格" DataField="Standard" />
<asp:BoundField HeaderText="成本单价" DataField="CostUnitPrice" />
<asp:BoundField HeaderText="库存数量" DataField="tQuantity" />
<asp:BoundField HeaderText="占用金额" DataField="tPrice" />
<asp:BoundField HeaderText="单位" DataField="Unit" />
</Columns>
</asp:GridView>
</form>
</body>
</html>
