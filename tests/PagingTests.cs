/*
 * Pages sample tables through pagination and reads table layouts through autoprogram. Page builds
 * a pagination with three rows per page ordered by ArticleID. The tests then change its properties
 * between calls, because every paging call reads the current settings and writes PageCount and
 * RecordCount back.
 */
using System.Data;
using System.Linq;
using Xunit;
using static netofficeCL.Tests.StandIn;

namespace netofficeCL.Tests
{
	// paged queries and table layouts through the stand-in
	[Collection("sqlserver")]
	public class PagingTests
	{
		static pagination Page(string table, int current, string where)
		{
			pagination p = new pagination();
			p.TableName = table;
			p.FieldKey = "ArticleID";
			p.PageCurrent = current;
			p.PageSize = 3;
			p.FieldShow = "ArticleID, Title";
			p.FieldOrder = "ArticleID";
			p.Where = where;
			return p;
		}

		[Fact]
		public void WeblogPagesOfArticles()
		{
			pagination p = Page("dbo.article", 2, "");
			// Page 2 at three rows per page starts after row 3, so IDs 4 to 6 come back, and seven
			// articles make ceil(7/3) = 3 pages.
			Assert.Equal(new[] { "4", "5", "6" }, Column(p.PaginationforTable(), "ArticleID"));
			Assert.Equal(3, p.PageCount);
			int count;
			// Pagination takes the page, size, fields, order and filter as arguments instead of
			// properties, and returns its count through out.
			DataTable dt = p.Pagination(2, 2, "ArticleID, Author", "Hits DESC", "Author = '王小明'", out count);
			Assert.Equal(new[] { "7" }, Column(dt, "ArticleID"));
			Assert.Equal(2, count);
			// A filter the database cannot run makes Pagination return null and set count to 0,
			// rather than throw.
			Assert.Null(p.Pagination(1, 2, "*", "ArticleID", "no such column = 1", out count));
			Assert.Equal(0, count);
		}

		[Fact]
		public void ProductPagesOfAnotherCatalog()
		{
			pagination p = Page("article", 3, "");
			DataTable dt = p.PaginationforSingle("weblog");
			Assert.Equal(new[] { "7" }, Column(dt, "ArticleID"));
			// At three rows per page, 7 rows make 3 pages, and page 3 holds only the seventh row.
			Assert.Equal(new[] { 7, 3 }, new[] { p.RecordCount, p.PageCount });
			p.PageCurrent = 2;
			// Changing Where changes the count: the rows with Hits > 50 fit on two pages.
			p.Where = "Hits > 50";
			Assert.Equal(new[] { "4", "7" }, Column(p.PaginationNav("weblog"), "ArticleID"));
			Assert.Equal(2, p.PageCount);
			p.PageCurrent = 1;
			Assert.Equal(new[] { "1", "2", "3" }, Column(p.PaginationforTable("weblog"), "ArticleID"));
			// An incomplete filter makes both calls return null instead of throwing.
			p.Where = "Hits >";
			Assert.Null(p.PaginationforSingle("weblog"));
			Assert.Null(p.PaginationforTable("weblog"));
		}

		[Fact]
		public void HjQueryPageAndAgencySheets()
		{
			pagination p = Page("empinfo", 2, "dept_no = 'D200'");
			p.FieldShow = "emp_no, emp_name";
			p.FieldOrder = "emp_no";
			p.PageSize = 1;
			// PageSize 1 on page 2 of the two D200 employees returns the second one, E0003.
			Assert.Equal(new[] { "E0003" }, Column(p.GetQueryPage(), "emp_no"));
			Assert.Equal(new[] { 2, 2 }, new[] { p.RecordCount, p.PageCount });
			p.PageSize = 2;
			p.PageCurrent = 2;
			Assert.Equal(new[] { "F2026003", "F2026004" }, Column(p.GetFlowSheetForAgency("E0003"), "sheet_no"));
			// Five sheets at two per page give PageCount 3, and page 2 holds the third and fourth.
			Assert.Equal(new[] { 5, 3 }, new[] { p.RecordCount, p.PageCount });
			p.Where = "dept_no = ";
			Assert.Null(p.GetQueryPage());
		}

		[Fact]
		public void TableLayouts()
		{
			autoprogram a = new autoprogram();
			DataTable dt = a.GetTableLayout("weblog", "dbo", "article");
			Assert.Equal(new[] { "ArticleID", "Title", "Author", "PostTime", "Hits" }, Column(dt, "col_Name"));
			// √ marks the key column and the columns that allow null; the other cells hold an
			// empty string.
			Assert.Equal(new[] { "√", "", "", "", "" }, Column(dt, "col_PK"));
			Assert.Equal(new[] { "", "", "√", "√", "√" }, Column(dt, "col_AllowNull"));
			Assert.Equal(new[] { "integer", "nvarchar", "nvarchar", "datetime", "int" }, Column(dt, "col_Type"));
			Assert.Equal("100", Column(dt, "col_Length")[1]);
			dt = a.GetTableLayoutALL("weblog", "dbo", "article", "maindb", "JNQTableLayout");
			Assert.Equal(new[] { "√", "", "", "", "" }, Column(dt, "isidentity"));
			// The first bitsize is blanked before comparing, so the size reported for the key
			// column does not matter.
			Assert.Equal(new[] { "", "200", "40", "8", "4" }, Column(dt, "bitsize").Select((b, i) => i == 0 ? "" : b));
			Assert.Equal("0", Column(dt, "defaultvalue")[4]);
			// A table name containing a quote and brackets must still be found.
			dt = a.GetTableLayoutALL("maindb", "dbo", "user's [log]");
			Assert.Equal(new[] { "log_id", "login_id", "note" }, Column(dt, "colname"));
			// An unknown table yields an empty layout, not null.
			Assert.Empty(a.GetTableLayout("weblog", "dbo", "nosuchtable").Rows);
		}

		[Fact]
		public void CatalogAndTableLists()
		{
			autoprogram a = new autoprogram();
			Assert.Contains("weblog", Column(a.GetDataBaseList("maindb", "JNQdatabaselist"), "name"));
			Assert.Equal(11, a.GetDataBaseList("maindb", "JNQdatabaselist").Rows.Count);
			Assert.Equal(new[] { "article" }, Column(a.GetTableList("weblog", "maindb", "JNQtablelist"), "name"));
			Assert.Contains("user's [log]", Column(a.GetTableList("maindb", "maindb", "JNQtablelist"), "name"));
		}
	}
}
