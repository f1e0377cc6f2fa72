using System;
using System.Linq;
using Xunit;

namespace MicroERP.Tests
{
    [Collection("site")]
    public class ApprovalTests
    {
        readonly Site site;
        public ApprovalTests(Site site) { this.site = site; }

        [Theory]
        [InlineData("BX", "tbBaoXiao", "Checker", "lblBX")]
        [InlineData("CG", "tbBillCGSQ", "PiZhunEmployee", "lblCG")]
        [InlineData("YN", "tbYuSuan", "Checker", "lblYN")]
        public void List_pages_shows_bill_and_approves_it(string kind, string table, string checker, string count)
        {
            var b = new Browser();
            b.Login("admin", "admin");
            b.Get("Check" + kind + "List.aspx");
            var codes = b.Rows("gv").Select(r => r[0]).ToList();
            Assert.Equal(Enumerable.Range(3, 10).Reverse().Select(i => kind + "-" + i.ToString("000")), codes);
            Assert.Contains("showModalDialog(&#39;Check" + kind + ".aspx?ID=12&amp;temp=", b.Html);
            b.PostBack("pager", "2");
            Assert.Equal(new[] { kind + "-002", kind + "-001" }, b.Rows("gv").Select(r => r[0]));

            b.QueryLastMonth();
            Assert.Equal(new[] { kind + "-L01" }, b.Rows("gv").Select(r => r[0]));

            b.Get("Check" + kind + ".aspx?ID=12");
            Assert.Equal(kind + "-012", b.Text("lblBillCode"));
            Assert.Equal(DateTime.Now.AddDays(2 - DateTime.Now.Day).ToString("yyyy/M/d"), b.Text("lblDate"));
            Assert.Equal("赵六", b.Text("lblCreate"));
            if (kind == "CG")
                Assert.Equal(new[] { "螺丝", "钢板" }, b.Rows("gv").Select(r => r[0]));
            if (kind == "YN")
                Assert.Equal(new[] { "差旅费", "办公费" }, b.Rows("gv").Select(r => r[0]));
            try
            {
                b.Post(("Button1", "审批通过"));
                Assert.Contains("alert('单据审批成功');window.returnValue='refresh';window.close();", b.Html);
                Assert.Equal("系统管理员", site.Sql("select " + checker + " from " + table + " where ID=12"));
                if (kind == "CG")
                    Assert.Equal(0L, site.Sql("select count(*) from tbBillCGSQDetail where BillID=12 and PFQuantity<>SQQuantity"));
                b.Get("Check" + kind + "List.aspx");
                Assert.Equal(kind + "-011", b.Rows("gv")[0][0]);
                b.Get("Main.aspx");
                Assert.Equal("11", b.Text(count));
            }
            finally
            {
                site.Sql("update " + table + " set " + checker + "='' where ID=12; update tbBillCGSQDetail set PFQuantity=0");
            }
        }

        [Theory]
        [InlineData("BX", "alert('当前用户无报销单查看权限');window.location='Main.aspx';", "tbBaoXiao", "Checker")]
        [InlineData("CG", "alert('当前用户无采购申请单查看权限');window.location='Main.aspx';", "tbBillCGSQ", "PiZhunEmployee")]
        [InlineData("YN", "alert('当前用户无预算单查看权限');window.location='Main.aspx';", "tbYuSuan", "Checker")]
        public void List_and_bill_are_refused_without_the_access(string kind, string alert, string table, string checker)
        {
            var b = new Browser();
            b.Login("zhang", "123");
            b.Get("Check" + kind + "List.aspx");
            Assert.Contains(alert, b.Html);
            Assert.DoesNotContain(kind + "-012", b.Html);
            b.QueryLastMonth();
            Assert.Contains(alert, b.Html);
            Assert.DoesNotContain(kind + "-L01", b.Html);

            b.Get("Check" + kind + ".aspx?ID=12");
            Assert.Contains(alert, b.Html);
            Assert.DoesNotContain(kind + "-012", b.Html);
            b.Post(("Button1", "审批通过"));
            Assert.Equal("", site.Sql("select " + checker + " from " + table + " where ID=12"));
        }

        [Fact]
        public void Group_granted_the_access_sees_the_list()
        {
            var b = new Browser();
            b.Login("li", "123");
            b.Get("CheckBXList.aspx");
            Assert.Equal("李四", b.Text("lblUserName"));
            Assert.Equal(10, b.Rows("gv").Count);
            // The group has no access row at all for purchase requests.
            b.Get("CheckCGList.aspx");
            Assert.Contains("alert('当前用户无采购申请单查看权限');window.location='Main.aspx';", b.Html);
        }
    }
}
