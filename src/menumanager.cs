/*
 * Looks up menu and program settings through stored procedures and keeps the results in one
 * component's fields. Callers set Sys_no and Prog_id before calling GetmenupropertyDB or
 * CheckLicence, because both methods read those fields as procedure inputs. GetmenupropertyDB
 * writes the output values back into the other fields. The table methods take their inputs as
 * arguments and fill a DataTable through runsp.dtCreate; most of them also leave the procedure's
 * one-character @msg result in Msg. A static helper registers a browser script that deletes a
 * cookie when the page is unloaded.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using Datacces;

namespace netofficeCL
{
	/// <summary>
	/// Summary description for menumanager.
	/// </summary>
	public class menumanager : System.ComponentModel.Component
	{
		#region 参数变量声明

		/// <summary> 系统代号	</summary>
		private string sys_no;
		/// <summary> 作业代号	</summary>
		private string prog_id;
		/// <summary> 内外网别	</summary>
		private string intranet_no;
		/// <summary> 作业名称	</summary>
		private string prog_name;
		/// <summary> 作业说明	</summary>
		private string prog_tips;
		/// <summary> 连接网址	</summary>
		private string prog_url;
		/// <summary> 执行参数	</summary>
		private string prog_param;
		/// <summary> 安全等级	</summary>
		private string licence_no;
		/// <summary> 异动人员	</summary>
		private string update_emp;
		/// <summary> 异动日期	</summary>
		private string update_date;
		/// <summary> 业务员		</summary>
		private string srv_emp;
		/// <summary> 分机		</summary>
		private string phone;
		/// <summary> 状态		</summary>
		private string state_no;
		/// <summary> 返回讯息	</summary>
		private string msg;
		#endregion

		#region 属性变量

		/// <summary> 系统代号	</summary>
		public string Sys_no
		{
			get{ return sys_no;}
			set{ sys_no=value;}
		}
		/// <summary> 作业代号	</summary>
		public string Prog_id
		{
			get{ return prog_id;}
			set{ prog_id=value;}
		}
		/// <summary> 内外网别	</summary>
		public string Intranet_no
		{
			get{ return intranet_no;}
			set{ intranet_no=value;}
		}
		/// <summary> 作业名称	</summary>
		public string Prog_name
		{
			get{ return prog_name;}
			set{ prog_name=value;}
		}
		/// <summary> 作业说明	</summary>
		public string Prog_tips
		{
			get{ return prog_tips;}
			set{ prog_tips=value;}
		}
		/// <summary> 连接网址	</summary>
		public string Prog_url
		{
			get{ return prog_url;}
			set{ prog_url=value;}
		}
		/// <summary> 执行参数	</summary>
		public string Prog_param
		{
			get{ return prog_param;}
			set{ prog_param=value;}
		}
		/// <summary> 安全等级	</summary>
		public string Licence_no
		{
			get{ return licence_no;}
			set{ licence_no=value;}
		}
		/// <summary> 异动人员	</summary>
		public string Update_emp
		{
			get{ return update_emp;}
			set{ update_emp=value;}
		}
		/// <summary> 异动日期	</summary>
		public string Update_date
		{
			get{ return update_date;}
			set{ update_date=value;}
		}
		/// <summary> 业务员		</summary>
		public string Srv_emp
		{
			get{ return srv_emp;}
			set{ srv_emp=value;}
		}
		/// <summary> 分机		</summary>
		public string Phone
		{
			get{ return phone;}
			set{ phone=value;}
		}
		/// <summary> 状态		</summary>
		public string State_no
		{
			get{ return state_no;}
			set{ state_no=value;}
		}
		/// <summary> 返回讯息	</summary>
		public string Msg
		{
			get{ return msg;}
			set{ msg=value;}
		}

		#endregion

	#region Component Designer generated code



		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		#region Constructor/Dispose

		/// <summary>
		/// Parameterless constructor for use without a designer container; it only builds the
		/// components container.
		/// </summary>
		public menumanager()
		{
			//This call is required by the Component Designer.
			InitializeComponent();
		}

		/// <summary>
		/// Adding itself to the container lets the container dispose this component together with
		/// its other members.
		/// </summary>
		public menumanager(IContainer container)
		{
			///
			/// Required for Windows.Forms Class Composition Designer support
			///
			container.Add(this);
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The owned components are released only on an explicit Dispose (disposing true), not
			// during finalization.
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}


		#endregion


		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}
		#endregion

	#endregion
		/// <summary>
		/// 一般作业
		/// </summary>
		public void GetmenupropertyDB()
		{
			// Each method builds its own runsp and sets its database from a connection key, so
			// calls share no connection or command state.
			runsp rs=new runsp();
			rs.Database=connstr.xml2connstr("james");
			// The output values are read back by position (p[2] to p[12]), so inserting or
			// reordering entries here shifts every index used below.
			SqlParameter[] p={	rs.CreateInParam("@sys_no",SqlDbType.Char,2,this.sys_no),
								 rs.CreateInParam("@prog_id",SqlDbType.Char,5,this.prog_id),  
								 rs.CreateOutParam("@intranet_no",SqlDbType.Char, 1),
								 rs.CreateOutParam("@prog_name",SqlDbType.NVarChar, 50),
								 rs.CreateOutParam("@prog_tips",SqlDbType.NVarChar, 50),
								 rs.CreateOutParam("@prog_url",SqlDbType.NVarChar, 250),
								 rs.CreateOutParam("@prog_param",SqlDbType.NVarChar, 50),
								 rs.CreateOutParam("@licence_no",SqlDbType.NVarChar, 2),
								 rs.CreateOutParam("@update_emp",SqlDbType.Char, 5),
								 rs.CreateOutParam("@update_date",SqlDbType.DateTime, 8 ),
								 rs.CreateOutParam("@srv_emp",SqlDbType.Char, 5 ),
								 rs.CreateOutParam("@phone",SqlDbType.VarChar,30 ),
								 rs.CreateOutParam("@msg",SqlDbType.Char, 1 )
							 };
			// RunSp executes the procedure for its output parameters only; no result set is read
			// here.
			rs.RunSp("JNQmenuproperty",p);
			// A NULL output comes back as DBNull, whose ToString gives an empty string, so the
			// fields become empty rather than null.
			this.intranet_no=p[2].Value.ToString();
			this.prog_name=p[3].Value.ToString();
			this.prog_tips=p[4].Value.ToString();
			this.prog_url=p[5].Value.ToString();
			this.prog_param=p[6].Value.ToString();
			this.licence_no=p[7].Value.ToString();
			this.update_emp=p[8].Value.ToString();
			// The DateTime output is turned into text with the current culture's format, so the
			// stored string depends on the server's locale.
			this.update_date=p[9].Value.ToString();
			this.srv_emp=p[10].Value.ToString();
			this.phone=p[11].Value.ToString();
			this.msg=p[12].Value.ToString();
		}
		/// <summary>
		/// 一般作业表
		/// </summary>
		public DataTable GetmenutableDB(string sys_no,string prog_id1,string prog_id2,string prog_id3,string intranet_no)
		{
			runsp rs=new runsp();
			rs.Database=connstr.xml2connstr("james");
			// The three GetmenutableDB overloads all call JNQmenutable and differ only in which
			// parameters they send: here system, three one-character id parts and intranet kind.
			SqlParameter[] p={	rs.CreateInParam("@sys_no",SqlDbType.VarChar,2,sys_no),
								 rs.CreateInParam("@prog_id1",SqlDbType.VarChar, 1, prog_id1),
								 rs.CreateInParam("@prog_id2",SqlDbType.VarChar, 1, prog_id2),
								 rs.CreateInParam("@prog_id3",SqlDbType.VarChar, 1, prog_id3),
								 rs.CreateInParam("@intranet_no",SqlDbType.VarChar, 1, intranet_no),
								 rs.CreateOutParam("@msg",SqlDbType.Char, 1 )
							 };
			DataTable dt=new DataTable();
			rs.dtCreate("JNQmenutable",p,ref dt);
			// @msg is the sixth entry, index 5, and is copied into Msg after dtCreate returns.
			this.msg=p[5].Value.ToString();
			return dt;
		}
		/// <summary>
		/// 藉口人员认证作业表
		/// </summary>
		public DataTable GetmenutableDB(string sys_no,string prog_id1,string prog_id2,string prog_id3,string intranet_no,string emp_no )
		{
			runsp rs=new runsp();
			rs.Database=connstr.xml2connstr("james");
			// Same call as the five-argument overload plus @emp_no, which moves @msg to index 6.
			SqlParameter[] p={	rs.CreateInParam("@sys_no",SqlDbType.VarChar,2,sys_no),
								 rs.CreateInParam("@prog_id1",SqlDbType.VarChar, 1, prog_id1),
								 rs.CreateInParam("@prog_id2",SqlDbType.VarChar, 1, prog_id2),
								 rs.CreateInParam("@prog_id3",SqlDbType.VarChar, 1, prog_id3),
								 rs.CreateInParam("@intranet_no",SqlDbType.VarChar, 1, intranet_no),
                                 rs.CreateInParam("@emp_no",SqlDbType.NVarChar, 5, emp_no),
								 rs.CreateOutParam("@msg",SqlDbType.Char, 1 )
							 };
			DataTable dt=new DataTable();
			rs.dtCreate("JNQmenutable",p,ref dt);
			this.msg=p[6].Value.ToString();
			return dt;
		}
		/// <summary>
		/// 一般作业表(主作业)
		/// </summary>
		public DataTable GetmenutableDB(string prog_id1,string prog_id2,string prog_id3)
		{
			runsp rs=new runsp();
			rs.Database=connstr.xml2connstr("james");
			// Sends only the three id parts, so the procedure receives no @sys_no or @intranet_no
			// parameter at all.
			SqlParameter[] p={ 	rs.CreateInParam("@prog_id1",SqlDbType.VarChar,1,prog_id1),
								 rs.CreateInParam("@prog_id2",SqlDbType.VarChar,1,prog_id2),
								 rs.CreateInParam("@prog_id3",SqlDbType.VarChar,1,prog_id3),
								 rs.CreateOutParam("@msg",SqlDbType.Char,1)
							 };
			DataTable dt=new DataTable();
			rs.dtCreate("JNQmenutable",p,ref dt);
			this.msg=p[3].Value.ToString();
			return dt;
		}
		/// <summary>
		/// 个人作业表
		/// </summary>
		public DataTable GetprogprivateDB(string emp_no,string prog_id1,string prog_id2)
		{
			runsp rs=new runsp();
			rs.Database=connstr.xml2connstr("james");
			// Reads the per-employee program table from JFQprogprivate; @msg is at index 3.
			SqlParameter[] p={	rs.CreateInParam("@emp_no",SqlDbType.VarChar,5,emp_no),
								 rs.CreateInParam("@prog_id1",SqlDbType.VarChar, 1, prog_id1),
								 rs.CreateInParam("@prog_id2",SqlDbType.VarChar, 1, prog_id2),
								 rs.CreateOutParam("@msg",SqlDbType.Char, 1 )
							 };
			DataTable dt=new DataTable();
			rs.dtCreate("JFQprogprivate",p,ref dt);
			this.msg=p[3].Value.ToString();
			return dt;
		}
		/// <summary>
		/// 认证作业权限
		/// </summary>
		public string CheckLicence(string login_id)
		{
			runsp rs=new runsp();
			rs.Database=connstr.xml2connstr("james");
			// The login id comes from the argument, but the system and program codes come from the
			// Sys_no and Prog_id fields, so those must be set first.
			SqlParameter[] p={	rs.CreateInParam("@login_id",SqlDbType.VarChar,16,login_id),
							     rs.CreateInParam("@sys_no",SqlDbType.VarChar,2,this.sys_no),
								 rs.CreateInParam("@prog_id",SqlDbType.VarChar,5,this.prog_id),
								 rs.CreateOutParam("@msg",SqlDbType.Char,1)
							 };
			rs.RunSp("JNQlicence",p);
			this.msg=p[3].Value.ToString();
			// The result is both stored in Msg and returned, so callers can use either one.
			return this.msg;
		}
		/// <summary>
		/// 页面cookies清除js
		/// </summary>
		/// <param name="page">当前页面</param>
		/// <param name="CookieName">是否保存cookies名</param>
		public static void RegisterScriptforCookiesClear(System.Web.UI.Page page,string CookieName)
		{
			// Builds the script text by concatenation; CookieName is placed verbatim between
			// single quotes in the generated JavaScript.
			string sScript="<script language=javascript>\n";
			sScript+="window.onbeforeunload = function(){\n";
			// && binds tighter than ||, so the cookie is deleted when the pointer is near the
			// top-right close area or Alt is held. For example, with a body width of 1000, clientX
			// 960 is greater than 950 and clientY -10 is less than 0, so the condition matches.
			sScript+="if (document.body.offsetWidth-50<event.clientX && event.clientY<0 || event.altKey)\n";
			sScript+="delCookie('"+CookieName+"');\n";
			sScript+="}\n";
			sScript+="function delCookie(name){\n";
			sScript+="var exp = new Date();\n";
			// An expiry one millisecond in the past makes the browser drop the cookie at once.
			sScript+="exp.setTime(exp.getTime() - 1);\n";
			sScript+="if(name!=null)\n";
			// The value written is the cookie's own name; only the expired date matters for
			// deletion.
			sScript+="document.cookie = name + '='+name+';expires='+exp.toGMTString();\n";
			sScript+="}\n";
			sScript+="</script>";
			// RegisterStartupScript ignores a second registration with the same type and key, so
			// only the first call on a page takes effect.
			page.ClientScript.RegisterStartupScript(page.GetType(),"myCookiesClear",sScript);
		}
		/// <summary>
		/// 工作流程(一般作业)
		/// </summary>
		public DataTable GetFlowSeetForMenu(string emp_no)
		{
			runsp rs=new runsp();
			// The workflow queries use a different connection key from the menu queries, and
			// neither overload reads a @msg output.
			rs.Database=connstr.xml2connstr("hj");
			SqlParameter[] p={rs.CreateInParam("@emp_no",SqlDbType.NVarChar,5,emp_no)
							 };
			DataTable dt=new DataTable();
			rs.dtCreate("JFQflowSheet",p,ref dt);
			return dt;
		}
		/// <summary>
		/// 工作流程(M的作业)
		/// </summary>
		public DataTable GetFlowSeetForMenu(string emp_no,string more_no)
		{
			runsp rs=new runsp();
			rs.Database=connstr.xml2connstr("hj");
			// @more_no is a single character and selects the JFQflowSheetMore procedure instead of
			// JFQflowSheet.
			SqlParameter[] p={rs.CreateInParam("@emp_no",SqlDbType.NVarChar,5,emp_no),
							     rs.CreateInParam("@more_no",SqlDbType.Char,1,more_no)
							 };
			DataTable dt=new DataTable();
			rs.dtCreate("JFQflowSheetMore",p,ref dt);
			return dt;
		}

		/// <summary>
		/// Returns the JNQmenuprogid1 rows for one first-level id character; no message is
		/// captured.
		/// </summary>
		public DataTable GetProgID1ForMenu(string id1_no)
		{
			runsp rs=new runsp();
			rs.Database=connstr.xml2connstr("james");
			SqlParameter[] p={rs.CreateInParam("@id1_no",SqlDbType.VarChar,1,id1_no)
							 };
			DataTable dt=new DataTable();
			rs.dtCreate("JNQmenuprogid1",p,ref dt);
			return dt;
		}

		/// <summary>
		/// Returns the JNQmenuReport rows for a system and program pair; prog_id is sent as
		/// fixed-length Char(5) here, while other methods send it as VarChar.
		/// </summary>
		public DataTable Getmenutrpt(string sys_no,string prog_id)
		{
			runsp rs=new runsp();
			rs.Database=connstr.xml2connstr("james");
			SqlParameter[] p={rs.CreateInParam("@sys_no",SqlDbType.VarChar,2,sys_no),
                                 rs.CreateInParam("@prog_id",SqlDbType.Char,5,prog_id)
							 };
			DataTable dt=new DataTable();
			rs.dtCreate("JNQmenuReport",p,ref dt);
			return dt;
		}

	}
}
