using System;
using Xunit;

namespace MicroERP.Tests
{
    [Collection("site")]
    public class HomeTests
    {
        readonly Site site;
        public HomeTests(Site site) { this.site = site; }

        [Fact]
        public void Index_sends_to_Default_with_copyright()
        {
            var b = new Browser();
            b.Get("/");
            Assert.EndsWith("/Default.aspx", b.Url.AbsolutePath);
            Assert.Equal("2015-" + DateTime.Now.Year, b.Text("lblCopyright"));
            Assert.Contains("href=\"Login.aspx\"", b.Html);
        }

        [Fact]
        public void Login_reaches_frames_and_Main_shows_news_todos_and_counts()
        {
            var b = new Browser();
            b.Login("admin", "admin");
            Assert.EndsWith("/FrameIndex.htm", b.Url.AbsolutePath);
            Assert.Contains("src=\"Main.aspx\"", b.Html);
            b.Get("Menu.htm");
            foreach (var page in new[] { "Main", "ModifyPassword", "PostNews", "PostTrans", "template", "CheckBXList", "CheckCGList", "CheckYNList",
                "DepotHZ", "DepotHZUP", "DepotWaters", "MonthReport", "YingS", "YingF", "BankWaters", "SCDD", "SCJH", "Project", "Logout" })
                Assert.Contains("href=\"" + page + ".aspx\"", b.Html);

            b.Get("Main.aspx");
            Assert.Equal("系统管理员", b.Text("lblUserName"));
            Assert.Contains("<a href=\"ShowNews.aspx?ID=2\">系统上线公告</a>", b.Html);
            Assert.Contains("<a href=\"ShowNews.aspx?ID=1\">公司年会通知</a>", b.Html);
            Assert.True(b.Html.IndexOf("系统上线公告") < b.Html.IndexOf("公司年会通知"), "newest news first");
            Assert.Contains("<a href=\"ShowTrans.aspx?ID=1\">拜访客户</a>", b.Html);
            Assert.DoesNotContain("提交报表", b.Html);
            Assert.Equal("12", b.Text("lblBX"));
            Assert.Equal("12", b.Text("lblYN"));
            Assert.Equal("12", b.Text("lblCG"));
        }

        [Fact]
        public void Wrong_code_or_password_gives_its_alert_and_no_session()
        {
            var b = new Browser();
            b.Get("/Login.aspx");
            var code = b.Code();
            b.Post(("tbLoginName", "admin"), ("tbPassword", "admin"), ("tbCode", code == "0000" ? "1111" : "0000"), ("btnLogin", "登录"));
            Assert.Contains("alert('验证码输入错误')", b.Html);
            b.Login("admin", "wrong");
            Assert.Contains("alert('用户名不存在或密码错误！')", b.Html);
            // The code on the form was taken once: posting it again with the right password is refused.
            b.Post(("tbPassword", "admin"), ("btnLogin", "登录"));
            Assert.Contains("alert('验证码输入错误')", b.Html);
            b.Get("Main.aspx");
            Assert.Contains("alert('您未登录或会话期超时，请重新登录');window.parent.location='Login.aspx'", b.Html);

            // A code the browser makes up in the cookie, with no image loaded, is no code.
            b.Get("/Login.aspx");
            b.Cookies.Add(b.Url, new System.Net.Cookie("CheckCode", "ABCD"));
            b.Post(("tbLoginName", "admin"), ("tbPassword", "admin"), ("tbCode", "ABCD"), ("btnLogin", "登录"));
            Assert.Contains("alert('验证码输入错误')", b.Html);
        }

        [Fact]
        public void Logout_ends_the_session()
        {
            var b = new Browser();
            b.Login("admin", "admin");
            b.Get("Logout.aspx");
            Assert.Contains("alert('您已退出登录状态')", b.Html);
            b.Get("Main.aspx");
            Assert.Contains("请重新登录", b.Html);
        }

        [Fact]
        public void Posted_news_shows_on_Main_and_ShowNews_with_its_author()
        {
            var b = new Browser();
            b.Login("admin", "admin");
            b.Get("PostNews.aspx");
            b.Post(("tbTitle", "安全生产月"), ("tbContent", "本月为安全生产月"), ("btnSave", "发布"));
            Assert.Contains("alert('新的新闻公告发布成功')", b.Html);
            var id = site.Sql("select ID from tbNews where Title='安全生产月'");
            b.Get("Main.aspx");
            Assert.Contains("<a href=\"ShowNews.aspx?ID=" + id + "\">安全生产月</a>", b.Html);
            b.Get("ShowNews.aspx?ID=" + id);
            Assert.Equal("安全生产月", b.Text("lblTitle"));
            Assert.Equal("系统管理员", b.Text("lblUser"));
            Assert.Equal(DateTime.Now.ToString("yyyy/M/d"), b.Text("lblTime"));
            Assert.Equal("本月为安全生产月", b.Text("tbContent"));
        }

