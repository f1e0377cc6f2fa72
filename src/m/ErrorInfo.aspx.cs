/*
 * Mobile error page whose message and return link are picked by the from query parameter: login
 * for a failed sign-in, nologin for a missing session.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace MicroERP.m
{
    public class ErrorInfo : System.Web.UI.Page
    {
        protected HtmlForm form1;
        protected Label lblInfo;
        protected HyperLink hlReturn;

        protected void Page_Load(object sender, EventArgs e)
        {
            switch (Request.QueryString["from"])
            {
                case "login":
                    lblInfo.Text = "用户名或密码错误!";
                    hlReturn.NavigateUrl = "Login.aspx";
                    hlReturn.Text = "返回登录页面";
                    break;
                case "nologin":
                    lblInfo.Text = "未登录或登录已超时!";
                    hlReturn.NavigateUrl = "Login.aspx";
                    hlReturn.Text = "返回登录页面";
                    break;
                // Any other or missing value leaves the label and the link as the markup defines
                // them.
                default:
                    break;
            }
        }
    }
}
