/*
 * Reads stock figures from tbGoods joined to tbGoodsQuantity or the stock movement ledger, and
 * returns the first table of the DataSet that SQLHelper fills. The summary queries group quantity
 * rows per goods and run unpaged. The limit queries use HAVING to keep only goods whose total
 * quantity crosses a nonzero upper or lower limit. GetWaters returns one page of ledger rows in a
 * date range, and GetWatersCount counts the same joined rows. Their FROM and WHERE text must stay
 * in step so the count matches the rows being paged.
 */
using System.Data; 
using System.Text;
using System.Data.SqlClient;
using MicroERP.Common;

namespace MicroERP.dal
{
	public class Depot
	{
		/// <summary>
		/// DepotHZ
        /// </summary>
        public static DataTable DepotHZ()
        {
            StringBuilder strSql = new StringBuilder();
            // tPrice is the cost price times the summed quantity. For example, a cost of 3 with
            // quantity rows of 4 and 6 gives tQuantity 10 and tPrice 30.
            strSql.Append("SELECT tbGoods.Code,tbGoods.GoodsName, tbGoods.Standard, tbGoods.Unit, tbGoods.CostUnitPrice, Sum(tbGoodsQuantity.Quantity) AS tQuantity,");
            strSql.Append("tbGoods.CostUnitPrice * SUM(tbGoodsQuantity.Quantity) AS tPrice FROM tbGoods INNER JOIN tbGoodsQuantity ON tbGoods.ID = tbGoodsQuantity.GoodsID ");
            // Every selected goods column is grouped, so two goods sharing a code but differing in
            // price or name appear as separate rows.
            strSql.Append(" GROUP BY tbGoods.Code,tbGoods.GoodsName, tbGoods.Standard, tbGoods.Unit, tbGoods.CostUnitPrice order by tbGoods.Code");

            DataSet ds = SQLHelper.ExecuteDataSetForAll(CommandType.Text, strSql.ToString(), "depot");
            return ds.Tables[0];
        }

		/// <summary>
		/// DepotHZM
        /// </summary>
        public static DataTable DepotHZM()
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT tbGoods.GoodsName,Sum(tbGoodsQuantity.Quantity) AS tQuantity,tbGoods.Unit ");
            strSql.Append("FROM tbGoods INNER JOIN tbGoodsQuantity ON tbGoods.ID = tbGoodsQuantity.GoodsID ");
            // Grouping uses only the name and unit. Different goods that share both are merged
            // into one total.
            strSql.Append("GROUP BY tbGoods.GoodsName,tbGoods.Unit");

            DataSet ds = SQLHelper.ExecuteDataSetForAll(CommandType.Text, strSql.ToString(), "depot");
            return ds.Tables[0];
        }

        /// <summary>
        /// 数量超上限
        /// </summary>
        /// <returns></returns>
        public static DataTable DepotHZUP()
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT tbGoods.GoodsName,tbGoods.Standard,tbGoods.Unit,tbGoods.UpQty,");
            // LiangCha is the amount above the limit. For example, UpQty 100 and a total of 130
            // give 30.
            strSql.Append("SUM(tbGoodsQuantity.Quantity) AS TQY,SUM(tbGoodsQuantity.Quantity)-tbGoods.UpQty AS LiangCha ");
            strSql.Append("FROM tbGoods INNER JOIN tbGoodsQuantity ON tbGoods.ID=tbGoodsQuantity.GoodsID ");
            strSql.Append("GROUP BY tbGoods.GoodsName,tbGoods.Standard,tbGoods.Unit,tbGoods.UpQty ");
            // The UpQty<>0 test skips goods with a zero upper limit, which would otherwise match
            // any positive stock.
            strSql.Append("HAVING (SUM(tbGoodsQuantity.Quantity)>tbGoods.UpQty) and tbGoods.UpQty<>0");

            DataSet ds = SQLHelper.ExecuteDataSetForAll(CommandType.Text, strSql.ToString(), "depot");
            return ds.Tables[0];
        }

        /// <summary>
        /// 数量小下限
        /// </summary>
        /// <returns></returns>
        public static DataTable DepotHZDOWN()
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT tbGoods.GoodsName,tbGoods.Standard,tbGoods.Unit,tbGoods.DownQty,");
            // LiangCha is the shortfall below the limit. For example, DownQty 20 and a total of 5
            // give 15.
            strSql.Append("SUM(tbGoodsQuantity.Quantity) AS TQY,tbGoods.DownQty-SUM(tbGoodsQuantity.Quantity) AS LiangCha ");
            strSql.Append("FROM tbGoods INNER JOIN tbGoodsQuantity ON tbGoods.ID=tbGoodsQuantity.GoodsID ");
            strSql.Append("GROUP BY tbGoods.GoodsName,tbGoods.Standard,tbGoods.Unit,tbGoods.DownQty ");
            // The DownQty<>0 test skips goods with a zero lower limit. No stock total could fall
            // below zero, so such goods would never match anyway.
            strSql.Append("HAVING (SUM(tbGoodsQuantity.Quantity)<tbGoods.DownQty) and tbGoods.DownQty<>0");

            DataSet ds = SQLHelper.ExecuteDataSetForAll(CommandType.Text, strSql.ToString(), "depot");
            return ds.Tables[0];
        }

        /// <summary>
        /// GetWaters
        /// </summary>
        public static DataTable GetWaters(string begDate, string endDate, int pageSize, int currentPageIndex)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT tbDepot.DepotName,tbDepotInOutAccount.CreateDate,tbDepotInOutAccount.BillCode,tbDepotInOutAccount.Description,");
            strSql.Append("tbGoods.GoodsName,tbGoods.Standard,tbGoods.Unit,tbDepotInOutAccount.PreviousQuantity,tbDepotInOutAccount.InQuantity,");
            strSql.Append("tbDepotInOutAccount.OutQuantity,tbDepotInOutAccount.LastQuantity ");
            strSql.Append("FROM (tbDepotInOutAccount INNER JOIN tbDepot ON tbDepotInOutAccount.DepotID = tbDepot.ID) INNER JOIN tbGoods ON tbDepotInOutAccount.GoodsID = tbGoods.ID ");
            strSql.Append("where tbDepotInOutAccount.CreateDate between @BegDate and @EndDate ");
            // Ordering by ledger ID gives the rows a fixed sequence, and the requested page is
            // taken from that sequence.
            strSql.Append("ORDER BY tbDepotInOutAccount.ID");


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
        /// GetWatersCount
        /// </summary>
        public static int GetWatersCount(string begDate, string endDate)
        {
            //取得一条记录的SQL语句
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(tbDepotInOutAccount.ID) ");
            strSql.Append("FROM (tbDepotInOutAccount INNER JOIN tbDepot ON tbDepotInOutAccount.DepotID = tbDepot.ID) INNER JOIN tbGoods ON tbDepotInOutAccount.GoodsID = tbGoods.ID ");
            strSql.Append("where tbDepotInOutAccount.CreateDate between @BegDate and @EndDate");

            SqlParameter[] parameters = {
					new SqlParameter("@BegDate", SqlDbType.SmallDateTime),
                    new SqlParameter("@EndDate", SqlDbType.SmallDateTime)
			};

            parameters[0].Value = begDate;
            parameters[1].Value = endDate;

            // COUNT returns an int and never NULL, even with no rows, so a direct cast works where
            // the sums need a DBNull check.
            return (int)SQLHelper.ExecuteScalar(CommandType.Text, strSql.ToString(), parameters);
        }
	}
}
