/*
 * Data access for checking tbBillCGSQ bills, where an empty PiZhunEmployee marks a bill that is
 * still pending. The list and count queries share their join and filter for paging. GetBillInfo
 * and GetBillDetail load one bill's header and its lines joined to tbGoods. CheckBill writes the
 * checker to the header, and CheckBillDetail updates the detail rows. Each method makes its own
 * SQLHelper call on its own connection, so the two updates run as separate statements, not as one
 * transaction.
 */
using System.Data;
using System.Text;
using System.Data.SqlClient;
using MicroERP.Common;

namespace MicroERP.dal
{
    public class CheckCG
    {
        /// <summary>
        /// Sorted newest first by ID; currentPageIndex is passed on as the zero-based row offset
        /// where the slice starts.
        /// </summary>
        public static DataTable GetBills(string begDate, string endDate, int pageSize, int currentPageIndex)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select tbBillCGSQ.ID, tbBillCGSQ.BillCode, tbEmployee.EmployeeName,tbBillCGSQ.Remark, tbBillCGSQ.TotalPrice, tbBillCGSQ.CreateEmployee, tbBillCGSQ.CreateDate ");
            strSql.Append("FROM tbBillCGSQ INNER JOIN tbEmployee ON tbBillCGSQ.EmployeeID = tbEmployee.ID ");
            strSql.Append("where tbBillCGSQ.CreateDate between @BegDate and @EndDate and tbBillCGSQ.PiZhunEmployee='' ");
            strSql.Append("ORDER BY tbBillCGSQ.ID DESC");
            SqlParameter[] parameters = {
                    new SqlParameter("@BegDate",SqlDbType.SmallDateTime),
                    new SqlParameter("@EndDate",SqlDbType.SmallDateTime)};
            // The date strings are converted to smalldatetime when the command runs, so
            // unparseable text throws. BETWEEN includes both end values.
            parameters[0].Value = begDate;
            parameters[1].Value = endDate;
            DataSet ds = SQLHelper.ExecuteDataSetForSinglePage(pageSize, currentPageIndex, CommandType.Text, strSql.ToString(), "table", parameters);
            return ds.Tables[0];
        }
        public static int GetBillsCount(string begDate, string endDate)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(tbBillCGSQ.ID) ");
            strSql.Append("FROM tbBillCGSQ INNER JOIN tbEmployee ON tbBillCGSQ.EmployeeID = tbEmployee.ID ");
            // Uses the same FROM and WHERE as GetBills, so this total counts exactly the rows
            // GetBills slices through. COUNT always yields one int, 0 when nothing matches.
            strSql.Append("where tbBillCGSQ.CreateDate between @BegDate and @EndDate and tbBillCGSQ.PiZhunEmployee=''");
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
            strSql.Append("select tbBillCGSQ.*,tbEmployee.EmployeeName ");
            strSql.Append("FROM tbBillCGSQ INNER JOIN tbEmployee ON tbBillCGSQ.EmployeeID = tbEmployee.ID ");
            strSql.Append(" where tbBillCGSQ.ID=@ID");
            SqlParameter[] parameters = {
                    new SqlParameter("@ID",SqlDbType.Int,4)};
            parameters[0].Value = billID;
            DataSet ds = SQLHelper.ExecuteDataSetForAll(CommandType.Text, strSql.ToString(), "table", parameters);
            // Throws when the ID does not exist, because the table is then empty.
            return ds.Tables[0].Rows[0];
        }

        public static DataTable GetBillDetail(int billID)
        {
            StringBuilder strSql = new StringBuilder();
            // The comma join with a.GoodsID=b.ID acts as an inner join, so detail lines whose
            // goods row is missing are left out. There is no ORDER BY, so line order is whatever
            // the server returns. An unknown bill ID gives an empty table, not an error.
            strSql.Append("select b.GoodsName,b.Standard,b.Unit,a.UnitPrice,a.DQQuantity,a.SQQuantity,a.Price ");
            strSql.Append("from tbBillCGSQDetail a,tbGoods b where a.GoodsID=b.ID and a.BillID=@ID ");
            SqlParameter[] parameters = {
                    new SqlParameter("@ID",SqlDbType.Int,4)};
            parameters[0].Value = billID;
            DataSet ds = SQLHelper.ExecuteDataSetForAll(CommandType.Text, strSql.ToString(), "table", parameters);
            return ds.Tables[0];
        }
        public static int CheckBill(int billID, string checker)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update tbBillCGSQ set PiZhunEmployee=@Checker ");
            strSql.Append("where ID=@ID");
            SqlParameter[] parameters = {
                    new SqlParameter("@Checker",SqlDbType.NVarChar,10),
                    new SqlParameter("@ID",SqlDbType.Int,4)};
            // The parameter size cuts the checker name to 10 characters. The method returns the
            // rows affected, 0 for an unknown ID.
            parameters[0].Value = checker;
            parameters[1].Value = billID;
            return SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), parameters);
        }
        public static int CheckBillDetail(int billID)
        {
            StringBuilder strSql = new StringBuilder();
            // Copies SQQuantity into PFQuantity on every detail row of the bill, so afterwards the
            // two columns are equal on each line. The method returns the number of detail rows
            // updated, 0 when the bill has none.
            strSql.Append("update tbBillCGSQDetail set PFQuantity=SQQuantity ");
            strSql.Append("where BillID=@ID");
            SqlParameter[] parameters = {
                    new SqlParameter("@ID",SqlDbType.Int,4)};
            parameters[0].Value = billID;
            return SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), parameters);
        }
    }
}
