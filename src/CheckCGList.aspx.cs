/*
 * Lists purchase bills from dal.CheckCG for a date range in a paged grid, and each row's image
 * button opens CheckCG.aspx as a modal dialog. Every request passes the session check and
 * permission 14 gate, and the first load sets the current-month range and binds. The pager, query
 * and clear handlers all rebind through BindData, which reads the two date boxes. When the dialog
 * returns 'refresh' after an approval, the page reloads so the grid shows the new state.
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
using MicroERP.dal;
using Wuqi.Webdiyer;
using MicroERP.Common;

namespace MicroERP
{
    public partial class CheckCGList : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["Operator"] == null)
            {
                Response.Write("<script>alert('您未登录或会话期超时，请重新登录');window.parent.location='Login.aspx';</script>");
                Response.End();
            }

            int GroupID = int.Parse(((Hashtable)Session["Operator"])["GroupID"].ToString());
            string GroupName = ((Hashtable)Session["Operator"])["GroupName"].ToString();
            // Same permission number as CheckCG, so viewing the list implies access to the
            // approval dialog.
            if (!dal.User.CheckAccess(GroupName, GroupID, 14))
            {
                Response.Write("<script>alert('当前用户无采购申请单查看权限');window.location='Main.aspx';</script>");
                Response.End();
            }

            if (!Page.IsPostBack)
            {
                lblUserName.Text = (string)((Hashtable)Session["Operator"])["UserName"];
                lblLocation.Text = "采购申请单审批";
                // Begin is day 1 of the current month; end is begin plus one month minus one day,
                // for example day 30 in month 4.
                tbBegDate.Text = DateTime.Now.Year.ToString() + "-" + DateTime.Now.Month.ToString() + "-1";
                tbEndDate.Text = Convert.ToDateTime(tbBegDate.Text).AddMonths(1).AddDays(-1).ToShortDateString();
                BindData();
            }
        }

        private void BindData()
        {
            // RecordCount is set before the page is fetched; StartRecordIndex minus one is the
            // offset, so with 10 rows per page, page 4 (start 31) passes 30.
            pager.RecordCount = dal.CheckCG.GetBillsCount(tbBegDate.Text, tbEndDate.Text);
            gv.DataSource = dal.CheckCG.GetBills(tbBegDate.Text, tbEndDate.Text, pager.PageSize, pager.StartRecordIndex - 1);
            gv.DataBind();
        }

        protected void pager_PageChanged(object sender, EventArgs e)
        {
            BindData();
        }

        protected void btnQuery_Click(object sender, EventArgs e)
        {
            BindData();
        }

        protected void btnClear_Click(object sender, EventArgs e)
        {
            tbBegDate.Text = DateTime.Now.Year.ToString() + "-" + DateTime.Now.Month.ToString() + "-1";
            tbEndDate.Text = Convert.ToDateTime(tbBegDate.Text).AddMonths(1).AddDays(-1).ToShortDateString();
            BindData();
        }

        protected void gv_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // currentcolor is a page-global script variable that holds the row's colour from
                // before the hover.
                e.Row.Attributes.Add("OnMouseOut", "this.style.backgroundColor=currentcolor");
                e.Row.Attributes.Add("OnMouseOver", "currentcolor=this.style.backgroundColor;this.style.backgroundColor='#f0fff0'");

                // Rows in Normal or Alternate state only. Cells[6].Controls[1] must be the
                // ImageButton, so column or template changes in the markup must keep that
                // position. The data key sets the ID, and the 10-character GetMixPwd value makes
                // each URL unique.
                if (e.Row.RowState == DataControlRowState.Normal || e.Row.RowState == DataControlRowState.Alternate)
                {
                    ((ImageButton)e.Row.Cells[6].Controls[1]).Attributes.Add("onclick", "javascript:var winPar=window.showModalDialog(" +
                    "'CheckCG.aspx?ID=" + gv.DataKeys[e.Row.RowIndex].Value.ToString() + "&temp=" + Function.GetMixPwd(10) + "', null, 'dialogWidth:800px;dialogHeight:600px;center:Yes');" +
                    "if(winPar=='refresh') window.location.reload();"
                    );
                }
            }
        }
    }
}