        [Fact]
        public void PostNews_is_refused_outside_the_administrators_group()
        {
            var b = new Browser();
            b.Login("zhang", "123");
            b.Get("PostNews.aspx");
            Assert.Contains("alert('只有管理员身份的用户才能发布公告')", b.Html);
            b.Post(("tbTitle", "越权公告"), ("tbContent", "越权"), ("btnSave", "发布"));
            Assert.Contains("alert('只有管理员身份的用户才能发布公告')", b.Html);
            Assert.Null(site.Sql("select ID from tbNews where Title='越权公告'"));
        }

        [Fact]
        public void Posted_todo_shows_until_it_is_done()
        {
            var b = new Browser();
            b.Login("admin", "admin");
            b.Get("PostTrans.aspx");
            var day = DateTime.Now.AddDays(3);
            b.Post(("tbTitle", "联系供应商"), ("tbPostTime", day.ToString("yyyy-M-d")), ("tbContent", "询价"), ("btnSave", "保存"));
            Assert.Contains("alert('新的待办事务撰写成功')", b.Html);
            var id = site.Sql("select ID from tbMyTranscation where Title='联系供应商'");
            b.Get("Main.aspx");
            Assert.Contains("<a href=\"ShowTrans.aspx?ID=" + id + "\">联系供应商</a>", b.Html);

            b.Get("ShowTrans.aspx?ID=" + id);
            Assert.Equal("联系供应商", b.Text("lblTitle"));
            Assert.Equal(day.ToString("yyyy/M/d"), b.Text("lblOptTime"));
            Assert.Contains("selected=\"selected\" value=\"未办理\"", b.Html);
            b.Post(("ddlTag", "已办理"), ("__EVENTTARGET", "ddlTag"));
            Assert.Contains("alert('办理状态已更改')", b.Html);
            b.Get("Main.aspx");
            Assert.DoesNotContain("联系供应商", b.Html);
        }

        [Fact]
        public void ShowTrans_is_refused_for_another_users_todo()
        {
            var admin = new Browser();
            admin.Login("admin", "admin");
            admin.Get("ShowTrans.aspx?ID=1");
            var b = new Browser();
            b.Login("zhang", "123");
            b.Get("ShowTrans.aspx?ID=1");
            Assert.Contains("alert('当前用户无权查看此待办事项');window.location='Main.aspx';", b.Html);
            Assert.DoesNotContain("拜访客户", b.Html);
            (b.Html, b.Url) = (admin.Html, admin.Url);
            b.Post(("ddlTag", "已办理"), ("__EVENTTARGET", "ddlTag"));
            Assert.Equal("未办理", site.Sql("select OptTag from tbMyTranscation where ID=1"));
        }

        [Theory]
        [InlineData("ModifyPassword.aspx", "Button1", "保存")]
        [InlineData("PostNews.aspx", "btnSave", "发布")]
        [InlineData("PostTrans.aspx", "btnSave", "保存")]
        [InlineData("ShowTrans.aspx?ID=1", "ddlTag", "已办理")]
        [InlineData("CheckBX.aspx?ID=12", "Button1", "审批通过")]
        [InlineData("CheckCG.aspx?ID=12", "Button1", "审批通过")]
        [InlineData("CheckYN.aspx?ID=12", "Button1", "审批通过")]
        public void Posting_a_form_after_the_session_ended_asks_to_log_in_again(string page, string field, string value)
        {
            var b = new Browser();
            b.Login("admin", "admin");
            b.Get(page);
            var (form, url) = (b.Html, b.Url);
            b.Get("Logout.aspx");
            (b.Html, b.Url) = (form, url);
            b.Post((field, value), ("__EVENTTARGET", field));
            Assert.Contains("alert('您未登录或会话期超时，请重新登录')", b.Html);
            Assert.DoesNotContain("<form", b.Html);
            Assert.Equal("未办理", site.Sql("select OptTag from tbMyTranscation where ID=1"));
        }

        [Fact]
        public void ModifyPassword_changes_the_password_that_logs_in()
        {
            var b = new Browser();
            b.Login("wang", "old");
            b.Get("ModifyPassword.aspx");
            b.Post(("TextBox1", "new1"), ("TextBox2", "new1"), ("Button1", "保存"));
            Assert.Contains("alert('登录密码修改成功')", b.Html);

            var again = new Browser();
            again.Login("wang", "old");
            Assert.Contains("alert('用户名不存在或密码错误！')", again.Html);
            again.Login("wang", "new1");
            Assert.EndsWith("/FrameIndex.htm", again.Url.AbsolutePath);
        }

        [Fact]
        public void Template_shows_the_user()
        {
            var b = new Browser();
            b.Login("zhang", "123");
            b.Get("template.aspx");
            Assert.Equal("张三", b.Text("lblUserName"));
            Assert.Equal("模板页", b.Text("lblLocation"));
        }
    }
}
