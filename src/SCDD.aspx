<%@ Page Language="C#" AutoEventWireup="true" Inherits="MicroERP.SCDD" %>
<html>
<head><title>生产订单执行明细</title></head>
<body style="font-size: 9pt">
<form id="form1" runat="server">
<p>当前用户：<asp:Label ID="lblUserName" runat="server" /> 当前位置：<asp:Label ID="lblLocation" runat="server" /></p>
<p>起始日期：<asp:TextBox ID="tbBegDate" runat="server" Width="90px" />
<asp:ImageButton ID="ImageButton1" runat="server" AlternateText="选择日期" CausesValidation="false" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="tbBegDate" ErrorMessage="请输入起始日期" Display="Dynamic" />
<asp:RangeValidator ID="RangeValidator1" runat="server" ControlToValidate="tbBegDate" Type="Date" MinimumValue="1900-1-1" MaximumValue="2079-6-6" ErrorMessage="日期格式不正确" Display="Dynamic" />
终止日期：<asp:TextBox ID="tbEndDate" runat="server" Width="90px" />
<asp:ImageButton ID="ImageButton2" runat="server" AlternateText="选择日期" CausesValidation="false" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="tbEndDate" ErrorMessage="请输入终止日期" Display="Dynamic" />
<asp:RangeValidator ID="RangeValidator2" runat="server" ControlToValidate="tbEndDate" Type="Date" MinimumValue="1900-1-1" MaximumValue="2079-6-6" ErrorMessage="日期格式不正确" Display="Dynamic" />
<asp:Button ID="btnQuery" runat="server" Text="查询" OnClick="btnQuery_Click" />
<asp:Button ID="btnClear" runat="server" Text="本月" OnClick="btnClear_Click" CausesValidation="false" /></p>
<asp:GridView ID="gv" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundField HeaderText="订单编号" DataField="BillCode" />
<asp:BoundField HeaderText="执行类型" DataField="ZhiXingType" />
<asp:BoundField HeaderText="客户" DataField="CompanyName" />
<asp:BoundField HeaderText="下单日期" DataField="CreateDate" DataFormatString="{0:d}" />
<asp:BoundField HeaderText="交货日期" DataField="JHDate" DataFormatString="{0:d}" />
<asp:BoundField HeaderText="商品名称" DataField="GoodsName" />
<asp:BoundField HeaderText="数量" DataField="Quantity" />
<asp:BoundField HeaderText="执行状态" DataField="ExecuteStatus" />
</Columns>
</asp:GridView>
<webdiyer:AspNetPager ID="pager" runat="server" PageSize="10" OnPageChanged="pager_PageChanged" />
</form>
</body>
</html>
