<%@ Page Language="C#" AutoEventWireup="true" Inherits="MicroERP.Main" %>
<html>
<head><title>系统首页</title></head>
<body style="font-size: 9pt">
<form id="form1" runat="server">
<p>当前用户：<asp:Label ID="lblUserName" runat="server" /> 当前位置：<asp:Label ID="lblLocation" runat="server" /></p>
<h3>新闻公告</h3>
<asp:GridView ID="gvNews" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:HyperLinkField HeaderText="标题" DataTextField="Title" DataNavigateUrlFields="ID" DataNavigateUrlFormatString="ShowNews.aspx?ID={0}" />
<asp:BoundField HeaderText="发布人" DataField="TrueName" />
<asp:BoundField HeaderText="发布日期" DataField="CreateDate" DataFormatString="{0:d}" />
</Columns>
</asp:GridView>
<h3>待办事务</h3>
<asp:GridView ID="gvTrans" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:HyperLinkField HeaderText="标题" DataTextField="Title" DataNavigateUrlFields="ID" DataNavigateUrlFormatString="ShowTrans.aspx?ID={0}" />
<asp:BoundField HeaderText="办理日期" DataField="OptDate" DataFormatString="{0:d}" />
<asp:BoundField HeaderText="状态" DataField="OptTag" />
</Columns>
</asp:GridView>
<h3>本月待审批单据</h3>
<p><a href="CheckBXList.aspx">未审批报销单：<asp:Label ID="lblBX" runat="server" /> 张</a><br />
<a href="CheckYNList.aspx">未审批预算单：<asp:Label ID="lblYN" runat="server" /> 张</a><br />
<a href="CheckCGList.aspx">未审批采购申请单：<asp:Label ID="lblCG" runat="server" /> 张</a></p>
</form>
</body>
</html>
