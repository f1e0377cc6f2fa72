/*
 * Lists records returned by dal.YingS.GetWaters for a date range in a paged grid, and only for a
 * logged-in operator whose group passes CheckAccess with permission 44. Page_Load runs the session
 * and permission gate on every request and fills the default dates only on the first load.
 * BindData is shared by the pager, query and clear handlers, and it always reads the two date text
 * boxes, so the boxes hold the only filter state.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using MicroERP.dal;
using Wuqi.Webdiyer;

namespace MicroERP
{
    public partial class BankWaters : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Page_Load runs before the button and pager events on every postback, so this gate
            // also protects those handlers; Response.End stops the request here.
            if (Session["Operator"] == null)
            {
                Response.Write("<script>alert('您未登录或会话期超时，请重新登录');window.parent.location='Login.aspx';</script>");
                Response.End();
            }

            // Session "Operator" is a Hashtable, and its GroupID entry must parse as an int.
            int GroupID = int.Parse(((Hashtable)Session["Operator"])["GroupID"].ToString());
            string GroupName = ((Hashtable)Session["Operator"])["GroupName"].ToString();
            if (!dal.User.CheckAccess(GroupName, GroupID, 44))
            {
                Response.Write("<script>alert('当前用户无现金银行明细账查看权限');window.location='Main.aspx';</script>");
                Response.End();
            }

            if (!Page.IsPostBack)
            {
                lblUserName.Text = (string)((Hashtable)Session["Operator"])["UserName"];
                lblLocation.Text = "现金银行明细账";
                // The default range is the current month: in month 3 the begin box gets "Y-3-1",
                // and adding one month then subtracting one day gives day 31 of month 3, written
                // in the server culture's short date format.
                tbBegDate.Text = DateTime.Now.Year.ToString() + "-" + DateTime.Now.Month.ToString() + "-1";
                tbEndDate.Text = Convert.ToDateTime(tbBegDate.Text).AddMonths(1).AddDays(-1).ToShortDateString();
                BindData();
            }
        }

        private void BindData()
        {
            // The row count is set before the page is fetched; the offset is the pager's 1-based
            // start index minus one, so page 3 at 20 per page (start 41) passes 40.
            pager.RecordCount = dal.YingS.GetWatersCount(tbBegDate.Text, tbEndDate.Text);
            gv.DataSource = dal.YingS.GetWaters(tbBegDate.Text, tbEndDate.Text, pager.PageSize, pager.StartRecordIndex - 1);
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
            // Resets to the same current-month range as the first load, then rebinds.
            tbBegDate.Text = DateTime.Now.Year.ToString() + "-" + DateTime.Now.Month.ToString() + "-1";
            tbEndDate.Text = Convert.ToDateTime(tbBegDate.Text).AddMonths(1).AddDays(-1).ToShortDateString();
            BindData();
        }
    }
}
