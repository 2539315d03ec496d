/*
 * Holds one customer's and one consignee's fields as mutable properties and moves them to and from
 * several databases. Lookup methods read the current property values as query inputs and run a
 * procedure through a fresh runsp bound to the "AO", "hc", "hs" or "product" connection. They then
 * copy any output parameters back into the fields, so a caller sets Cust_no or Consignee_no, calls
 * CustomerInfo or ConsigneeInfo, and then reads the other properties. Msg receives the
 * one-character status output of most lookups and is overwritten by each one. InsCustforAO and
 * GetCustforAO ignore the fields, take arguments instead, and return their output as a string.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Datacces;

namespace netofficeCL
{
	/// <summary>
	/// customer_cass 的摘要说明。
	/// </summary>
	public class customer : System.ComponentModel.Component
	{
		/// <summary> 
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public customer(System.ComponentModel.IContainer container)
		{
			///
			/// Windows.Forms 类撰写设计器支持所必需的
			///
			container.Add(this);
			InitializeComponent();
		}

		/// <summary> 
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region 组件设计器生成的代码
		/// <summary> 
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}
		#endregion
		
		/// <summary>
		/// These fields are the inputs of the next lookup and are overwritten by its outputs, so
		/// values left from one call carry into the next unless the caller resets them.
		/// </summary>
		private string dept_no;
		private string cust_no;
		private string cust_abbr;
		private string cust_name;
		private string cust_address;
		private string consignee_no;
		private string consignee_name;
		private string consignee_address;
		private string users_id;
		private string msg;
		

		public customer()
		{
			InitializeComponent();
		}

		public string Dept_no
		{
			get { return dept_no;}
			set { dept_no = value;}
		}

		public string Cust_no
		{
			get	{ return cust_no;}
			set	{ cust_no = value;}
		}

		public string Cust_abbr
		{
			get	{ return cust_abbr;}
			set	{ cust_abbr = value;}
		}

		public string Cust_name
		{
			get	{ return cust_name;}
			set	{ cust_name = value;}
		}

		public string Cust_address
		{
			get	{ return cust_address;}
			set	{ cust_address = value;}
		}

		public string Consignee_no
		{
			get	{ return consignee_no;}
			set	{ consignee_no = value;}
		}

		public string Consignee_name
		{
			get	{ return consignee_name;}
			set	{ consignee_name = value;}
		}

		public string Consignee_address
		{
			get	{ return consignee_address;}
			set	{ consignee_address = value;}
		}

		public string Users_id
		{
			get	{ return users_id;}
			set	{ users_id = value;}
		}

		public string Msg
		{
			get	{ return msg;}
			set	{ msg = value;}
		}
		
		//客户信息表
		public DataTable CustomerTable()
		{
			runsp runsp = new runsp();

			#region	连接AO数据库
			runsp.Database = connstr.xml2connstr("AO");
			#endregion	

			#region 存储过程参数
			// Order matters: the @msg output is read back by index 4 after the call, so inserting
			// a parameter before it shifts that index.
			SqlParameter[] parms = 	{
									   runsp.CreateInParam("@dept_no",SqlDbType.NVarChar,4,dept_no),
									   runsp.CreateInParam("@cust_no",SqlDbType.NVarChar,15,cust_no),
									   runsp.CreateInParam("@cust_name",SqlDbType.NVarChar,40,cust_name),
									   runsp.CreateInParam("@users_id", SqlDbType.NVarChar,5,users_id),
									   runsp.CreateOutParam("@msg",SqlDbType.Char,1)
								   	};
			#endregion
		
			#region 执行存储过程
			DataTable dt = new DataTable();
			runsp.dtCreate("class_customer",parms,ref dt);

			// The output value is read only after dtCreate returns. ToString turns a DBNull output
			// into an empty string.
			msg = parms[4].Value.ToString();
			return dt;
			#endregion

		}

		//客户信息
		public DataTable GetCustomer()
		{
			runsp runsp = new runsp();

			#region	连接hc数据库
			runsp.Database = connstr.xml2connstr("hc");
			#endregion	

			#region 存储过程参数
			// Unlike CustomerTable, this sends no department or user and has no @msg output, so
			// Msg keeps whatever the last call left there.
			SqlParameter[] parms = 	{
									   runsp.CreateInParam("@cust_no",SqlDbType.NVarChar,15,cust_no),
									   runsp.CreateInParam("@cust_name",SqlDbType.NVarChar,40,cust_name)
								   	};
			#endregion
		
			#region 执行存储过程
			DataTable dt = new DataTable();
			runsp.dtCreate("JNQgs07a",parms,ref dt);
			return dt;
			#endregion

		}

        //客户编号
		public void CustomerInfo()
		{
			runsp runsp = new runsp();

			#region	连接hc数据库
			runsp.Database = connstr.xml2connstr("hc");
			#endregion	

			#region 存储过程参数
			// Indices 1 to 5 are outputs read back below in the same order. Their sizes of 12, 40,
			// 60, 5 and 1 cap what the procedure can return in each.
			SqlParameter[] parms = 	{
									   runsp.CreateInParam("@cust_no",SqlDbType.NVarChar,15,cust_no),
									   runsp.CreateOutParam("@cust_abbr",SqlDbType.NVarChar,12),
									   runsp.CreateOutParam("@cust_name",SqlDbType.NVarChar,40),
									   runsp.CreateOutParam("@cust_address",SqlDbType.NVarChar,60),
									   runsp.CreateOutParam("@users_id",SqlDbType.NVarChar,5),
									   runsp.CreateOutParam("@msg",SqlDbType.Char,1)
								   	};
			#endregion
		
			#region 执行存储过程
			// No DataTable is passed here, so the results come back only through the output
			// parameters.
			runsp.RunSp("class_customerinfo",parms);

			// Overwrites cust_name, which the caller may have set as a CustomerTable filter, along
			// with users_id, with the values found for cust_no.
			cust_abbr = parms[1].Value.ToString();
			cust_name = parms[2].Value.ToString();
			cust_address = parms[3].Value.ToString();
			users_id = parms[4].Value.ToString();
			msg = parms[5].Value.ToString();
			#endregion

		}

		//收货方信息表
		public DataTable ConsigneeTable()
		{
			runsp runsp = new runsp();

			#region	连接hs数据库
			runsp.Database = connstr.xml2connstr("hs");
			#endregion	

			#region 存储过程参数
			// Reads from the "hs" connection; @msg sits at index 2 and is read back after the
			// call.
			SqlParameter[] parms = 	{
									   runsp.CreateInParam("@consignee_no",SqlDbType.NVarChar,15,consignee_no),
									   runsp.CreateInParam("@consignee_name",SqlDbType.NVarChar,40,consignee_name),
									   runsp.CreateOutParam("@msg",SqlDbType.Char,1)
								   	};
			#endregion
		
			#region 执行存储过程
			DataTable dt = new DataTable();
			runsp.dtCreate("class_consignee",parms,ref dt);

			msg = parms[2].Value.ToString();
			return dt;
			#endregion

		}

		//收货方信息
		public void ConsigneeInfo()
		{
			runsp runsp = new runsp();

			#region	连接hs数据库
			runsp.Database = connstr.xml2connstr("hs");
			#endregion	

			#region 存储过程参数
			SqlParameter[] parms = 	{
									   runsp.CreateInParam("@consignee_no",SqlDbType.NVarChar,15,consignee_no),
									   runsp.CreateOutParam("@consignee_name",SqlDbType.NVarChar,40),
									   runsp.CreateOutParam("@consignee_address",SqlDbType.NVarChar,60),
									   runsp.CreateOutParam("@msg",SqlDbType.Char,1)
								   	};
			#endregion
		
			#region 执行存储过程
			runsp.RunSp("class_consigneeinfo",parms);

			// Replaces both consignee fields with the procedure's outputs for consignee_no.
			consignee_name = parms[1].Value.ToString();
			consignee_address = parms[2].Value.ToString();
			msg = parms[3].Value.ToString();
			#endregion

		}

		//客户信息绑定到AO
		public string InsCustforAO(string dept_no,string cust_no,string emp_sales)
		{
			// The parameters hide the dept_no and cust_no fields, so the instance's own values are
			// not used here.
			runsp runsp = new runsp();
			
			#region	连接product数据库
			runsp.Database = connstr.xml2connstr("product");
			#endregion
			
			#region 存储过程参数
			SqlParameter[] parms = 	{
									   runsp.CreateInParam("@dept_no",SqlDbType.VarChar,4,dept_no),
									   runsp.CreateInParam("@cust_no",SqlDbType.VarChar,15,cust_no),
									   runsp.CreateInParam("@emp_sales",SqlDbType.VarChar,5,emp_sales),
									   runsp.CreateOutParam("@msg",SqlDbType.Char,1)
								   	};
			#endregion
			
			#region 执行存储过程
			runsp.RunSp("JSEkh06",parms);

			// The status at index 3 is returned rather than stored, so Msg stays as the last
			// lookup left it.
			return parms[3].Value.ToString();
		
			#endregion	
    	}

		//客户关联AO
		public string GetCustforAO(string dept_no,string cust_no)
		{
			runsp runsp = new runsp();

			#region	连接product数据库
			runsp.Database = connstr.xml2connstr("product");
			#endregion

			#region 存储过程参数
			// @emp_sales is an output of at most five characters, returned as a string.
			SqlParameter[] parms = 	{
									   runsp.CreateInParam("@dept_no",SqlDbType.VarChar,4,dept_no),
									   runsp.CreateInParam("@cust_no",SqlDbType.VarChar,15,cust_no),
									   runsp.CreateOutParam("@emp_sales",SqlDbType.VarChar,5)
								   	};
			#endregion
			
			#region 执行存储过程
			runsp.RunSp("JSQkh06emp",parms);

			// If the procedure leaves the output as DBNull, ToString yields an empty string.
			return parms[2].Value.ToString();
		
			#endregion	
		}	
	}
}
