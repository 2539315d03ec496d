/*
 * Holds one user's account and employee details in fields and fills or updates them through three
 * stored procedures on the maindb connection. Callers set Login_id first. GetuserpropertyDB and
 * GetEmpInfoFromLoginID send it as their only input and copy the output parameters back into the
 * fields by array index. Updlogin_pw also sends Login_pw. The two reading methods write
 * overlapping fields such as dept_no, emp_no, emp_name, email, cost_no and msg, so whichever ran
 * last decides those values.
 */
using System;
using System.Data;
using System.ComponentModel;
using System.Data.SqlClient;
using Datacces;
namespace netofficeCL
{
	/// <summary>
	/// Summary description for usermanager.
	/// </summary>
	public class usermanager : System.ComponentModel.Component
	{
	
		/// <summary>
		/// The key every database method sends; none of them assigns it.
		/// </summary>
		private string login_id;
		/// <summary>
		/// Sent by Updlogin_pw and overwritten by GetuserpropertyDB.
		/// </summary>
		private string login_pw;
		private string emp_no;
		private string emp_name;
		private string grade;
		private string email;
		private string phone;
		private string corp;
		private string fact;
		private string dept_no;
		private string dept_old;
		private string dept_rs;
		private string cost_no;
		private string area_no;
		private string state_no;
		/// <summary>
		/// cc_name, ke_name and emp_sex are filled only by GetEmpInfoFromLoginID.
		/// </summary>
		private string cc_name;
		private string ke_name;
		private string emp_sex;
		private string msg;
		#region 属性

		#region +Login_id属性
		public string Login_id
		{
			get { return login_id; } 
			set { login_id = value; } 
		}
		#endregion


		#region +Login_pw属性
		public string Login_pw
		{
			get { return login_pw; } 
			set { login_pw = value; } 
		}
		#endregion

		#region +Emp_no属性
		public string Emp_no
		{
			get { return emp_no; } 
			set { emp_no = value; } 
		}
		#endregion


		#region +Emp_name属性
		public string Emp_name
		{
			get { return emp_name; } 
			set { emp_name = value; } 
		}
		#endregion


		#region +Grade属性
		public string Grade
		{
			get { return grade; } 
			set { grade = value; } 
		}
		#endregion



		#region +Email属性
		public string Email
		{
			get { return email; } 
			set { email = value; } 
		}
		#endregion


		#region +Phone属性
		public string Phone
		{
			get { return phone; } 
			set { phone = value; } 
		}
		#endregion


		#region +Corp属性
		public string Corp
		{
			get { return corp; } 
			set { corp = value; } 
		}
		#endregion


		#region +Fact属性
		public string Fact
		{
			get { return fact; } 
			set { fact = value; } 
		}
		#endregion


		#region +Dept_no属性
		public string Dept_no
		{
			get { return dept_no; } 
			set { dept_no = value; } 
		}
		#endregion


		#region +Dept_old属性
		public string Dept_old
		{
			get { return dept_old; } 
			set { dept_old = value; } 
		}
		#endregion


		#region +Dept_rs属性
		public string Dept_rs
		{
			get { return dept_rs; } 
			set { dept_rs = value; } 
		}
		#endregion


		#region +Cost_no属性
		public string Cost_no
		{
			get { return cost_no; } 
			set { cost_no = value; } 
		}
		#endregion


		#region +Area_no属性
		public string Area_no
		{
			get { return area_no; } 
			set { area_no = value; } 
		}
		#endregion


		#region +State_no属性
		public string State_no
		{
			get { return state_no; } 
			set { state_no = value; } 
		}
		#endregion


		#region +Cc_name属性
		public string Cc_name
		{
			get { return cc_name; } 
			set { cc_name = value; } 
		}
		#endregion


		#region +Ke_name属性
		public string Ke_name
		{
			get { return ke_name; } 
			set { ke_name = value; } 
		}
		#endregion

