/*
 * Shows one to-do item chosen by the ID query-string value and lets its owner change its handling
 * status. Page_Load rejects requests that have no session operator. It then loads the row on every
 * request and compares the row's UserID with the operator's ID before showing anything. Only the
 * first request fills the controls, so a postback keeps the dropdown value the user chose.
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
    public class ShowTrans : System.Web.UI.Page
    {
        protected HtmlForm form1;
        protected Label lblUserName;
        protected Label lblLocation;
        protected Label lblTitle;
        protected Label lblOptTime;
        protected Label lblTime;
        protected DropDownList ddlTag;
        protected TextBox tbContent;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["Operator"] == null)
            {
                Response.Write("<script>alert('您未登录或会话期超时，请重新登录');window.parent.location='Login.aspx';</script>");
                // Response.End ends the request here, so the row lookup below never runs without a
                // login.
                Response.End();
            }

            DataRow dr = MicroERP.dal.News.GetTrans(int.Parse(Request.QueryString["ID"]));
            if (dr["UserID"].ToString() != ((Hashtable)Session["Operator"])["ID"].ToString())
            {
                Response.Write("<script>alert('当前用户无权查看此待办事项');window.location='Main.aspx';</script>");
                Response.End();
            }

            if (!this.IsPostBack)
            {
                //在首次运行页面时，要做的事情
                lblUserName.Text = (string)((Hashtable)Session["Operator"])["UserName"];
                lblLocation.Text = "查看待办事项";

                lblTitle.Text = dr["Title"].ToString();
                lblOptTime.Text = ((DateTime)dr["OptDate"]).ToShortDateString();
                lblTime.Text = ((DateTime)dr["CreateDate"]).ToShortDateString();
                // The OptTag text must match one of the dropdown's item values.
                ddlTag.SelectedValue = dr["OptTag"].ToString();
                tbContent.Text = dr["Content"].ToString();
            }
        }

        protected void ddlTag_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Stores the newly selected tag for the same ID, then confirms the change with an
            // alert.
            MicroERP.dal.News.SetTransTag(int.Parse(Request.QueryString["ID"]), ddlTag.SelectedValue);
            Response.Write("<script>alert('办理状态已更改');</script>");
        }
    }
}
