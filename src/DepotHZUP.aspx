<%@ Page Language="C#" AutoEventWireup="true" Inherits="MicroERP.DepotHZUP" %>
<html>
<head><title>库存超限预警</title></head>
<body style="font-size: 9pt">
<form id="form1" runat="server">
<p>当前用户：<asp:Label ID="lblUserName" runat="server" /> 当前位置：<asp:Label ID="lblLocation" runat="server" /></p>
<h3>数量超上限</h3>
<asp:GridView ID="gv" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundField HeaderText="商品名称" DataField="GoodsName" />
<asp:BoundField HeaderText="规格" DataField="Standard" />
<asp:BoundField HeaderText="单位" DataField="Unit" />
<asp:BoundField HeaderText="上限" DataField="UpQty" />
<asp:BoundField HeaderText="库存数量" DataField="TQY" />
<asp:BoundField HeaderText="超出数量" DataField="LiangCha" />
</Columns>
</asp:GridView>
<h3>数量低于下限</h3>
<asp:GridView ID="gvDown" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundField HeaderText="商品名称" DataField="GoodsName" />
<asp:BoundField HeaderText="规格" DataField="Standard" />
<asp:BoundField HeaderText="单位" DataField="Unit" />
<asp:BoundField HeaderText="下限" DataField="DownQty" />
<asp:BoundField HeaderText="库存数量" DataField="TQY" />
<asp:BoundField HeaderText="短缺数量" DataField="LiangCha" />
</Columns>
</asp:GridView>
</form>
</body>
</html>
