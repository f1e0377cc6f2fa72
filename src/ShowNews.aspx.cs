/*
 * Displays one news announcement chosen by the ID query-string value. Page_Load first requires an
 * operator hashtable in session. On the first request it shows the operator's user name and a
 * location caption, then copies the title, author's real name, creation date and content from the
 * data-layer row into the labels and text box.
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

namespace MicroERP
{
    public class ShowNews : System.Web.UI.Page
    {
        protected HtmlForm form1;
        protected Label lblUserName;
        protected Label lblLocation;
        protected Label lblTitle;
        protected Label lblUser;
        protected Label lblTime;
        protected TextBox tbContent;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["Operator"] == null)
            {
                // Without a login, the script alerts the user and sends the parent frame to
                // Login.aspx; the return keeps the session cast below from running.
                Response.Write("<script>alert('您未登录或会话期超时，请重新登录');window.parent.location='Login.aspx';</script>");
                return;
            }

            if (!this.IsPostBack)
            {
                //在首次运行页面时，要做的事情
                lblUserName.Text = (string)((Hashtable)Session["Operator"])["UserName"];
                lblLocation.Text = "查看新闻公告内容";

                DataRow dr = MicroERP.dal.News.GetNews(int.Parse(Request.QueryString["ID"]));
                lblTitle.Text = dr["Title"].ToString();
                lblUser.Text = dr["TrueName"].ToString();
                lblTime.Text = ((DateTime)dr["CreateDate"]).ToShortDateString();
                tbContent.Text = dr["Content"].ToString();

            }
        }
    }
}
