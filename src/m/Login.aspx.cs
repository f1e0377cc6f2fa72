/*
 * Mobile sign-in page. Every request first clears the session operator. Button1_Click then checks
 * the credentials through dal.User.CheckLogin and either redirects to the error page or stores a
 * new operator Hashtable and opens Main.aspx.
 */
using System;
using System.Data;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using MicroERP.Common;

namespace MicroERP.m
{
    public class Login : System.Web.UI.Page
    {
        protected HtmlForm form1;
        protected TextBox tbLoginName;
        protected RequiredFieldValidator RequiredFieldValidator1;
        protected TextBox tbPassword;
        protected RequiredFieldValidator RequiredFieldValidator2;
        protected Button Button1;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Page_Load runs before the click handler, so a login stored by the click in the same
            // request is not undone.
            Session["Operator"] = null;      //清空用户登录标记
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            // Both inputs go through Function.StringToHTML first, so CheckLogin receives the
            // converted text rather than the raw input.
            DataTable dt = dal.User.CheckLogin(Function.StringToHTML(tbLoginName.Text), Function.StringToHTML(tbPassword.Text));
            if (dt.Rows.Count == 0)         //用户登录失败
            {
                Response.Redirect("ErrorInfo.aspx?from=login");
            }
            else                                    //用户登录成功
            {
                Hashtable LoginUser = new Hashtable();
                // Only ID and UserName are stored, taken from column positions 0 and 1 of the
                // first row, so CheckLogin's column order matters.
                LoginUser.Add("ID", dt.Rows[0][0]);
                LoginUser.Add("UserName", dt.Rows[0][1]);
                Session["Operator"] = LoginUser;

                Response.Redirect("Main.aspx");
            }
        }
    }
}
