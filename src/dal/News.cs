/*
 * Reads and writes two lists: news posts in tbNews and per-user pending items in tbMyTranscation.
 * Each row is joined to tbUser to add the author's TrueName. Reads return the first table of the
 * DataSet filled by SQLHelper.ExecuteDataSetForAll, and the single-item lookups return that
 * table's first row. Writes return the affected row count from ExecuteNonQuery. New items are
 * inserted with the tag '未办理', the list queries select only that tag, and SetTransTag replaces it.
 * A row therefore leaves the pending lists once it gets any other tag.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using MicroERP.Common;
namespace MicroERP.dal
{
   public class News
    {
        #region 资讯管理

        /// <summary>
        /// 取得前几条新闻记录
        /// </summary>
        public static DataTable GetTopNewses(int topNumber)
        {
            StringBuilder strSql = new StringBuilder();
            // TOP takes its count from the text here, so topNumber is appended directly. Being an
            // int, it can only add digits or a minus sign, and a negative count makes the
            // statement fail.
            strSql.Append("select top ");
            strSql.Append(topNumber);
            strSql.Append(" tbNews.*,tbUser.TrueName ");
            // The INNER JOIN leaves out news whose UserID has no tbUser row.
            strSql.Append("from tbNews INNER JOIN tbUser ON tbNews.UserID = tbUser.ID ");
            // Sorting by descending ID returns the highest IDs first.
            strSql.Append("order by tbNews.ID desc");

            DataSet ds = SQLHelper.ExecuteDataSetForAll(CommandType.Text, strSql.ToString(), "news");
            return ds.Tables[0];
        }

        /// <summary>
        /// 新闻细节
        /// </summary>
        public static DataRow GetNews(int newsID)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select tbNews.*,tbUser.TrueName ");
            strSql.Append("from tbNews INNER JOIN tbUser ON tbNews.UserID = tbUser.ID ");
            strSql.Append(" where tbNews.ID=@ID");


            SqlParameter[] parameters = {
					new SqlParameter("@ID", SqlDbType.Int,4)
			};

            parameters[0].Value = newsID;


            DataSet ds = SQLHelper.ExecuteDataSetForAll(CommandType.Text, strSql.ToString(), "news", parameters);
            // Rows[0] throws when no news row matches the ID or its user is missing, so callers
            // must pass an existing ID.
            return ds.Tables[0].Rows[0];
        }

        /// <summary>
        /// 发布新闻
        /// </summary>
        /// <param name="title"></param>
        /// <param name="newsContent"></param>
        public static int PostNews(int userID, string title, string newsContent)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into tbNews(UserID,[Title],[Content],CreateDate) values(");
            strSql.Append("@UserID,@Title,@Content,@CreateDate)");

            SqlParameter[] parameters = {
					new SqlParameter("@UserID", SqlDbType.Int,4),
					new SqlParameter("@Title", SqlDbType.NVarChar,100),
					new SqlParameter("@Content", SqlDbType.NText),
					new SqlParameter("@CreateDate",SqlDbType.SmallDateTime)};

            parameters[0].Value = userID;
            parameters[1].Value = title;
            parameters[2].Value = newsContent;
            // Only the short date text of the current local time is stored, so CreateDate is
            // midnight of that day. The format follows the current culture and is parsed back on
            // execution.
            parameters[3].Value = System.DateTime.Now.ToShortDateString();


            return SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), parameters);
        }
        #endregion

        #region 事务管理
        /// <summary>
        /// 取得前几条事务记录
        /// </summary>
        /// <param name="topNumber">前几条</param>
        public static DataTable GetTopTrans(int topNumber, int userID)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select top ");
            strSql.Append(topNumber);
            strSql.Append(" tbMyTranscation.*,tbUser.TrueName ");
            strSql.Append("FROM tbMyTranscation INNER JOIN tbUser ON tbMyTranscation.UserID = tbUser.ID ");
            // Both the user filter and the fixed tag filter apply, so another user's items and
            // items with a changed tag are excluded.
            strSql.Append("where tbMyTranscation.UserID=@UserID and tbMyTranscation.OptTag='未办理' ");
            strSql.Append("order by tbMyTranscation.ID desc");

            SqlParameter[] parameters = {
					new SqlParameter("@UserID", SqlDbType.Int,4)};

            parameters[0].Value = userID;

            DataSet ds = SQLHelper.ExecuteDataSetForAll(CommandType.Text, strSql.ToString(), "Trans", parameters);
            return ds.Tables[0];
        }
        /// <summary>
        /// 取得全部未办理事务记录
        /// </summary>
        public static DataTable GetTopTrans(int userID)
        {
            // This is the same query as the overload above, but without TOP, so it returns every
            // pending item for the user.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select tbMyTranscation.*,tbUser.TrueName ");
            strSql.Append("FROM tbMyTranscation INNER JOIN tbUser ON tbMyTranscation.UserID = tbUser.ID ");
            strSql.Append("where tbMyTranscation.UserID=@UserID and tbMyTranscation.OptTag='未办理' ");
            strSql.Append("order by tbMyTranscation.ID desc");

            SqlParameter[] parameters = {
					new SqlParameter("@UserID", SqlDbType.Int,4)};

            parameters[0].Value = userID;

            DataSet ds = SQLHelper.ExecuteDataSetForAll(CommandType.Text, strSql.ToString(), "Trans", parameters);
            return ds.Tables[0];
        }
        /// <summary>
        /// 事务细节
        /// </summary>
        public static DataRow GetTrans(int transID)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select tbMyTranscation.*,tbUser.TrueName ");
            strSql.Append("from tbMyTranscation INNER JOIN tbUser ON tbMyTranscation.UserID = tbUser.ID ");
            strSql.Append(" where tbMyTranscation.ID=@ID");


            SqlParameter[] parameters = {
					new SqlParameter("@ID", SqlDbType.Int,4)
			};

            parameters[0].Value = transID;


            DataSet ds = SQLHelper.ExecuteDataSetForAll(CommandType.Text, strSql.ToString(), "Trans", parameters);
            // As in GetNews, indexing the first row throws when no item matches the ID.
            return ds.Tables[0].Rows[0];
        }

        /// <summary>
        /// 设置事务标签
        /// </summary>
        /// <param name="transID"></param>
        /// <param name="tagName"></param>
        /// <returns></returns>
        public static int SetTransTag(int transID, string tagName)
        {
            StringBuilder strSql = new StringBuilder();

            // The update targets one ID. It returns 0 when no row has that ID. Tags longer than
            // the 20-character parameter size are truncated or rejected by SqlClient.
            strSql.Append("update tbMyTranscation set OptTag=@OptTag where ID=@ID");

            SqlParameter[] parameters = {
					new SqlParameter("@OptTag", SqlDbType.NVarChar,20),
					new SqlParameter("@ID", SqlDbType.Int,4)
			};

            parameters[0].Value = tagName;
            parameters[1].Value = transID;


            return SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), parameters);
        }

        /// <summary>
        /// 发布日程
        /// </summary>
        public static int PostNewTrans(int userID, string title, string transContent, string optDate)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into tbMyTranscation(UserID,[Title],OptDate,[Content],OptTag,CreateDate) values(");
            // The pending tag is written into the SQL text, so every new item starts in the
            // pending lists whatever the caller passes.
            strSql.Append("@UserID,@Title,@OptDate,@Content,'未办理',@CreateDate)");

            SqlParameter[] parameters = {
					new SqlParameter("@UserID", SqlDbType.Int,4),
					new SqlParameter("@Title", SqlDbType.NVarChar,100),
                    new SqlParameter("@OptDate", SqlDbType.SmallDateTime),
					new SqlParameter("@Content", SqlDbType.NText),
					new SqlParameter("@CreateDate",SqlDbType.SmallDateTime)};

            parameters[0].Value = userID;
            parameters[1].Value = title;
            // optDate stays a string until execution, when it is converted to SmallDateTime. An
            // unparseable value fails the insert.
            parameters[2].Value = optDate;
            parameters[3].Value = transContent;
            // Like PostNews, this stores only today's short date text, so the time of day is
            // dropped.
            parameters[4].Value = System.DateTime.Now.ToShortDateString();


            return SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), parameters);
        }
        #endregion
    }
}
