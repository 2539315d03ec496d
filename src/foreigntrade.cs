/*
 * Wraps one stored-procedure query. Callers set Cost_no, Manual_code and Manual_no, then call
 * getImportManualInfo. That method sends the three values as inputs to class_manual_no on the
 * connection keyed "brarenex" and returns the resulting rows as a DataTable. The query only reads
 * the fields, so one instance can serve several queries if the properties are changed between
 * calls.
 */
using System.Data;
using System.Data.SqlClient;
using Datacces;
using netofficeCL;
using System.Net.Mail;


namespace netofficeCL
{
	/// <summary>
	/// foreigntrade 的摘要说明。
	/// </summary>
    public class foreigntrade : System.ComponentModel.Component
    {
        //成本中心別
        private string cost_no;
        //報關報驗號碼查詢1
        private string manual_code;//報關報驗號碼查詢3
        /// <summary>
        /// Sent as VarChar of size 15; cost_no (size 4) and manual_code (size 1) make up the rest
        /// of the query's input.
        /// </summary>
        private string manual_no;//報關報驗號碼查詢5

        /// <summary>
        /// Created by InitializeComponent and released in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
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

        #region 元件設計工具產生的程式碼
        /// <summary> 
        /// 設計工具支援所需的方法 - 請勿使用程式碼編輯器修改
        /// 這個方法的內容。
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
        #endregion

        public foreigntrade()
        {
            InitializeComponent();
        }

        public foreigntrade(System.ComponentModel.IContainer container)
        {
            // The caller's container disposes this instance along with its other components; a
            // null container throws before InitializeComponent runs.
            container.Add(this);
            InitializeComponent();
        }
        //成本中心別
        public string Cost_no
        {
            get
            {
                return cost_no;
            }
            set
            {
                cost_no = value;
            }
        }
       
        //報關報驗號碼查詢
        public string Manual_code
        {
            get
            {
                return manual_code;
            }
            set
            {
                manual_code = value;
            }
        }
        public string Manual_no
        {
            get
            {
                return manual_no;
            }
            set
            {
                manual_no = value;
            }
        }

        /***
         * Function : 進口報關單號
         * Datetime : 2010/12/15
         * @return DataTable
         * */
        public DataTable getImportManualInfo()
        {
            runsp dr = new runsp();
            dr.Database = connstr.xml2connstr("brarenex");
            DataTable dt = new DataTable();

            // All three values come from the fields, so any property left unset is passed to
            // CreateInParam as null.
            SqlParameter[] arPara = new SqlParameter[3] 
            { 
                dr.CreateInParam("@cost_no", SqlDbType.VarChar, 4, cost_no),
                dr.CreateInParam("@manual_code", SqlDbType.VarChar, 1, manual_code),
                dr.CreateInParam("@manual_no", SqlDbType.VarChar, 15, manual_no)
            };
            // dt goes in by ref; whatever it refers to after dtCreate is returned.
            dr.dtCreate("class_manual_no", arPara, ref dt);
            return dt;
           
        }
    }
}
