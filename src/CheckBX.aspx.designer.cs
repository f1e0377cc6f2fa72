namespace MicroERP
{
    public partial class CheckBX
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Label lblBillCode;
        protected global::System.Web.UI.WebControls.Label lblZY;
        protected global::System.Web.UI.WebControls.Label lblEmployee;
        protected global::System.Web.UI.WebControls.Label lblPrice;
        protected global::System.Web.UI.WebControls.Label lblCreate;
        protected global::System.Web.UI.WebControls.Label lblDate;
        protected global::System.Web.UI.WebControls.Button Button1;
        protected global::System.Web.UI.WebControls.Button Button3;
    }
}
