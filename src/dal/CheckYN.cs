/*
 * Data access for checking tbYuSuan bills, where an empty Checker marks a bill that is still
 * waiting. It follows the same pattern as the other check classes: a paged list and a count with
 * matching filters, a header read with the employee name, a detail read from tbYuSuanDetail, and
 * an update that records the checker. All calls go through SQLHelper with @-named parameters and
 * one connection per call.
 */
using System.Data;
using System.Text;
using System.Data.SqlClient;
using MicroERP.Common;

namespace MicroERP.dal
{
    public class CheckYN
    {
        /// <summary>
        /// Rows are ordered by ID descending and sliced by Fill, with currentPageIndex as the
        /// zero-based row offset: pageSize 15 and offset 30 give rows 30 to 44.
        /// </summary>
        public static DataTable GetBills(string begDate, string endDate, int pageSize, int currentPageIndex)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT tbYuSuan.ID, tbYuSuan.BillCode, tbYuSuan.ZhaiYao, tbEmployee.EmployeeName, ");
            strSql.Append("tbYuSuan.Price,tbYuSuan.Checker,tbYuSuan.CreateEmployee, tbYuSuan.CreateDate ");
            strSql.Append("FROM tbYuSuan INNER JOIN tbEmployee ON tbYuSuan.EmployeeID = tbEmployee.ID ");
            strSql.Append("where tbYuSuan.CreateDate between @BegDate and @EndDate and tbYuSuan.Checker='' ");
            strSql.Append("ORDER BY tbYuSuan.ID DESC");
            SqlParameter[] parameters = {
                    new SqlParameter("@BegDate",SqlDbType.SmallDateTime),
                    new SqlParameter("@EndDate",SqlDbType.SmallDateTime)};
            // The strings become smalldatetime values when the command runs, so unparseable text
            // makes the call throw. BETWEEN keeps both end points.
            parameters[0].Value = begDate;
            parameters[1].Value = endDate;
            DataSet ds = SQLHelper.ExecuteDataSetForSinglePage(pageSize, currentPageIndex, CommandType.Text, strSql.ToString(), "table", parameters);
            return ds.Tables[0];
        }
        public static int GetBillsCount(string begDate, string endDate)
        {
            StringBuilder strSql = new StringBuilder();
            // Matches the join and filter in GetBills, so the count equals the rows that can be
            // sliced. COUNT always returns one int, 0 when nothing matches, which keeps the cast
            // below from failing.
            strSql.Append("select count(tbYuSuan.ID) ");
            strSql.Append("FROM tbYuSuan INNER JOIN tbEmployee ON tbYuSuan.EmployeeID = tbEmployee.ID ");
            strSql.Append("where tbYuSuan.CreateDate between @BegDate and @EndDate and tbYuSuan.Checker='' ");
            SqlParameter[] parameters = {
                    new SqlParameter("@BegDate",SqlDbType.SmallDateTime),
                    new SqlParameter("@EndDate",SqlDbType.SmallDateTime)};
            parameters[0].Value = begDate;
            parameters[1].Value = endDate;
            return (int)SQLHelper.ExecuteScalar(CommandType.Text, strSql.ToString(), parameters);
        }

        public static DataRow GetBillInfo(int billID)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select tbYuSuan.*,tbEmployee.EmployeeName ");
            strSql.Append("FROM tbYuSuan INNER JOIN tbEmployee ON tbYuSuan.EmployeeID = tbEmployee.ID ");
            strSql.Append(" where tbYuSuan.ID=@ID");
            SqlParameter[] parameters = {
                    new SqlParameter("@ID",SqlDbType.Int,4)};
            parameters[0].Value = billID;
            DataSet ds = SQLHelper.ExecuteDataSetForAll(CommandType.Text, strSql.ToString(), "table", parameters);
            // Throws when no bill has this ID, since the table is then empty.
            return ds.Tables[0].Rows[0];
        }

        public static DataTable GetBillDetail(int billID)
        {
            StringBuilder strSql = new StringBuilder();
            // Joining back to tbYuSuan means lines are returned only when the header row exists. A
            // bill with no lines gives an empty table, and there is no ORDER BY.
            strSql.Append("SELECT tbYuSuanDetail.YNItem, tbYuSuanDetail.YNPrice ");
            strSql.Append("FROM tbYuSuan INNER JOIN tbYuSuanDetail ON tbYuSuan.ID = tbYuSuanDetail.BillID ");
            strSql.Append("where tbYuSuan.ID=@ID");
            SqlParameter[] parameters = {
                    new SqlParameter("@ID",SqlDbType.Int,4)};
            parameters[0].Value = billID;
            DataSet ds = SQLHelper.ExecuteDataSetForAll(CommandType.Text, strSql.ToString(), "table", parameters);
            return ds.Tables[0];
        }
        public static int CheckBill(int billID, string checker)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update tbYuSuan set Checker=@Checker ");
            strSql.Append("where ID=@ID");
            SqlParameter[] parameters = {
                    new SqlParameter("@Checker",SqlDbType.NVarChar,10),
                    new SqlParameter("@ID",SqlDbType.Int,4)};
            // The NVarChar size of 10 truncates longer checker names. The return value is the
            // number of rows updated, 0 for an unknown ID.
            parameters[0].Value = checker;
            parameters[1].Value = billID;
            return SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), parameters);
        }
    }
}
