using System.Data;
using System.Linq;
using Xunit;
using static netofficeCL.Tests.StandIn;

namespace netofficeCL.Tests
{
	// menus, workflow, materials, import declarations, products and autocomplete through the stand-in
	[Collection("sqlserver")]
	public class ListTests
	{
		[Fact]
		public void MenuPropertyAndLicence()
		{
			menumanager m = new menumanager();
			m.Sys_no = "HR";
			m.Prog_id = "A1102";
			m.GetmenupropertyDB();
			Assert.Equal(new[] { "Y", "I", "合同资料", "/hr/contract.aspx", "3", "E0001" }, new[] { m.Msg, m.Intranet_no, m.Prog_name, m.Prog_url, m.Licence_no, m.Update_emp });
			// The date is compared with DateTime.ToString() in the current culture, so Update_date
			// must hold the date formatted the same way.
			Assert.Equal(new System.DateTime(2026, 3, 2, 10, 0, 0).ToString(), m.Update_date);
			Assert.Equal("Y", m.CheckLicence("wang"));
			// CheckLicence gives R for li and for an unknown login alike; only an unknown program
			// gives N.
			Assert.Equal("R", m.CheckLicence("li"));
			Assert.Equal("R", m.CheckLicence("nobody"));
			m.Prog_id = "Z9999";
			Assert.Equal("N", m.CheckLicence("wang"));
			// After a miss, GetmenupropertyDB clears Prog_name to an empty string instead of
			// keeping the earlier value.
			m.GetmenupropertyDB();
			Assert.Equal(new[] { "N", "" }, new[] { m.Msg, m.Prog_name });
		}

		[Fact]
		public void MenuTablesInTheirThreeForms()
		{
			menumanager m = new menumanager();
			// Empty strings act as no filter. With only the system and module set, all four
			// programs come back, and filling the next three arguments narrows the list to two.
			Assert.Equal(new[] { "A1101", "A1102", "A1201", "A2101" }, Column(m.GetmenutableDB("HR", "A", "", "", ""), "prog_id"));
			Assert.Equal(new[] { "A1101", "A1102" }, Column(m.GetmenutableDB("HR", "A", "1", "1", "I"), "prog_id"));
			Assert.Equal("Y", m.Msg);
			// A sixth argument, E0002, narrows the same query to two programs.
			Assert.Equal(new[] { "A1101", "A1201" }, Column(m.GetmenutableDB("HR", "A", "", "", "", "E0002"), "prog_id"));
			Assert.Equal(new[] { "A1101", "A2101", "B1101" }, Column(m.GetmenutableDB("", "", ""), "prog_id"));
			// An unknown system gives an empty table and Msg N, not null.
			Assert.Empty(m.GetmenutableDB("XX", "A", "", "", "").Rows);
			Assert.Equal("N", m.Msg);
			Assert.Equal(new[] { "A1101", "A1102", "B1101" }, Column(m.GetprogprivateDB("E0001", "", ""), "prog_id"));
			Assert.Equal(new[] { "A1101", "A1102" }, Column(m.GetprogprivateDB("E0001", "A", "1"), "prog_id"));
			Assert.Empty(m.GetprogprivateDB("E9999", "", "").Rows);
			Assert.Equal("N", m.Msg);
			Assert.Equal(new[] { "1", "2" }, Column(m.GetProgID1ForMenu("A"), "id2_no"));
			Assert.Equal(new[] { "R01", "R02" }, Column(m.Getmenutrpt("HR", "A1101"), "rpt_no"));
			Assert.Empty(m.Getmenutrpt("HR", "A2101").Rows);
		}

		[Fact]
		public void WorkflowAndCodeLists()
		{
			menumanager m = new menumanager();
			// The optional second argument M switches to a different pair of sheets for the same
			// employee.
			Assert.Equal(new[] { "F2026001", "F2026002" }, Column(m.GetFlowSeetForMenu("E0003"), "sheet_no"));
			Assert.Equal(new[] { "F2026003", "F2026004" }, Column(m.GetFlowSeetForMenu("E0003", "M"), "sheet_no"));
			Assert.Empty(m.GetFlowSeetForMenu("E9999").Rows);
			material t = new material();
			Assert.Equal(new[] { "1001", "1002", "1122" }, Column(t.getCWkm(), "code_no"));
			Assert.Equal(new[] { "KG", "M", "PCS" }, Column(t.getUnits(), "code_no"));
			Assert.Equal(new[] { "LC", "TT" }, Column(t.getPaytype(), "code_no"));
			Assert.Equal(new[] { "CNY", "EUR", "USD" }, Column(t.getCurrency(), "code_no"));
		}

