/*
 * Signs a user in by checking a one-time verification code, then the login name and password. On
 * success it stores an Operator hashtable in Session that the other pages read for ID, UserName,
 * GroupID and GroupName. Loading the page, even on postback, clears that entry first.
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
	/// <summary>
	/// Login 的摘要说明。
	/// </summary>
	public class Login : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlForm form1;
		protected System.Web.UI.WebControls.TextBox tbLoginName;
		protected System.Web.UI.WebControls.TextBox tbPassword;
		protected System.Web.UI.WebControls.TextBox tbCode;
		protected System.Web.UI.WebControls.Image Image1;
		protected System.Web.UI.WebControls.Button btnLogin;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;

		protected void Page_Load(object sender, System.EventArgs e)
		{
			Session["Operator"]=null;
		}

		protected void btnLogin_Click(object sender, System.EventArgs e)
		{
			string code=(string)Session["CheckCode"];
			// The code is cleared before the comparison, so a wrong guess also uses it up.
			Session["CheckCode"]=null;			//每个验证码只用一次

			// If no code is in session, the left side is null and never equals the upper-cased
			// text, so login fails. The input is upper-cased, so its case does not matter.
			if(code==tbCode.Text.ToUpper())
			{
				
				System.Data.DataTable dtUser=MicroERP.dal.User.CheckLogin(MicroERP.Common.Function.StringToHTML(tbLoginName.Text),MicroERP.Common.Function.StringToHTML(tbPassword.Text));
				if(dtUser.Rows.Count==0)
				{
					Response.Write("<script>alert('用户名不存在或密码错误！');</script>");	
				}
				else
				{
					System.Collections.Hashtable optTable=new System.Collections.Hashtable();
					// Columns 0, 2, 3 and 4 of the first matching row feed the keys. Column 1 is
					// not read.
					optTable.Add("ID",dtUser.Rows[0][0]);
					optTable.Add("UserName",dtUser.Rows[0][2]);
					optTable.Add("GroupID",dtUser.Rows[0][3]);
					optTable.Add("GroupName",dtUser.Rows[0][4]);
					
					Session["Operator"]=optTable;
					Response.Redirect("FrameIndex.htm");
				}
			}
			else
			{
				Response.Write("<script>alert('验证码输入错误');</script>");
				tbCode.Text="";
				tbCode.Focus();
			}
			
		}
	}
}
