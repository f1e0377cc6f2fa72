/*
 * Builds the signed-in user's home page with the six latest news items and the six latest
 * transfers for the operator's ID. It also shows counts of three bill kinds dated in the current
 * month. Unlike the report pages, it checks only that a session exists, not group access.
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
	/// Main 的摘要说明。
	/// </summary>
	public class Main : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlForm form1;
		protected System.Web.UI.WebControls.Label lblUserName;
		protected System.Web.UI.WebControls.Label lblLocation;
		protected System.Web.UI.WebControls.GridView gvNews;
		protected System.Web.UI.WebControls.GridView gvTrans;
		protected System.Web.UI.WebControls.Label lblBX;
		protected System.Web.UI.WebControls.Label lblYN;
		protected System.Web.UI.WebControls.Label lblCG;

		protected void Page_Load(object sender, System.EventArgs e)
		{	

			if(Session["Operator"]==null)
			{
				Response.Write("<script>alert('您未登录或会话期超时，请重新登录');window.parent.location='Login.aspx';</script>");
				return;
			}
			// Login stored the ID, and int.Parse needs its text to be an integer.
			int optID=int.Parse(((System.Collections.Hashtable)Session["Operator"])["ID"].ToString());

			if(!this.Page.IsPostBack)
			{			
				lblUserName.Text=(string)((System.Collections.Hashtable)Session["Operator"])["UserName"];
				lblLocation.Text="系统首页";

				gvNews.DataSource=MicroERP.dal.News.GetTopNewses(6);
				gvNews.DataBind();

				gvTrans.DataSource=MicroERP.dal.News.GetTopTrans(6,optID);
				gvTrans.DataBind();

				string begdt,enddt;
				// First and last day of the current month, built the same way as the stock
				// ledger's default range. The same pair is passed unchanged to all three counts.
				begdt=System.DateTime.Now.Year+"-"+System.DateTime.Now.Month.ToString()+"-1";
				enddt=System.Convert.ToDateTime(begdt).AddMonths(1).AddDays(-1).ToShortDateString();
				
				lblBX.Text=MicroERP.dal.CheckBX.GetBillsCount(begdt,enddt).ToString();
				lblYN.Text=MicroERP.dal.CheckYN.GetBillsCount(begdt,enddt).ToString();
				lblCG.Text=MicroERP.dal.CheckCG.GetBillsCount(begdt,enddt).ToString();
			}
		}
	}
}
