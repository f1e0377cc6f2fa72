using Xunit;

namespace MicroERP.Tests
{
    [Collection("site")]
    public class MobileTests
    {
        static Browser Login(string name, string password)
        {
            var b = new Browser();
            b.Get("/m/Login.aspx");
            b.Post(("tbLoginName", name), ("tbPassword", password), ("Button1", "登录"));
            return b;
        }

        [Fact]
        public void Wrong_password_reaches_ErrorInfo_with_a_way_back()
        {
            var b = Login("admin", "wrong");
            Assert.EndsWith("/m/ErrorInfo.aspx", b.Url.AbsolutePath);
            Assert.Equal("用户名或密码错误!", b.Text("lblInfo"));
            Assert.Contains("href=\"Login.aspx\">返回登录页面</a>", b.Html);
        }

        [Theory]
        [InlineData("Main")]
        [InlineData("YSHZ")]
        [InlineData("YFHZ")]
        [InlineData("AccountHZ")]
        [InlineData("DepotHZ")]
        [InlineData("Trans")]
        public void Page_without_session_reaches_ErrorInfo(string page)
        {
            var b = new Browser();
            b.Get("/m/" + page + ".aspx");
            Assert.Equal("未登录或登录已超时!", b.Text("lblInfo"));
        }

        [Fact]
        public void Lists_show_the_data_after_login()
        {
            var b = Login("admin", "admin");
            Assert.EndsWith("/m/Main.aspx", b.Url.AbsolutePath);
            foreach (var page in new[] { "YSHZ", "YFHZ", "AccountHZ", "DepotHZ", "Trans" })
                Assert.Contains("href=\"" + page + ".aspx\"", b.Html);
            b.Get("YSHZ.aspx");
            Assert.Contains("华东机械&nbsp;5000.0000</span><br />", b.Html);
            Assert.Contains("北方贸易&nbsp;1200.5000</span><br />", b.Html);
            b.Get("YFHZ.aspx");
            Assert.Contains("宏达钢材&nbsp;3000.0000</span><br />", b.Html);
            b.Get("AccountHZ.aspx");
            Assert.Contains("工商银行&nbsp;20000.0000</span><br />", b.Html);
            Assert.DoesNotContain("旧账户", b.Html);
            b.Get("DepotHZ.aspx");
            Assert.Contains("螺丝&nbsp;150&nbsp;个</span><br />", b.Html);
            b.Get("Trans.aspx");
            Assert.Contains("拜访客户&nbsp;" + System.DateTime.Now.AddDays(10 - System.DateTime.Now.Day).ToString("yyyy/M/d") + "</span>", b.Html);
            Assert.DoesNotContain("提交报表", b.Html);
        }
    }
}