		[Fact]
		public void ImportDeclarationsMatchTheFieldsSet()
		{
			foreigntrade f = new foreigntrade();
			// getImportManualInfo filters on each property that has been set, and the filters add
			// up: four rows with none set, two with Cost_no, one with Manual_no as well, and none
			// once Manual_code is B.
			Assert.Equal(4, f.getImportManualInfo().Rows.Count);
			f.Cost_no = "C200";
			Assert.Equal(new[] { "A230120260003", "A230120260004" }, Column(f.getImportManualInfo(), "manual_no"));
			f.Manual_no = "A230120260004";
			Assert.Equal(new[] { "A230120260004" }, Column(f.getImportManualInfo(), "manual_no"));
			f.Manual_code = "B";
			Assert.Empty(f.getImportManualInfo().Rows);
		}

		[Fact]
		public void ProductLookups()
		{
			products p = new products();
			Assert.Equal(new[] { "M01", "M02", "M03" }, Column(p.Getprodmach("D300"), "mach_no"));
			Assert.Equal("Y", p.Msg);
			Assert.Empty(p.Getprodmach("D999").Rows);
			Assert.Equal("N", p.Msg);
			// A spec the product lacks gives no rows and Msg N.
			Assert.Equal(new[] { "断裂强度", "纤度" }, Column(p.Getprodspec("P100", "150D/48F"), "spec_item"));
			Assert.Empty(p.Getprodspec("P100", "1D/1F").Rows);
			Assert.Equal("N", p.Msg);
			Assert.Equal(new[] { "P100", "P110" }, Column(p.GetProd_noList("FDY"), "prod_no"));
			Assert.Equal(new[] { "BX01", "BX02" }, Column(p.Get139672fromkcun("D300", "L2611-001"), "packing_no"));
			Assert.Equal(new[] { "L2611-001", "L2611-002" }, Column(p.Get1396fromLot_no("D300", "2611"), "lot_no"));
			Assert.Equal(new[] { "P100", "P110" }, Column(p.Get139fromtranspec("D300", "150D"), "prod_no"));
			Assert.Equal(new[] { "S26001", "S26003" }, Column(p.GetSheetCust("flowsheet", "D300", "", "C001", "", ""), "sheet_no"));
			Assert.Equal(new[] { "S26001", "S26002" }, Column(p.GetSheetProd("flowsheet", "D300", "", "1"), "sheet_no"));
			// An unknown sheet table name gives an empty table rather than an exception.
			Assert.Empty(p.GetSheetProd("nosuchsheet", "D300", "", "").Rows);
		}

		[Fact]
		public void AutocompleteTreatsTypedTextAsAValue()
		{
			autocomplete a = new autocomplete();
			a.BoxId = "prod_no";
			a.BoxText = "涤纶";
			Assert.Equal(new[] { "P100", "P110" }, Column(a.GetListTable(), "item_value"));
			// Input that would close a quoted string must match nothing, which shows BoxText is
			// compared as a value and is not run as part of the query.
			a.BoxText = "' OR '1'='1";
			Assert.Empty(a.GetListTable().Rows);
			Assert.Equal(new[] { "S26001", "S26002", "S26003" }, Column(a.GetSheetList("flowsheet", "S26", "D300"), "sheet_no"));
			// The fourth argument leaves S26001 out of the list.
			Assert.Equal(new[] { "S26002", "S26003" }, Column(a.GetSheetList("flowsheet", "S26", "D300", "S26001"), "sheet_no"));
			Assert.Equal(new[] { "EX2026-001", "EX2026-002" }, Column(a.GetManualExport("D200", ""), "manual_no"));
			Assert.Equal(new[] { "DM2026-001", "DM2026-002" }, Column(a.GetManualExportSales("D200", "DM"), "manual_no"));
			// GetAutoManual searches both manual series for the fragment 002.
			Assert.Equal(new[] { "DM2026-002", "EX2026-002" }, Column(a.GetAutoManual("D200", "002"), "manual_no"));
			Assert.Empty(a.GetAutoManual("D999", "").Rows);
		}
	}
}
