using System;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using Xunit;

namespace netofficeCL.Tests
{
	/// <summary>
	/// Starts the SQL Server stand-in (stubs/sqlserver) on the port that connstr.xml names, unless
	/// one already listens there, and stops it after the tests.
	/// </summary>
	public class StandIn : IDisposable
	{
		private Process process;

		public StandIn()
		{
			string source = new SqlConnectionStringBuilder(Datacces.connstr.xml2connstr("maindb")).DataSource;
			int port = int.Parse(source.Split(',')[1]);
			try
			{
				new TcpClient("127.0.0.1", port).Close();
				return;
			}
			catch (SocketException) { }
			string dll = typeof(StandIn).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>().First(a => a.Key == "StandIn").Value;
			process = Process.Start(new ProcessStartInfo("dotnet", "\"" + dll + "\" " + port) { UseShellExecute = false, RedirectStandardOutput = true });
			process.StandardOutput.ReadLine();
		}

		/// <summary>The values of one column of a table, as text.</summary>
		public static string[] Column(System.Data.DataTable dt, string name) => dt.Rows.Cast<System.Data.DataRow>().Select(r => r[name].ToString()).ToArray();

		public void Dispose()
		{
			if (process != null) process.Kill();
		}
	}

	[CollectionDefinition("sqlserver")]
	public class SqlServerCollection : ICollectionFixture<StandIn> { }
}
