/*
 * Wraps stored procedures on the product and hc connections. Each public method builds its own
 * runsp helper and parameter array, then returns the result set as a DataTable. Getprodmach and
 * Getprodspec also read a one-character @msg output parameter into the msg field, which callers
 * read back through Msg after the call. The other lookups leave msg as it was.
 */
using System;
using System.Data;
using System.ComponentModel;
using System.Data.SqlClient;
using Datacces;
namespace netofficeCL
{
	/// <summary>
	/// Summary description for products.
	/// </summary>
	public class products : System.ComponentModel.Component
	{



		private string mach_no;
		private string prod_no;
		private string prod_spec;
		private string lot_no;
		private string packing_no;
		private string grade;
		/// <summary>
		/// Overwritten by each Getprodmach or Getprodspec call, so it reflects only the latest of
		/// those two.
		/// </summary>
		private string msg;

		#region 属性

		#region +Mach_no属性
		public string Mach_no
		{
			get { return mach_no; } 
			set { mach_no = value; } 
		}
		#endregion

		#region +Prod_no属性
		public string Prod_no
		{
			get { return prod_no; } 
			set { prod_no = value; } 
		}
		#endregion

		#region +Prod_spec属性
		public string Prod_spec
		{
			get { return prod_spec; } 
			set { prod_spec = value; } 
		}
		#endregion

		#region +Lot_no属性
		public string Lot_no
		{
			get { return lot_no; } 
			set { lot_no = value; } 
		}
		#endregion

		#region +Packing_no属性
		public string Packing_no
		{
			get { return packing_no; } 
			set { packing_no = value; } 
		}
		#endregion

		#region +Grade属性
		public string Grade
		{
			get { return grade; } 
			set { grade = value; } 
		}
		#endregion

		#region +Msg属性
		public string Msg
		{
			get { return msg; } 
			set { msg = value; } 
		}
		#endregion

		#endregion


		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;



		public products()
		{
			InitializeComponent();
		}