		#region +Emp_sex属性
		public string Emp_sex
		{
			get { return emp_sex; } 
			set { emp_sex = value; } 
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

		public usermanager()
		{
			InitializeComponent();
		}

		/// <param name="container">组件集合容器</param>
		public usermanager(System.ComponentModel.IContainer container)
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
			// Only the components container is released here; the field values stay in place.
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

		#region 数据库操作

		/// <summary>
		/// Sends login_id and reads back fifteen outputs from JNQuserinfoproperty; every field
		/// except login_id, cc_name, ke_name and emp_sex is replaced.
		/// </summary>
		public void GetuserpropertyDB()
		{
			runsp n = new runsp();
			n.Database =connstr.xml2connstr("maindb");

			SqlParameter [] myParms=
			{
				n.CreateInParam("@login_id",SqlDbType.NVarChar,16,this.login_id),
				n.CreateOutParam("@login_pw",SqlDbType.NVarChar,50),
				n.CreateOutParam("@emp_no",SqlDbType.Char,5),
				n.CreateOutParam("@emp_name",SqlDbType.NVarChar,20),
				n.CreateOutParam("@grade",SqlDbType.VarChar,1),
				n.CreateOutParam("@email",SqlDbType.VarChar,30),
				n.CreateOutParam("@phone",SqlDbType.VarChar,20),
				n.CreateOutParam("@corp",SqlDbType.Char,1),
				n.CreateOutParam("@fact",SqlDbType.Char,2),
				n.CreateOutParam("@dept_no",SqlDbType.Char,4),
				n.CreateOutParam("@dept_old",SqlDbType.Char,4),
				n.CreateOutParam("@dept_rs",SqlDbType.VarChar,20),
				n.CreateOutParam("@cost_no",SqlDbType.Char,4),
				n.CreateOutParam("@area_no",SqlDbType.Char,1),
				n.CreateOutParam("@state_no",SqlDbType.VarChar,1),
				n.CreateOutParam("@msg",SqlDbType.Char,1),

			};

			n.RunSp("JNQuserinfoproperty",myParms);

			// Each index matches the parameter's position in myParms, e.g. @grade is fifth so it
			// is read from [4]; inserting a parameter shifts every later index. Values are read
			// only after RunSp returns.
			this.login_pw=myParms[1].Value.ToString();
			this.emp_no=myParms[2].Value.ToString();
			this.emp_name=myParms[3].Value.ToString();
			this.grade=myParms[4].Value.ToString();
			this.email=myParms[5].Value.ToString();
			this.phone=myParms[6].Value.ToString();
			this.corp=myParms[7].Value.ToString();
			this.fact=myParms[8].Value.ToString();
			this.dept_no=myParms[9].Value.ToString();
			this.dept_old=myParms[10].Value.ToString();
			this.dept_rs=myParms[11].Value.ToString();
			this.cost_no=myParms[12].Value.ToString();
			this.area_no=myParms[13].Value.ToString();
			this.state_no=myParms[14].Value.ToString();
			this.msg=myParms[15].Value.ToString();
		}
		/// <summary>
		/// Fills dept_no, cc_name, ke_name, cost_no, emp_no, emp_name, emp_sex, email and msg from
		/// JNQuserinformation, leaving grade, phone, corp and the other fields as they were.
		/// </summary>
		public void GetEmpInfoFromLoginID()
		{
			runsp n = new runsp();
			n.Database =connstr.xml2connstr("maindb");

			SqlParameter [] myParms=
			{
				n.CreateInParam("@login_id",SqlDbType.NVarChar,16,this.login_id),
				n.CreateOutParam("@dept_no",SqlDbType.Char,4),
				n.CreateOutParam("@cc_name",SqlDbType.NVarChar,20),
				n.CreateOutParam("@ke_name",SqlDbType.NVarChar,20),
				n.CreateOutParam("@cost_no",SqlDbType.Char,4),
				n.CreateOutParam("@emp_no",SqlDbType.Char,5),
				n.CreateOutParam("@emp_name",SqlDbType.NVarChar,20),
				n.CreateOutParam("@emp_sex",SqlDbType.NVarChar,10),
				n.CreateOutParam("@email",SqlDbType.NVarChar,30),
				n.CreateOutParam("@msg",SqlDbType.Char,1),
			};

			n.RunSp("JNQuserinformation",myParms);

			// Indices 1 to 9 follow the array order after the @login_id input at index 0.
			this.dept_no=myParms[1].Value.ToString();
			this.cc_name=myParms[2].Value.ToString();
			this.ke_name=myParms[3].Value.ToString();
			this.cost_no=myParms[4].Value.ToString();
			this.emp_no=myParms[5].Value.ToString();
			this.emp_name=myParms[6].Value.ToString();
			this.emp_sex=myParms[7].Value.ToString();
			this.email=myParms[8].Value.ToString();
			this.msg=myParms[9].Value.ToString();

		}
		/// <summary>
		/// Sends the current login_id and login_pw to JNEupdatepassword, so both must be set
		/// beforehand; only msg comes back, at index 2.
		/// </summary>
		public void Updlogin_pw()
		{
			runsp n = new runsp();
			n.Database =connstr.xml2connstr("maindb");

			SqlParameter [] myParms=
			{
				n.CreateInParam("@login_id",SqlDbType.VarChar,16,login_id),
				n.CreateInParam("@login_pw",SqlDbType.NVarChar,50,login_pw),
				n.CreateOutParam("@msg",SqlDbType.Char,1),
			};
			n.RunSp("JNEupdatepassword",myParms);
			this.msg=myParms[2].Value.ToString();
			
		}



		#endregion
	}
}
