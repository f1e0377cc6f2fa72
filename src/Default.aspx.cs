namespace MicroERP
{
	/// <summary>
	/// _Default 的摘要说明。
	/// </summary>
	public class _Default : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlForm form1;
		protected System.Web.UI.WebControls.Label lblCopyright;
	
		protected void Page_Load(object sender, System.EventArgs e)
		{
			// In 2024, for example, the label reads "2015-2024".
			if(System.DateTime.Now.Year>2015)
				lblCopyright.Text="2015-"+System.DateTime.Now.Year;
			else
				lblCopyright.Text="2015";

		}

	
	}
}
