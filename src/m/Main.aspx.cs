/*
 * Mobile home page that only sends visitors without a session operator to ErrorInfo.aspx with
 * from=nologin.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace MicroERP.m
{
    public class Main : System.Web.UI.Page
    {
        protected HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["Operator"] == null)
            {
                Response.Redirect("ErrorInfo.aspx?from=nologin");
            }
        }
    }
}
