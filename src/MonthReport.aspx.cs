/*
 * Shows a one-month business summary: after checking the login and a permission, it fills the two
 * date boxes with the current month. When the user queries or resets, it fills twelve labels with
 * totals and balances from dal.CWMonthReport. The operator's details come from the Hashtable
 * stored in Session["Operator"]. The figures are bound only from the Query and Clear buttons,
 * never on first load, so the labels show what the markup gives them until the user asks.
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
    public class MonthReport : System.Web.UI.Page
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
        protected Label lblCGZE;
        protected Label lblCGTHZE;
        protected Label lblXSZE;
        protected Label lblXSTHZE;
        protected Label lblXSML;
        protected Label lblYSYE;
        protected Label lblYFYE;
        protected Label lblSKZE;
        protected Label lblFKZE;
        protected Label lblKCZE;
        protected Label lblBankYE;
        protected Label lblZCJZ;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Response.End stops the request here, so the session reads below never run without an
            // operator.
            if (Session["Operator"] == null)
            {
                Response.Write("<script>alert('您未登录或会话期超时，请重新登录');window.parent.location='Login.aspx';</script>");
                Response.End();
            }

            // The session Hashtable must hold a GroupID that int.Parse accepts and a GroupName; a
            // missing key makes ToString throw.
            int GroupID = int.Parse(((Hashtable)Session["Operator"])["GroupID"].ToString());
            string GroupName = ((Hashtable)Session["Operator"])["GroupName"].ToString();
            // Permission number 44 is the same one YingF.aspx.cs checks; on failure the alert
            // sends the browser to Main.aspx and Response.End stops the page.
            if (!MicroERP.dal.User.CheckAccess(GroupName, GroupID, 44))
            {
                Response.Write("<script>alert('当前用户无查看财务报表权限');window.location='Main.aspx';</script>");
                Response.End();
            }

            if (!this.IsPostBack)
            {
                //在首次运行页面时，要做的事情
                lblUserName.Text = (string)((Hashtable)Session["Operator"])["UserName"];
                lblLocation.Text = "经营分析月报";
                // Builds the first of the current month from the clock with no zero padding, e.g.
                // in April the text is the year followed by -4-1.
                tbBegDate.Text = System.DateTime.Now.Year.ToString() + "-" + System.DateTime.Now.Month.ToString() + "-1";
                // Adds one month and takes off one day, so the April example ends on April 30 and
                // a February start ends on the 28th or 29th, written in the server culture's short
                // date form.
                tbEndDate.Text = Convert.ToDateTime(tbBegDate.Text).AddMonths(1).AddDays(-1).ToShortDateString();
            }
        }

        // 绑定数据表
        private void BindData()
        {
            // 查询数据
            lblCGZE.Text = dal.CWMonthReport.GetCGZE(tbBegDate.Text, tbEndDate.Text);
            lblCGTHZE.Text = dal.CWMonthReport.GetCGTHZE(tbBegDate.Text, tbEndDate.Text);
            lblXSZE.Text = dal.CWMonthReport.GetXSZE(tbBegDate.Text, tbEndDate.Text);
            lblXSTHZE.Text = dal.CWMonthReport.GetXSTHZE(tbBegDate.Text, tbEndDate.Text);
            lblXSML.Text = dal.CWMonthReport.GetXSML(tbBegDate.Text, tbEndDate.Text);

            // The balance figures from here on take no dates, so they do not follow the chosen
            // range, unlike the totals above and the two payment totals below.
            lblYSYE.Text = dal.CWMonthReport.GetYSYE();
            lblYFYE.Text = dal.CWMonthReport.GetYFYE();
            lblSKZE.Text = dal.CWMonthReport.GetSKZE(tbBegDate.Text, tbEndDate.Text);
            lblFKZE.Text = dal.CWMonthReport.GetFKZE(tbBegDate.Text, tbEndDate.Text);
            lblKCZE.Text = dal.CWMonthReport.GetKCZE();
            lblBankYE.Text = dal.CWMonthReport.GetBankYE();
            lblZCJZ.Text = dal.CWMonthReport.GetZCJZ();
        }

        /// <summary>
        /// Resets both dates the same way as the first load and then binds, so Clear also runs a
        /// query.
        /// </summary>
        protected void btnClear_Click(object sender, EventArgs e)
        {
            tbBegDate.Text = System.DateTime.Now.Year.ToString() + "-" + System.DateTime.Now.Month.ToString() + "-1";
            tbEndDate.Text = Convert.ToDateTime(tbBegDate.Text).AddMonths(1).AddDays(-1).ToShortDateString();
            BindData();
        }

        protected void btnQuery_Click(object sender, EventArgs e)
        {
            BindData();
        }
    }
}