		/// <param name="container">组件集合容器</param>
		public products(System.ComponentModel.IContainer container)
		{
			///
			/// 必需的支持Windows.Forms 设计器
			///
			container.Add(this);
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion

		#region 数据操作

		public DataTable Getprodmach(string dept_no)
		{
			runsp n = new runsp();
			n.Database=connstr.xml2connstr("product");
			SqlParameter [] myParms =
			{
				n.CreateInParam("@dept_no",SqlDbType.VarChar,4,dept_no),				//班级
				n.CreateOutParam("@msg",SqlDbType.Char,1)
			};
			DataTable dt=new DataTable();
		
			n.dtCreate("class_dept2prod",myParms,ref dt);
			// Read after dtCreate returns; index 1 is @msg's position in myParms, so reordering
			// the array changes which value lands in msg.
			this.msg=myParms[1].Value.ToString();	
			return dt;
		}
		/// <summary>
		/// 通过 产品代码和 产品标准 获取规格标准
		/// </summary>
		/// <param name="prod_no"></param>
		/// <param name="prod_spec"></param>
		/// <returns></returns>
		public DataTable Getprodspec(string prod_no,string prod_spec)
		{
			runsp n = new runsp();
			// Uses the hc connection, not product like the other methods in this class.
			n.Database=connstr.xml2connstr("hc");
			SqlParameter [] myParms =
			{
				n.CreateInParam("@prod_no",SqlDbType.VarChar,4,prod_no),
				n.CreateInParam("@prod_spec",SqlDbType.VarChar,9,prod_spec),
				n.CreateOutParam("@msg",SqlDbType.Char,1)

			};
			DataTable dt=new DataTable();
		
			n.dtCreate("class_prodspec",myParms,ref dt);
			// @msg is third in this array, hence index 2.
			this.msg=myParms[2].Value.ToString();	
			return dt;
		}

		public DataTable GetProd_noList(string prod_group)
		{
			runsp n = new runsp();
			n.Database =connstr.xml2connstr("product");
			// corp and dept_no are sent as empty strings and state is fixed at "2", so only
			// prod_group varies from call to call.
			SqlParameter [] myParms =
			{
				n.CreateInParam("@corp",SqlDbType.VarChar,1,""),				//公司
				n.CreateInParam("@dept_no",SqlDbType.VarChar,4,""),				//部门
				n.CreateInParam("@prod_group",SqlDbType.VarChar,3,prod_group),				//产品类别
				n.CreateInParam("@state",SqlDbType.VarChar,4,"2")
			};
			DataTable dt=new DataTable();
		
			n.dtCreate("class_prod",myParms,ref dt);

			return dt;

		}

		/// <summary>
		/// Passes department and lot number straight to JSQ139672fromkcun; no output value is read
		/// back.
		/// </summary>
		public DataTable Get139672fromkcun(string user_dept, string lot_no)
		{
			runsp n = new runsp();
			n.Database =connstr.xml2connstr("product");
			SqlParameter [] myParms =
			{
				n.CreateInParam("@user_dept",SqlDbType.VarChar,4,user_dept),				//部门别
				n.CreateInParam("@lot_no",SqlDbType.VarChar,30,lot_no)

			};
			DataTable dt=new DataTable();
		
			n.dtCreate("JSQ139672fromkcun",myParms,ref dt);
			return dt;

		}
		/// <summary>
		/// searchwhere is forwarded as a parameter of up to 100 characters; how it is applied is
		/// left to JSQ1396fromLot_no.
		/// </summary>
		public DataTable Get1396fromLot_no(string dept_no,string searchwhere)
		{
			runsp n = new runsp();
			n.Database =connstr.xml2connstr("product");
			SqlParameter [] myParms =
			{
				n.CreateInParam("@dept_no",SqlDbType.VarChar,4,dept_no),				//部门别
				n.CreateInParam("@searchwhere",SqlDbType.VarChar,100,searchwhere)

			};
			DataTable dt=new DataTable();
		
			n.dtCreate("JSQ1396fromLot_no",myParms,ref dt);
			return dt;

		}
		public DataTable Get139fromtranspec(string user_dept,string searchwhere)
		{
			runsp n = new runsp();
			n.Database =connstr.xml2connstr("product");
			SqlParameter [] myParms =
			{
				n.CreateInParam("@user_dept",SqlDbType.VarChar,4,user_dept),				//部门别
				n.CreateInParam("@searchwhere",SqlDbType.VarChar,100,searchwhere)

			};
			DataTable dt=new DataTable();
		
			n.dtCreate("JSQ139fromtranspec",myParms,ref dt);
			return dt;
		}

		/// <summary>
		/// All six filters go to JSQsheetcust as inputs; cust_name alone is NVarChar, so it can
		/// carry Unicode text while the others are VarChar.
		/// </summary>
		public DataTable GetSheetCust(	string table_name,
															string dept_no,
															string sheet_no,
															string cust_no,
															string cust_name,
															string state_no
															)
		{
			runsp n = new runsp();
			n.Database =connstr.xml2connstr("product");
			SqlParameter [] myParms =
			{
				n.CreateInParam("@table_name",		SqlDbType.VarChar,20,table_name),
				n.CreateInParam("@dept_no",				SqlDbType.VarChar,4,dept_no),				//班级
				n.CreateInParam("@sheet_no",SqlDbType.VarChar,6,sheet_no),
				n.CreateInParam("@cust_no",SqlDbType.VarChar,15,cust_no),
				n.CreateInParam("@cust_name",		SqlDbType.NVarChar,50,cust_name),
				n.CreateInParam("@state_no",SqlDbType.VarChar,1,state_no)
			
			};
			DataTable dt=new DataTable();
		
			n.dtCreate("JSQsheetcust",myParms,ref dt);
			
			return dt;


		}

		/// <summary>
		/// GetSheetCust without the customer filters, run through JSQsheetprod.
		/// </summary>
		public DataTable GetSheetProd(	string table_name,
															string dept_no,
															string sheet_no,
															string state_no)
		{
			runsp n = new runsp();
			n.Database =connstr.xml2connstr("product");
			SqlParameter [] myParms =
			{
				n.CreateInParam("@table_name",		SqlDbType.VarChar,20,table_name),
				n.CreateInParam("@dept_no",				SqlDbType.VarChar,4,dept_no),				//班级
				n.CreateInParam("@sheet_no",SqlDbType.VarChar,6,sheet_no),
				n.CreateInParam("@state_no",SqlDbType.VarChar,1,state_no)
			};
			DataTable dt=new DataTable();
		
			n.dtCreate("JSQsheetprod",myParms,ref dt);
			
			return dt;


		}

		#endregion
	}
}
