/*
 * Holds one employee's data and fills it from stored procedures. Each database method builds a
 * SqlParameter array through a new runsp object and picks a connection by passing a key to
 * connstr.xml2connstr. It then runs a named procedure, and either copies output values into the
 * private fields or returns a value or DataTable. The fields are state shared between calls:
 * getEmpInfo reads user_id and fills emp_no and dept_no, which later calls use as inputs, so those
 * fields must be set first, directly or by an earlier call. Of the methods that take arguments,
 * only Checklogin_id changes a field (msg).
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Datacces;
using netofficeCL;

namespace netofficeCL
{
	/// <summary>
	/// employee 的摘要說明。
    /// 人員資料
    /// </summary>
    public class employee : System.ComponentModel.Component
	{
        //帳號名稱
        private string user_id;
        //員工編號
        private string emp_no;
        //員工姓名
        private string emp_name;
        //性別
        private string emp_sex;
        //職稱
        private string post;
        //A0188
        private int a0188;
        //角色名稱
        private string posts;
        //單位代號
        private string dept_code;
        //課專別
        private string dept_part;
        //單位名稱
        private string dept_name;
        //電子郵件
        private string email;
        //事業部名稱
        private string corp_name;
        //生產單位
        private string dept_no;
        //成本中心
        private string cc_name;
        //kind_no
        private string ke_name;
        
        //生產單位
        private string cost_no;
        //說明
        private string msg;
        /// <summary>
		/// 必要的設計工具變數。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// InitializeComponent creates the components container that Dispose later releases.
		/// </summary>
		public employee()
		{
			InitializeComponent();
        }

        public employee(System.ComponentModel.IContainer container)
        {
            // Adding the instance to the caller's container lets that container dispose it; a null
            // container throws here, before InitializeComponent runs.
            container.Add(this);
            InitializeComponent();
        }
        //帳號名稱
        public string User_id
        {
            get { return user_id; }
            // Set this before getEmpInfo, which sends it as @user_id.
            set { user_id = value; }
        }
        //員工編號
        public string Emp_no
        {
            get
            {
                return emp_no;
            }
            set
            {
                // Read as the input of getEmpInfors, getEmpInfoBasic and getEmpInfoall; getEmpInfo
                // overwrites it.
                emp_no = value;
            }
        }
        //員工姓名
        public string Emp_name
        {
            get
            {
                return emp_name;
            }
            set
            {
                emp_name = value;
            }
        }
        //性別
        public string Emp_sex
        {
            get
            {
                return emp_sex;
            }
            set
            {
                emp_sex = value;
            }
        }
        //職稱
        public string Post
        {
            get
            {
                return post;
            }
            set
            {
                post = value;
            }
        }
        
        //A0188
        public int A0188
        {
            get
            {
                // Only getEmpInfoall assigns a0188, so it stays 0 until that method runs.
                return a0188;
            }
            set
            {
                a0188 = value;
            }
        }
        //角色名稱
        public string Posts
        {
            get
            {
                return posts;
            }
            set
            {
                posts = value;
            }
        }
        //單位代號
        public string Dept_code
        {
            get
            {
                return dept_code;
            }
            set
            {
                dept_code = value;
            }
        }
        //課專別
        public string Dept_part
        {
            get
            {
                return dept_part;
            }
            set
            {
                dept_part = value;
            }
        }
        //單位名稱
        public string Dept_name
        {
            get
            {
                return dept_name;
            }
            set
            {
                dept_name = value;
            }
        }
        //電子郵件
        public string Email
        {
            get
            {
                return email;
            }
            set
            {
                email = value;
            }
        }
        //事業部名稱
        public string Corp_name
        {
            get
            {
                return corp_name;
            }
            set
            {
                corp_name = value;
            }
        }
        //生產單位
        public string Dept_no
        {
            get
            {
                return dept_no;
            }
            set
            {
                // Read as @dept_no by getfwmanager and getEmpTable; getEmpInfo and getEmpInfoall
                // overwrite it.
                dept_no = value;
            }
        }

        //成本中心
        public string Cc_name
        {
            get
            {
                return cc_name;
            }
            set
            {
                cc_name = value;
            }
        }

        public string Ke_name
        {
            get
            {
                return ke_name;
            }
            set
            {
                ke_name = value;
            }
        }
        //成本中心
        public string Cost_no
        {
            get
            {
                return cost_no;
            }
            set
            {
                // Only getEmpInfo fills cost_no; getEmpInfoall leaves it as it was.
                cost_no = value;
            }
        }
        // 錯誤訊息
        public string Msg
        {
            get
            {
                // getEmpInfo, getEmpInfors, getEmpInfoBasic, getEmpInfoall and Checklogin_id each
                // replace msg with their procedure's @msg output. The DataTable methods and the
                // value-returning lookups leave it unchanged.
                return msg;
            }
            set
            {
                msg = value;
            }
        }
        // 取得使用者基本資料
        public void getEmpInfo()
        {
            runsp dr = new runsp();
            // The key passed here chooses the connection, and the methods in this class use
            // different keys ("hj", "staffdb", "ldmis2000", "product"), so changing a key moves
            // that procedure call to another database.
            dr.Database = connstr.xml2connstr("hj");
            // Index 0 is the only input and indexes 1 to 7 are outputs. They are read back below
            // by position, so any change to the order here must be matched in the assignments
            // after RunSp.
            SqlParameter[] arPara = new SqlParameter[8] 
            {
                dr.CreateInParam("@user_id", SqlDbType.NVarChar, 16, user_id),
                dr.CreateOutParam("@emp_no", SqlDbType.NVarChar, 5),
                dr.CreateOutParam("@emp_name", SqlDbType.NVarChar, 20),
                dr.CreateOutParam("@emp_sex", SqlDbType.NVarChar, 6),
                dr.CreateOutParam("@dept_no", SqlDbType.NVarChar, 4),
                dr.CreateOutParam("@cost_no", SqlDbType.NVarChar, 4),
                dr.CreateOutParam("@email", SqlDbType.NVarChar, 30),
                dr.CreateOutParam("@msg", SqlDbType.NVarChar, 100)
            
            };
            dr.RunSp("class_empinfo", arPara);
            // If an output comes back as DBNull, ToString stores an empty string, so the field
            // holds "" rather than null. The emp_no stored here becomes the input of getEmpInfors,
            // getEmpInfoBasic and getEmpInfoall.
            emp_no = arPara[1].Value.ToString();
            emp_name = arPara[2].Value.ToString();
            emp_sex = arPara[3].Value.ToString();
            // This dept_no is what getfwmanager and getEmpTable send next.
            dept_no = arPara[4].Value.ToString();
            cost_no = arPara[5].Value.ToString();
            email = arPara[6].Value.ToString();
            msg = arPara[7].Value.ToString();
        }


        /// <summary>
        /// Requires emp_no. It refreshes name, sex, post, email and msg from class_empinfors, and
        /// leaves dept_no and cost_no as they were.
        /// </summary>
        public void getEmpInfors()
        {
            runsp dr = new runsp();
            dr.Database = connstr.xml2connstr("hj");
            SqlParameter[] arPara = new SqlParameter[6] 
            {
                
                dr.CreateInParam("@emp_no", SqlDbType.NVarChar, 5, emp_no),
                dr.CreateOutParam("@emp_name", SqlDbType.NVarChar, 20),
                dr.CreateOutParam("@emp_sex", SqlDbType.NVarChar, 6),
                dr.CreateOutParam("@post", SqlDbType.NVarChar, 20),
                dr.CreateOutParam("@email", SqlDbType.NVarChar, 30),
                dr.CreateOutParam("@msg", SqlDbType.NVarChar, 100)
            
            };
            dr.RunSp("class_empinfors", arPara);
            emp_name = arPara[1].Value.ToString();
            emp_sex = arPara[2].Value.ToString();
            // post is filled here, in getEmpInfoBasic and in getEmpInfoall, but never by
            // getEmpInfo.
            post = arPara[3].Value.ToString();
            email = arPara[4].Value.ToString();
            msg = arPara[5].Value.ToString();
        }


        /// <summary>
        /// Takes the same emp_no input as getEmpInfors but runs JNQempinfo on the staffdb
        /// connection. It returns no email, so the email field keeps any earlier value.
        /// </summary>
        public void getEmpInfoBasic()
        {
            runsp dr = new runsp();
            dr.Database = connstr.xml2connstr("staffdb");
            SqlParameter[] arPara = new SqlParameter[5] 
            {
                
                dr.CreateInParam("@emp_no", SqlDbType.NVarChar, 5, emp_no),
                dr.CreateOutParam("@emp_name", SqlDbType.NVarChar, 20),
                dr.CreateOutParam("@emp_sex", SqlDbType.NVarChar, 6),
                dr.CreateOutParam("@post", SqlDbType.NVarChar, 20),
                dr.CreateOutParam("@msg", SqlDbType.Char, 1)
            
            };
            dr.RunSp("JNQempinfo", arPara);
            emp_name = arPara[1].Value.ToString();
            emp_sex = arPara[2].Value.ToString();
            post = arPara[3].Value.ToString();
            // Here @msg is declared as Char of size 1, while the other field-filling methods
            // declare it NVarChar of size 100.
            msg = arPara[4].Value.ToString();
        }

        public DataTable getfwmanager()
        {
            runsp dr = new runsp();
            dr.Database = connstr.xml2connstr("hj");
            SqlParameter[] arPara = new SqlParameter[2] { dr.CreateInParam("@dept_no", SqlDbType.NVarChar, 4, dept_no), dr.CreateInParam("@qtype", SqlDbType.NVarChar, 1, "A") };
            DataTable dt = new DataTable();
            // dt is passed by ref, so dtCreate may fill or replace it; the method returns whatever
            // dt refers to afterwards.
            dr.dtCreate("class_fwmanager", arPara, ref dt);
            return dt;
        }



        /// <summary>
        /// The widest lookup: from emp_no it fills every field except user_id, emp_no and cost_no.
        /// </summary>
        public void getEmpInfoall()
        {
            runsp dr = new runsp();
            dr.Database = connstr.xml2connstr("hj");
            // Fifteen entries: index 0 is the emp_no input, and indexes 1 to 14 are outputs read
            // back by position.
            SqlParameter[] arPara = new SqlParameter[15] 
            {
                dr.CreateInParam("@emp_no", SqlDbType.NVarChar, 5, emp_no),
                dr.CreateOutParam("@emp_name", SqlDbType.NVarChar, 20),
                dr.CreateOutParam("@emp_sex", SqlDbType.NVarChar, 6),
                dr.CreateOutParam("@post", SqlDbType.NVarChar, 20),
                dr.CreateOutParam("@A0188", SqlDbType.Int, 4),
                dr.CreateOutParam("@posts", SqlDbType.NVarChar, 20),
                dr.CreateOutParam("@dept_code", SqlDbType.NVarChar, 20),
                dr.CreateOutParam("@dept_part", SqlDbType.NVarChar,20),
                dr.CreateOutParam("@dept_name", SqlDbType.NVarChar, 128),
                dr.CreateOutParam("@email", SqlDbType.NVarChar, 30),
                dr.CreateOutParam("@corp_name", SqlDbType.NVarChar, 20),
                dr.CreateOutParam("@dept_no", SqlDbType.NVarChar, 4),
                dr.CreateOutParam("@cc_name", SqlDbType.NVarChar, 20),
                dr.CreateOutParam("@ke_name", SqlDbType.NVarChar, 20),
                dr.CreateOutParam("@msg", SqlDbType.NVarChar, 100)
            };
            dr.RunSp("class_empinfoall", arPara);
            emp_name = arPara[1].Value.ToString();
            emp_sex = arPara[2].Value.ToString();
            post = arPara[3].Value.ToString();
            // Convert.ToInt32 throws if @A0188 is DBNull. The assignments after this line then
            // never run, and those fields keep their previous values.
            a0188 = Convert.ToInt32(arPara[4].Value);
            posts = arPara[5].Value.ToString();
            dept_code = arPara[6].Value.ToString();
            dept_part = arPara[7].Value.ToString();
            dept_name = arPara[8].Value.ToString();
            email = arPara[9].Value.ToString();
            corp_name = arPara[10].Value.ToString();
            // This overwrites dept_no, so later getfwmanager and getEmpTable calls use the
            // department returned for this emp_no.
            dept_no = arPara[11].Value.ToString();
            cc_name = arPara[12].Value.ToString();
            ke_name = arPara[13].Value.ToString();
            msg = arPara[14].Value.ToString();

        }

        // 驗証帳號是否存在
        public void Checklogin_id(string login_id)
        {
            runsp dr = new runsp();
            dr.Database = connstr.xml2connstr("staffdb");
            SqlParameter[] arPara = new SqlParameter[2] 
            {
                dr.CreateInParam("@login_id", SqlDbType.VarChar, 16, login_id),
                dr.CreateOutParam("@msg", SqlDbType.Char, 1)
            };
            dr.RunSp("JNQuserinfo", arPara);
            // Only msg changes; login_id is sent as @login_id but is not stored in user_id.
            msg = arPara[1].Value.ToString();
        }

        /// <summary>
        /// Returns the JNQemptable rows for the current dept_no on the ldmis2000 connection;
        /// dept_no must be set first, for example by getEmpInfo or getEmpInfoall.
        /// </summary>
        public DataTable getEmpTable()
        {
            runsp dr = new runsp();
            dr.Database = connstr.xml2connstr("ldmis2000");
            SqlParameter[] arPara = new SqlParameter[1] 
            {
                dr.CreateInParam("@dept_no", SqlDbType.VarChar, 4, dept_no)
            };
            DataTable dt = new DataTable();
            dr.dtCreate("JNQemptable", arPara, ref dt);
            return dt;
        }//#function getEmpTable()//---------------------------//



        /// <summary>
        /// Sends the three department codes as separate VarChar inputs of size 4 and returns the
        /// JNQdept3forDDL rows; the dept_no field is neither read nor changed.
        /// </summary>
        public DataTable getfwmanagerforDDL3(string dept1, string dept2, string dept3)
        {
            runsp dr = new runsp();
            dr.Database = connstr.xml2connstr("hj");
            SqlParameter[] arPara = new SqlParameter[3] 
            { 
                dr.CreateInParam("@dept1", SqlDbType.VarChar, 4, dept1),
                dr.CreateInParam("@dept2", SqlDbType.VarChar, 4, dept2),
                dr.CreateInParam("@dept3", SqlDbType.VarChar, 4, dept3)
            };
            DataTable dt = new DataTable();
             dr.dtCreate("JNQdept3forDDL", arPara, ref dt);
             return dt;
        }

        //employee_no=>employee_name
        public string empno2name(string employee_no)
        {
            // A lookup that keeps no state: the number comes from the argument, not from emp_no,
            // and the name is returned, not stored.
            runsp dr = new runsp();
            dr.Database = connstr.xml2connstr("hj");
            SqlParameter[] arPara = new SqlParameter[2] 
            {
                dr.CreateInParam("@emp_no", SqlDbType.NVarChar, 5, employee_no),
                dr.CreateOutParam("@emp_name", SqlDbType.NVarChar, 20)
            };

            dr.RunSp("JNTempno2name", arPara);

            // A DBNull output comes back as an empty string.
            return arPara[1].Value.ToString();
        }//#function empno2name(employee_no)///////////

        //employee_no=>email
        public string empno2mail(string employee_no)
        {
            // Works like empno2name but returns the @email output; no field is touched.
            runsp dr = new runsp();
            dr.Database = connstr.xml2connstr("hj");
            SqlParameter[] arPara = new SqlParameter[2] 
            {
                dr.CreateInParam("@emp_no", SqlDbType.NVarChar, 5, employee_no),
                dr.CreateOutParam("@email", SqlDbType.NVarChar, 30)
            };
            dr.RunSp("JNTempno2mail", arPara);
            return arPara[1].Value.ToString();
        }//#function empno2mail(employee_no)///////////


        /**
         * 取得員工合約資料
         * @version 2009/08/24
         * @return datatable
         * */
        public DataTable empContractInfo(string employee_no)
        {
            // Uses the argument rather than the emp_no field and returns the JNQrsforContract rows
            // without changing any field.
            runsp dr = new runsp();
            dr.Database = connstr.xml2connstr("hj");
            SqlParameter[] arPara = new SqlParameter[1]
            {
                dr.CreateInParam("@emp_no", SqlDbType.NVarChar, 5, employee_no)
            };
            DataTable dt = new DataTable();

            dr.dtCreate("JNQrsforContract", arPara, ref dt);
            return dt;
        }//#function empContractInfo() $///////

        //IT人員(管理部門1 ， 職務代理人 2)
        public DataTable GetITemployee(string fact_no, string grade)
        {
            // Both arguments are sent as VarChar of size 1 to JNQitmanager on the staffdb
            // connection, and the rows are returned; no field is read or set.
            runsp dr = new runsp();
            dr.Database = connstr.xml2connstr("staffdb");
            SqlParameter[] arPara = new SqlParameter[2]
            {
                dr.CreateInParam("@fact_no", SqlDbType.VarChar, 1, fact_no),
                dr.CreateInParam("@grade", SqlDbType.VarChar, 1, grade)
                
            };
            DataTable dt = new DataTable();

            dr.dtCreate("JNQitmanager", arPara, ref dt);
            return dt;
        }
        

        /**
         * 取得此客戶的業務員編號
         * @version 2009/09/18
         * @return emp_no
         * */
        public string GetSalesfromCustomer(string cust_no)
        {
            // Runs JNQsalesfromcustomer on the product connection and returns the @emp_no output;
            // the emp_no field is not updated.
            runsp dr = new runsp();
            dr.Database = connstr.xml2connstr("product");
            SqlParameter[] arPara = new SqlParameter[2]
            {
                dr.CreateInParam("@cust_no", SqlDbType.VarChar, 15, cust_no),
                dr.CreateOutParam("@emp_no", SqlDbType.VarChar, 5)
                
            };
            dr.RunSp("JNQsalesfromcustomer", arPara);
            
            return arPara[1].Value.ToString();
        }//#function GetSalesfromCustomer() $///////

        public string GetSalesfromCustomer(string dept_no, string cust_no)
        {
            runsp dr = new runsp();
            dr.Database = connstr.xml2connstr("product");
            SqlParameter[] arPara = new SqlParameter[3]
            {
                dr.CreateInParam("@dept_no", SqlDbType.VarChar, 4, dept_no),
                dr.CreateInParam("@cust_no", SqlDbType.VarChar, 15, cust_no),
                dr.CreateOutParam("@emp_sales", SqlDbType.VarChar, 5)
                
            };
            dr.RunSp("JNQsalesfromcust", arPara);

            return arPara[2].Value.ToString();
        }//#function GetSalesfromCustomer() $///////

        /// <summary>
        /// Releases the components container only on an explicit Dispose, not during finalization,
        /// and then lets Component finish its own cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Both constructors call this to create the container that Dispose releases.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
    }
}
