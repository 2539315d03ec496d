/*
 * Wraps the database lookups that feed drop-down and search lists. Each method creates a fresh
 * runsp and points it at a connection string that connstr.xml2connstr builds from a key ("product"
 * or "hc"). It then builds typed input parameters and asks runsp.dtCreate to fill a new DataTable
 * passed by reference, which it returns. Only GetListTable reads instance state, through the BoxId
 * and BoxText properties, so those must be set before calling it. Every other method takes its
 * values as arguments and keeps nothing between calls.
 */
using System;
using System.Data;
using System.ComponentModel;
using System.Data.SqlClient;
using Datacces;

namespace netofficeCL
{
	/// <summary>
	/// autocomplete_class 的摘要说明。
	/// </summary>
	public class autocomplete : System.ComponentModel.Component
	{
		/// <summary> 
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private string boxid;
		private string boxtext;

		public autocomplete(System.ComponentModel.IContainer container)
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

		public autocomplete()
		{
			InitializeComponent();
		}

		public string BoxId
		{
			get {return boxid;}
			set {boxid = value;}
		}
		public string BoxText
		{
			get {return boxtext;}
			set {boxtext = value;}
		}

		//默认自动匹配的资料表，接受两个参数，@boxid 下拉列表的ID，searchwhere 搜索条件
		public DataTable GetListTable()
		{
			runsp runsp =  new runsp();

			#region 连接数据库
			runsp.Database = connstr.xml2connstr("product");
			#endregion 

			DataTable dt =  new DataTable();
			#region 存储过程参数
			// The sizes 20 and 100 fix the declared parameter lengths. The box id goes as VarChar
			// and the search text as NVarChar, so search words in Chinese or other non-ASCII text
			// keep their characters.
			SqlParameter[] parms = {
									   runsp.CreateInParam("@boxid",SqlDbType.VarChar,20,boxid),
									   runsp.CreateInParam("@searchwhere",SqlDbType.NVarChar,100,boxtext)	
								   };
			#endregion 

			runsp.dtCreate("JSQautocomplete",parms,ref dt);
			return dt;		

		}

		//沙盘：工艺流程单，接受三个参数, @boxid 下拉列表的ID，@dept_no 部门编号，@searchwhere 搜索条件
		public DataTable GetSheetList(string boxid,string searchwhere,string dept_no)
		{
			runsp runsp =  new runsp();

			#region 连接数据库
			runsp.Database = connstr.xml2connstr("product");
			#endregion 

			DataTable dt =  new DataTable();
			#region 存储过程参数
			SqlParameter[] parms = {
									   runsp.CreateInParam("@boxid",SqlDbType.VarChar,20,boxid),
									   runsp.CreateInParam("@searchwhere",SqlDbType.NVarChar,100,searchwhere),
									   runsp.CreateInParam("@dept_no",SqlDbType.VarChar,4,dept_no)
								   };
			#endregion 

			// Both GetSheetList overloads call the same procedure name. This one sends no
			// @sheet_no at all, while the four-argument overload adds it as a six-character
			// VarChar.
			runsp.dtCreate("JSQautosearch",parms,ref dt);
			return dt;		

		}

		public DataTable GetSheetList(string boxid,string searchwhere,string dept_no,string sheet_no)
		{
			runsp runsp =  new runsp();

			#region 连接数据库
			runsp.Database = connstr.xml2connstr("product");
			#endregion 

			DataTable dt =  new DataTable();
			#region 存储过程参数
			SqlParameter[] parms = {
									   runsp.CreateInParam("@boxid",SqlDbType.VarChar,20,boxid),
									   runsp.CreateInParam("@searchwhere",SqlDbType.NVarChar,100,searchwhere),
									   runsp.CreateInParam("@dept_no",SqlDbType.VarChar,4,dept_no),
									   runsp.CreateInParam("@sheet_no",SqlDbType.VarChar,6,sheet_no)
								   };
			#endregion 

			runsp.dtCreate("JSQautosearch",parms,ref dt);
			return dt;		

		}

		
		//FNInvoiceSendbilll WIN下显示出口合同编号列表
		public DataTable GetManualExport(string dept_no,string manual_no)
		{
			runsp runsp = new runsp();

			#region 连接HC数据库
			// Uses the "hc" connection instead of "product", like the two methods that follow.
			runsp.Database = connstr.xml2connstr("hc");
			#endregion 

			DataTable dt = new DataTable();
			#region 存储过程参数
			SqlParameter[] parms = {
									   runsp.CreateInParam("@dept_no",SqlDbType.VarChar,4,dept_no),
									   runsp.CreateInParam("@manual_no",SqlDbType.VarChar,12,manual_no)
								   };
			#endregion 

			runsp.dtCreate("JSQmanualexport",parms,ref dt);

			return dt;
		}
		//FNInvoiceSendbilll WIN下显示国内合同编号列表
		public DataTable GetManualExportSales(string dept_no,string manual_no)
		{
			runsp runsp = new runsp();

			#region 连接HC数据库
			runsp.Database = connstr.xml2connstr("hc");
			#endregion 

			DataTable dt = new DataTable();
			#region 存储过程参数
			// Calls the same procedure as GetManualExport, plus a fixed one-character @dept_type
			// of "S". That constant is the only difference between the two lists.
			SqlParameter[] parms = {
									   runsp.CreateInParam("@dept_no",SqlDbType.VarChar,4,dept_no),
									   runsp.CreateInParam("@manual_no",SqlDbType.VarChar,12,manual_no),
									   runsp.CreateInParam("@dept_type",SqlDbType.Char,1,"S")
								   };
			#endregion 

			runsp.dtCreate("JSQmanualexport",parms,ref dt);

			return dt;
		}
		//WEB下拉式显示合同编号
		public DataTable GetAutoManual(string dept_no, string filters)
		{
			runsp runsp = new runsp();

			#region 连接HC数据库
			runsp.Database = connstr.xml2connstr("hc");
			#endregion 

			DataTable dt = new DataTable();
			#region 存储过程参数
			// @filters is NVarChar(100) like the search text in GetListTable, while dept_no is
			// declared as VarChar(4) as in the other calls.
			SqlParameter[] parms = {
									   runsp.CreateInParam("@dept_no",SqlDbType.VarChar,4,dept_no),
									   runsp.CreateInParam("@filters",SqlDbType.NVarChar,100,filters)
								   };
			#endregion 

			runsp.dtCreate("JSQautoManual",parms,ref dt);

			return dt;
		}
	}
}
