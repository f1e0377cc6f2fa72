/*
 * Shows the live stock summary grid to a signed-in user whose group passes the access check, and
 * totals the amount column into the grid footer. Page_Load checks the session Operator table that
 * Login fills, then binds the grid on the first request only. Binding passes each row through
 * gv_RowDataBound, which adds to the total field.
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
	/// DepotHZ 的摘要说明。
	/// </summary>
	public class DepotHZ : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlForm form1;
		protected System.Web.UI.WebControls.Label lblUserName;
		protected System.Web.UI.WebControls.Label lblLocation;
		protected System.Web.UI.WebControls.GridView gv;
		/// <summary>
		/// Running sum of column 5. It starts at zero on each request because a new page instance
		/// serves every request.
		/// </summary>
		decimal total;
		protected void Page_Load(object sender, System.EventArgs e)
		{
			if(Session["Operator"]==null)
			{
				Response.Write("<script>alert('您未登录或会话期超时，请重新登录');window.parent.location='Login.aspx';</script>");
				return;
			}			
			
			int optGroupID=int.Parse(((System.Collections.Hashtable)Session["Operator"])["GroupID"].ToString());
			string optGroupName=((System.Collections.Hashtable)Session["Operator"])["GroupName"].ToString();
			
			if(!MicroERP.dal.User.CheckAccess(optGroupName,optGroupID,68))
			{
				Response.Write("<script>alert('当前用户无库存报表查看权限');window.location='Main.aspx';</script>");
				return;
			}

			if(!this.Page.IsPostBack)
			{			
				lblUserName.Text=(string)((System.Collections.Hashtable)Session["Operator"])["UserName"];
				lblLocation.Text="实时库存";
				gv.DataSource=MicroERP.dal.Depot.DepotHZ();
				gv.DataBind();
			}
		}


		protected void gv_RowDataBound(object sender, System.Web.UI.WebControls.GridViewRowEventArgs e)
		{
			if(e.Row.RowType==DataControlRowType.DataRow)
			{
				// The cell text must parse as a decimal or Convert.ToDecimal throws. Binding
				// raises the data rows before the footer, so the footer sees the full sum.
				total+=Convert.ToDecimal(e.Row.Cells[5].Text);
			}
			if(e.Row.RowType==DataControlRowType.Footer)
			{
				e.Row.Cells[0].Text="合计占用金额："+total.ToString()+"元";
			}
		
		}
	}
}
