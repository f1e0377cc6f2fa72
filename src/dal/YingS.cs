/*
 * Reads three ledgers over a date range: tbCustomerAccount, tbSupplierAccount and
 * tbBankInOutAccount rows, each with its previous, in, out and last amounts. For each ledger, one
 * method returns a page of rows and another counts them, and for each owner table one method reads
 * every balance unpaged. The paged query and its count repeat the same FROM and WHERE text, and
 * the page count agrees with the pages only while the two stay identical. All date-range queries
 * send their bounds as SmallDateTime parameters and leave the choice of page to
 * SQLHelper.ExecuteDataSetForSinglePage.
 */
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace MicroERP.dal
{
	public class YingS
	{
		/// <summary>
		/// Returns one page of tbCustomerAccount entries in the range, ordered by ascending ID,
		/// each with its customer's company name.
		/// </summary>
		public static System.Data.DataTable GetYingShou(string begDate, string endDate, int pageSize, int currentPageIndex)
		{
			System.Text.StringBuilder strSql=new System.Text.StringBuilder();
			strSql.Append("SELECT tbCustomerAccount.CreateDate,tbCustomerAccount.BillCode,tbCustomerAccount.Description,");
			strSql.Append("tbCustomer.CompanyName,tbCustomerAccount.PreviousPrice,tbCustomerAccount.InPrice,");
			strSql.Append("tbCustomerAccount.OutPrice,tbCustomerAccount.LastPrice ");
            // Both joins are INNER: an entry whose EmployeeID or CustomerID has no match is left
            // out of the page and the count alike. tbEmployee adds no columns; it only filters.
            strSql.Append("FROM (tbCustomerAccount INNER JOIN tbEmployee ON tbCustomerAccount.EmployeeID = tbEmployee.ID) INNER JOIN tbCustomer ON tbCustomerAccount.CustomerID = tbCustomer.ID ");
			// BETWEEN includes both ends, and an end date without a time is midnight, so entries
			// created later that day are excluded.
			strSql.Append("where tbCustomerAccount.CreateDate between @BegDate and @EndDate ");
			strSql.Append("ORDER BY tbCustomerAccount.ID");
			
			System.Data.SqlClient.SqlParameter[] parameters = {
				
				new System.Data.SqlClient.SqlParameter("@BegDate", System.Data.SqlDbType.SmallDateTime),
                new System.Data.SqlClient.SqlParameter("@EndDate", System.Data.SqlDbType.SmallDateTime)};
			// The strings are converted to SmallDateTime when the command runs; a string that is
			// not a date fails there.
			parameters[0].Value = begDate;
			parameters[1].Value = endDate;

			// Only the first table of the DataSet is used, and it holds the page that SQLHelper
			// picked for pageSize and currentPageIndex.
			System.Data.DataSet ds=MicroERP.Common.SQLHelper.ExecuteDataSetForSinglePage(pageSize,currentPageIndex,System.Data.CommandType.Text,strSql.ToString(),"table",parameters);
			return ds.Tables[0];
		}


		/// <summary>
		/// This overload takes no range. It returns CompanyName and YSYE for every tbCustomer row
		/// in one unpaged table.
		/// </summary>
		public static System.Data.DataTable GetYingShou()
		{
			System.Text.StringBuilder strSql=new System.Text.StringBuilder();
			strSql.Append("select CompanyName,YSYE from tbCustomer");
						
			System.Data.DataSet ds=MicroERP.Common.SQLHelper.ExecuteDataSetForAll(System.Data.CommandType.Text,strSql.ToString(),"table");
			return ds.Tables[0];
		}


		/// <summary>
		/// Counts the rows that the paged method can return. With pageSize 20 and a count of 45, a
		/// pager needs 3 pages (45 / 20 rounded up), and the last page holds 5 rows.
		/// </summary>
		public static int GetYingShouCount(string begDate, string endDate)
		{
			System.Text.StringBuilder strSql=new System.Text.StringBuilder();
			strSql.Append("select count(tbCustomerAccount.ID) ");
            strSql.Append("FROM (tbCustomerAccount INNER JOIN tbEmployee ON tbCustomerAccount.EmployeeID = tbEmployee.ID) INNER JOIN tbCustomer ON tbCustomerAccount.CustomerID = tbCustomer.ID ");
			// There is no ORDER BY here, since ordering does not change a count.
			strSql.Append("where tbCustomerAccount.CreateDate between @BegDate and @EndDate");
			
			System.Data.SqlClient.SqlParameter[] parameters = {
				
				new System.Data.SqlClient.SqlParameter("@BegDate", System.Data.SqlDbType.SmallDateTime),
                new System.Data.SqlClient.SqlParameter("@EndDate", System.Data.SqlDbType.SmallDateTime)};
			parameters[0].Value = begDate;
			parameters[1].Value = endDate;

			// count never gives null, so the unboxing cast holds while the result is an int.
			return (int)MicroERP.Common.SQLHelper.ExecuteScalar(System.Data.CommandType.Text,strSql.ToString(),parameters);
		}


		/// <summary>
		/// Does the same as the paged customer method but for tbSupplierAccount and tbSupplier,
		/// with the columns in the same order, so both results have one layout.
		/// </summary>
		public static System.Data.DataTable GetYingFu(string begDate, string endDate, int pageSize, int currentPageIndex)
		{
			System.Text.StringBuilder strSql=new System.Text.StringBuilder();
			strSql.Append("SELECT tbSupplierAccount.CreateDate,tbSupplierAccount.BillCode,tbSupplierAccount.Description,");
			strSql.Append("tbSupplier.CompanyName,tbSupplierAccount.PreviousPrice,tbSupplierAccount.InPrice,");
			strSql.Append("tbSupplierAccount.OutPrice,tbSupplierAccount.LastPrice ");
            // Entries without a matching employee or supplier are dropped here and in
            // GetYingFuCount alike.
            strSql.Append("FROM (tbSupplierAccount INNER JOIN tbEmployee ON tbSupplierAccount.EmployeeID = tbEmployee.ID) INNER JOIN tbSupplier ON tbSupplierAccount.SupplierID = tbSupplier.ID ");
			strSql.Append("where tbSupplierAccount.CreateDate between @BegDate and @EndDate ");
			strSql.Append("ORDER BY tbSupplierAccount.ID");
			
			System.Data.SqlClient.SqlParameter[] parameters = {
				
				new System.Data.SqlClient.SqlParameter("@BegDate", System.Data.SqlDbType.SmallDateTime),
                new System.Data.SqlClient.SqlParameter("@EndDate", System.Data.SqlDbType.SmallDateTime)};
			parameters[0].Value = begDate;
			parameters[1].Value = endDate;

			System.Data.DataSet ds=MicroERP.Common.SQLHelper.ExecuteDataSetForSinglePage(pageSize,currentPageIndex,System.Data.CommandType.Text,strSql.ToString(),"table",parameters);
			return ds.Tables[0];
		}


		/// <summary>
		/// Returns CompanyName and YFYE for every tbSupplier row, unpaged.
		/// </summary>
		public static System.Data.DataTable GetYingFu()
		{
			System.Text.StringBuilder strSql=new System.Text.StringBuilder();
			strSql.Append("select CompanyName,YFYE from tbSupplier");
						
			System.Data.DataSet ds=MicroERP.Common.SQLHelper.ExecuteDataSetForAll(System.Data.CommandType.Text,strSql.ToString(),"table");
			return ds.Tables[0];
		}


		/// <summary>
		/// Must keep the joins and filter of GetYingFu for the page count to match its pages.
		/// </summary>
		public static int GetYingFuCount(string begDate, string endDate)
		{
			System.Text.StringBuilder strSql=new System.Text.StringBuilder();
			strSql.Append("select count(tbSupplierAccount.ID) ");
            strSql.Append("FROM (tbSupplierAccount INNER JOIN tbEmployee ON tbSupplierAccount.EmployeeID = tbEmployee.ID) INNER JOIN tbSupplier ON tbSupplierAccount.SupplierID = tbSupplier.ID ");
			strSql.Append("where tbSupplierAccount.CreateDate between @BegDate and @EndDate");
			
			System.Data.SqlClient.SqlParameter[] parameters = {
				
				new System.Data.SqlClient.SqlParameter("@BegDate", System.Data.SqlDbType.SmallDateTime),
                new System.Data.SqlClient.SqlParameter("@EndDate", System.Data.SqlDbType.SmallDateTime)};
			parameters[0].Value = begDate;
			parameters[1].Value = endDate;

			return (int)MicroERP.Common.SQLHelper.ExecuteScalar(System.Data.CommandType.Text,strSql.ToString(),parameters);
		}

		/// <summary>
		/// Does the same for tbBankInOutAccount, joined to tbBankAccount through BankAccountID; the
		/// name column is AccountName instead of CompanyName.
		/// </summary>
		public static System.Data.DataTable GetWaters(string begDate, string endDate, int pageSize, int currentPageIndex)
		{
			System.Text.StringBuilder strSql=new System.Text.StringBuilder();
			strSql.Append("SELECT tbBankInOutAccount.CreateDate,tbBankInOutAccount.BillCode,tbBankInOutAccount.Description,");
			strSql.Append("tbBankAccount.AccountName,tbBankInOutAccount.PreviousPrice,tbBankInOutAccount.InPrice,");
			strSql.Append("tbBankInOutAccount.OutPrice,tbBankInOutAccount.LastPrice ");
            // No IsDeleted filter applies here, so entries of accounts flagged deleted still
            // appear, unlike in GetAccounts.
            strSql.Append("FROM (tbBankInOutAccount INNER JOIN tbEmployee ON tbBankInOutAccount.EmployeeID = tbEmployee.ID) INNER JOIN tbBankAccount ON tbBankInOutAccount.BankAccountID = tbBankAccount.ID ");
			strSql.Append("where tbBankInOutAccount.CreateDate between @BegDate and @EndDate ");
			strSql.Append("ORDER BY tbBankInOutAccount.ID");
			
			System.Data.SqlClient.SqlParameter[] parameters = {
				
				new System.Data.SqlClient.SqlParameter("@BegDate", System.Data.SqlDbType.SmallDateTime),
                new System.Data.SqlClient.SqlParameter("@EndDate", System.Data.SqlDbType.SmallDateTime)};
			parameters[0].Value = begDate;
			parameters[1].Value = endDate;

			System.Data.DataSet ds=MicroERP.Common.SQLHelper.ExecuteDataSetForSinglePage(pageSize,currentPageIndex,System.Data.CommandType.Text,strSql.ToString(),"table",parameters);
			return ds.Tables[0];
		}


		/// <summary>
		/// Returns name and YuE for bank accounts whose IsDeleted is 0, unpaged.
		/// </summary>
		public static System.Data.DataTable GetAccounts()
		{
			System.Text.StringBuilder strSql=new System.Text.StringBuilder();
			strSql.Append("select AccountName,YuE from tbBankAccount where IsDeleted=0");
						
			System.Data.DataSet ds=MicroERP.Common.SQLHelper.ExecuteDataSetForAll(System.Data.CommandType.Text,strSql.ToString(),"table");
			return ds.Tables[0];
		}


		/// <summary>
		/// Repeats the joins and filter of GetWaters, so the count includes entries of deleted
		/// accounts as well.
		/// </summary>
		public static int GetWatersCount(string begDate, string endDate)
		{
			System.Text.StringBuilder strSql=new System.Text.StringBuilder();
			strSql.Append("select count(tbBankInOutAccount.ID) ");
            strSql.Append("FROM (tbBankInOutAccount INNER JOIN tbEmployee ON tbBankInOutAccount.EmployeeID = tbEmployee.ID) INNER JOIN tbBankAccount ON tbBankInOutAccount.BankAccountID = tbBankAccount.ID ");
			strSql.Append("where tbBankInOutAccount.CreateDate between @BegDate and @EndDate");
			
			System.Data.SqlClient.SqlParameter[] parameters = {
				
				new System.Data.SqlClient.SqlParameter("@BegDate", System.Data.SqlDbType.SmallDateTime),
                new System.Data.SqlClient.SqlParameter("@EndDate", System.Data.SqlDbType.SmallDateTime)};
			parameters[0].Value = begDate;
			parameters[1].Value = endDate;

			return (int)MicroERP.Common.SQLHelper.ExecuteScalar(System.Data.CommandType.Text,strSql.ToString(),parameters);
		}

	}
}
