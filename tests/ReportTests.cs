using System;
using System.Linq;
using Xunit;

namespace MicroERP.Tests
{
    [Collection("site")]
    public class ReportTests
    {
        static Browser Admin()
        {
            var b = new Browser();
            b.Login("admin", "admin");
            return b;
        }

        [Fact]
        public void DepotHZ_lists_stock_with_the_sum_of_its_value()
        {
            var b = Admin();
            b.Get("DepotHZ.aspx");
            var rows = b.Rows("gv");
            Assert.Equal(new[] { "G001", "螺丝", "M6", "2.5000", "150", "375.0000", "个" }, rows[0]);
            Assert.Equal(new[] { "G002", "G003" }, rows.Skip(1).Take(2).Select(r => r[0]));
            Assert.Equal("合计占用金额：4775.0000元", rows[3][0]);
        }

        [Fact]
        public void DepotHZUP_lists_goods_over_and_under_their_limits()
        {
            var b = Admin();
            b.Get("DepotHZUP.aspx");
            Assert.Equal(new[] { new[] { "螺丝", "M6", "个", "100", "150", "50" } }, b.Rows("gv"));
            Assert.Equal(new[] { new[] { "钢板", "2mm", "张", "50", "30", "20" } }, b.Rows("gvDown"));
        }

        [Fact]
        public void MonthReport_shows_the_figures_of_the_range()
        {
            var b = Admin();
            b.Get("MonthReport.aspx");
            Assert.Equal("", b.Text("lblCGZE"));
            b.Post(("btnQuery", "查询"));
            var figures = new[] { "lblCGZE", "lblCGTHZE", "lblXSZE", "lblXSTHZE", "lblXSML", "lblYSYE", "lblYFYE", "lblSKZE", "lblFKZE", "lblKCZE", "lblBankYE", "lblZCJZ" };
            Assert.Equal(new[] { "1000.0000", "100.0000", "2000.0000", "50.0000", "15.0000", "6200.5000", "3000.0000", "1500.0000", "800.0000", "4775.0000", "21500.0000", "10000.0000" },
                figures.Select(id => b.Text(id)));
        }

        [Theory]
        [InlineData("DepotWaters", 2, "CK-001", "CK-000")]
        [InlineData("YingS", 1, "YS-001", "YS-000")]
        [InlineData("YingF", 1, "YF-001", "YF-000")]
        [InlineData("BankWaters", 1, "YH-001", "YH-000")]
        [InlineData("SCDD", 0, "DD-001", "DD-000")]
        [InlineData("SCJH", 0, "RW-001", "RW-000")]
        [InlineData("Project", 0, "XM-001", "XM-000")]
        public void Ledger_shows_the_rows_of_its_date_range(string page, int column, string inRange, string lastMonth)
        {
            var b = Admin();
            b.Get(page + ".aspx");
            var codes = b.Rows("gv").Select(r => r[column]).ToList();
            Assert.Contains(inRange, codes);
            Assert.DoesNotContain(lastMonth, codes);

            b.QueryLastMonth();
            Assert.Equal(new[] { lastMonth }, b.Rows("gv").Select(r => r[column]).Distinct());
        }

        [Fact]
        public void DepotWaters_pages_through_the_ledger()
        {
            var b = Admin();
            b.Get("DepotWaters.aspx");
            Assert.Equal(10, b.Rows("gv").Count);
            b.PostBack("pager", "2");
            Assert.Equal(new[] { "RK-010", "RK-011" }, b.Rows("gv").Select(r => r[2]));
        }

        [Theory]
        [InlineData("DepotHZ", "当前用户无库存报表查看权限")]
        [InlineData("YingS", "当前用户无查看应收应付报表权限")]
        [InlineData("SCDD", "当前用户无生产报表查看权限")]
        [InlineData("Project", "当前用户无商业项目机会查看权限")]
        [InlineData("SCJH", "当前用户无生产报表查看权限")]
        [InlineData("YingF", "当前用户无查看应收应付报表权限")]
        [InlineData("BankWaters", "当前用户无现金银行明细账查看权限")]
        [InlineData("DepotWaters", "当前用户无库存报表查看权限")]
        [InlineData("MonthReport", "当前用户无查看财务报表权限")]
        public void Report_is_refused_without_the_access(string page, string alert)
        {
            var b = new Browser();
            b.Login("zhang", "123");
            b.Get(page + ".aspx");
            Assert.Contains("alert('" + alert + "');window.location='Main.aspx';", b.Html);
            Assert.DoesNotContain("id=\"gv\"", b.Html);
            b.QueryLastMonth();
            Assert.Contains("alert('" + alert + "');window.location='Main.aspx';", b.Html);
            Assert.DoesNotContain("id=\"gv\"", b.Html);
            Assert.DoesNotContain(".0000", b.Html); // nor MonthReport's figures
        }
    }
}
