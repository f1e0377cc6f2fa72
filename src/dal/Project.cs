/*
 * Reads tbCRMChance rows created in a date range, with the customer's company name and the
 * contact's name joined in. One method returns a page of them, newest ID first, and the other
 * counts the same rows so a caller can size its pager. Both repeat the same FROM and WHERE text,
 * so a change to the joins or the filter has to be made in both.
 */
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
            // The LEFT JOINs keep a row that has no matching customer or contact, giving a null
            // CompanyName or PName instead of dropping it.
            strSql.Append("FROM (tbCRMChance LEFT JOIN tbCustomer ON tbCRMChance.CustomerID = tbCustomer.ID) LEFT JOIN tbCRMContact ON tbCRMChance.ContactID = tbCRMContact.ID ");
			// BETWEEN includes both ends, and an end date given without a time means midnight, so
			// rows created later on that day fall outside.
			strSql.Append("where tbCRMChance.CreateDate between @BegDate and @EndDate ");
			strSql.Append("ORDER BY tbCRMChance.ID DESC");
			
			System.Data.SqlClient.SqlParameter[] parameters = {
				
				new System.Data.SqlClient.SqlParameter("@BegDate", System.Data.SqlDbType.SmallDateTime),
                new System.Data.SqlClient.SqlParameter("@EndDate", System.Data.SqlDbType.SmallDateTime)};
			// The strings become SmallDateTime only when the command runs, so a value that is not
			// a date fails at that point.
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

			// A count never yields null, so this unboxing cast holds as long as the result comes
			// back as an int.
			return (int)MicroERP.Common.SQLHelper.ExecuteScalar(System.Data.CommandType.Text,strSql.ToString(),parameters);
		}

	}

}
