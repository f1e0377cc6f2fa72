/*
 * Static helpers that run one command against a Jet database through OLE DB and return an
 * affected-row count, a DataSet or a single value. Each method builds its own OleDbConnection from
 * connectionString, opens it, does the work and closes it in finally, so no connection or per-call
 * state is shared between calls and none stays open afterwards. Any failure is caught and rethrown
 * as a plain Exception that carries only the message text. The parameterised overloads add the
 * caller's OleDbParameter objects to the command in array order, and some of them detach those
 * objects again once the command has run.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Configuration;
using System.Web;

namespace MicroERP.Common
{
    /// <summary>
    /// Has no instance state; the only shared member is the static connectionString, which is built
    /// once when the type is first used.
    /// </summary>
    public class OleDbHelper
    {
        /// <summary>
        /// The "conn" setting is inserted after Data Source=, so here it must hold the path of the
        /// database file, not a full connection string. The field is public and not readonly, so
        /// any code can replace it and every later call will use the new value. If the "conn" entry
        /// is missing, ConnectionStrings returns null, the initializer throws, and the first use of
        /// the type fails.
        /// </summary>
        public static string connectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + ConfigurationManager.ConnectionStrings["conn"].ConnectionString + ";Jet OLEDB:Database Password=YOUR_DB_PASSWORD;Persist Security Info=True";//数据连接字符串，就在app.config里配置的那个conn

        /// <summary>
        /// 获取站点根目录物理路径
        /// </summary>
        /// <returns>返回站点根目录物理路径</returns>
        private static string GetRootPath()
        {
            //获取网站物理路径
            string strFullPath = HttpContext.Current.Request.PhysicalApplicationPath;
            // Needs HttpContext.Current, so it works only while a web request is being handled. A
            // backslash is added only when it is missing: C:\site becomes C:\site\ and C:\site\
            // stays as it is, so a file name can be appended directly.
            if (strFullPath.Substring(strFullPath.Length - 1, 1) != "\\")//将路径最后放置'\\'
            {
                strFullPath += "\\";
            }
            return strFullPath;
        }


        /// <summary>
        /// 执行不需要返回值的指定类型sql
        /// </summary>
        /// <param name="cmdType">类型CommandType.Text|CommandType.Stored Procedure</param>
        /// <param name="cmdText">sql语句</param>     
        /// <returns>受影响的行数</returns>
        public static int ExecuteNonQuery(CommandType cmdType, string cmdText)
        {
            // A fresh command and connection are created for each call. The connection is opened
            // before the command is bound to it and is closed in finally whether the command
            // succeeds or throws.
            OleDbCommand cmd = new OleDbCommand();
            OleDbConnection conn = new OleDbConnection(connectionString);
            try
            {
                conn.Open();
                cmd.Connection = conn;
                cmd.CommandType = cmdType;
                cmd.CommandText = cmdText;
                return cmd.ExecuteNonQuery();
            }
            catch (Exception exp)
            {
                // Wrapping the error in a new Exception keeps only the message. The original type,
                // inner exception and stack trace are dropped, so callers cannot catch
                // OleDbException by type.
                throw new Exception(exp.Message);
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
        public static int ExecuteNonQuery(CommandType cmdType, string cmdText, params OleDbParameter[] cmdParms)
        {
            OleDbCommand cmd = new OleDbCommand();
            OleDbConnection conn = new OleDbConnection(connectionString);
            try
            {
                conn.Open();
                cmd.Connection = conn;
                cmd.CommandType = cmdType;
                cmd.CommandText = cmdText;
                // A null array skips binding. OLE DB binds parameters by position, not by name, so
                // the order of cmdParms must match the order of the ? placeholders in cmdText, or
                // the order of the procedure's parameters.
                if (cmdParms != null)
                {
                    foreach (OleDbParameter parm in cmdParms)
                        cmd.Parameters.Add(parm);
                }
                int val = cmd.ExecuteNonQuery();
                // Clearing detaches the caller's parameter objects from this command. An ADO.NET
                // parameter can belong to only one collection at a time, so without this step the
                // same objects could not be added to another command later.
                if (cmd.Parameters.Count != 0)
                    cmd.Parameters.Clear();
                return val;
            }
            catch (Exception exp)
            {
                throw new Exception(exp.Message);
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
        public static DataSet ExecuteDataSetForSinglePage(int pageSize, int currentPageIndex, CommandType cmdType, string cmdText, string tableName, params OleDbParameter[] cmdParms)
        {
            // Loads one slice of the result into a new DataSet, in a table named tableName.
            OleDbConnection conn = new OleDbConnection(connectionString);
            try
            {
                conn.Open();
                OleDbDataAdapter cmd = new OleDbDataAdapter(cmdText, conn);
                cmd.SelectCommand.CommandType = cmdType;
                if (cmdParms != null)
                {
                    foreach (OleDbParameter parm in cmdParms)
                        cmd.SelectCommand.Parameters.Add(parm);
                }
                DataSet ds = new DataSet();
                // Fill's second argument is the zero-based index of the first record to keep, so
                // currentPageIndex is a row offset, not a page number. With pageSize 10 and
                // currentPageIndex 20 the table gets rows 20 to 29. The adapter still reads the
                // skipped rows and discards them. An offset past the end gives an empty table, and
                // a pageSize of 0 keeps every row from the offset on.
                cmd.Fill(ds, currentPageIndex, pageSize, tableName);
                return ds;
            }
            catch (Exception exp)
            {
                throw new Exception(exp.Message);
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
            // Same offset and size rules as the overload above, for a command that takes no
            // parameters.
            OleDbConnection conn = new OleDbConnection(connectionString);
            try
            {
                conn.Open();
                OleDbDataAdapter cmd = new OleDbDataAdapter(cmdText, conn);
                cmd.SelectCommand.CommandType = cmdType;
                DataSet ds = new DataSet();
                cmd.Fill(ds, currentPageIndex, pageSize, tableName);
                return ds;
            }
            catch (Exception exp)
            {
                throw new Exception(exp.Message);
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
        public static DataSet ExecuteDataSetForAll(CommandType cmdType, string cmdText, String tableName, params OleDbParameter[] cmdParms)
        {
            // Loads the whole result of the command into a table named tableName.
            OleDbConnection conn = new OleDbConnection(connectionString);
            try
            {
                conn.Open();
                OleDbDataAdapter cmd = new OleDbDataAdapter(cmdText, conn);
                cmd.SelectCommand.CommandType = cmdType;
                if (cmdParms != null)
                {
                    foreach (OleDbParameter parm in cmdParms)
                        cmd.SelectCommand.Parameters.Add(parm);
                }
                // Closing here does not stop the query: Fill opens a closed connection itself and
                // closes it again when done. The Open above therefore only makes a bad connection
                // fail before the adapter is created.
                conn.Close();
                DataSet ds = new DataSet();
                cmd.Fill(ds, tableName);
                return ds;
            }
            catch (Exception exp)
            {
                throw new Exception(exp.Message);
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
        public static DataSet ExecuteDataSetForAll(CommandType cmdType, string cmdText, String tableName)
        {
            OleDbConnection conn = new OleDbConnection(connectionString);
            try
            {
                conn.Open();
                OleDbDataAdapter cmd = new OleDbDataAdapter(cmdText, conn);
                cmd.SelectCommand.CommandType = cmdType;
                // As in the overload above, Fill reopens and closes the connection on its own.
                conn.Close();
                DataSet ds = new DataSet();
                cmd.Fill(ds, tableName);
                return ds;
            }
            catch (Exception exp)
            {
                throw new Exception(exp.Message);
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
        public static object ExecuteScalar(CommandType cmdType, string cmdText, params OleDbParameter[] cmdParms)
        {
            // Returns the first column of the first row. The result is null when the query yields
            // no rows and DBNull.Value when that cell is NULL, so callers must check it before
            // casting.
            OleDbCommand cmd = new OleDbCommand();
            OleDbConnection conn = new OleDbConnection(connectionString);
            try
            {
                conn.Open();
                cmd.Connection = conn;
                cmd.CommandType = cmdType;
                cmd.CommandText = cmdText;
                if (cmdParms != null)
                {
                    foreach (OleDbParameter parm in cmdParms)
                        cmd.Parameters.Add(parm);
                }
                object objReval = cmd.ExecuteScalar();
                // Detaches the parameters, as in ExecuteNonQuery, so the caller can add the same
                // objects to another command.
                if (cmd.Parameters.Count != 0)
                    cmd.Parameters.Clear();
                return objReval;
            }
            catch (Exception exp)
            {
                throw new Exception(exp.Message);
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
            // Parameterless form: no parameters are attached, so there is nothing to clear after
            // the read.
            OleDbCommand cmd = new OleDbCommand();
            OleDbConnection conn = new OleDbConnection(connectionString);
            try
            {
                conn.Open();
                cmd.Connection = conn;
                cmd.CommandType = cmdType;
                cmd.CommandText = cmdText;
                return cmd.ExecuteScalar();
            }
            catch (Exception exp)
            {
                throw new Exception(exp.Message);
            }
            finally
            {
                conn.Close();
            }
        }
    }
}
