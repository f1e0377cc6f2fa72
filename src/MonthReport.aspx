<%@ Page Language="C#" AutoEventWireup="true" Inherits="MicroERP.MonthReport" %>
<html>
<head><title>经营分析月报</title></head>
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
<table border="1" cellspacing="0" cellpadding="3">
<tr><td>采购金额（含税）</td><td><asp:Label ID="lblCGZE" runat="server" /></td><td>采购退货金额（含税）</td><td><asp:Label ID="lblCGTHZE" runat="server" /></td></tr>
<tr><td>销售金额（含税）</td><td><asp:Label ID="lblXSZE" runat="server" /></td><td>销售退货金额（含税）</td><td><asp:Label ID="lblXSTHZE" runat="server" /></td></tr>
<tr><td>销售毛利润</td><td><asp:Label ID="lblXSML" runat="server" /></td><td>应收款余额</td><td><asp:Label ID="lblYSYE" runat="server" /></td></tr>
<tr><td>应付款余额</td><td><asp:Label ID="lblYFYE" runat="server" /></td><td>收款总额</td><td><asp:Label ID="lblSKZE" runat="server" /></td></tr>
<tr><td>付款总额</td><td><asp:Label ID="lblFKZE" runat="server" /></td><td>库存总额</td><td><asp:Label ID="lblKCZE" runat="server" /></td></tr>
<tr><td>银行存款金额</td><td><asp:Label ID="lblBankYE" runat="server" /></td><td>固定资产净值</td><td><asp:Label ID="lblZCJZ" runat="server" /></td></tr>
</table>
</form>
</body>
</html>
