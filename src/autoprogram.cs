/*
 * Builds SQL Server catalog queries that describe a table's columns, and runs them through the
 * runsp helper together with database and table listing procedures, returning each result as a
 * DataTable. The two private cmd builders bracket the database, owner and table names with
 * QuoteName and splice them into a query over the system tables. The public Get methods pass that
 * text as the single @cmd argument of a stored procedure. That procedure is either
 * dbo.JNQTableLayout on the maindb connection or one the caller names. No state is kept between
 * calls: each method makes its own runsp and DataTable.
 */
using System;
using System.Data;
using System.ComponentModel;
using System.Data.SqlClient;
using Datacces;
namespace netofficeCL
{
	/// <summary>
	/// Summary description for autoprogram.
	/// </summary>
	public class autoprogram : System.ComponentModel.Component
	{

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is created only in InitializeComponent, so the null check covers an
            // instance where that call never ran; base.Dispose runs whether or not disposing is
            // true.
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

        public autoprogram()
		{
			InitializeComponent();
		}
		/// <param name="container">组件集合容器</param>
		public autoprogram(System.ComponentModel.IContainer container)
		{
			///
			/// 必需的支持Windows.Forms 设计器
			///
			container.Add(this);
			// The instance is added to the container first, so disposing the container also
			// disposes it; a null container throws here before components is created.
			InitializeComponent();
		}

		//将名称用方括号括起，防止拼入SQL命令
		private static string QuoteName(string name)
		{
			// Null and empty names both give an empty string rather than "[]". Any "]" inside is
			// doubled so it cannot close the bracket early, e.g. a]b becomes [a]]b].
			if (string.IsNullOrEmpty(name))
				return "";
			return "[" + name.Replace("]", "]]") + "]";
		}

