/*
 * Runs paged queries through stored procedures and builds an HTML pager bar for the results. A
 * caller first sets the paging inputs through the properties: table, key field, page number, page
 * size, shown columns, order and filter. It then calls one of the query methods. Each method
 * passes those values as procedure parameters and copies the procedure's output counts back into
 * RecordCount and PageCount. Each method has its own connection entry and procedure, and reads its
 * output parameters by their position in the parameter array. CreateNavBarforPage takes a current
 * page and a page count, such as the PageCount just filled in, and returns markup whose links post
 * the chosen page number back under the event target 'PageNavigation'.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace netofficeCL
{
	/// <summary>
	/// pagination 的摘要说明。
	/// </summary>
	public class pagination : System.ComponentModel.Component
	{
		/// <summary>
		/// These are the inputs shared by the query methods. They are only read when a query runs,
		/// so they must be set before the call. recordcount and pagecount are written back only by
		/// the methods that read the matching output parameter.
		/// </summary>
		private string tablename;
		private string fieldkey;
		private System.Int32 pagecurrent;
		private System.Int32 pagesize;
		private string fieldshow;
		private string fieldorder;
		private string where;
		private System.Int32 recordcount;
		private System.Int32 pagecount;

		/// <summary> 
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The designer container is released only on a managed dispose, while the base call
			// runs in both cases.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}				
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion

		private System.ComponentModel.IContainer components = null;

		public pagination()
		{
			// 该调用是 Component 设计器所必需的。
			InitializeComponent();
		}

		public pagination(System.ComponentModel.IContainer container)
		{
			// Adding this component to the given container lets the container dispose it together
			// with its other members.
			container.Add(this);
			InitializeComponent();
		}

		public string TableName
		{
			get{ return this.tablename; }
			set{ this.tablename = value; }
		}

		public string FieldKey
		{
			get{ return this.fieldkey; }
			set{ this.fieldkey = value; }
		}

		public System.Int32 PageCurrent
		{
			get{ return this.pagecurrent; }
			set{ this.pagecurrent = value; }
		}

		public System.Int32 PageSize
		{
			get{ return this.pagesize; }
			set{ this.pagesize = value; }
		}

		public string FieldShow
		{
			get{ return this.fieldshow; }
			set{ this.fieldshow = value; }
		}

		public string FieldOrder
		{
			get{ return this.fieldorder; }
			set{ this.fieldorder = value; }
		}

		public string Where
		{
			get{ return this.where; }
			set{ this.where = value; }
		}

		public System.Int32 RecordCount
		{
			get{ return this.recordcount; }
			set{ this.recordcount = value; }
		}

		public System.Int32 PageCount
		{
			get{ return this.pagecount; }
			set{ this.pagecount = value; }
		}

		#region 方法
		/// <summary>
		/// Returns one page from the weblog connection's JNQpagination procedure, driven by the
		/// properties including FieldKey. On any exception it returns null, and PageCount keeps its
		/// earlier value because the assignment after dtCreate is never reached.
		/// </summary>
		public System.Data.DataTable PaginationforTable()
		{
			// 使用自建类 Datacces 取得分页存储过程参数
			Datacces.runsp GetData = new Datacces.runsp();
			GetData.Database = Datacces.connstr.xml2connstr("weblog");

			try
			{
				// Order matters here: the output @PageCount is read back as prams[7], so inserting
				// or moving a parameter means changing that index too.
				SqlParameter[] prams = { 
					GetData.CreateInParam("@tbname", SqlDbType.NVarChar, 255, tablename), 
					GetData.CreateInParam("@FieldKey", SqlDbType.NVarChar, 1024, fieldkey), 
					GetData.CreateInParam("@PageCurrent", SqlDbType.Int, 4, this.pagecurrent), 
					GetData.CreateInParam("@PageSize", SqlDbType.Int, 4, this.pagesize), 
					GetData.CreateInParam("@FieldShow", SqlDbType.NVarChar, 1024, fieldshow), 
					GetData.CreateInParam("@FieldOrder", SqlDbType.NVarChar, 1024, this.fieldorder), 
					GetData.CreateInParam("@Where", SqlDbType.NVarChar, 1024, this.where), 
					GetData.CreateOutParam("@PageCount", SqlDbType.Int, 4) 
				};

				System.Data.DataTable dt = new System.Data.DataTable();
				GetData.dtCreate("weblog.dbo.JNQpagination", prams, ref dt);
				// If the procedure leaves the output unset, the ToString or the parse throws, and
				// the catch returns null instead of a table.
				this.PageCount = Convert.ToInt32(prams[7].Value.ToString());

				return dt;
			}
			catch (Exception ex)
			{
				return null;
			} 
		}

		public System.Data.DataTable PaginationforSingle(string dbname)
		{
			// 使用自建类 Datacces 取得分页存储过程参数
			Datacces.runsp GetData = new Datacces.runsp();
			GetData.Database = Datacces.connstr.xml2connstr("product");

			try
			{
				SqlParameter[] prams = { 
					GetData.CreateInParam("@dbname", SqlDbType.NVarChar, 255, dbname), 
					GetData.CreateInParam("@tbname", SqlDbType.NVarChar, 255, this.tablename), 
					GetData.CreateInParam("@PageCurrent", SqlDbType.Int, 4, this.pagecurrent), 
					GetData.CreateInParam("@PageSize", SqlDbType.Int, 4, this.pagesize), 
					GetData.CreateInParam("@FieldShow", SqlDbType.NVarChar, 1000, this.fieldshow), 
					GetData.CreateInParam("@Where", SqlDbType.NVarChar, 1000, this.where), 
					GetData.CreateInParam("@FieldOrder", SqlDbType.NVarChar, 1000, this.fieldorder), 
					GetData.CreateOutParam("@RecordCount", SqlDbType.Int, 4), 
					GetData.CreateOutParam("@PageCount", SqlDbType.Int, 4) 
				};

				System.Data.DataTable dt = new System.Data.DataTable();
				GetData.dtCreate("dbo.JNQpagination", prams, ref dt, 1);
				// Indices 7 and 8 are the two output parameters at the end of the array above.
				this.RecordCount = Convert.ToInt32(prams[7].Value.ToString());
				this.PageCount = Convert.ToInt32(prams[8].Value.ToString());

				return dt;
			}
			catch (Exception ex)
			{
				return null;
			} 
		}


		public System.Data.DataTable GetQueryPage()
		{
			// 使用自建类 Datacces 取得分页存储过程参数
			Datacces.runsp GetData = new Datacces.runsp();
			GetData.Database = Datacces.connstr.xml2connstr("hj");

			try
			{
				SqlParameter[] prams = { 
										   GetData.CreateInParam("@tbname", SqlDbType.NVarChar, 255, tablename), 
										   GetData.CreateInParam("@PageCurrent", SqlDbType.Int, 4, this.pagecurrent), 
										   GetData.CreateInParam("@PageSize", SqlDbType.Int, 4, this.pagesize), 
										   GetData.CreateInParam("@FieldShow", SqlDbType.NVarChar, 1000, this.fieldshow), 
										   GetData.CreateInParam("@Where", SqlDbType.NVarChar, 1000, this.where), 
										   GetData.CreateInParam("@FieldOrder", SqlDbType.NVarChar, 1000, this.fieldorder), 
										   GetData.CreateOutParam("@RecordCount", SqlDbType.Int, 4), 
										   GetData.CreateOutParam("@PageCount", SqlDbType.Int, 4) 
									   };

				System.Data.DataTable dt = new System.Data.DataTable();
				GetData.dtCreate("dbo.JNQquerypage", prams, ref dt, 1);
				this.RecordCount = Convert.ToInt32(prams[6].Value.ToString());
				this.PageCount = Convert.ToInt32(prams[7].Value.ToString());

				return dt;
			}
			catch (Exception ex)
			{
				return null;
			} 
		}

		public System.Data.DataTable PaginationforTable(string dbname)
		{
			// 使用自建类 Datacces 取得分页存储过程参数
			Datacces.runsp GetData = new Datacces.runsp();
			GetData.Database = Datacces.connstr.xml2connstr("product");

			try
			{
				SqlParameter[] prams = { 
										   GetData.CreateInParam("@dbname", SqlDbType.NVarChar, 255, dbname), 
										   GetData.CreateInParam("@tbname", SqlDbType.NVarChar, 255, tablename), 
										   GetData.CreateInParam("@PageCurrent", SqlDbType.Int, 4, this.pagecurrent), 
										   GetData.CreateInParam("@PageSize", SqlDbType.Int, 4, this.pagesize), 
										   GetData.CreateInParam("@FieldShow", SqlDbType.NVarChar, 1000, this.fieldshow), 
										   GetData.CreateInParam("@Where", SqlDbType.NVarChar, 1000, this.where), 
										   GetData.CreateInParam("@FieldOrder", SqlDbType.NVarChar, 1000, this.fieldorder), 
										   GetData.CreateOutParam("@RecordCount", SqlDbType.Int, 4), 
										   GetData.CreateOutParam("@PageCount", SqlDbType.Int, 4) 
									   };

				System.Data.DataTable dt = new System.Data.DataTable();
				GetData.dtCreate("dbo.JNQpagination", prams, ref dt, 1);
				this.PageCount = Convert.ToInt32(prams[8].Value.ToString());

				return dt;
			}
			catch (Exception ex)
			{
				return null;
			} 
		}

		#region 带导航查询

		/// <summary>
		/// Calls JNQpagination directly with SqlCommand instead of Datacces.runsp. It has no catch,
		/// so connection or procedure errors reach the caller.
		/// </summary>
		public System.Data.DataTable PaginationNav(string dbname)
		{
			// The adapter opens and closes this connection itself during Fill, because it is
			// handed a closed connection.
			SqlConnection SqlDataConn = new SqlConnection(Datacces.connstr.xml2connstr("product"));
			SqlCommand myDataCmd = new SqlCommand("JNQpagination",SqlDataConn);
			myDataCmd.CommandType=System.Data.CommandType.StoredProcedure;
			myDataCmd.Parameters.Add("@dbname",SqlDbType.NVarChar,255);
			myDataCmd.Parameters["@dbname"].Value = dbname;
			myDataCmd.Parameters["@dbname"].Direction = System.Data.ParameterDirection.Input;
			myDataCmd.Parameters.Add("@tbname",SqlDbType.NVarChar,255);
			myDataCmd.Parameters["@tbname"].Value = tablename;
			myDataCmd.Parameters["@tbname"].Direction = System.Data.ParameterDirection.Input;
			myDataCmd.Parameters.Add("@PageCurrent",SqlDbType.Int,4);
			myDataCmd.Parameters["@PageCurrent"].Value = pagecurrent;
			myDataCmd.Parameters["@PageCurrent"].Direction = System.Data.ParameterDirection.Input;
			myDataCmd.Parameters.Add("@PageSize", SqlDbType.Int,4);
			myDataCmd.Parameters["@PageSize"].Value = pagesize;
			myDataCmd.Parameters["@PageSize"].Direction = System.Data.ParameterDirection.Input;
			myDataCmd.Parameters.Add("@FieldShow",SqlDbType.NVarChar,1000);
			myDataCmd.Parameters["@FieldShow"].Value = fieldshow;
			myDataCmd.Parameters["@FieldShow"].Direction = System.Data.ParameterDirection.Input;
			myDataCmd.Parameters.Add("@Where",SqlDbType.NVarChar,1000);
			myDataCmd.Parameters["@Where"].Value = where;
			myDataCmd.Parameters["@Where"].Direction = System.Data.ParameterDirection.Input;
			myDataCmd.Parameters.Add("@FieldOrder",SqlDbType.NVarChar,1000);
			myDataCmd.Parameters["@FieldOrder"].Value = fieldorder;
			myDataCmd.Parameters["@FieldOrder"].Direction = System.Data.ParameterDirection.Input;
			

			// The two outputs are sent without values; they can be read only after Fill has
			// consumed every result set.
			myDataCmd.Parameters.Add("@RecordCount",SqlDbType.Int,4);
			myDataCmd.Parameters["@RecordCount"].Direction = System.Data.ParameterDirection.Output;
			myDataCmd.Parameters.Add("@PageCount",SqlDbType.Int,4);
			myDataCmd.Parameters["@PageCount"].Direction = System.Data.ParameterDirection.Output;

			System.Data.DataSet myDataDataSet = new System.Data.DataSet();
			System.Data.SqlClient.SqlDataAdapter aDapter = new System.Data.SqlClient.SqlDataAdapter(myDataCmd);
			aDapter.Fill(myDataDataSet);

			// The direct cast needs an int, so it throws if the procedure returns no value here.
			// @RecordCount is requested but never copied to RecordCount.
			this.PageCount = (int)myDataCmd.Parameters["@PageCount"].Value;

			//index 为0时，为分页导航的信息；为1时，为被查询的数据。
			return myDataDataSet.Tables[1].Copy();
		}


		#endregion


		// 用自定排序的方式取得数据
		public System.Data.DataTable Pagination(int current, int row, string col, string order, string whe, out int cnt)
		{
			// 使用自建类 Datacces 取得分页存储过程参数
			Datacces.runsp GetData = new Datacces.runsp();
			// Every paging value comes from the arguments, and the table and key are fixed to
			// dbo.article and ArticleID. This call therefore neither reads nor changes the
			// component's properties.
			GetData.Database = Datacces.connstr.xml2connstr("weblog");

			try
			{
				SqlParameter[] prams = { 
										   GetData.CreateInParam("@tbname", SqlDbType.NVarChar, 255, "dbo.article"), 
										   GetData.CreateInParam("@FieldKey", SqlDbType.NVarChar, 1024, "ArticleID"), 
										   GetData.CreateInParam("@PageCurrent", SqlDbType.Int, 4, current), 
										   GetData.CreateInParam("@PageSize", SqlDbType.Int, 4, row), 
										   GetData.CreateInParam("@FieldShow", SqlDbType.NVarChar, 1024, col), 
										   GetData.CreateInParam("@FieldOrder", SqlDbType.NVarChar, 1024, order), 
										   GetData.CreateInParam("@Where", SqlDbType.NVarChar, 1024, whe), 
										   GetData.CreateOutParam("@PageCount", SqlDbType.Int, 4) 
									   };

				System.Data.DataTable dt = new System.Data.DataTable();
				GetData.dtCreate("weblog.dbo.JNQpagination", prams, ref dt);
				cnt = Convert.ToInt32(prams[7].Value.ToString());

				return dt;
			}
			catch (Exception ex)
			{
				// An out parameter must be assigned on every path, so a failed query reports 0
				// pages along with the null table.
				cnt = 0;
				return null;
			} 
		}

		#region 分页条
		/// <summary>
		/// 创建分页条 2005年8月14日
		/// </summary>
		/// <param name="PageCurrent">当前页</param>
		/// <param name="PageCount">总页数</param>
		/// <returns></returns>
		public string CreateNavBarforPage(string navbarID, System.Int32 PageCurrent, System.Int32 PageCount)
		{
			// The PageCurrent and PageCount arguments hide the properties of the same name. For
			// page 3 of 5, previouspage is "2" and nextpage is "4", and they are used only in the
			// linked branches below.
			string previouspage = Convert.ToString(PageCurrent - 1);
			string nextpage = Convert.ToString(PageCurrent + 1);

			string css = "style=\"text-decoration:none;color:#075db3;\" onmouseover = \"this.style.color='red'\" onmouseout = \"this.style.color='#075db3'\"";

			System.Text.StringBuilder strNav = new System.Text.StringBuilder();
			strNav.AppendLine("<div>");

			strNav.AppendLine("<table style=\"font-size:12px; width:100%; vertical-align:bottom;\">");
			strNav.AppendLine("<tr style=\"height:16px;\">");

			// Pages 0 and 1 show First and Previous as plain text with no link, so nothing can
			// post back a page below 1.
			if (PageCurrent == 1 || PageCurrent == 0)
			{
				strNav.AppendLine("<td style=\"width:26px;\"><a>首页</a></td>"); 
				strNav.AppendLine("<td style=\"width:40px;\"><a>上一页</a></td>"); 
			}
			else
			{
				// Each link calls __doPostBack with target 'PageNavigation' and the page number as
				// the event argument.
				strNav.AppendLine("<td style=\"width:26px;\"><a " + css + " href=\"javascript:__doPostBack('" + "PageNavigation" + "','1')\">首页</a></td>"); 
				strNav.AppendLine("<td style=\"width:40px;\"><a " + css + " href=\"javascript:__doPostBack('" + "PageNavigation" + "','" + previouspage + "')\">上一页</a></td>"); 
			}

			// Next and Last lose their links once the current page reaches or passes the count.
			// With PageCount 0 this branch always applies, while page 3 of 5 links to '4' and '5'.
			if (PageCurrent >= PageCount)
			{
				strNav.AppendLine("<td style=\"width:40px;\"><a>下一页</a></td>"); 
				strNav.AppendLine("<td style=\"width:40px;\"><a>尾页</a></td>"); 
			}
			else
			{
				strNav.AppendLine("<td style=\"width:40px;\"><a " + css + " href=\"javascript:__doPostBack('" + "PageNavigation" + "','" + nextpage + "')\">下一页</a></td>"); 
				strNav.AppendLine("<td style=\"width:40px;\"><a " + css + " href=\"javascript:__doPostBack('" + "PageNavigation" + "','" + PageCount.ToString() + "')\">尾页</a></td>"); 
			}

			// The box id is 'TextBox' plus navbarID, so several bars on one page keep distinct
			// ids. Pressing Enter posts the typed text unchecked and returns false, so the form is
			// not also submitted normally.
			strNav.AppendLine("<td style=\"width:32px;\"><input type=\"text\" id=\"TextBox" + navbarID + "\" style=\"border-color:#E0E0E0;border-width:1px;border-style:Solid;font-size:12px;width:30px;height:14px;\" onkeydown=\"javascript: if(event.keyCode==13){__doPostBack('PageNavigation',this.value);return false;}\" /></td>");
			// The image button reads the same box by id, so its lookup must match the id built on
			// the line above.
			strNav.AppendLine("<td style=\"width:40px;\"><input type=\"image\" name=\"tz\" src='http://portal.example/InfoLibrary/pict/button/tz-27X15.gif' style=\"border-width:0px;\" onclick=\"javascript:__doPostBack('PageNavigation',getElementById('TextBox" + navbarID + "').value)\" /></td>");

			strNav.AppendLine("<td>&nbsp;</td>");
			strNav.AppendLine("<td style=\"width:160px; text-align:right;\"><a style=\"color:#075db3;\">〖第" + PageCurrent.ToString() +"页〗【共" + PageCount.ToString() + "页】</a></td>");

			strNav.AppendLine("</tr>");
			strNav.AppendLine("</table>");

			strNav.AppendLine("</div>");

			return strNav.ToString();	
		}
		#endregion

		//用于账户进度统计查询
		public System.Data.DataTable GetFlowSheetForAgency(string emp_no)
		{
			// 使用自建类 Datacces 取得分页存储过程参数
			Datacces.runsp GetData = new Datacces.runsp();
			// Runs JFQflowSheetAgency on the hj connection for one emp_no, taking only PageCurrent
			// and PageSize from the component. The outputs sit at indices 3 and 4, after the three
			// inputs.
			GetData.Database = Datacces.connstr.xml2connstr("hj");

			try
			{
				SqlParameter[] prams = { 
										   GetData.CreateInParam("@emp_no", SqlDbType.NVarChar, 5, emp_no), 
										   GetData.CreateInParam("@PageCurrent", SqlDbType.Int, 4, this.pagecurrent), 
										   GetData.CreateInParam("@PageSize", SqlDbType.Int, 4, this.pagesize), 
										   GetData.CreateOutParam("@RecordCount", SqlDbType.Int, 4), 
										   GetData.CreateOutParam("@PageCount", SqlDbType.Int, 4) 
									   };

				System.Data.DataTable dt = new System.Data.DataTable();
				GetData.dtCreate("dbo.JFQflowSheetAgency", prams, ref dt, 1);
				this.RecordCount = Convert.ToInt32(prams[3].Value.ToString());
				this.PageCount = Convert.ToInt32(prams[4].Value.ToString());

				return dt;
			}
			catch (Exception ex)
			{
				return null;
			} 
		}
		#endregion
	}
}
