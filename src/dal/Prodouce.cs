/*
 * Pages through two production lists within a CreateDate range. One lists order detail lines with
 * their customer and goods; the other lists task rows with their department, employee and goods.
 * Each list pairs a paged query with a count query over the same FROM and WHERE text. The count
 * therefore matches the rows the paging walks through; for example, 45 rows at page size 20 span 3
 * pages. The methods are static and share no state.
 */
using System.Data; 
using System.Text;
using System.Data.SqlClient;
using MicroERP.Common;

namespace MicroERP.dal
{
	public class Prodouce
	{
		/// <summary>
		/// Prodouce
        /// </summary>
        public static DataTable GetDD(string begDate, string endDate, int pageSize, int currentPageIndex)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT tbBillSCDD.BillCode, tbBillSCDD.ZhiXingType, tbCustomer.CompanyName, tbBillSCDD.CreateDate, tbBillSCDD.JHDate, tbGoods.GoodsName, tbBillSCDDDetail.Quantity, tbBillSCDDDetail.ExecuteStatus ");
            // The joins produce one row per detail line, so an order with three lines appears
            // three times. Lines whose goods, order or customer row is missing are dropped.
            strSql.Append("FROM ((tbGoods INNER JOIN tbBillSCDDDetail ON tbGoods.ID = tbBillSCDDDetail.GoodsID) INNER JOIN tbBillSCDD ON tbBillSCDDDetail.BillID = tbBillSCDD.ID) INNER JOIN tbCustomer ON tbBillSCDD.CustomerID = tbCustomer.ID ");
            strSql.Append("where tbBillSCDD.CreateDate between @BegDate and @EndDate ");
            // Ordering by order ID keeps the lines of one order together. The requested page is
            // cut from this order.
            strSql.Append("ORDER BY tbBillSCDD.ID");


            SqlParameter[] parameters = {
					new SqlParameter("@BegDate", SqlDbType.SmallDateTime),
                    new SqlParameter("@EndDate", SqlDbType.SmallDateTime)
			};

            parameters[0].Value = begDate;
            parameters[1].Value = endDate;

            DataSet ds = SQLHelper.ExecuteDataSetForSinglePage(pageSize, currentPageIndex,
                   CommandType.Text, strSql.ToString(), "table", parameters);
            return ds.Tables[0];
        }

		/// <summary>
		/// Prodouce
        /// </summary>
        public static int GetDDCount(string begDate, string endDate)
        {
            //取得一条记录的SQL语句
            StringBuilder strSql = new StringBuilder();
            // The count covers joined detail lines, not distinct orders, so it equals the number
            // of rows GetDD pages through.
            strSql.Append("select count(tbBillSCDD.ID) ");
            strSql.Append("FROM ((tbGoods INNER JOIN tbBillSCDDDetail ON tbGoods.ID = tbBillSCDDDetail.GoodsID) INNER JOIN tbBillSCDD ON tbBillSCDDDetail.BillID = tbBillSCDD.ID) INNER JOIN tbCustomer ON tbBillSCDD.CustomerID = tbCustomer.ID ");
            strSql.Append("where tbBillSCDD.CreateDate between @BegDate and @EndDate ");

            SqlParameter[] parameters = {
					new SqlParameter("@BegDate", SqlDbType.SmallDateTime),
                    new SqlParameter("@EndDate", SqlDbType.SmallDateTime)
			};

            parameters[0].Value = begDate;
            parameters[1].Value = endDate;

            // COUNT always returns an int value, so the cast does not need the DBNull check used
            // for sums.
            return (int)SQLHelper.ExecuteScalar(CommandType.Text, strSql.ToString(), parameters);
        }

		/// <summary>
		/// Prodouce
        /// </summary>
        public static DataTable GetJH(string begDate, string endDate, int pageSize, int currentPageIndex)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT tbBillSCRW.BillCode, tbGoods.GoodsName, tbBillSCRW.Quantity, tbDepartment.TypeName, tbEmployee.EmployeeName,tbBillSCRW.JinDu,tbBillSCRW.KGDate, tbBillSCRW.YJWGDate, tbBillSCRW.SJWGDate ");
            // Tasks missing a department, employee or goods row are dropped by the INNER JOINs.
            // GetJHCount uses the same joins so its total agrees.
            strSql.Append("FROM ((tbDepartment INNER JOIN tbBillSCRW ON tbDepartment.ID = tbBillSCRW.DepartMentID) INNER JOIN tbEmployee ON tbBillSCRW.EmployeeID = tbEmployee.ID) INNER JOIN tbGoods ON tbBillSCRW.GoodsID = tbGoods.ID ");
            strSql.Append("where tbBillSCRW.CreateDate between @BegDate and @EndDate ");
            strSql.Append("ORDER BY tbBillSCRW.ID");


            SqlParameter[] parameters = {
					new SqlParameter("@BegDate", SqlDbType.SmallDateTime),
                    new SqlParameter("@EndDate", SqlDbType.SmallDateTime)
			};

            parameters[0].Value = begDate;
            parameters[1].Value = endDate;

            DataSet ds = SQLHelper.ExecuteDataSetForSinglePage(pageSize, currentPageIndex,
                   CommandType.Text, strSql.ToString(), "table", parameters);
            return ds.Tables[0];
        }

		/// <summary>
		/// Prodouce
        /// </summary>
        public static int GetJHCount(string begDate, string endDate)
        {
            //取得一条记录的SQL语句
            StringBuilder strSql = new StringBuilder();
            // This counts joined task rows with the same joins and range as GetJH. The FROM and
            // WHERE text must change together in both methods.
            strSql.Append("select count(tbBillSCRW.ID) ");
            strSql.Append("FROM ((tbDepartment INNER JOIN tbBillSCRW ON tbDepartment.ID = tbBillSCRW.DepartMentID) INNER JOIN tbEmployee ON tbBillSCRW.EmployeeID = tbEmployee.ID) INNER JOIN tbGoods ON tbBillSCRW.GoodsID = tbGoods.ID ");
            strSql.Append("where tbBillSCRW.CreateDate between @BegDate and @EndDate ");

            SqlParameter[] parameters = {
					new SqlParameter("@BegDate", SqlDbType.SmallDateTime),
                    new SqlParameter("@EndDate", SqlDbType.SmallDateTime)
			};

            parameters[0].Value = begDate;
            parameters[1].Value = endDate;

            // With no tasks in range, COUNT returns 0, not NULL, so the result is always an int.
            return (int)SQLHelper.ExecuteScalar(CommandType.Text, strSql.ToString(), parameters);
        }
	}
}
