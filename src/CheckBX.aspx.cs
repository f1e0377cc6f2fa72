/*
 * Shows one bill, chosen by the integer ID in the query string, in a modal dialog opened from
 * CheckBXList, behind the same session check and permission 118 gate as the list. The first load
 * fills labels from the DataRow returned by dal.CheckBX.GetBillInfo. Button1 approves the bill
 * under the operator's UserName, sets window.returnValue to 'refresh' and closes the dialog, which
 * tells the list to reload.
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
using MicroERP.Common;

namespace MicroERP
{
    public partial class CheckBX : System.Web.UI.Page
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
            if (!dal.User.CheckAccess(GroupName, GroupID, 118))
            {
                Response.Write("<script>alert('当前用户无报销单查看权限');window.location='Main.aspx';</script>");
                Response.End();
            }

            if (!Page.IsPostBack)
            {
                // The ID query value must be an integer or int.Parse throws, and CreateDate must
                // hold a DateTime for the cast below.
                DataRow dr = dal.CheckBX.GetBillInfo(int.Parse(Request.QueryString["ID"]));
                lblBillCode.Text = dr["BillCode"].ToString();
                lblZY.Text = dr["ZhaiYao"].ToString();
                lblDate.Text = ((DateTime)dr["CreateDate"]).ToShortDateString();
                lblCreate.Text = dr["CreateEmployee"].ToString();
                lblEmployee.Text = dr["EmployeeName"].ToString();
                lblPrice.Text = dr["Price"].ToString();
            }
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            // The ID is read again from the query string because the page keeps no other copy of
            // it; this handler runs only after Page_Load's checks have passed.
            dal.CheckBX.CheckBill(int.Parse(Request.QueryString["ID"]), (string)((Hashtable)Session["Operator"])["UserName"]);
            // CheckBXList's showModalDialog call reads this returnValue and reloads the list when
            // it equals 'refresh'.
            Response.Write("<script>alert('单据审批成功');window.returnValue='refresh';window.close();</script>");
        }
    }
}
