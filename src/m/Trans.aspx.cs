/*
 * Mobile list of the operator's to-do items: dal.News.GetTopTrans is called with the session ID,
 * and each row adds one HTML line of the title and OptDate, as a short date, to ItemList.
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
using MicroERP.Common;

namespace MicroERP.m
{
    public class Trans : System.Web.UI.Page
    {
        public string ItemList;
        protected HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["Operator"] == null)
            {
                Response.Redirect("ErrorInfo.aspx?from=nologin");
            }

            // The redirect above ends the response, so this session cast only runs when an
            // operator is set; the ID must parse as an int.
            DataTable dt = MicroERP.dal.News.GetTopTrans(int.Parse(((Hashtable)Session["Operator"])["ID"].ToString()));
            foreach (DataRow dr in dt.Rows)
            {
                this.ItemList = this.ItemList + "<span style='font-size: 9pt'>" + dr["Title"].ToString() + "&nbsp;" +
                    Convert.ToDateTime(dr["OptDate"]).ToShortDateString() + "</span><br />";
            }
        }
    }
}
