/*
 * Callers build parameters with CreateInParam and CreateOutParam, set Database, and then call
 * RunSp or a dtCreate overload. Each of these passes the caller's own array through CreateCommand,
 * which is how output values end up on the caller's SqlParameter objects.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace Datacces
{
	/// <summary>
	/// runsp 执行存储过程。
	/// 每次调用都打开并关闭自己的连接，输出参数在调用返回后可读。
	/// </summary>
	public class runsp
	{
		private string database;

		/// <summary> 连接字符串，一般取自 connstr.xml2connstr </summary>
		public string Database
		{
			get { return database; }
			set { database = value; }
		}

		#region 参数
		/// <summary>
		/// 输入参数；值为 null 时不传值，存储过程用它的默认值
		/// </summary>
		public SqlParameter CreateInParam(string ParamName, SqlDbType DbType, int Size, object Value)
		{
			SqlParameter param = new SqlParameter(ParamName, DbType, Size);
			param.Value = Value;
			return param;
		}

		/// <summary>
		/// 输出参数
		/// </summary>
		public SqlParameter CreateOutParam(string ParamName, SqlDbType DbType, int Size)
		{
			SqlParameter param = new SqlParameter(ParamName, DbType, Size);
			param.Direction = ParameterDirection.Output;
			return param;
		}
		#endregion

		#region 执行
		private SqlCommand CreateCommand(SqlConnection conn, string procName, SqlParameter[] prams)
		{
			SqlCommand cmd = new SqlCommand(procName, conn);
			cmd.CommandType = CommandType.StoredProcedure;
			// SqlClient rejects a SqlParameter that already belongs to another command's
			// collection, and the command here is never cleared, so every call needs freshly
			// created parameters.
			if (prams != null)
				cmd.Parameters.AddRange(prams);
			return cmd;
		}

		/// <summary>
		/// 执行存储过程，不取结果集
		/// </summary>
		public void RunSp(string procName, SqlParameter[] prams)
		{
			using (SqlConnection conn = new SqlConnection(database))
			{
				SqlCommand cmd = CreateCommand(conn, procName, prams);
				conn.Open();
				cmd.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// 执行存储过程，dt 取第 index 个结果集（从 0 起）
		/// </summary>
		public void dtCreate(string procName, SqlParameter[] prams, ref DataTable dt, int index)
		{
			using (SqlConnection conn = new SqlConnection(database))
			{
				SqlCommand cmd = CreateCommand(conn, procName, prams);
				DataSet ds = new DataSet();
				// SqlDataAdapter.Fill opens the closed connection itself and closes it again, so
				// no Open call is needed here, unlike in RunSp.
				new SqlDataAdapter(cmd).Fill(ds);
				// Result sets count from 0, and an index past the last returned set throws.
				dt = ds.Tables[index];
				// Detaching the table from its DataSet lets the caller add it to another DataSet.
				ds.Tables.Remove(dt);
			}
		}

		/// <summary>
		/// 执行存储过程，dt 取第一个结果集
		/// </summary>
		public void dtCreate(string procName, SqlParameter[] prams, ref DataTable dt)
		{
			dtCreate(procName, prams, ref dt, 0);
		}

		/// <summary>
		/// 执行没有参数的存储过程，dt 取第一个结果集
		/// </summary>
		public void dtCreate(string procName, ref DataTable dt)
		{
			dtCreate(procName, null, ref dt, 0);
		}
		#endregion
	}
}
