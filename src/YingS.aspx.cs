/*
 * A web page that shows one page of receivable detail records, filtered by a begin and end date.
 * Page_Load first requires a logged-in operator and passes access check 44. On the first request
 * it fills in the current month's date range and binds the grid. BindData is the single path to
 * the data layer, and the pager event, query button and clear button all end up there.
 */
namespace MicroERP
{
    using System;
    using System.Collections;
    using System.Data;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using Wuqi.Webdiyer;

    public class YingS : System.Web.UI.Page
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

        protected AspNetPager pager;

        protected void Page_Load(object sender, System.EventArgs e)
        {
            // If no operator is in session, a script alert sends the parent window to Login.aspx,
            // and Response.End stops the rest of the request.
            if (Session["Operator"] == null)
            {
                Response.Write("<script>alert('您未登录或会话期超时，请重新登录');window.parent.location='Login.aspx';</script>");
                Response.End();
            }
            else
            {
                // The session hashtable must hold a GroupID that parses as an int, or int.Parse
                // throws.
                int groupID = int.Parse(((Hashtable)Session["Operator"])["GroupID"].ToString());
                string groupName = ((Hashtable)Session["Operator"])["GroupName"].ToString();
                if (!dal.User.CheckAccess(groupName, groupID, 44))
                {
                    Response.Write("<script>alert('当前用户无查看应收应付报表权限');window.location='Main.aspx';</script>");
                    Response.End();
                }
                else if (!this.Page.IsPostBack)
                {
                    this.lblUserName.Text = (string)((Hashtable)Session["Operator"])["UserName"];
                    this.lblLocation.Text = "应收明细账";

                    // 设置默认日期为当前月的第一天和最后一天
                    this.tbBegDate.Text = System.DateTime.Now.Year.ToString() + "-" +
                                         System.DateTime.Now.Month.ToString() + "-1";
                    // Day 1 plus one month minus one day gives the month's last day, such as the
                    // 29th for February in a leap year. The text format follows the server
                    // culture.
                    this.tbEndDate.Text = Convert.ToDateTime(this.tbBegDate.Text).AddMonths(1).AddDays(-1).
                        ToShortDateString();

                    this.BindData();
                }
            }
        }

        private void BindData()
        {
            // The total count is set before the fetch so the pager can work out the current page's
            // start index. Subtracting one turns that 1-based index into an offset, so page 1
            // reads from offset 0.
            this.pager.RecordCount = dal.YingS.GetYingShouCount(this.tbBegDate.Text, this.tbEndDate.Text);

            this.gv.DataSource = dal.YingS.GetYingShou(this.tbBegDate.Text, this.tbEndDate.Text,
                this.pager.PageSize, this.pager.StartRecordIndex - 1);
            this.gv.DataBind();
        }

        protected void pager_PageChanged(object sender, EventArgs e)
        {
            this.BindData();
        }

        protected void btnQuery_Click(object sender, EventArgs e)
        {
            this.BindData();
        }

        protected void btnClear_Click(object sender, EventArgs e)
        {
            // 重置为当前月的第一天和最后一天
            this.tbBegDate.Text = System.DateTime.Now.Year.ToString() + "-" +
                                 System.DateTime.Now.Month.ToString() + "-1";
            // This reuses the same month calculation as first load, then requeries.
            this.tbEndDate.Text = Convert.ToDateTime(this.tbBegDate.Text).AddMonths(1).AddDays(-1).
                ToShortDateString();

            this.BindData();
        }
    }
}
