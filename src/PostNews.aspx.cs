/*
 * Lets a logged-in operator in the administrator group publish a news notice. Page_Load turns away
 * everyone else before any button handler runs, and Save hands the operator ID, title and content
 * to dal.News.PostNews.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using MicroERP.Common;

namespace MicroERP
{
    public class PostNews : System.Web.UI.Page
    {
        protected HtmlForm form1;
        protected Label lblUserName;
        protected Label lblLocation;
        protected TextBox tbTitle;
        protected RequiredFieldValidator RequiredFieldValidator2;
        protected TextBox tbContent;
        protected Button btnSave;
        protected Button btnCancel;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["Operator"] == null)
            {
                Response.Write("<script>alert('您未登录或会话期超时，请重新登录');window.parent.location='Login.aspx';</script>");
                Response.End();
            }

            string GroupName = ((Hashtable)Session["Operator"])["GroupName"].ToString();
            // Access here is a plain string comparison against the group name held in the session,
            // not a CheckAccess call with a permission number.
            if (GroupName != "管理员组")
            {
                Response.Write("<script>alert('只有管理员身份的用户才能发布公告');window.location='Main.aspx';</script>");
                Response.End();
            }

            if (!this.IsPostBack)
            {
                //在首次运行页面时，要做的事情
                lblUserName.Text = (string)((Hashtable)Session["Operator"])["UserName"];
                lblLocation.Text = "发布新的新闻公告";
            }
        }

        protected void btnSave_Click(object sender, EventArgs e)
        {
            // The ID comes from the session entry made at login and must parse as an int.
            int UserID = int.Parse(((Hashtable)Session["Operator"])["ID"].ToString());
            dal.News.PostNews(UserID, tbTitle.Text, tbContent.Text);
            // The script shows the alert in the browser after the post and then navigates to
            // Main.aspx.
            Response.Write("<script>alert('新的新闻公告发布成功');window.location='Main.aspx';</script>");
        }

        protected void btnCancel_Click(object sender, EventArgs e)
        {
            // Cancel leaves without saving; Response.Redirect ends the response.
            Response.Redirect("Main.aspx");
        }
    }
}
