/*
 * Computes single figures for a financial summary. Each method builds one SQL statement, runs it
 * through SQLHelper.ExecuteScalar and returns the scalar as a string. The date-range methods bind
 * their begin and end strings as SmallDateTime parameters and filter CreateDate with BETWEEN. The
 * others total a balance or value column over a whole table, with no date filter. Each method
 * turns a null or DBNull result into the string "0", so an empty period yields "0" rather than an
 * empty value. All methods are static and share no state, so they can be called in any order.
 */
using System; 
using System.Data; 
using System.Text;
using System.Data.SqlClient;
using MicroERP.Common;

namespace MicroERP.dal
{
	public class CWMonthReport
	{
                /// <summary>
        /// 采购金额（含税）
        /// </summary>
        /// <returns></returns>
        public static string GetCGZE(string begDate, string endDate)
        {
            //取得一条记录的SQL语句
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select sum(Price) from tbBillCGSHDetail ");
            // BETWEEN includes both ends. If endDate holds only a date, SmallDateTime reads it as
            // midnight at the start of that day, so rows created later that day are not counted.
            strSql.Append("where CreateDate between @BegDate and @EndDate ");

            SqlParameter[] parameters = {
					new SqlParameter("@BegDate", SqlDbType.SmallDateTime),
                    new SqlParameter("@EndDate", SqlDbType.SmallDateTime)
			};

            // The strings are converted to SmallDateTime when the command executes. A string that
            // cannot be parsed fails at that point, not here.
            parameters[0].Value = begDate;
            parameters[1].Value = endDate;

            // SUM over zero matching rows returns a single NULL, which comes back as DBNull. The
            // null test also covers the helper returning no object at all.
            object strResult = SQLHelper.ExecuteScalar(CommandType.Text, strSql.ToString(), parameters);
            if (strResult != null && !Convert.IsDBNull(strResult))
            {
                // The text comes from the database numeric type, so its decimal places and
                // separator follow that type and the current culture.
                return strResult.ToString();
            }
            else
            {
                return "0";
            }
        }

        /// <summary>
        /// 采购退货金额（含税）
        /// </summary>
        /// <returns></returns>
        public static string GetCGTHZE(string begDate, string endDate)
        {
            //取得一条记录的SQL语句
            StringBuilder strSql = new StringBuilder();
            // Same shape as the method above, but over the return detail table. Keep the WHERE
            // text and parameter order identical so the two totals cover the same period.
            strSql.Append("select sum(Price) from tbBillCGTHDetail ");
            strSql.Append("where CreateDate between @BegDate and @EndDate ");

            SqlParameter[] parameters = {
					new SqlParameter("@BegDate", SqlDbType.SmallDateTime),
                    new SqlParameter("@EndDate", SqlDbType.SmallDateTime)
			};

            parameters[0].Value = begDate;
            parameters[1].Value = endDate;

            object strResult = SQLHelper.ExecuteScalar(CommandType.Text, strSql.ToString(), parameters);
            if (strResult != null && !Convert.IsDBNull(strResult))
            {
                return strResult.ToString();
            }
            else
            {
                return "0";
            }
        }

        /// <summary>
        /// 销售金额（含税）
        /// </summary>
        /// <returns></returns>
        public static string GetXSZE(string begDate, string endDate)
        {
            //取得一条记录的SQL语句
            StringBuilder strSql = new StringBuilder();
            // Same BETWEEN filter on CreateDate, but summing the Price column of the shipping
            // detail rows.
            strSql.Append("select sum(Price) from tbBillXSFHDetail ");
            strSql.Append("where CreateDate between @BegDate and @EndDate ");

            SqlParameter[] parameters = {
					new SqlParameter("@BegDate", SqlDbType.SmallDateTime),
                    new SqlParameter("@EndDate", SqlDbType.SmallDateTime)
			};

            parameters[0].Value = begDate;
            parameters[1].Value = endDate;

            object strResult = SQLHelper.ExecuteScalar(CommandType.Text, strSql.ToString(), parameters);
            if (strResult != null && !Convert.IsDBNull(strResult))
            {
                return strResult.ToString();
            }
            else
            {
                return "0";
            }
        }

