<%@ Page Language="C#" AutoEventWireup="true" Inherits="MicroERP.CheckBXList" %>
<html>
<head><title>报销单审批</title><script type="text/javascript" src="/stubs/showModalDialog.js"></script></head>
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
<asp:GridView ID="gv" runat="server" AutoGenerateColumns="False" DataKeyNames="ID" OnRowDataBound="gv_RowDataBound">
<Columns>
<asp:BoundField HeaderText="单据编号" DataField="BillCode" />
<asp:BoundField HeaderText="摘要" DataField="ZhaiYao" />
<asp:BoundField HeaderText="报销人" DataField="EmployeeName" />
<asp:BoundField HeaderText="金额" DataField="Price" />
<asp:BoundField HeaderText="制单人" DataField="CreateEmployee" />
<asp:BoundField HeaderText="制单日期" DataField="CreateDate" DataFormatString="{0:d}" />
<asp:TemplateField HeaderText="审批">
<ItemTemplate>
<asp:ImageButton ID="ibCheck" runat="server" AlternateText="审批" CausesValidation="false" />
</ItemTemplate>
</asp:TemplateField>
</Columns>
</asp:GridView>
<webdiyer:AspNetPager ID="pager" runat="server" PageSize="10" OnPageChanged="pager_PageChanged" />
</form>
</body>
</html>
