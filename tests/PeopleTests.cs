/*
 * Each test sets key properties, calls a method that fills the other properties and Msg, and
 * compares the results with the sample rows. Two tests write data, the password for li and the
 * salesman for D100 and C003, and read it back right after writing.
 */
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Xunit;
using static netofficeCL.Tests.StandIn;

namespace netofficeCL.Tests
{
	// users, employees and customers through the stand-in
	[Collection("sqlserver")]
	public class PeopleTests
	{
		[Fact]
		public void UserProfileIsReadAndMissingLoginGivesN()
		{
			usermanager u = new usermanager();
			u.Login_id = "wang";
			u.GetuserpropertyDB();
			Assert.Equal(new[] { "Y", "pw-wang", "E0001", "王小明", "1", "F1", "D100", "资讯部", "C100" }, new[] { u.Msg, u.Login_pw, u.Emp_no, u.Emp_name, u.Grade, u.Fact, u.Dept_no, u.Dept_rs, u.Cost_no });
			u.GetEmpInfoFromLoginID();
			Assert.Equal(new[] { "Y", "资讯中心", "系统课", "男" }, new[] { u.Msg, u.Cc_name, u.Ke_name, u.Emp_sex });
			u.Login_id = "nobody";
			u.GetuserpropertyDB();
			// On a miss, Msg is N and the profile fields are reset to empty strings rather than
			// left over from wang.
			Assert.Equal(new[] { "N", "", "" }, new[] { u.Msg, u.Login_pw, u.Emp_no });
			u.GetEmpInfoFromLoginID();
			Assert.Equal("N", u.Msg);
		}

		[Fact]
		public void PasswordChangeIsReadBack()
		{
			usermanager u = new usermanager();
			u.Login_id = "li";
			u.Login_pw = "new-secret";
			u.Updlogin_pw();
			Assert.Equal("Y", u.Msg);
			// Clearing Login_pw first proves that the value read back comes from the database and
			// not from the property just set.
			u.Login_pw = null;
			u.GetuserpropertyDB();
			Assert.Equal("new-secret", u.Login_pw);
			// For an unknown login, Updlogin_pw reports N rather than throwing.
			u.Login_id = "nobody";
			u.Updlogin_pw();
			Assert.Equal("N", u.Msg);
		}

		[Fact]
		public void EmployeeRecordsFromHjAndStaffdb()
		{
			employee e = new employee();
			e.User_id = "li";
			e.getEmpInfo();
			Assert.Equal(new[] { "Y", "E0002", "李美华", "D200", "C200" }, new[] { e.Msg, e.Emp_no, e.Emp_name, e.Dept_no, e.Cost_no });
			e.Emp_no = "E0003";
			e.getEmpInfors();
			Assert.Equal(new[] { "Y", "陈大同", "课长" }, new[] { e.Msg, e.Emp_name, e.Post });
			e.getEmpInfoall();
			Assert.Equal(1003, e.A0188);
			Assert.Equal(new[] { "Y", "业务部", "纺织事业部", "外销课" }, new[] { e.Msg, e.Dept_name, e.Corp_name, e.Ke_name });
			e.Emp_no = "E0001";
			e.getEmpInfoBasic();
			Assert.Equal(new[] { "Y", "王小明", "工程师" }, new[] { e.Msg, e.Emp_name, e.Post });
			// empno2name and empno2mail return the value directly instead of setting properties;
			// an unknown number gives an empty string.
			Assert.Equal("陈大同", e.empno2name("E0003"));
			Assert.Equal("li@example.com", e.empno2mail("E0002"));
			e.Checklogin_id("chen");
			Assert.Equal("Y", e.Msg);

			e.Emp_no = "E9999";
			e.getEmpInfors();
			Assert.Equal("N", e.Msg);
			e.getEmpInfoBasic();
			Assert.Equal("N", e.Msg);
			e.User_id = "nobody";
			e.getEmpInfo();
			Assert.Equal("N", e.Msg);
			e.Checklogin_id("nobody");
			Assert.Equal("N", e.Msg);
			Assert.Equal("", e.empno2name("E9999"));
			// a null @A0188 cannot become an int
			Assert.Throws<System.InvalidCastException>(() => e.getEmpInfoall());
		}