        /// <summary>
        /// 销售退货金额（含税）
        /// </summary>
        /// <returns></returns>
        public static string GetXSTHZE(string begDate, string endDate)
        {
            //取得一条记录的SQL语句
            StringBuilder strSql = new StringBuilder();
            // Same pattern over the sales return detail table. A period with no returns yields "0"
            // through the DBNull branch below.
            strSql.Append("select sum(Price) from tbBillXSTHDetail ");
            strSql.Append("where CreateDate between @BegDate and @EndDate ");

            SqlParameter[] parameters = {
					new SqlParameter("@BegDate", SqlDbType.SmallDateTime),
                    new SqlParameter("@EndDate", SqlDbType.SmallDateTime)
			};

            parameters[0].Value = begDate;
            parameters[1].Value = endDate;

            object strResult = SQLHelper.ExecuteScalar(CommandType.Text, strSql.ToString(), parameters);
            if (strResult != null && !Convert.IsDBNull(strResult))
            {
                return strResult.ToString();
            }
            else
            {
                return "0";
            }
        }

        /// <summary>
        /// 销售毛利润
        /// </summary>
        /// <returns></returns>
        public static string GetXSML(string begDate, string endDate)
        {
            //取得一条记录的SQL语句
            StringBuilder strSql = new StringBuilder();
            // The margin for each ledger row is (OutUnitPrice - CostUnitPrice) * OutQuantity. For
            // example, an out price of 12, a cost of 9 and a quantity of 5 gives 15. The cost is
            // read from tbGoods at query time, so changing a cost price changes past results. A
            // sale below cost adds a negative amount.
            strSql.Append("SELECT sum((tbDepotInOutAccount.OutUnitPrice-tbGoods.CostUnitPrice)*tbDepotInOutAccount.OutQuantity) AS tPrice ");
            strSql.Append("FROM tbGoods INNER JOIN tbDepotInOutAccount ON tbGoods.ID = tbDepotInOutAccount.GoodsID ");
            // Only ledger rows whose BillTypeID is in the listed set count. The INNER JOIN also
            // drops rows whose GoodsID has no tbGoods row.
            strSql.Append("where tbDepotInOutAccount.BillTypeID in(15,16,25) and tbDepotInOutAccount.CreateDate between @BegDate and @EndDate ");

            SqlParameter[] parameters = {
					new SqlParameter("@BegDate", SqlDbType.SmallDateTime),
                    new SqlParameter("@EndDate", SqlDbType.SmallDateTime)
			};

            parameters[0].Value = begDate;
            parameters[1].Value = endDate;

            object strResult = SQLHelper.ExecuteScalar(CommandType.Text, strSql.ToString(), parameters);
            if (strResult != null && !Convert.IsDBNull(strResult))
            {
                return strResult.ToString();
            }
            else
            {
                return "0";
            }
        }

        /// <summary>
        /// 应收款余额
        /// </summary>
        /// <returns></returns>
        public static string GetYSYE()
        {
            //取得一条记录的SQL语句
            StringBuilder strSql = new StringBuilder();
            // There are no parameters and no date filter. This is the current total of the YSYE
            // column across every customer row, whatever period the other figures use.
            strSql.Append("select sum(YSYE) from tbCustomer");

            object strResult = SQLHelper.ExecuteScalar(CommandType.Text, strSql.ToString());
            if (strResult != null && !Convert.IsDBNull(strResult))
            {
                return strResult.ToString();
            }
            else
            {
                return "0";
            }
        }

        /// <summary>
        /// 应付款余额
        /// </summary>
        /// <returns></returns>
        public static string GetYFYE()
        {
            //取得一条记录的SQL语句
            StringBuilder strSql = new StringBuilder();
            // Like GetYSYE, but summing the YFYE column over every supplier row. It is not limited
            // by date either.
            strSql.Append("select sum(YFYE) from tbSupplier");

            object strResult = SQLHelper.ExecuteScalar(CommandType.Text, strSql.ToString());
            if (strResult != null && !Convert.IsDBNull(strResult))
            {
                return strResult.ToString();
            }
            else
            {
                return "0";
            }
        }

