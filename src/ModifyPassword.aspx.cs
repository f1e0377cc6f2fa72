/*
 * Lets the signed-in user set a new login password for the ID stored in the session, or go back to
 * Main.aspx. On a postback, Page_Load runs before the button handlers. Its Response.End stops the
 * request when there is no session, so the handlers can rely on the Operator entry.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace MicroERP
{
	/// <summary>
	/// ModifyPassword 的摘要说明。
	/// </summary>
	public class ModifyPassword : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlForm form1;
		protected System.Web.UI.WebControls.Label lblUserName;
		protected System.Web.UI.WebControls.Label lblLocation;
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.TextBox TextBox2;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
		protected System.Web.UI.WebControls.CompareValidator CompareValidator1;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.Button Button2;
	
		protected void Page_Load(object sender, System.EventArgs e)
		{
			if(Session["Operator"]==null)
			{
				Response.Write("<script>alert('您未登录或会话期超时，请重新登录');window.parent.location='Login.aspx';</script>");
				Response.End();
			}

			if(!this.Page.IsPostBack)
			{			
				lblUserName.Text=(string)((System.Collections.Hashtable)Session["Operator"])["UserName"];
				lblLocation.Text="修改登录密码";			
			}
		
		}

		protected void Button2_Click(object sender, System.EventArgs e)
		{
			// Leaves without saving.
			Response.Redirect("Main.aspx");		
		}

		protected void Button1_Click(object sender, System.EventArgs e)
		{
			int optID=int.Parse(((System.Collections.Hashtable)Session["Operator"])["ID"].ToString());
			// The success alert is written only after this call returns. If the call throws, the
			// alert never reaches the page.
			MicroERP.dal.User.ModiyPassword(optID,TextBox1.Text);
			Response.Write("<script>alert('登录密码修改成功');window.location='Main.aspx';</script>");
		}
	}
}
