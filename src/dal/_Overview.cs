namespace MicroERP.dal
{

	public class Project
	{

		public static System.Data.DataTable GetProjectJH(string begDate, string endDate, int pageSize, int currentPageIndex)
		{
			System.Text.StringBuilder strSql=new System.Text.StringBuilder();
			strSql.Append("SELECT tbCRMChance.BillCode,tbCRMChance.ChanceDesc, tbCRMChance.FollowDays, tbCRMChance.Mabylu,");
			strSql.Append("tbCRMChance.Price, tbCRMChance.SaleStep, tbCRMChance.ChanceFrom,");
			strSql.Append("tbCustomer.CompanyName, tbCRMContact.PName,tbCRMChance.CreateEmployee,tbCRMChance.CreateDate ");
            strSql.Append("FROM (tbCRMChance LEFT JOIN tbCustomer ON tbCRMChance.CustomerID = tbCustomer.ID) LEFT JOIN tbCRMContact ON tbCRMChance.ContactID = tbCRMContact.ID ");
			strSql.Append("where tbCRMChance.CreateDate between @BegDate and @EndDate ");
			strSql.Append("ORDER BY tbCRMChance.ID DESC");
			
			System.Data.SqlClient.SqlParameter[] parameters = {
				
				new System.Data.SqlClient.SqlParameter("@BegDate", System.Data.SqlDbType.SmallDateTime),
                new System.Data.SqlClient.SqlParameter("@EndDate", System.Data.SqlDbType.SmallDateTime)};
			parameters[0].Value = begDate;
			parameters[1].Value = endDate;

			System.Data.DataSet ds=MicroERP.Common.SQLHelper.ExecuteDataSetForSinglePage(pageSize,currentPageIndex,System.Data.CommandType.Text,strSql.ToString(),"table",parameters);
			return ds.Tables[0];
		}

		
		public static int GetProjectJHCount(string begDate, string endDate)
		{
			System.Text.StringBuilder strSql=new System.Text.StringBuilder();
			strSql.Append("select count(tbCRMChance.ID) ");
            strSql.Append("FROM (tbCRMChance LEFT JOIN tbCustomer ON tbCRMChance.CustomerID = tbCustomer.ID) LEFT JOIN tbCRMContact ON tbCRMChance.ContactID = tbCRMContact.ID ");
			strSql.Append("where tbCRMChance.CreateDate between @BegDate and @EndDate ");
			
			System.Data.SqlClient.SqlParameter[] parameters = {
				
				new System.Data.SqlClient.SqlParameter("@BegDate", System.Data.SqlDbType.SmallDateTime),
                new System.Data.SqlClient.SqlParameter("@EndDate", System.Data.SqlDbType.SmallDateTime)};
			parameters[0].Value = begDate;
			parameters[1].Value = endDate;

			int n=(int)MicroERP.Common.SQLHelper.ExecuteScalar(System.Data.CommandType.Text,strSql.ToString(),parameters);
			return n;
		}

	}

	public class User
	{

		public static bool CheckAccess(string groupName, int groupID, int accessID)
		{
			if(groupName=="管理员组")
				return true;

			string strSql="select IsAccess from tbUserGroupAccess where AccessID=@AccessID and GroupID=@GroupID";

			System.Data.SqlClient.SqlParameter[] parameters = {
				new System.Data.SqlClient.SqlParameter("@AccessID", System.Data.SqlDbType.Int,4),
				new System.Data.SqlClient.SqlParameter("@GroupID", System.Data.SqlDbType.Int,4)};
			parameters[0].Value = accessID;
			parameters[1].Value = groupID;

			object obj=MicroERP.Common.SQLHelper.ExecuteScalar(System.Data.CommandType.Text,strSql,parameters);
			if(obj!=null && obj.ToString()=="1")
				return true;
			return false;
		}


		public static System.Data.DataTable CheckLogin(string lAccount, string lPassword)
		{
			System.Text.StringBuilder strSql=new System.Text.StringBuilder();
			strSql.Append("SELECT tbUser.ID,tbUser.LoginName, tbUser.TrueName, tbUser.GroupID,tbUserGroup.GroupName ");
			strSql.Append("FROM tbUser INNER JOIN tbUserGroup ON tbUser.GroupID = tbUserGroup.ID where ");
			strSql.Append("tbUser.LoginName=@lAccount and tbUser.LoginPassword=@lPassword");

			System.Data.SqlClient.SqlParameter[] parameters = {
				new System.Data.SqlClient.SqlParameter("@lAccount", System.Data.SqlDbType.NVarChar,20),
				new System.Data.SqlClient.SqlParameter("@lPassword", System.Data.SqlDbType.NVarChar,20)};
			parameters[0].Value = lAccount;
			parameters[1].Value = lPassword;

			System.Data.DataTable dt=MicroERP.Common.SQLHelper.ExecuteDataSetForAll(System.Data.CommandType.Text,strSql.ToString(),"user",parameters).Tables[0];
			return dt;
		}


		public static int ModiyPassword(int optID, string newPassword)
		{
			System.Text.StringBuilder strSql=new System.Text.StringBuilder();
			strSql.Append("update tbUser set LoginPassword=@LoginPassword where ID=@ID");

			System.Data.SqlClient.SqlParameter[] parameters = {
				new System.Data.SqlClient.SqlParameter("@LoginPassword", System.Data.SqlDbType.NVarChar,20),
				new System.Data.SqlClient.SqlParameter("@ID", System.Data.SqlDbType.Int,4)};
			parameters[0].Value = newPassword;
			parameters[1].Value = optID;

			int n=MicroERP.Common.SQLHelper.ExecuteNonQuery(System.Data.CommandType.Text,strSql.ToString(),parameters);
			return n;
		}

	}

}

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
			System.DateTime cy=System.DateTime.Now;
			if(cy.Year>2015)
				lblCopyright.Text="2015-"+System.DateTime.Now.Year;
			else
				lblCopyright.Text="2015";

		}

	
	}
}
