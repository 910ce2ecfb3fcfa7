/*
 * Runs one SQL Server command per call. Each public method opens a new connection from the given
 * connection string and has PrepareCommand build a command of the given type with any parameters.
 * It then runs the command and disposes both command and connection before returning.
 * ExecuteScalar returns the first cell, ExecuteNonQuery the affected-row count, and ExecuteDataset
 * every result set. No connection or transaction outlives a call, and driver exceptions reach the
 * caller.
 */
using System.Data;
using System.Data.SqlClient;
namespace BralaRia.ClassManager.ExUtility
{
	/// <summary>
	/// 数据访问基础类(SQL Server)
	/// </summary>
	public static class DbHelperSQL
	{
		/// <summary>
		/// 执行命令,返回第一行第一列
		/// </summary>
		public static object ExecuteScalar(string connectionString, CommandType cmdType, string cmdText, params SqlParameter[] cmdParms)
		{
			using (SqlConnection conn = new SqlConnection(connectionString))
			using (SqlCommand cmd = PrepareCommand(conn, cmdType, cmdText, cmdParms))
			{
				// Null if no row comes back, DBNull if the first cell is NULL.
				return cmd.ExecuteScalar();
			}
		}

		/// <summary>
		/// 执行命令,返回影响的行数
		/// </summary>
		public static int ExecuteNonQuery(string connectionString, CommandType cmdType, string cmdText, params SqlParameter[] cmdParms)
		{
			using (SqlConnection conn = new SqlConnection(connectionString))
			using (SqlCommand cmd = PrepareCommand(conn, cmdType, cmdText, cmdParms))
			{
				// SQL Server reports -1 for statements that count no rows or when NOCOUNT is on.
				return cmd.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// 执行命令,返回含全部结果集的 DataSet
		/// </summary>
		public static DataSet ExecuteDataset(string connectionString, CommandType cmdType, string cmdText, params SqlParameter[] cmdParms)
		{
			using (SqlConnection conn = new SqlConnection(connectionString))
			using (SqlCommand cmd = PrepareCommand(conn, cmdType, cmdText, cmdParms))
			{
				DataSet ds = new DataSet();
				// The result sets become tables named Table, Table1, … in the order the server
				// sends them.
				new SqlDataAdapter(cmd).Fill(ds);
				return ds;
			}
		}

		/// <summary>
		/// 打开连接并准备命令
		/// </summary>
		private static SqlCommand PrepareCommand(SqlConnection conn, CommandType cmdType, string cmdText, SqlParameter[] cmdParms)
		{
			// The command needs an open connection, and the callers' using blocks close it even if
			// execution throws.
			conn.Open();
			SqlCommand cmd = new SqlCommand(cmdText, conn);
			cmd.CommandType = cmdType;
			// Passing null explicitly for the params array adds no parameters.
			if (cmdParms != null)
			{
				// Each call needs fresh SqlParameter objects, because SqlClient rejects a
				// parameter that already belongs to another command's collection.
				cmd.Parameters.AddRange(cmdParms);
			}
			return cmd;
		}
	}
}