		[Fact]
		public void EmployeeLists()
		{
			employee e = new employee();
			Assert.Equal(new[] { "HT2020-01", "HT2023-07" }, Column(e.empContractInfo("E0001"), "contract_no"));
			e.Dept_no = "D200";
			// E0003 comes before E0002, so this list is not ordered by emp_no.
			Assert.Equal(new[] { "E0003", "E0002" }, Column(e.getfwmanager(), "emp_no"));
			Assert.Equal(new[] { "E0001", "E0002", "E0003" }, Column(e.getfwmanagerforDDL3("D100", "D200", ""), "emp_no"));
			Assert.Equal(new[] { "E0001", "E0002", "E0003" }, Column(e.getfwmanagerforDDL3("D100", "D200", ""), "emp_no"));
			Assert.Equal(new[] { "E0002", "E0003" }, Column(e.getEmpTable(), "emp_no"));
			Assert.Equal(new[] { "E0002", "E0003" }, Column(e.GetITemployee("1", "2"), "emp_no"));
			Assert.Empty(e.empContractInfo("E9999").Rows);
			e.Dept_no = "D999";
			Assert.Empty(e.getfwmanager().Rows);
			Assert.Empty(e.getEmpTable().Rows);
		}

		[Fact]
		public void CustomersAndConsignees()
		{
			customer c = new customer();
			c.Dept_no = "D200";
			Assert.Equal(new[] { "C001", "C002", "C003" }, Column(c.CustomerTable(), "cust_no"));
			Assert.Equal("Y", c.Msg);
			// Setting Users_id narrows the department's customers to those tied to E0002.
			c.Users_id = "E0002";
			Assert.Equal(new[] { "C001", "C003" }, Column(c.CustomerTable(), "cust_no"));
			c.Dept_no = "D999";
			Assert.Empty(c.CustomerTable().Rows);
			Assert.Equal("N", c.Msg);

			// Cust_name matches part of a name: 纺织 finds only C001.
			c.Cust_name = "纺织";
			Assert.Equal(new[] { "C001" }, Column(c.GetCustomer(), "cust_no"));
			c.Cust_no = "C002";
			c.CustomerInfo();
			Assert.Equal(new[] { "Y", "大同", "大同贸易股份有限公司", "E0003" }, new[] { c.Msg, c.Cust_abbr, c.Cust_name, c.Users_id });
			c.Cust_no = "C999";
			c.CustomerInfo();
			// A miss sets Msg to N and empties Cust_name.
			Assert.Equal(new[] { "N", "" }, new[] { c.Msg, c.Cust_name });

			c.Consignee_name = "仓";
			Assert.Equal(new[] { "S001", "S002" }, Column(c.ConsigneeTable(), "consignee_no"));
			c.Consignee_no = "S003";
			c.ConsigneeInfo();
			Assert.Equal(new[] { "Y", "Acme Leeds Depot" }, new[] { c.Msg, c.Consignee_name });
			c.Consignee_no = "S999";
			c.ConsigneeInfo();
			Assert.Equal("N", c.Msg);
			c.Consignee_name = "nothing like it";
			Assert.Empty(c.ConsigneeTable().Rows);
			Assert.Equal("N", c.Msg);
		}

		[Fact]
		public void SalesmanBindingIsStoredAndReadBack()
		{
			customer c = new customer();
			employee e = new employee();
			// The binding stored for D100 and C003 is read back by GetCustforAO and by the
			// two-argument GetSalesfromCustomer. The one-argument form takes only the customer,
			// and for C001 it finds E0002.
			Assert.Equal("Y", c.InsCustforAO("D100", "C003", "E0001"));
			Assert.Equal("E0001", c.GetCustforAO("D100", "C003"));
			Assert.Equal("E0001", e.GetSalesfromCustomer("D100", "C003"));
			Assert.Equal("E0002", e.GetSalesfromCustomer("C001"));
			// Misses return an empty string, not null.
			Assert.Equal("", c.GetCustforAO("D100", "C999"));
			Assert.Equal("", e.GetSalesfromCustomer("C999"));
		}

		[Fact]
		public void UnknownProcedureRaisesSqlException()
		{
			Datacces.runsp n = new Datacces.runsp();
			n.Database = Datacces.connstr.xml2connstr("hj");
			// The error number the server sends reaches the caller unchanged as
			// SqlException.Number.
			SqlException ex = Assert.Throws<SqlException>(() => n.RunSp("class_nothing", new SqlParameter[0]));
			Assert.Equal(2812, ex.Number);
		}
	}
}
