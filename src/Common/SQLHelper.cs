/*
 * Static helpers that run one command against SQL Server through SqlClient and return an
 * affected-row count, a DataSet or a single value, with the same methods as OleDbHelper. Each call
 * builds its own SqlConnection from strConn, opens it and closes it in finally, so no connection
 * or per-call state is shared. Errors are rethrown as a plain Exception that holds only the
 * message. The dal classes call it with arrays of @-named SqlParameter objects, which SqlClient
 * matches to the command text by name rather than by position.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;

namespace MicroERP.Common
{
    /// <summary>
    /// strConn reads the whole "conn" connection string once, on first use of the type, while
    /// OleDbHelper treats the same setting as a file path. The field is protected static, so a
    /// derived class can change it, and that changes it for every later call.
    /// </summary>
    public class SQLHelper
    {
        /// <summary>
        /// 连接字符串,如果定义新的连接字符串，要在家修改http://www.connectionstrings.com/信息改编译连接字符串
        /// </summary>
        protected static string strConn = ConfigurationManager.ConnectionStrings["conn"].ConnectionString;

        /// <summary>
        /// 执行不需要返回值的指定类型sql
        /// </summary>
        /// <param name="cmdType">类型CommandType.Text|CommandType.Stored Procedure</param>
        /// <param name="cmdText">sql语句</param>     
        /// <returns>受影响的行数</returns>
        public static int ExecuteNonQuery(CommandType cmdType, string cmdText)
        {
            // One connection per call, closed in finally whether ExecuteNonQuery succeeds or
            // throws. The return value is the affected-row count.
            SqlCommand cmd = new SqlCommand();
            SqlConnection conn = new SqlConnection(strConn);
            try
            {
                conn.Open();
                cmd.Connection = conn;
                cmd.CommandType = cmdType;
                cmd.CommandText = cmdText;
                return cmd.ExecuteNonQuery();
            }
            catch (Exception e)
            {

                // Only the message survives, so callers cannot catch SqlException by type or read
                // its error number.
                throw new Exception(e.Message);
            }
            finally
            {
                conn.Close();
            }
        }
        /// <summary>
        /// 执行不需要返回值的指定类型sql
        /// </summary>
        /// <param name="cmdType">类型CommandType.Text|CommandType.Stored Procedure</param>
        /// <param name="cmdText">sql语句</param>
        /// <param name="cmdParms">所需参数</param>
        /// <returns>受影响的行数</returns>
        public static int ExecuteNonQuery(CommandType cmdType, string cmdText, params SqlParameter[] cmdParms)
        {
            SqlCommand cmd = new SqlCommand();
            SqlConnection conn = new SqlConnection(strConn);
            try
            {
                conn.Open();
                cmd.Connection = conn;
                cmd.CommandType = cmdType;
                cmd.CommandText = cmdText;
                // A null array runs the command without parameters. Parameters are added in array
                // order, but SqlClient matches each one to its @name in cmdText.
                if (cmdParms != null)
                {
                    foreach (SqlParameter parm in cmdParms)
                        cmd.Parameters.Add(parm);
                }
                int val = cmd.ExecuteNonQuery();
                // Clearing releases the caller's SqlParameter objects. Adding a parameter that
                // still belongs to another SqlParameterCollection throws ArgumentException, so
                // this step lets the same array be passed to a second call.
                if (cmd.Parameters.Count != 0)
                    cmd.Parameters.Clear();
                return val;
            }
            catch (Exception e)
            {

                throw new Exception(e.Message);
            }
            finally
            {
                conn.Close();
            }
        }
        /// <summary>
        /// 执行返回DataSet
        /// </summary>
        /// <param name="pageSize">分页的size</param>
        /// <param name="currentPageIndex">当前页</param>
        /// <param name="cmdType">类型CommandType.Text|CommandType.Stored Procedure</param>
        /// <param name="cmdText">命令文本或存储过程名</param>
        /// <param name="tableName">表格名称</param>  
        /// <param name="cmdParms">参数集合</param>
        /// <returns>返回DataSet</returns>
        public static DataSet ExecuteDataSetForSinglePage(int pageSize, int currentPageIndex, CommandType cmdType, string cmdText, string tableName, params SqlParameter[] cmdParms)
        {
            // The dal GetBills methods use this overload to fetch one slice of the pending bills.
            SqlConnection conn = new SqlConnection(strConn);
            try
            {
                conn.Open();
                SqlDataAdapter cmd = new SqlDataAdapter(cmdText, conn);
                cmd.SelectCommand.CommandType = cmdType;
                if (cmdParms != null)
                {
                    foreach (SqlParameter parm in cmdParms)
                        cmd.SelectCommand.Parameters.Add(parm);
                }
                DataSet ds = new DataSet();
                // currentPageIndex becomes Fill's startRecord, a zero-based row offset: pageSize
                // 20 with currentPageIndex 40 keeps rows 40 to 59 of the ordered result. The
                // server still sends all earlier rows, and the adapter drops them. A pageSize of 0
                // keeps every row from the offset on.
                cmd.Fill(ds, currentPageIndex, pageSize, tableName);
                // Releases the parameters after Fill, for the same reuse reason as in
                // ExecuteNonQuery.
                if (cmd.SelectCommand.Parameters.Count != 0)
                    cmd.SelectCommand.Parameters.Clear();
                return ds;
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
            finally
            {
                conn.Close();
            }
        }
        /// <summary>
        /// 执行返回DataSet
        /// </summary>
        /// <param name="pageSize">分页的size</param>
        /// <param name="currentPageIndex">当前页</param>
        /// <param name="cmdType">类型CommandType.Text|CommandType.Stored Procedure</param>
        /// <param name="cmdText">命令文本或存储过程名</param>
        /// <param name="tableName">表格名称</param>  
        /// <returns>返回DataSet</returns>
        public static DataSet ExecuteDataSetForSinglePage(int pageSize, int currentPageIndex, CommandType cmdType, string cmdText, string tableName)
        {
            // Same offset rule as above, for a command without parameters.
            SqlConnection conn = new SqlConnection(strConn);
            try
            {
                conn.Open();
                SqlDataAdapter cmd = new SqlDataAdapter(cmdText, conn);
                cmd.SelectCommand.CommandType = cmdType;
                DataSet ds = new DataSet();
                cmd.Fill(ds, currentPageIndex, pageSize, tableName);
                return ds;
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
            finally
            {
                conn.Close();
            }
        }
        /// <summary>
        /// 执行返回DataSet
        /// </summary>
        /// <param name="cmdType">类型CommandType.Text|CommandType.Stored Procedure</param>
        /// <param name="cmdText">命令文本或存储过程名</param>
        /// <param name="tableName">表格名称</param>
        /// <param name="cmdParms">参数数组</param>
        /// <returns>返回DataSet</returns>
        public static DataSet ExecuteDataSetForAll(CommandType cmdType, string cmdText, string tableName, params SqlParameter[] cmdParms)
        {
            // Reads the full result into a table named tableName. The dal GetBillInfo and
            // GetBillDetail methods read that table back as Tables[0].
            SqlConnection conn = new SqlConnection(strConn);
            try
            {
                conn.Open();
                SqlDataAdapter cmd = new SqlDataAdapter(cmdText, conn);
                cmd.SelectCommand.CommandType = cmdType;
                if (cmdParms != null)
                {
                    foreach (SqlParameter parm in cmdParms)
                        cmd.SelectCommand.Parameters.Add(parm);
                }
                // Closing here does not stop the query: Fill opens the closed connection itself
                // and closes it when done. The earlier Open only makes connection errors surface
                // before the adapter is configured.
                conn.Close();
                DataSet ds = new DataSet();
                cmd.Fill(ds, tableName);
                // Releases the parameters after Fill so the caller's objects can be used again.
                if (cmd.SelectCommand.Parameters.Count != 0)
                    cmd.SelectCommand.Parameters.Clear();
                return ds;
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
            finally
            {
                conn.Close();
            }
        }
        /// <summary>
        /// 执行返回DataSet
        /// </summary>
        /// <param name="cmdType">类型CommandType.Text|CommandType.Stored Procedure</param>
        /// <param name="cmdText">命令文本或存储过程名</param>
        /// <param name="tableName">表格名称</param>
        /// <returns>返回DataSet</returns>
        public static DataSet ExecuteDataSetForAll(CommandType cmdType, string cmdText, string tableName)
        {
            SqlConnection conn = new SqlConnection(strConn);
            try
            {
                conn.Open();
                SqlDataAdapter cmd = new SqlDataAdapter(cmdText, conn);
                cmd.SelectCommand.CommandType = cmdType;
                // Fill reopens and closes the connection itself, so this Close does not prevent
                // the read.
                conn.Close();
                DataSet ds = new DataSet();
                cmd.Fill(ds, tableName);
                return ds;
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// 执行查询，返回第一行第一列
        /// </summary>
        /// <param name="cmdType">类型CommandType.Text|CommandType.Stored Procedure</param>
        /// <param name="cmdText">命令文本或存储过程名</param> 
        /// <param name="cmdParms">参数数组</param>
        /// <returns>返回第一行第一个数据</returns>
        public static object ExecuteScalar(CommandType cmdType, string cmdText, params SqlParameter[] cmdParms)
        {
            // Returns the first column of the first row. The result is null when no row comes back
            // and DBNull.Value when that cell is NULL.
            SqlCommand cmd = new SqlCommand();
            SqlConnection conn = new SqlConnection(strConn);
            try
            {
                conn.Open();
                cmd.Connection = conn;
                cmd.CommandType = cmdType;
                cmd.CommandText = cmdText;
                if (cmdParms != null)
                {
                    foreach (SqlParameter parm in cmdParms)
                        cmd.Parameters.Add(parm);
                }
                object objReval = cmd.ExecuteScalar();
                // Detaches the parameters after the read so the caller's objects can be reused.
                if (cmd.Parameters.Count != 0)
                    cmd.Parameters.Clear();
                return objReval;
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// 执行查询，返回第一行第一列
        /// </summary>
        /// <param name="cmdType">类型CommandType.Text|CommandType.Stored Procedure</param>
        /// <param name="cmdText">命令文本或存储过程名</param> 
        /// <returns>返回第一行第一个数据</returns>
        public static object ExecuteScalar(CommandType cmdType, string cmdText)
        {
            // Parameterless form with the same connection handling; the result follows the same
            // null and DBNull rules.
            SqlCommand cmd = new SqlCommand();
            SqlConnection conn = new SqlConnection(strConn);
            try
            {
                conn.Open();
                cmd.Connection = conn;
                cmd.CommandType = cmdType;
                cmd.CommandText = cmdText;
                return cmd.ExecuteScalar();
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
            finally
            {
                conn.Close();
            }
        }
    }
}
