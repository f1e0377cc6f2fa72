/*
 * Lists stock ledger rows between two dates, one page at a time, for users who pass the access
 * check. The date boxes start at the current month. First load, query, clear and page change all
 * go through BindData, which asks for the total count before fetching the page so the pager knows
 * how many pages exist.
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
	/// DepotWaters 的摘要说明。
	/// </summary>
	public class DepotWaters : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlForm form1;
		protected System.Web.UI.WebControls.Label lblUserName;
		protected System.Web.UI.WebControls.Label lblLocation;
		protected System.Web.UI.WebControls.TextBox tbBegDate;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.RangeValidator RangeValidator1;
		protected System.Web.UI.WebControls.ImageButton ImageButton1;
		protected System.Web.UI.WebControls.TextBox tbEndDate;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
		protected System.Web.UI.WebControls.RangeValidator RangeValidator2;
		protected System.Web.UI.WebControls.ImageButton ImageButton2;
		protected System.Web.UI.WebControls.Button btnQuery;
		protected System.Web.UI.WebControls.Button btnClear;
		protected System.Web.UI.WebControls.GridView gv;
		protected Wuqi.Webdiyer.AspNetPager pager;
	
		protected void Page_Load(object sender, System.EventArgs e)
		{
			if(Session["Operator"]==null)
			{
				Response.Write("<script>alert('您未登录或会话期超时，请重新登录');window.parent.location='Login.aspx';</script>");
				// Response.End stops the request here, so the code below never runs without a
				// session.
				Response.End();
			}			
		
			int optGroupID=int.Parse(((System.Collections.Hashtable)Session["Operator"])["GroupID"].ToString());
			string optGroupName=((System.Collections.Hashtable)Session["Operator"])["GroupName"].ToString();
		
			if(!MicroERP.dal.User.CheckAccess(optGroupName,optGroupID,68))
			{
				Response.Write("<script>alert('当前用户无库存报表查看权限');window.location='Main.aspx';</script>");
				Response.End();
			}

			if(!this.Page.IsPostBack)
			{			
				lblUserName.Text=(string)((System.Collections.Hashtable)Session["Operator"])["UserName"];
				lblLocation.Text="库存明细账";
				// Builds year-month-1 without zero padding, so month 3 gives "-3-1".
				// Convert.ToDateTime then parses it under the server culture.
				tbBegDate.Text=System.DateTime.Now.Year.ToString()+"-"+System.DateTime.Now.Month.ToString()+"-1";
                // Adding one month to the first day and taking away a day gives the month's last
                // day. Day 1 of month 2 becomes day 1 of month 3, then the last day of month 2.
                tbEndDate.Text = System.Convert.ToDateTime(tbBegDate.Text).AddMonths(1).AddDays(-1).ToShortDateString(); 
				BindData();
			}
		}

		private void BindData()
		{
			pager.RecordCount=MicroERP.dal.Depot.GetWatersCount(tbBegDate.Text,tbEndDate.Text);
			// StartRecordIndex counts from one, so subtracting one gives the offset. With PageSize
			// 20, page 3 gives index 41 and offset 40.
			gv.DataSource=MicroERP.dal.Depot.GetWaters(tbBegDate.Text,tbEndDate.Text,pager.PageSize,pager.StartRecordIndex-1);
			gv.DataBind();
		}

		protected void pager_PageChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		protected void btnQuery_Click(object sender, System.EventArgs e)
		{
			BindData();
		}

		protected void btnClear_Click(object sender, System.EventArgs e)
		{
			// Same reset as on first load, then the grid is rebound for the current month.
			tbBegDate.Text=System.DateTime.Now.Year.ToString()+"-"+System.DateTime.Now.Month.ToString()+"-1";
            tbEndDate.Text = System.Convert.ToDateTime(tbBegDate.Text).AddMonths(1).AddDays(-1).ToShortDateString();
			BindData();
		}
	}
}