		/// <summary>
		/// Returns a query listing every column of the table with its order, name, identity and
		/// primary-key marks, type name, stored length, precision, scale, nullability, default text
		/// and description; each flag is '√' or an empty string.
		/// </summary>
		string cmdTableLayoutALL(string dbname, string owner, string dtname) //取得表字段结构的SQL命令【全部信息】
		{
			string strcmd;
			// objname is built from the raw arguments before dbname is overwritten below; swapping
			// the two lines would bracket dbname twice, turning db into [[db]]]. Single quotes are
			// doubled because objname lands inside the object_id('...') literal, e.g. table O'T
			// gives [db].[dbo].[O''T].
			string objname = (QuoteName(dbname) + "." + QuoteName(owner) + "." + QuoteName(dtname)).Replace("'", "''");
			dbname = QuoteName(dbname);
			// isPK is '√' when some sysobjects entry of type PK shares its name with an index on
			// this table whose keys include this column. The d join keeps only user tables, e
			// holds the default's text, g the column description, and rows come back in column
			// order.
			strcmd = @"SELECT	a.colorder colid,
	                    a.name colname,
	                    (case when COLUMNPROPERTY( a.id,a.name,'IsIdentity')=1 then '√'else '' end) isidentity,
	                    (case when (SELECT count(*)
                    FROM "+dbname+@".dbo.sysobjects WHERE (name in (SELECT name FROM "+dbname+@".dbo.sysindexes WHERE (id = a.id) AND (indid in
                    (SELECT indid FROM "+dbname+@".dbo.sysindexkeys WHERE (id = a.id) AND (colid in
                     (SELECT colid FROM "+dbname+@".dbo.syscolumns WHERE (id = a.id) AND (name = a.name))))))) AND (xtype = 'PK'))>0 then '√' else '' end) isPK,
	                    b.name coltype,
                      a.length bitsize,
	                    COLUMNPROPERTY(a.id,a.name,'PRECISION') as length, 
	                    isnull(COLUMNPROPERTY(a.id,a.name,'Scale'),0) as scale,
	                    (case when a.isnullable=1 then '√'else '' end) isnullable,
	                    isnull(e.text,'') defaultvalue,
	                    isnull(g.[value],'') AS coldescription 
                    FROM  "
	                    + dbname + @".dbo.syscolumns a left join "
	                    + dbname + @".dbo.systypes b on a.xtype=b.xusertype 
	                    inner join "
	                    + dbname + @".dbo.sysobjects d on a.id=d.id 
	                    and  d.xtype='U' and  d.name<>'dtproperties'
	                    left join "
	                    + dbname + @".dbo.syscomments e on a.cdefault=e.id
	                    left join "
	                    + dbname + @".dbo.sysproperties g on a.id=g.id AND a.colid = g.smallid
	                    WHERE a.id=object_id('"
	                    + objname + @"') 
                    ORDER BY a.id,a.colorder";

			return strcmd;

		}

		string cmdTableLayout(string dbname, string owner, string dtname) //取得表字段结构的SQL命令
		{
			string strcmd;
			// Same naming steps, in the same order, as cmdTableLayoutALL; this query returns only
			// order, name, PK mark, type, precision and nullability under col_ aliases.
			string objname = (QuoteName(dbname) + "." + QuoteName(owner) + "." + QuoteName(dtname)).Replace("'", "''");
			dbname = QuoteName(dbname);
			strcmd = @"SELECT a.colorder col_Sn,
	                    a.name [col_Name],
	                    (case when (SELECT count(*)
                    FROM "+dbname+@".dbo.sysobjects WHERE (name in (SELECT name FROM "+dbname+@".dbo.sysindexes WHERE (id = a.id) AND (indid in
                    (SELECT indid FROM "+dbname+@".dbo.sysindexkeys WHERE (id = a.id) AND (colid in
                     (SELECT colid FROM "+dbname+@".dbo.syscolumns WHERE (id = a.id) AND (name = a.name))))))) AND (xtype = 'PK'))>0 then '√' else '' end) col_PK,
	                    b.name col_Type,COLUMNPROPERTY(a.id,a.name,'PRECISION') as [col_Length],
	                    (case when a.isnullable=1 then '√'else '' end) col_AllowNull
                    FROM "
	                    + dbname + @".dbo.syscolumns a left join "
	                    + dbname + @".dbo.systypes b on a.xtype=b.xusertype 
	                    inner join "
	                    + dbname + @".dbo.sysobjects d on a.id=d.id 
	                    and  d.xtype='U' and  d.name<>'dtproperties'
	                    left join "
	                    + dbname + @".dbo.syscomments e on a.cdefault=e.id
	                    left join "
	                    + dbname + @".dbo.sysproperties g on a.id=g.id AND a.colid = g.smallid
	                    WHERE a.id=object_id('"
	                    + objname + @"') 
                    ORDER BY a.id,a.colorder";

			return strcmd;

		}
		public DataTable GetTableLayoutALL(string dbname,string owner,string dtname)
		{
			string cmd=this.cmdTableLayoutALL( dbname, owner, dtname);
			runsp n = new runsp();
			n.Database =connstr.xml2connstr("maindb");
			SqlParameter [] myParms=
			{
				n.CreateInParam("@cmd",SqlDbType.NVarChar,2048, cmd)
			};
			DataTable dt=new DataTable();
			// dt is passed by ref, so the table returned is whatever dtCreate leaves in the
			// variable, not necessarily the instance created above.
			n.dtCreate("dbo.JNQTableLayout",myParms,ref dt);
			return dt;
		}
		/// <summary>
		/// Same as GetTableLayoutALL but with the shorter cmdTableLayout query, still executed by
		/// dbo.JNQTableLayout on maindb.
		/// </summary>
		public DataTable GetTableLayout(string dbname,string owner,string dtname)
		{
			string cmd=this.cmdTableLayout( dbname, owner, dtname);
			runsp n = new runsp();
			n.Database =connstr.xml2connstr("maindb");
			SqlParameter [] myParms=
			{
				n.CreateInParam("@cmd",SqlDbType.NVarChar,2048, cmd)
			};
			DataTable dt=new DataTable();
			n.dtCreate("dbo.JNQTableLayout",myParms,ref dt);
			return dt;
		}
		/// <summary>
		/// Same query as the three-argument overload, but the caller picks both the connection and
		/// the procedure. spdbname selects the connection and prefixes the procedure name, e.g.
		/// meta and Layout give meta.Layout.
		/// </summary>
		public DataTable GetTableLayoutALL(string dbname,string owner,string dtname,string spdbname,string spname)
		{
			string cmd=this.cmdTableLayoutALL( dbname, owner, dtname);
			runsp n = new runsp();
			n.Database =connstr.xml2connstr(spdbname);
			SqlParameter [] myParms=
			{
				n.CreateInParam("@cmd",SqlDbType.NVarChar,2048, cmd)
			};
			DataTable dt=new DataTable();
			n.dtCreate(spdbname+"."+spname,myParms,ref dt);
			return dt;
		}

		//读数据库清单
		public DataTable GetDataBaseList(string spdbname,string spname)
		{
			// Calls the named procedure with no parameters, using the dtCreate overload that takes
			// no parameter array.
			runsp n = new runsp();
			n.Database =connstr.xml2connstr(spdbname);
			DataTable dt=new DataTable();
			n.dtCreate(spdbname+"."+spname,ref dt);
			return dt;
		}

		//读数据库中的表清单
		public DataTable GetTableList(string dbname,string spdbname,string spname)
		{
			// Unlike the layout methods, the database name goes in as the @dbname parameter rather
			// than being spliced into SQL text.
			runsp n = new runsp();
			n.Database =connstr.xml2connstr(spdbname);
			SqlParameter [] myParms=
			{
				n.CreateInParam("@dbname",SqlDbType.NVarChar,255, dbname)
			};
			DataTable dt=new DataTable();
			n.dtCreate(spdbname+"."+spname,myParms,ref dt);
			return dt;
		}
	}
}
