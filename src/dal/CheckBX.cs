/*
 * Data access for checking tbBaoXiao bills, where an empty Checker marks a bill that is still
 * waiting. GetBills and GetBillsCount share the same join and filter, so one page and the total
 * can be shown together. GetBillInfo loads one bill with its employee name, and CheckBill writes
 * the checker name, which takes the bill out of both lists. All SQL goes through SQLHelper with
 * @-named parameters.
 */
using System.Data;
using System.Text;
using System.Data.SqlClient;
using MicroERP.Common;

namespace MicroERP.dal
{
    public class CheckBX
    {
        /// <summary>
        /// currentPageIndex reaches Fill as a row offset, so with pageSize 10 an offset of 10
        /// returns the second ten rows of the newest-first list. The INNER JOIN leaves out bills
        /// whose EmployeeID has no tbEmployee row.
        /// </summary>
        public static DataTable GetBills(string begDate, string endDate, int pageSize, int currentPageIndex)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT tbBaoXiao.ID, tbBaoXiao.BillCode, tbBaoXiao.ZhaiYao, tbEmployee.EmployeeName, ");
            strSql.Append("tbBaoXiao.Price,tbBaoXiao.Checker,tbBaoXiao.CreateEmployee, tbBaoXiao.CreateDate ");
            strSql.Append("FROM tbBaoXiao INNER JOIN tbEmployee ON tbBaoXiao.EmployeeID = tbEmployee.ID ");
            strSql.Append("where tbBaoXiao.CreateDate between @BegDate and @EndDate and tbBaoXiao.Checker='' ");
            strSql.Append("ORDER BY tbBaoXiao.ID DESC");
            SqlParameter[] parameters = {
                    new SqlParameter("@BegDate",SqlDbType.SmallDateTime),
                    new SqlParameter("@EndDate",SqlDbType.SmallDateTime)};
            // The date strings are converted to smalldatetime when the command runs, so text that
            // does not parse makes the call throw. BETWEEN includes both ends, and an end value
            // with no time part stops at the start of that day.
            parameters[0].Value = begDate;
            parameters[1].Value = endDate;
            DataSet ds = SQLHelper.ExecuteDataSetForSinglePage(pageSize, currentPageIndex, CommandType.Text, strSql.ToString(), "table", parameters);
            return ds.Tables[0];
        }
        public static int GetBillsCount(string begDate, string endDate)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(tbBaoXiao.ID) ");
            strSql.Append("FROM tbBaoXiao INNER JOIN tbEmployee ON tbBaoXiao.EmployeeID = tbEmployee.ID ");
            strSql.Append("where tbBaoXiao.CreateDate between @BegDate and @EndDate and tbBaoXiao.Checker='' ");
            SqlParameter[] parameters = {
                    new SqlParameter("@BegDate",SqlDbType.SmallDateTime),
                    new SqlParameter("@EndDate",SqlDbType.SmallDateTime)};
            parameters[0].Value = begDate;
            parameters[1].Value = endDate;
            // COUNT returns one int row even when nothing matches, so the cast always finds a
            // boxed int, which is 0 when no bills match.
            return (int)SQLHelper.ExecuteScalar(CommandType.Text, strSql.ToString(), parameters);
        }

        public static DataRow GetBillInfo(int billID)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select tbBaoXiao.*,tbEmployee.EmployeeName ");
            strSql.Append("FROM tbBaoXiao INNER JOIN tbEmployee ON tbBaoXiao.EmployeeID = tbEmployee.ID ");
            strSql.Append(" where tbBaoXiao.ID=@ID");
            SqlParameter[] parameters = {
                    new SqlParameter("@ID",SqlDbType.Int,4)};
            parameters[0].Value = billID;
            DataSet ds = SQLHelper.ExecuteDataSetForAll(CommandType.Text, strSql.ToString(), "table", parameters);
            // Rows[0] throws IndexOutOfRangeException when no bill has that ID.
            return ds.Tables[0].Rows[0];
        }
        public static int CheckBill(int billID, string checker)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update tbBaoXiao set Checker=@Checker ");
            strSql.Append("where ID=@ID");
            SqlParameter[] parameters = {
                    new SqlParameter("@Checker",SqlDbType.NVarChar,10),
                    new SqlParameter("@ID",SqlDbType.Int,4)};
            // A value longer than the declared NVarChar size of 10 is cut to 10 characters. The
            // method returns the affected-row count, 0 when no bill has that ID, and an empty
            // checker leaves the bill pending.
            parameters[0].Value = checker;
            parameters[1].Value = billID;
            return SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), parameters);
        }
    }
}
