/*
 * Checks sign-in, group permissions and password changes against tbUser, tbUserGroup and
 * tbUserGroupAccess, always passing user values to SQLHelper as typed parameters.
 */
namespace MicroERP.dal
{

	public class User
	{

		public static bool CheckAccess(string groupName, int groupID, int accessID)
		{
			// The group named 管理员组 passes every check without a query, whatever groupID and
			// accessID are.
			if(groupName=="管理员组")
				return true;

			string strSql="select IsAccess from tbUserGroupAccess where AccessID=@AccessID and GroupID=@GroupID";

			System.Data.SqlClient.SqlParameter[] parameters = {
				new System.Data.SqlClient.SqlParameter("@AccessID", System.Data.SqlDbType.Int,4),
				new System.Data.SqlClient.SqlParameter("@GroupID", System.Data.SqlDbType.Int,4)};
			parameters[0].Value = accessID;
			parameters[1].Value = groupID;

			object obj=MicroERP.Common.SQLHelper.ExecuteScalar(System.Data.CommandType.Text,strSql,parameters);
			// A null result, a DBNull (whose text is empty) or any value whose text is not "1"
			// gives false.
			if(obj!=null && obj.ToString()=="1")
				return true;
			return false;
		}


		/// <summary>
		/// An empty table means the name and password matched nothing. Because of the inner join, a
		/// user whose GroupID has no tbUserGroup row is never returned, even with correct
		/// credentials.
		/// </summary>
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

			return MicroERP.Common.SQLHelper.ExecuteDataSetForAll(System.Data.CommandType.Text,strSql.ToString(),"user",parameters).Tables[0];
		}


		/// <summary>
		/// Stores the new password as given, with the same NVarChar(20) parameter form that
		/// CheckLogin compares against. It returns whatever SQLHelper.ExecuteNonQuery gives back
		/// for the update.
		/// </summary>
		public static int ModiyPassword(int optID, string newPassword)
		{
			System.Text.StringBuilder strSql=new System.Text.StringBuilder();
			strSql.Append("update tbUser set LoginPassword=@LoginPassword where ID=@ID");

			System.Data.SqlClient.SqlParameter[] parameters = {
				new System.Data.SqlClient.SqlParameter("@LoginPassword", System.Data.SqlDbType.NVarChar,20),
				new System.Data.SqlClient.SqlParameter("@ID", System.Data.SqlDbType.Int,4)};
			parameters[0].Value = newPassword;
			parameters[1].Value = optID;

			return MicroERP.Common.SQLHelper.ExecuteNonQuery(System.Data.CommandType.Text,strSql.ToString(),parameters);
		}

	}

}
