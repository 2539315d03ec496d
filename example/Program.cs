/*
 * Each step sets properties on a netofficeCL object and then calls a method that writes its
 * results back into that object, so the order matters. Msg is only meaningful after
 * GetuserpropertyDB, and PageCount and RecordCount are printed only after PaginationforSingle has
 * filled them.
 */
using System;
using System.Data;
using System.Text;
using netofficeCL;

namespace example
{
	/// <summary>
	/// 示例：读用户资料，分页显示一个表及其分页条，再显示该表的字段结构。
	/// 需要 SQL Server（或 stubs/sqlserver 替身）在 connstr.xml 所指的地址上。
	/// 用法：example.exe [login_id] [page]
	/// </summary>
	class Program
	{
		static void Main(string[] args)
		{
			// UTF-8 without a byte order mark, so no BOM bytes come before the first line of
			// output.
			Console.OutputEncoding = new UTF8Encoding(false);
			usermanager user = new usermanager();
			user.Login_id = args.Length > 0 ? args[0] : "wang";
			user.GetuserpropertyDB();
			if (user.Msg != "Y")
			{
				Console.WriteLine("no user " + user.Login_id);
				return;
			}
			Console.WriteLine(user.Login_id + ": " + user.Emp_no + " " + user.Emp_name + ", " + user.Dept_rs + " (" + user.Dept_no + "), " + user.Email);

			pagination page = new pagination();
			page.TableName = "article";
			// int.Parse throws FormatException when the second argument is not a number.
			page.PageCurrent = args.Length > 1 ? int.Parse(args[1]) : 1;
			page.PageSize = 3;
			page.FieldShow = "ArticleID, Title, Author";
			page.FieldOrder = "ArticleID";
			page.Where = "";
			DataTable dt = page.PaginationforSingle("weblog");
			Console.WriteLine();
			Console.WriteLine("weblog.article, page " + page.PageCurrent + " of " + page.PageCount + " (" + page.RecordCount + " rows)");
			foreach (DataRow row in dt.Rows)
				Console.WriteLine("  " + string.Join(" | ", row.ItemArray));
			Console.WriteLine(page.CreateNavBarforPage("1", page.PageCurrent, page.PageCount));

			Console.WriteLine("layout of weblog.dbo.article");
			foreach (DataRow row in new autoprogram().GetTableLayout("weblog", "dbo", "article").Rows)
				Console.WriteLine("  " + string.Join(" | ", row.ItemArray));
		}
	}
}
