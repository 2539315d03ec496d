/*
 * Loads small lookup tables from the "hj" connection. All four public methods call the same
 * class_other procedure through a fresh runsp. They differ only in the one-character @state value
 * they send, "2" to "5", and that code selects which list comes back as a new DataTable.
 */
using System.Data;
using System.ComponentModel;
using System.Data.SqlClient;
using Datacces;

namespace netofficeCL
{
	/// <summary>
	/// Material_class 的摘要说明。
	/// </summary>
	public class material : System.ComponentModel.Component
	{
		/// <summary> 
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public material(System.ComponentModel.IContainer container)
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

		#region 物料管理的公共方法
		public material()
		{
			InitializeComponent();
		}
		public System.Data.DataTable getCWkm()
		{
			runsp runsp =  new runsp();

			#region 连接至hj数据库
			runsp.Database = connstr.xml2connstr("hj");
			#endregion

			DataTable dt =  new DataTable();
			#region 存储过程参数
			// @state is a one-character VarChar. The codes 2, 3, 4 and 5 are used by getCWkm,
			// getUnits, getPaytype and getCurrency in turn, so a new list needs a code not used
			// here.
			SqlParameter[] parms = {
									runsp.CreateInParam("@state",SqlDbType.VarChar,1,"2")
								   };
			#endregion 

			// dtCreate fills dt through the ref argument. Each call returns its own new table, so
			// a caller can change it without affecting later calls.
			runsp.dtCreate("class_other",parms,ref dt);
			return dt;
		}

		public System.Data.DataTable getUnits()
		{
			runsp runsp =  new runsp();

			#region 连接至hj数据库
			runsp.Database = connstr.xml2connstr("hj");
			#endregion

			DataTable dt =  new DataTable();
			#region 存储过程参数
			SqlParameter[] parms = {
									   runsp.CreateInParam("@state",SqlDbType.VarChar,1,"3")
								   };

			#endregion 
			runsp.dtCreate("class_other",parms,ref dt);
			return dt;

		}
		public System.Data.DataTable getPaytype()
		{
			runsp runsp =  new runsp();

			#region 连接至hj数据库
			runsp.Database = connstr.xml2connstr("hj");
			#endregion 

			DataTable dt =  new DataTable();
			#region 存储过程参数
			SqlParameter[] parms = {
									   runsp.CreateInParam("@state",SqlDbType.VarChar,1,"4")
								   };

			#endregion 

			runsp.dtCreate("class_other",parms,ref dt);
			return dt;

		}
		public System.Data.DataTable getCurrency()
		{
			runsp runsp =  new runsp();

			#region 连接至hj数据库
			runsp.Database = connstr.xml2connstr("hj");
			#endregion 

			DataTable dt =  new DataTable();
			#region 存储过程参数
			SqlParameter[] parms = {
									   runsp.CreateInParam("@state",SqlDbType.VarChar,1,"5")
								   };

			#endregion 

			runsp.dtCreate("class_other",parms,ref dt);
			return dt;

		}
		#endregion
	
	}
}
