/*
 * Shows the payables detail ledger for a date range in a paged GridView. Page_Load checks the
 * session and permission 44, the same number MonthReport.aspx.cs uses, fills in the current month
 * and binds once. Query, Clear and page changes all call BindData, which sets the pager's count
 * from dal.YingS.GetYingFuCount before loading one page with GetYingFu.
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
    public class YingF : System.Web.UI.Page
    {
        protected HtmlForm form1;
        protected Label lblUserName;
        protected Label lblLocation;
        protected TextBox tbBegDate;
        protected RequiredFieldValidator RequiredFieldValidator1;
        protected RangeValidator RangeValidator1;
        protected ImageButton ImageButton1;
        protected TextBox tbEndDate;
        protected RequiredFieldValidator RequiredFieldValidator2;
        protected RangeValidator RangeValidator2;
        protected ImageButton ImageButton2;
        protected Button btnQuery;
        protected Button btnClear;
        protected GridView gv;
        protected Wuqi.Webdiyer.AspNetPager pager;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["Operator"] == null)
            {
                Response.Write("<script>alert('您未登录或会话期超时，请重新登录');window.parent.location='Login.aspx';</script>");
                Response.End();
            }

            int GroupID = int.Parse(((Hashtable)Session["Operator"])["GroupID"].ToString());
            string GroupName = ((Hashtable)Session["Operator"])["GroupName"].ToString();
            // Without the permission, the alert sends the browser to Main.aspx and Response.End
            // stops further processing.
            if (!MicroERP.dal.User.CheckAccess(GroupName, GroupID, 44))
            {
                Response.Write("<script>alert('当前用户无查看应收应付报表权限');window.location='Main.aspx';</script>");
                Response.End();
            }

            if (!this.IsPostBack)
            {
                //在首次运行页面时，要做的事情
                lblUserName.Text = (string)((Hashtable)Session["Operator"])["UserName"];
                lblLocation.Text = "应付明细账";
                tbBegDate.Text = System.DateTime.Now.Year.ToString() + "-" + System.DateTime.Now.Month.ToString() + "-1";
                // Last day of the start month, e.g. day 1 of month 9 plus one month minus one day
                // is day 30 of month 9.
                tbEndDate.Text = Convert.ToDateTime(tbBegDate.Text).AddMonths(1).AddDays(-1).ToShortDateString();
                BindData();
            }
        }

        // 绑定数据表
        private void BindData()
        {
            // 首先从数据库中得到查询结果的数量，并传给控件使之能够为数据分页
            pager.RecordCount = MicroERP.dal.YingS.GetYingFuCount(tbBegDate.Text, tbEndDate.Text);

            // 从数据库中得到需要的数据
            gv.DataSource = dal.YingS.GetYingFu(tbBegDate.Text, tbEndDate.Text, pager.PageSize, pager.StartRecordIndex - 1);
            gv.DataBind();
        }

        /// <summary>
        /// BindData reads the pager's new page; StartRecordIndex minus one is the zero-based
        /// offset, e.g. page 2 at 15 rows per page gives 16, offset 15.
        /// </summary>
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
            // Clear resets to the current month and runs the query again.
            tbBegDate.Text = System.DateTime.Now.Year.ToString() + "-" + System.DateTime.Now.Month.ToString() + "-1";
            tbEndDate.Text = Convert.ToDateTime(tbBegDate.Text).AddMonths(1).AddDays(-1).ToShortDateString();
            BindData();
        }
    }
}