        /// <summary>
        /// 收款总额
        /// </summary>
        /// <returns></returns>
        public static string GetSKZE(string begDate, string endDate)
        {
            //取得一条记录的SQL语句
            StringBuilder strSql = new StringBuilder();
            // Same inclusive CreateDate range as the bill totals, but applied to tbShouKuan rows.
            strSql.Append("select sum(Price) from tbShouKuan ");
            strSql.Append("where CreateDate between @BegDate and @EndDate ");

            SqlParameter[] parameters = {
					new SqlParameter("@BegDate", SqlDbType.SmallDateTime),
                    new SqlParameter("@EndDate", SqlDbType.SmallDateTime)
			};

            parameters[0].Value = begDate;
            parameters[1].Value = endDate;

            object strResult = SQLHelper.ExecuteScalar(CommandType.Text, strSql.ToString(), parameters);
            if (strResult != null && !Convert.IsDBNull(strResult))
            {
                return strResult.ToString();
            }
            else
            {
                return "0";
            }
        }

        /// <summary>
        /// 付款总额
        /// </summary>
        /// <returns></returns>
        public static string GetFKZE(string begDate, string endDate)
        {
            //取得一条记录的SQL语句
            StringBuilder strSql = new StringBuilder();
            // Same inclusive CreateDate range, but summing the Price column of tbFuKuan rows.
            strSql.Append("select sum(Price) from tbFuKuan ");
            strSql.Append("where CreateDate between @BegDate and @EndDate ");

            SqlParameter[] parameters = {
					new SqlParameter("@BegDate", SqlDbType.SmallDateTime),
                    new SqlParameter("@EndDate", SqlDbType.SmallDateTime)
			};

            parameters[0].Value = begDate;
            parameters[1].Value = endDate;

            object strResult = SQLHelper.ExecuteScalar(CommandType.Text, strSql.ToString(), parameters);
            if (strResult != null && !Convert.IsDBNull(strResult))
            {
                return strResult.ToString();
            }
            else
            {
                return "0";
            }
        }

        /// <summary>
        /// 库存总额
        /// </summary>
        /// <returns></returns>
        public static string GetKCZE()
        {
            //取得一条记录的SQL语句
            StringBuilder strSql = new StringBuilder();
            // The value is cost price times quantity for each quantity row. For example, goods
            // costing 4 with quantity rows of 10 and 5 contribute 60. Quantity rows with no
            // matching goods are dropped by the INNER JOIN.
            strSql.Append("SELECT sum(tbGoods.CostUnitPrice * tbGoodsQuantity.Quantity) AS tPrice FROM tbGoods INNER JOIN tbGoodsQuantity ON tbGoods.ID = tbGoodsQuantity.GoodsID");

            object strResult = SQLHelper.ExecuteScalar(CommandType.Text, strSql.ToString());
            if (strResult != null && !Convert.IsDBNull(strResult))
            {
                return strResult.ToString();
            }
            else
            {
                return "0";
            }
        }

        /// <summary>
        /// 银行存款金额
        /// </summary>
        public static string GetBankYE()
        {
            //取得一条记录的SQL语句
            StringBuilder strSql = new StringBuilder();
            // Only rows with IsDeleted=0 are summed, so deleted accounts drop out of the total.
            // The figure is a current balance, not tied to a period.
            strSql.Append("select sum(YuE) from tbBankAccount where IsDeleted=0");

            object strResult = SQLHelper.ExecuteScalar(CommandType.Text, strSql.ToString());
            if (strResult != null && !Convert.IsDBNull(strResult))
            {
                return strResult.ToString();
            }
            else
            {
                return "0";
            }
        }

        /// <summary>
        /// GetZCJZ
        /// </summary>
        public static string GetZCJZ()
        {
            //取得一条记录的SQL语句
            StringBuilder strSql = new StringBuilder();
            // Only cards with IsRemoved=0 contribute their JingValue. With no such cards, SUM
            // gives NULL and the method returns "0".
            strSql.Append("SELECT sum(JingValue) from tbZCCard where IsRemoved=0");

            object strResult = SQLHelper.ExecuteScalar(CommandType.Text, strSql.ToString());
            if (strResult != null && !Convert.IsDBNull(strResult))
            {
                return strResult.ToString();
            }
            else
            {
                return "0";
            }
        }
	}
}
